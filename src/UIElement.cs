/*
 * Acts as a sprite-based button with an optional border animation. Init caches its components. If
 * a BorderAnimateController is present, Init links it back to this element, places it at B and
 * records its total time. A click fires ButtonEventImediate at once, plays the Animation, and
 * fires ButtonEvent 0.2 s later. CompleteAnimateBorder raises OnCompleteBorder for listeners until
 * ClearOnCompleteAnimateBorder removes them.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIElement : MonoBehaviour {
	private SpriteRenderer _spriteRenderer;
	private Animation _animation;

	[SerializeField] private BorderAnimateController _borderAnimateController;
	public float BorderAnimateTime;
	public Collider2D Collider;
	public Button.ButtonClickedEvent ButtonEvent;
	public Button.ButtonClickedEvent ButtonEventImediate;

	public void Init() {
		_animation = GetComponent<Animation>();
		Collider = GetComponent<Collider2D>();
		_spriteRenderer = GetComponent<SpriteRenderer>();
		_borderAnimateController = GetComponent<BorderAnimateController>();
		if (_borderAnimateController != null) {
			_borderAnimateController.UiElement = this;
			_borderAnimateController.TransformProp = transform;
			_borderAnimateController.InitPoints();
			_borderAnimateController.SetToB();
			// Total border time is animation plus wait; for example, 0.4 plus 0.1 gives 0.5 s.
			BorderAnimateTime = _borderAnimateController.AnimateTime + _borderAnimateController.WaitTime;
		}
	}

	public void AnimateBorder(ScreeUIController.UI mode) {
		if (_borderAnimateController != null) {
			// Any mode other than Show animates the border out.
			if (mode == ScreeUIController.UI.Show) {
				_borderAnimateController.AnimateToScreen();
			}
			else {
				_borderAnimateController.AnimateOutScreen();
			}
		}
	}

	public void Block(bool isBlock) {
		if (isBlock) {
			// The gray tint is visual only; the collider and click events are not touched.
			_spriteRenderer.color = Color.gray;
		}
		else {
			_spriteRenderer.color = Color.white;
		}
	}

	public event System.Action OnCompleteBorder;

	public void CompleteAnimateBorder() {
		if (OnCompleteBorder != null) {
			OnCompleteBorder();
		}
	}

	public void OnMouseUpAsButton() {
		if (ButtonEventImediate != null) {
			ButtonEventImediate.Invoke();
		}
		if (_animation != null) {
			_animation.Play();
		}
		// The coroutine runs even without an Animation, so ButtonEvent always fires 0.2 s after
		// the click.
		StartCoroutine(WaitAnimation());
	}

	private IEnumerator WaitAnimation() {
		yield return new WaitForSeconds(0.2f);
		if (ButtonEvent != null) {
			ButtonEvent.Invoke();
		}
	}

	public void ClearOnCompleteAnimateBorder() {
		// Removes every listener at once so the next border completion notifies no one.
		OnCompleteBorder = null;
	}
}
