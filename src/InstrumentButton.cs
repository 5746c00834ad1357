/*
 * A toolbar button for picking an instrument; Init must run before anything else. Init caches
 * components and loads the icon sprite for InstrumentType, the pink background and the two sounds.
 * A tap on the button for GameController.instance.NeedToSelectInstrument fires ButtonEvent, locks
 * every button, shows the Blocker, sends the other buttons off screen and animates the icon. A
 * wrong tap plays a sound and shakes the right button instead. SetButton returns a button to its
 * idle state.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class InstrumentButton : MonoBehaviour
{
    public Instrument InstrumentType;
    private SpriteRenderer _bgSpriteRenderer;
    private SpriteRenderer _iconSpriteRenderer;

    [Serializable]
    public class ButtonClickedEvent:UnityEvent<Instrument>
    {}
    public ButtonClickedEvent ButtonEvent;


    private Collider2D _collider;
    private Animation _animation;
    public Animation AnimationProp {
        get { return _animation; }
    }

    /// <summary>
    /// Set once the right instrument is chosen; taps are ignored until SetButton clears it.
    /// </summary>
    public bool _isActive = false;


    private AudioClip WrongInstrument;

    private AudioClip RightInstrument;

    public void Init()
    {
        // c_anim is reassigned here from this object's BorderAnimateController, replacing any
        // inspector value.
        c_anim = GetComponent<BorderAnimateController>();
        _collider = GetComponent<Collider2D>();
        _bgSpriteRenderer = GetComponent<SpriteRenderer>();
        _iconSpriteRenderer = transform.GetChild(0).GetComponent<SpriteRenderer>();

        _animation = GetComponent<Animation>();

        #region icon

        string iconNum = string.Empty;
        switch (InstrumentType)
        {
            case Instrument.Scissors:
                iconNum = "3";
                break;
            case Instrument.Tweezers:
                iconNum = "7";
                break;
            case Instrument.Stapler:
                iconNum = "5";
                break;
            case Instrument.Lighter:
                iconNum = "4";
                break;
            case Instrument.Ointment:
                iconNum = "2";
                break;
        }

        // Each listed instrument maps to a sprite name under Instruments/ in Resources.
        _iconSpriteRenderer.sprite = Resources.Load<Sprite>("Instruments/" + iconNum);
        #endregion
        
        #region bg
        _bgSpriteRenderer.sprite = GameController.instance.PinkInstrumentButton;
        #endregion

        WrongInstrument = Resources.Load<AudioClip>("Sounds/Wrong Instrument");
        RightInstrument = Resources.Load<AudioClip>("Sounds/Right Instrument");
    }

    public void OnMouseUpAsButton()
    {
        if (_isActive)
        {
            return;
        }

        if (GameController.instance.NeedToSelectInstrument == InstrumentType)
        {
            Sound.PlayClip(RightInstrument);

            _iconSpriteRenderer.transform.DORewind();
            _iconSpriteRenderer.transform.DOKill();

            if (ButtonEvent != null)
            {
                ButtonEvent.Invoke(InstrumentType);
            }

            // Every collider, this one included, is disabled so that no further tap lands while
            // the selection animates.
            foreach (var otherButton in GameController.instance.AllInstruments)
            {
                otherButton._collider.enabled = false;
            }

            GameController.instance.Blocker.SetActive(true);

            foreach (var otherButton in GameController.instance.AllInstruments)
            {
                if (otherButton == this)
                {
                    continue;
                }

                otherButton.GetComponent<BorderAnimateController>().AnimateOutScreen();
            }

            // Moves the icon 0.1 units left over 0.5 s; OnIconMoved then starts the idle bob.
            _iconSpriteRenderer.transform.DOLocalMove(_iconSpriteRenderer.transform.localPosition + 0.1f * Vector3.left, 0.5f).SetEase(Ease.Linear)
                .OnComplete(OnIconMoved);
            c_anim.f_DoneWait();
            
            _isActive = true;
        }
        else
        {
            Sound.PlayClip(WrongInstrument);
            f_SaetInstrument();
        }
    }

    public void f_SaetInstrument() {
        // Finds the button for the needed instrument and shakes it. That button's collider stays
        // off for 0.75 s, until EndKachanie turns it back on; Invoke finds that method by its
        // name. The wait-animation calls go to this button's own BorderAnimateController.
        if (GameController.instance.NeedToSelectInstrument != InstrumentType) {
            foreach (var otherButton in GameController.instance.AllInstruments)
            {
                if (otherButton.InstrumentType == GameController.instance.NeedToSelectInstrument)
                {
                    c_anim.f_DoneWait();
                    otherButton._collider.enabled = false;
                    otherButton.AnimationProp.Play("kachanieKnopki");
                    otherButton.Invoke("EndKachanie", 0.75f);
                    c_anim.f_StartWait();

                    return;
                }
            }
            // Reached only when no button holds the needed instrument; on a CleanerGameStep the
            // cleaner controller plays its own shake.
            CleanerGameStep curstep = GameController.instance.CurrentStep as CleanerGameStep;
                if (curstep != null)
                    curstep.CleanerController.Kachenie();
        }
    }

    

    public void f_Wait() {
        if (GameController.instance.NeedToSelectInstrument == InstrumentType)
        {
            this.AnimationProp.Play("kachanieKnopki");
            this.Invoke("EndKachanie", 0.75f);
        }
    }

    void EndKachanie()
    {
        _collider.enabled = true;
    }

    private void OnIconMoved()
    {
        _bgSpriteRenderer.sprite = GameController.instance.YellowInstrumentButton;
        
        // Loops a 0.03-unit move to the right and back forever (-1 loops, yoyo) until SetButton
        // kills it.
        _iconSpriteRenderer.transform.DOLocalMove(_iconSpriteRenderer.transform.localPosition - 0.03f * Vector3.left, 0.5f)
            .SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);

    }

    public void SetButton()
    {
        _iconSpriteRenderer.transform.DORewind();
        _iconSpriteRenderer.transform.DOKill();

        if (_isActive)
        {
            // Subtracting 0.1 × left moves the icon 0.1 right, undoing the selection move once the
            // loop has been rewound to its start.
            _iconSpriteRenderer.transform.DOLocalMove(_iconSpriteRenderer.transform.localPosition - 0.1f * Vector3.left, 0.5f)
                .SetEase(Ease.Linear);
        }

        _collider.enabled = true;
        _bgSpriteRenderer.sprite = GameController.instance.PinkInstrumentButton;
        _isActive = false;
    }

    public BorderAnimateController c_anim;

}
