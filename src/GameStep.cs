/*
 * A step of a guided procedure. Begin shows the step's object, enables every handler's collider,
 * fires StartEvent, optionally shows the toolbar and then calls the OnStepBegin hook. End
 * optionally hides the object, fires EndEvent and calls OnStepEnd. Handlers report progress by
 * calling CheckIfComplete on GameController.instance.CurrentStep, and the step moves to the next
 * one once every handler in Handlers says it is complete.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[Serializable]
public class GameStep : MonoBehaviour
{
    [Header("Toolbar")]
    public bool ToggleToolbarOnBegin;
    public bool ToggleToolbarOnEnd;
    [Space]
    public Instrument NeedInstrument;
    public GameObject Object;
    public List<HandlerBase> Handlers;
    private float _progress;
    public Button.ButtonClickedEvent StartEvent;
    public Button.ButtonClickedEvent EndEvent;

    public bool RestoreAllInstruments = true;
    public bool HideObjectOnEnd = true;

    protected virtual void OnStepFinished()
    {
        GameController.instance.NextStep();
    }

    public void Begin()
    {
        if (Object != null)
        {
            Object.SetActive(true);
        }

        // Swipe handlers switch their own collider off when they reach their distance, so enabling
        // the colliders here lets input reach them again each time the step begins.
        foreach (HandlerBase instrument in Handlers)
        {
            instrument.Collider.enabled = true;
        }

        if (StartEvent != null)
        {
            StartEvent.Invoke();
        }

        if (ToggleToolbarOnBegin)
        {
            GameController.instance.ScreeUiController.AnimateToolbarOnly(ScreeUIController.UI.Show);
        }

        OnStepBegin();
    }

    protected virtual void OnStepBegin()
    {

    }

    public void End()
    {
        if (HideObjectOnEnd && Object != null)
        {
            Object.SetActive(false);
        }

        if (EndEvent != null)
        {
            EndEvent.Invoke();
        }

        OnStepEnd();
    }

    protected virtual void OnStepEnd()
    {

    }

    public void CheckIfComplete()
    {
        // With an empty Handlers list the loop never runs, so the step advances at once.
        bool isComplete = true;

        foreach (var instrument in Handlers)
        {
            if (!instrument.IsComplete)
            {
                isComplete = false;
                break;
            }
        }

        if (isComplete)
        {
            GameController.instance.NextStep();
        }
    }
}
