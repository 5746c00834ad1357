/*
 * Runs the bone assembly step over three parallel arrays, indexed by _curBone. At begin it records
 * each BoneParts world position as that part's drop target, saves its original parent, hides all
 * parts and Bones sprites, and hands the first part to the tray. On drop, BoneController calls
 * IsBoneCloseEnough and then PlaceBone. PlaceBone shows the finished sprite, hides the broken one,
 * moves the part home, then hands out the next part or advances the game.
 */
using UnityEngine;
using DG.Tweening;

public class BonesGameStep : GameStep {
	public SpriteRenderer[] Bones;
	public SpriteRenderer[] BonesBroken;
	public Transform[] BoneParts;
	private Vector3[] _bonePartTargetPositions;
	private Transform[] _bonePartSrcParents;

	/// <summary>
	/// Cursor over BoneParts; PlaceBone raises it by one per placed part, up to BoneParts.Length.
	/// </summary>
	private int _curBone = 0;

	protected override void OnStepBegin() {
		_bonePartTargetPositions = new Vector3[BoneParts.Length];
		_bonePartSrcParents = new Transform[BoneParts.Length];
		for (int i = 0; i < _bonePartTargetPositions.Length; i++) {
			// Targets are the positions the parts have in the scene at begin, so the scene layout
			// defines each drop point.
			_bonePartTargetPositions[i] = BoneParts[i].position;
			_bonePartSrcParents[i] = BoneParts[i].parent;
			BoneParts[i].gameObject.SetActive(false);
		}

		for (int i = 0; i < Bones.Length; i++) {
			Bones[i].enabled = false;
		}

		(GameController.instance as BearGameController).BonesPodnosController.Open(BoneParts[_curBone]);
		RestoreAllInstruments = false;
		GameController.instance.ScreeUiController.AnimateToolbarOnly(ScreeUIController.UI.Hide);
	}

	public bool IsBoneCloseEnough() {
		float distance = Vector2.Distance(BoneParts[_curBone].position, _bonePartTargetPositions[_curBone]);
		// Vector2.Distance ignores z, so the tray's z offset does not count; for example, 0.2
		// units away passes and 0.3 fails.
		return distance < 0.25f;
	}

	public bool DeactivateBoneParts = true;

	public void PlaceBone() {
		// These length checks let Bones and BonesBroken be shorter than BoneParts; extra parts
		// only move.
		if (Bones.Length > _curBone) {
			Bones[_curBone].enabled = true;
		}
		if (BonesBroken.Length > _curBone) {
			BonesBroken[_curBone].enabled = false;
		}
		if (DeactivateBoneParts) {
			BoneParts[_curBone].gameObject.SetActive(false);
		}
		// With SetSpeedBased, 30 is units per second, so a part 1.5 units off arrives in 0.05 s.
		BoneParts[_curBone].DOMove(_bonePartTargetPositions[_curBone], 30).SetSpeedBased(true);
		_curBone++;
		if (_curBone < BoneParts.Length) {
			(GameController.instance as BearGameController).BonesPodnosController.Open(BoneParts[_curBone]);
		}
		else {
			GameController.instance.NextStep();
		}
	}

	protected override void OnStepEnd() {
		base.OnStepEnd();

		for (int i = 0; i < BoneParts.Length; i++) {
			// Open had parented each handed-out part to the tray, so the original parents are
			// restored here.
			BoneParts[i].parent = _bonePartSrcParents[i];
		}
	}
}
