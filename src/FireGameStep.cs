/*
 * A game step whose begin and end hooks do nothing, and whose finish defers entirely to GameStep.
 */
using System;
using DG.Tweening;
using UnityEngine;

[Serializable]
public class FireGameStep : GameStep
{
    protected override void OnStepFinished()
    {
        base.OnStepFinished();
    }



    protected override void OnStepBegin()
    {
    }

    protected override void OnStepEnd()
    {
    }
}
