/*
 * Begins like the base step, then hides the toolbar with RestoreAllInstruments off.
 */
using UnityEngine;

public class HomutGameStep : GameStep {
	protected override void OnStepBegin() {
		base.OnStepBegin();
		RestoreAllInstruments = false;
		GameController.instance.ScreeUiController.AnimateToolbarOnly(ScreeUIController.UI.Hide);
	}
}
