/*
 * Counts down MusorCount as MusorController reports collections. At zero it closes the
 * PodnosController and advances once it has closed.
 */
using System;
using UnityEngine;

public class TweezersGameStep : GameStep
{
    public int MusorCount;

    public PodnosController PodnosController;
    
    public void SoreCollected()
    {
        MusorCount--;
        if (MusorCount == 0)
        {
            // Subscribing before Close catches the Closed event, and Clear in the handler removes
            // the subscription again.
            PodnosController.Closed += OnPodnosClosed;
            PodnosController.Close();
        }
    }

    void OnPodnosClosed()
    {
        PodnosController.Clear();
        GameController.instance.NextStep();
    }

    protected override void OnStepBegin()
    {
        base.OnStepBegin();
        if (Object != null)
        {
            // Re-enables the MusorController components under Object.
            MusorController[] controllers = Object.GetComponentsInChildren<MusorController>();
            for (int i = 0; i < controllers.Length; i++)
            {
                controllers[i].enabled = true;
            }
        }

    }

    protected override void OnStepEnd()
    {
        base.OnStepEnd();
    }
}
