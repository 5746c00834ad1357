/*
 * Extends the game controller with one action that plays the default clip of each listed
 * Animation; the ContextMenu attribute also lets it be run from the component's menu in the
 * editor.
 */
using System.Collections.Generic;
using UnityEngine;

using DG.Tweening;

public class GirafeGameController : GameController
{
    public List<Animation> MechanicalPartsAnimations;

    [ContextMenu("Mechanical")]
    public void MechanicalAnimation()
    {
        foreach (Animation anim in MechanicalPartsAnimations)
        {
            anim.Play(anim.clip.name);
        }
    }
}
