/*
 * Spreads ointment along a swipe. As the stroke total grows, the Ointments objects switch on one
 * by one with a sound, and at 1500 pixels the SpritesList renderers fade to clear. Completion
 * needs both the inherited distance rule and a finished fade.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class HandlerOintment : HandlerSwipe
{
    public List<SpriteRenderer> SpritesList;
    public List<GameObject> Ointments;
    private AudioClip _clip;
    public override float MaxDistance
    {
        get { return 1500f; }
    }

    private void Awake()
    {
        _clip = Resources.Load<AudioClip>("Sounds/Oinment");
    }

    private bool isComplete;
    public override bool IsComplete
    {
        // isComplete is set only in the fade callback, so the step cannot advance during the 0.5 s
        // fade.
        get { return base.IsComplete && isComplete; }
    }
    
    private void OnMouseEnter()
    {
        OnMouseDown();
    }

    private void OnMouseOver()
    {
        if (Input.GetMouseButton(0))
        {
            OnMouseDrag();
        }
    }

    private void OnMouseExit()
    {
        if (Input.GetMouseButton(0))
        {
            OnMouseUp();
        }
    }

    protected override void OnSwipe(Vector2 delta)
    {
        if (_distance >= MaxDistance)
        {
            for (int i = 0; i < SpritesList.Count; i++)
            {
                var fade = SpritesList[i].DOColor(Color.clear, 0.5f);
                if (i == 0)
                {
                    fade.OnComplete(() =>
                    {
                        isComplete = true;
                        GameController.instance.CurrentStep.CheckIfComplete();
                    });
                }
            }
        }
        else
        {
            // The thresholds split MaxDistance into Count + 1 parts: with 3 objects the step is
            // 375, so they appear at 375, 750 and 1125 pixels.
            float step = MaxDistance / (Ointments.Count + 1);

            for (int i = 0; i < Ointments.Count; i++)
            {
                bool isActive = _distance >= ((i + 1) * step);
                // The sound plays only when an object turns on, not on every drag while it stays
                // on.
                if (isActive && !Ointments[i].activeSelf)
                {
                    Sound.PlayClip(_clip);
                }
                Ointments[i].SetActive(isActive);

            }
        }
    }

}
