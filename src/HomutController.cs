/*
 * Reacts once to a click: plays the screw sound, turns Gear a full circle and moves both Vint
 * transforms to local x 0.05 over one second. Over two seconds it fades the oil particle emission
 * and its audio to zero. IsComplete becomes true when Vint2's move ends, and the step is then
 * asked to check.
 */
using UnityEngine;
using DG.Tweening;

public class HomutController : HandlerBase {
	[SerializeField]
	private Transform Gear;
	[SerializeField]
	private Transform Vint1;
	[SerializeField]
	private Transform Vint2;
	[SerializeField]
	private ParticleSystem _oil;
	private bool _clicked;
	private bool _complete;

	public AudioClip Screw;
	public AudioClip ShakeClip;

	private AudioSource _audioSource;

	private void Awake() {
		_audioSource = _oil.GetComponent<AudioSource>();
	}

	public void OnMouseUpAsButton() {
		// The _clicked flag makes every later click do nothing.
		if (_clicked) return;
		_clicked = true;
		Sound.PlayClip(Screw);
		
		Gear.DOLocalRotate(Vector3.forward * 360f, 1f, RotateMode.WorldAxisAdd);
		Vint1.DOLocalMoveX(.05f, 1f);
		Vint2.DOLocalMoveX(.05f, 1f).OnComplete(()=> { _complete = true; GameController.instance.CurrentStep.CheckIfComplete(); });
	    var emission = _oil.emission;
	    // The getter and setter lambdas tween the emission multiplier from its current value to 0
	    // over 2 s.
	    DOTween.To(() => emission.rateOverTimeMultiplier, (value) => emission.rateOverTimeMultiplier = value, 0, 2);
	    _audioSource.DOFade(0, 2).OnComplete(_audioSource.Stop);
    }

	public void Shake() {
		Sound.PlayClip(ShakeClip);
		transform.DOShakeScale(0.5f, 1, 10, 90, true);
	}

	public override bool IsComplete {
		get {
			return _complete;
		}
	}
}
