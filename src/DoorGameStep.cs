/*
 * Pulses every handler's scale up to 1.1 and back over 0.5 s at the start of the door step, then
 * hides the toolbar without restoring instruments.
 */
using UnityEngine;
using DG.Tweening;

public class DoorGameStep : GameStep {
	protected override void OnStepBegin() {
		base.OnStepBegin();
		for (int i = 0; i < Handlers.Count; i++) {
			var seq = DOTween.Sequence();
			seq.Append(Handlers[i].transform.DOScale(1.1f, 0.25f));
			seq.Append(Handlers[i].transform.DOScale(1f, 0.25f));
		}
		RestoreAllInstruments = false;
		GameController.instance.ScreeUiController.AnimateToolbarOnly(ScreeUIController.UI.Hide);
	}
}
