/*
 * Stapler step whose begin does nothing; at end it drops its sprite references and unloads assets
 * no longer referenced.
 */
using UnityEngine;

[System.Serializable]
public class StaplerGameStep : GameStep {
	public Sprite RazrezEndSprite;

	protected override void OnStepFinished() {
		base.OnStepFinished();
	}

	protected override void OnStepBegin() {
	}

	protected override void OnStepEnd() {
		RazrezEndSprite = null;
		// The cast requires every handler in this step to be a HandlerStapler.
		foreach (var item in Handlers) {
			((HandlerStapler)item).Razrez = null;
		}
		Resources.UnloadUnusedAssets();
	}
}
