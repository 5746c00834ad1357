/*
 * Places the staples in Scobs in order, by tap or by hold. A press released within 0.5 s places
 * one. Holding places the first after 1 s and then one every 0.5 s from Update. The base class's
 * swipe tracking is not used, and completion means every staple is placed.
 */
using System.Collections.Generic;
using UnityEngine;

public class HandlerStapler : HandlerSwipe
{
    public SpriteRenderer Razrez;
    public List<GameObject> Scobs;
    public Sprite SoreClosed;
    private AudioClip _place;

    private void Awake()
    {
        _place = Resources.Load<AudioClip>("Sounds/Stapler");
    }


    public override bool IsComplete
    {
        get { return _curScoba >= Scobs.Count; }
    }


    private int _curScoba;


    private float _pressTime;
    private float _nextScobaTime;

    private float _scobaLeft;

    protected override void OnMouseDown()
    {
        _pressTime = Time.time;
        _nextScobaTime = Time.time + 1f;
        _scobaLeft = 0;
    }

    protected override void OnMouseDrag()
    {
    }

    protected override void OnMouseUp()
    {
        if (Time.time - _pressTime < 0.5f) PlaceScob();
        _nextScobaTime = 0;
        _scobaLeft = 0;
    }

    private void OnMouseExit()
    {
        _pressTime = 0;
        // Leaving keeps the time left before the next staple: an exit at 10.6 s with the next
        // staple due at 11 s stores 0.4 s, and entering again resumes with that delay.
        _scobaLeft = _nextScobaTime - Time.time;
        _nextScobaTime = 0;
    }

    private void OnMouseEnter()
    {
        if (_scobaLeft <= 0)
            return;

        _nextScobaTime = Time.time + _scobaLeft;
        _scobaLeft = 0;
    }

    private void PlaceScob()
    {
        if (_curScoba >= Scobs.Count) return;
        Scobs[_curScoba].SetActive(true);
        Sound.PlayClip(_place);

        _curScoba++;

        if (_curScoba == Scobs.Count)
        {
            // The cast requires the current step to be a StaplerGameStep; its end sprite takes
            // precedence over SoreClosed.
            Sprite closedSprite =((StaplerGameStep) GameController.instance.CurrentStep).RazrezEndSprite;
            if (closedSprite == null)
            {

                closedSprite = SoreClosed;
            }
            Razrez.sprite = closedSprite;
        }

        GameController.instance.CurrentStep.CheckIfComplete();
    }

    private void Update()
    {
        // A _nextScobaTime of 0 means no hold timer is running.
        if (Time.time - _pressTime < 0.5f) return;
        if (Time.time > _nextScobaTime && _nextScobaTime > 0.0f)
        {
            PlaceScob();
            _nextScobaTime = Time.time + 0.5f;
        }
    }
}
