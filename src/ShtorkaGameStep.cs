/*
 * A game step that hides the screen UI and fades SpriteRenderer from clear to black. While the
 * screen is black it changes scene through GameController and toggles the listed objects, then
 * fades back to clear, shows the UI and advances. Each phase starts from the previous tween's
 * OnComplete.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ShtorkaGameStep :GameStep
{
    public bool DoNotToggleUIOnStepEnd = false;
    public SpriteRenderer SpriteRenderer;

    public int NextScene;
    public List<GameObject> ObjectsToDeactivate;
    public List<GameObject> ObjectsToActivate;

    protected override void OnStepBegin()
    {
        GameController.instance.ScreeUiController.Animate(ScreeUIController.UI.Hide);
        Object.SetActive(true);
        SpriteRenderer.color = Color.clear;

        SpriteRenderer.DOColor(Color.black, 1).SetEase(Ease.Linear).OnComplete(ShtorkaOn);

        base.OnStepBegin();
    }

    private void ShtorkaOn()
    {
        GameController.instance.ChangeScene(NextScene);
        Object.SetActive(true);

        // Deactivation runs before activation, so an object in both lists ends up active.
        for (int i = 0; i < ObjectsToDeactivate.Count; i++)
        {
            ObjectsToDeactivate[i].SetActive(false);
        }
        
        for (int i = 0; i < ObjectsToActivate.Count; i++)
        {
            ObjectsToActivate[i].SetActive(true);
        }
        
        SpriteRenderer.DOColor(Color.clear, 1).SetEase(Ease.Linear).OnComplete(ShtorkaOff);
    }

    private void ShtorkaOff()
    {
        // The UI comes back only when m_duck is false.
        if (!GameController.instance.m_duck)
        {
            GameController.instance.ScreeUiController.Animate(ScreeUIController.UI.Show, null, DoNotToggleUIOnStepEnd);
        }
        Object.SetActive(false);
        GameController.instance.NextStep();
    }

    protected override void OnStepEnd()
    {
        base.OnStepEnd();
    }
}
