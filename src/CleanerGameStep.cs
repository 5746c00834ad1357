/*
 * Spawns sore objects around EmitVataPoints and counts them in soreCounter. Once every one has
 * been reported collected, it closes the cleaner and advances. Each spawn adds to the counter and
 * SoreCollected subtracts one. At zero, the step hooks OnCleanerClosed and closes the cleaner,
 * which then advances the game. The cleaner opens one second after the step begins.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class CleanerGameStep : GameStep {
	public int ExplicitSoreCount;
	public List<Transform> EmitVataPoints;
	public List<GameObject> Particles;
	public GameObject SoreTemplate;
	public CleanerController CleanerController;

	int soreCounter = 0;

	List<Sprite> SoreSprites = new List<Sprite>();

	public void SoreCollected() {
		soreCounter--;
		// Only the exact step to zero closes the cleaner.
		if (soreCounter == 0) {
			CleanerController.Closed += OnCleanerClosed;
			CleanerController.Close();
		}
	}

	void OnCleanerClosed() {
		// Clearing drops this handler so a later Close does not call NextStep again.
		CleanerController.Clear();
		GameController.instance.NextStep();
	}

	protected override void OnStepBegin() {
		CleanerController.Init();
		LoadSprites();
		base.OnStepBegin();

		// Spawning happens only while no sores are counted.
		if (soreCounter == 0) {
			foreach (var item in Particles) {
				item.SetActive(true);
			}
			foreach (var vpoint in EmitVataPoints) {
				SpawnVata(vpoint);
			}
		}
		// ExplicitSoreCount applies only if spawning added nothing; two points spawning 2–4 each
		// give 4–8 and leave it unused.
		if (soreCounter == 0) {
			soreCounter = ExplicitSoreCount;
		}

		StartCoroutine(Wait());
		RestoreAllInstruments = false;
		GameController.instance.ScreeUiController.AnimateToolbarOnly(ScreeUIController.UI.Hide);
	}

	void LoadSprites() {
		// Sprites load once per step; OnStepEnd clears them so the next begin reloads.
		if (SoreSprites.Count > 0) return;
		for (int i = 0; i < 3; i++) {
			SoreSprites.Add(Resources.Load<Sprite>("Effects/sore" + (i + 1) + "effect"));
		}
	}

	public void EmitVataFrom(int idx) {
		LoadSprites();
		SpawnVata(EmitVataPoints[idx], 3);
		Particles[idx].SetActive(true);
	}

	void SpawnVata(Transform emitVataPoint, int mult=1) {
		// The integer Random.Range excludes its max, giving 2–4 per point; EmitVataFrom's
		// multiplier 3 gives 6–12.
		var count = Random.Range(2, 5) * mult;
		soreCounter += count;

		for (int i = 0; i < count; i++) {
			// Spawn vata
			var vata = GameObject.Instantiate(SoreTemplate);
			vata.transform.position = emitVataPoint.position + (Vector3)Random.insideUnitCircle * 0.25f;
			// Index 0–2 matches the three loaded sprites.
			vata.GetComponent<SpriteRenderer>().sprite = SoreSprites[Random.Range(0, 3)];
		}
	}

	IEnumerator Wait() {
		yield return new WaitForSeconds(1f);
		CleanerController.Open();
	}

	protected override void OnStepEnd() {
		base.OnStepEnd();
		SoreSprites.Clear();
		Resources.UnloadUnusedAssets();
	}
}
