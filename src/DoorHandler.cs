/*
 * Replaces swipe input with a single click. The click triggers the Open or Close animation, and
 * 0.5 s later marks the handler complete and asks the current step to check completion.
 */
using UnityEngine;
using System.Collections;

public class DoorHandler : HandlerSwipe {
	public Animator Animator;
	public AudioClip DoorSound;
	private bool _isComplete = false;
	public bool Open = true;

	protected override void OnMouseDown() { }
	protected override void OnMouseDrag() { }
	protected override void OnMouseUp() { }

	public override bool IsComplete {
		get {
			return _isComplete;
		}
	}

	void OnMouseUpAsButton()
	{
		// Turning the collider off first stops a second click from triggering the animation again.
		Collider.enabled = false;
		if (Open)
		{
			Animator.SetTrigger("Open");
			Sound.PlayClip(DoorSound);
		}
		else
		{
			Animator.SetTrigger("Close");
		}
		StartCoroutine(OnAnimEnd());
	}

	IEnumerator OnAnimEnd() {
		yield return new WaitForSeconds(.5f);
		_isComplete = true;
		GameController.instance.CurrentStep.CheckIfComplete();
	}
}
