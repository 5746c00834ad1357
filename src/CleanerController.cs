/*
 * Drives a draggable cleaning tool. It slides in from ClosePoint, collects objects on the "sore"
 * layer while held, and slides out when asked. The collider's enabled flag gates all interaction.
 * It is off while closed, while sliding, during the return after release, and during Kachenie. A
 * press turns on Effect, the looping sound and _isActive. Each frame, Update then pulls in,
 * shrinks and destroys sores near InteractCenter and reports each one to
 * CleanerGameStep.SoreCollected. A release fades the sound and sends the tool back to OpenPoint.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class CleanerController : MonoBehaviour {
	public event Action Opened;
	public event Action Closed;

	Vector3 ClosePoint = new Vector3(0f, -0.5f, -5f);
	Vector3 OpenPoint = new Vector3(0f, 0.33f, -5f);

	public Transform InteractCenter;
	public GameObject Effect;

	private Collider2D _collider2D;
	private Vector3 _offset;
	private Animation _animation;
	/// <summary>
	/// True from press until release, or until a drag finds the collider off; Update collects only
	/// while it is set.
	/// </summary>
	private bool _isActive = false;
	private AudioSource _audioSource;

	private void Start() {
		Init();
	}

	public void Init() {
		_animation = GetComponent<Animation>();
		_collider2D = GetComponent<Collider2D>();
		_collider2D.enabled = false;
		Effect.SetActive(false);

		transform.localPosition = ClosePoint;

		// The null check keeps repeated Init calls (from Start and from CleanerGameStep) from
		// adding a second AudioSource.
		if (_audioSource == null) _audioSource = gameObject.AddComponent<AudioSource>();
		_audioSource.loop = true;
		_audioSource.playOnAwake = false;
		_audioSource.clip = Resources.Load<AudioClip>("Sounds/CleanerLoop");
	}

	[ContextMenu("Open")]
	public void Open() {
		transform.DOLocalMove(OpenPoint, 1f).SetEase(Ease.OutBack).OnComplete(OnOpened);
	}

	[ContextMenu("Close")]
	public void Close() {
		// The collider goes off at once so the tool cannot be grabbed while sliding away.
		_collider2D.enabled = false;
		transform.DOLocalMove(ClosePoint, 1f).SetEase(Ease.InBack).OnComplete(OnClose);
	}

	public void Clear() {
		Opened = null;
		Closed = null;
	}

	void OnClose() {
		if (Closed != null) {
			Closed();
		}
		_collider2D.enabled = false;
	}

	void OnOpened() {
		if (Opened != null) {
			Opened();
		}
		_collider2D.enabled = true;
	}

	private void OnMouseDown() {
		var mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		mousePosition.z = transform.position.z;
		_offset = mousePosition - transform.position;
		Effect.SetActive(true);
		_isActive = true;
		// Completing a pending release fade runs its OnComplete, which stops the sound and resets
		// pitch and volume to 1 before Play restarts the loop.
		_audioSource.DOKill(true);
		_audioSource.Play();
	}

	private void OnMouseDrag() {
		// If Close or Kachenie turned the collider off mid-drag, collecting stops and the tool
		// stays where it is.
		if (!_collider2D.enabled) {
			_isActive = false;
			return;
		}

		var mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		mousePosition.z = transform.position.z;
		transform.position = mousePosition - _offset;
	}

	private void OnMouseUp() {
		_audioSource.DOPitch(0.6f, 0.5f);
		// Pitch falls to 0.6 and volume to 0.3 over 0.5 s; then the sound stops and both reset, so
		// the next press starts normally.
		_audioSource.DOFade(0.3f, 0.5f).OnComplete(() => { _audioSource.Stop(); _audioSource.pitch = 1f; _audioSource.volume = 1f; });

		_isActive = false;
		// If the collider is already off, there is no return trip and Effect is left as is.
		if (!_collider2D.enabled) return;
		Effect.SetActive(false);
		_collider2D.enabled = false;
		// SetSpeedBased makes 2.5 a speed, so a tool 1 unit away returns in 0.4 s and re-enables
		// its collider on arrival.
		transform.DOLocalMove(OpenPoint, 2.5f).SetEase(Ease.Linear).SetSpeedBased(true).OnComplete(OnStartPoint);
	}

	void Update() {
		if (!_isActive) return;

		var hits = Physics2D.OverlapCircleAll(InteractCenter.position, 0.3f, LayerMask.GetMask("sore"));

		foreach (var hit in hits) {
			var waterController = hit.GetComponent<WaterController>();
			// Water objects are taken only when UnderCleaner returns true; every other hit is
			// always taken.
			if (waterController != null && !waterController.UnderCleaner()) {
				continue;
			}
			var sore = hit;
			if (waterController != null) {
				waterController.WaterSprite.DOColor(Color.clear, 0.5f);
			}
			// Each iteration captures its own sore, so every completed pull destroys and reports
			// exactly its own object.
			sore.transform.DOMove(InteractCenter.position, 0.5f).OnComplete(() => { Destroy(sore.gameObject); (GameController.instance.CurrentStep as CleanerGameStep).SoreCollected(); });
			// With its collider disabled, a sore drops out of later overlap results and is not
			// pulled or counted twice during its 0.5 s tween.
			sore.enabled = false;
			sore.transform.DOScale(Vector3.one * 0.3f, 0.5f);
		}
	}

	void OnStartPoint() {
		_collider2D.enabled = true;
	}

	public void Kachenie() {
		_collider2D.enabled = false;
		_animation.Play("kachanieCleaner");
		// Invoke finds EndKachanie by its string name, so renaming that method silently breaks the
		// re-enable.
		Invoke("EndKachanie", 0.75f);
	}

	void EndKachanie() {
		_collider2D.enabled = true;
	}
}
