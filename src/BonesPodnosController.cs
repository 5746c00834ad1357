/*
 * Slides a tray between a closed and an open local point and raises Opened or Closed when each
 * tween finishes. Open can take a bone transform. It parents that bone to the tray at a fixed
 * offset and shows it before sliding, so the bone rides in with the tray. GetBoneTargetPosition
 * gives the world point of that slot once the tray is fully open.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class BonesPodnosController : MonoBehaviour {
	public event Action Opened;
	public event Action Closed;

	Vector3 ClosePoint = new Vector3(0f, -0.5f, -5f);
	Vector3 OpenPoint = new Vector3(0f, 0.15f, -5f);
	/// <summary>
	/// Local slot for a carried bone; Open and GetBoneTargetPosition both use it.
	/// </summary>
	Vector3 _offsetBonePos = new Vector3(0, .228f, -.1f);

	private AudioClip _clip;
	public Vector3 GetBoneTargetPosition() {
		// Converting OpenPoint through the parent gives the tray's open position whatever its
		// current tween state; the slot offset is added in tray space.
		return transform.parent.TransformPoint(OpenPoint) + transform.TransformVector(_offsetBonePos);
	}

	private void Start() {
		Init();
	}

	public void Init() {
		transform.localPosition = ClosePoint;
		_clip = Resources.Load<AudioClip>("Sounds/BonesPodnos");
	}

	[ContextMenu("Open")]
	public void Open(Transform bone = null) {
		float duration = 0.5f;
		if (bone != null) {
			bone.SetParent(transform);
			bone.localPosition = _offsetBonePos;
			bone.gameObject.SetActive(true);
			// With a bone loaded the slide takes 0.75 s instead of 0.5 s.
			duration = 0.75f;
		}
		transform.DOLocalMove(OpenPoint, duration).SetEase(Ease.OutBack).OnComplete(OnOpened);

		Sound.PlayClip(_clip);
	}

	[ContextMenu("Close")]
	public void Close() {
		transform.DOLocalMove(ClosePoint, 0.5f).SetEase(Ease.InBack).OnComplete(OnClose);
	}

	void OnClose() {
		if (Closed != null) {
			Closed();
		}
	}

	void OnOpened() {
		if (Opened != null) {
			Opened();
		}
	}

	public void Clear() {
		// Setting the events to null inside the declaring class drops all subscribers at once.
		Opened = null;
		Closed = null;
	}
}
