/*
 * Lets the player drag a bone piece off the tray (BonesPodnosController, reached through
 * GameController.instance as IBonesPodnos) and drop it. On press it closes the tray, detaches
 * itself and pulses the Target hint. On release it asks the current BonesGameStep whether the drop
 * is close enough. If so, the step places the part. If not, the tray reopens and the piece tweens
 * back to the tray's bone slot and is parented to the tray again. The collider stays off during
 * that return, which blocks drags until OnMovedEnd.
 */
using UnityEngine;
using DG.Tweening;

public class BoneController : MonoBehaviour {
	public SpriteRenderer Target;
	public AudioClip Take;
	public AudioClip Put;
	public AudioClip Return;

	/// <summary>
	/// Gap between the cursor's world point and the piece, taken on press and subtracted on drag so
	/// the piece does not jump under the cursor.
	/// </summary>
	private Vector3 _offset;
	private Collider2D _collider2D;

	private void Start() {
		Init();
	}

	public void Init() {
		_collider2D = GetComponent<Collider2D>();
		_collider2D.enabled = true;
	}

	private void OnMouseDown() {
		var mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// The z from ScreenToWorldPoint is not the piece's z, so it is replaced to keep the offset
		// in the XY plane only.
		mousePosition.z = transform.position.z;
		_offset = mousePosition - transform.position;

		(GameController.instance as IBonesPodnos).BonesPodnosController.Close();
		// Once detached, the tray's Close tween no longer carries the piece away from the cursor.
		transform.parent = null;

		if (Target) {
			// DOKill(true) completes running tweens first, so a repeated grab starts from final
			// values instead of stacking a second endless yoyo.
			Target.DOKill(true);
			Target.transform.DOKill(true);
			Target.DOColor(new Color(1, 1, 1, 0.5f), 0.5f);
			Target.transform.localScale = Vector3.one * 0.9f;
			// With -1 loops and Yoyo, the hint pulses between 0.9 and 1 until OnMouseUp kills it.
			Target.transform.DOScale(Vector3.one, 0.5f).SetLoops(-1, LoopType.Yoyo);
		}

		Sound.PlayClip(Take);
	}

	private void OnMouseDrag() {
		if (!_collider2D.enabled) return;

		var mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		mousePosition.z = transform.position.z;
		mousePosition -= _offset;

		// Z is set to 0.1 less than the tray's z while dragging.
		mousePosition.z = (GameController.instance as IBonesPodnos).BonesPodnosController.transform.position.z - 0.1f;

		transform.position = mousePosition;
	}

	private void OnMouseUp() {
		if (Target) {
			Target.DOKill(true);
			Target.transform.DOKill(true);
			Target.DOColor(new Color(1, 1, 1, 0f), 0.5f);
			Target.transform.DOScale(Vector3.one * 0.9f, 0.5f);
		}

		// The step judges the drop by its own current bone part and target, not by this object's
		// position.
		var step = GameController.instance.CurrentStep as BonesGameStep;
		if (step.IsBoneCloseEnough()) {
			step.PlaceBone();
			Sound.PlayClip(Put);
		}
		else {
			(GameController.instance as IBonesPodnos).BonesPodnosController.Open();
			MoveToStartPoint();
		}
	}

	private void MoveToStartPoint() {
		var pos = (GameController.instance as IBonesPodnos).BonesPodnosController.GetBoneTargetPosition();
		// With the collider off, OnMouseDrag returns early and new clicks are ignored until the
		// tween ends.
		_collider2D.enabled = false;
		this.transform.parent = null;
		// The target comes from the tray's open point, so the piece heads to where the slot will
		// be even while the tray is still opening.
		transform.DOMove(pos, 0.5f).SetEase(Ease.Linear).OnComplete(OnMovedEnd);
	}

	private void OnMovedEnd() {
		// Parented to the tray again, the piece rides along with later Open and Close tweens.
		transform.parent = (GameController.instance as IBonesPodnos).BonesPodnosController.transform;
		_collider2D.enabled = true;
		Sound.PlayClip(Return);
	}
}
