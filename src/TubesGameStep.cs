/*
 * Counts tubes placed through TubeController. Once TubesCount is reached, it fills every entry of
 * Bones, waits half a second and advances to the next step. Beginning the step enables every Bones
 * collider and hides the toolbar.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class TubesGameStep : GameStep
{
    public int TubesCount;
    public TubeController[] Bones;
    private int _tubes;

    protected override void OnStepBegin()
    {
        for (int i = 0; i < Bones.Length; i++)
        {
            Bones[i].Collider.enabled = true;
        }

        RestoreAllInstruments = false;
        GameController.instance.ScreeUiController.AnimateToolbarOnly(ScreeUIController.UI.Hide);

    }

    public void PlaceTube(Transform tube)
    {
        // The tween is speed-based, so the tube moves at 30 units per second to its parent's
        // origin.
        tube.DOLocalMove(Vector3.zero, 30f).SetSpeedBased(true);
        _tubes++;

        if (_tubes >= TubesCount)
        {
            StartCoroutine(WaitEnd());
        }
    }

    IEnumerator WaitEnd()
    {
        for (int i = 0; i < Bones.Length; i++)
        {
            Bones[i].Fill();
        }
        yield return new WaitForSeconds(0.5f);
        GameController.instance.NextStep();
    }

    protected override void OnStepEnd()
    {
        base.OnStepEnd();
        
    }
}
