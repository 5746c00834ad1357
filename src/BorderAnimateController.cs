/*
 * Slides one instrument button between two points: an on-screen rest point and a second point
 * shifted by OffSet. Callers first set TransformProp, then call InitPoints, then SetToA or SetToB,
 * then the Animate methods. Each move runs as a coroutine that waits WaitTime and then tweens
 * linearly. On completion the tween flips the state and notifies UiElement. While the button sits
 * on screen and its instrument is inactive, a repeating timer calls the instrument's f_Wait. A
 * static counter shared by all buttons tracks outgoing moves so the blocker can be released once
 * the last one lands.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;
using UnityEngine.Assertions;
using UnityEngine.Serialization;

public enum BorderAnimatinoState{PointA,PointB}
public class BorderAnimateController : MonoBehaviour
{
    public InstrumentButton c_instrument;
    
    public float WaitTime;
    public float AnimateTime;
    
    public Vector3 OffSet;
    /// <summary>
    /// _pointA is the position captured in InitPoints, and _pointB adds OffSet to it; for example,
    /// A (0, -4, 0) with OffSet (0, -3, 0) gives B (0, -7, 0).
    /// </summary>
    private Vector3 _pointA;
    private Vector3 _pointB;

    private Transform _transform;

    /// <summary>
    /// OnComplete flips this after every finished move, so it names the point the button most
    /// recently reached.
    /// </summary>
    private BorderAnimatinoState _state;

    public UIElement UiElement;
    public Transform TransformProp
    {
        get { return _transform; }
        set { _transform = value; }
    }

    /// <summary>
    /// Reads _transform, so TransformProp must be assigned before this call.
    /// </summary>
    public void InitPoints()
    {
        c_instrument = GetComponent<InstrumentButton>();
        // Moves of a scene left mid-move never complete, so each scene's buttons count anew.
        _animatingButtons = 0;
        
       _pointA = _transform.position;
       _pointB = _pointA + OffSet;
    }

    public void SetToA()
    {
        _transform.position = _pointA;
        _state = BorderAnimatinoState.PointA;
    }
    public void SetToB()
    {
        _transform.position = _pointB;
        _state = BorderAnimatinoState.PointB;
    }
    
    public void Animate()
    {

       Debug.LogError("Animate");
        if (_state == BorderAnimatinoState.PointA)
        {
            StartCoroutine(AnimateEnumerator(_pointB));
        }
        else if (_state == BorderAnimatinoState.PointB)
        {
            StartCoroutine(AnimateEnumerator(_pointA));
        }
    }

    public void AnimateToScreen()
    {
        if (_animationIsPlaying)
        {
            return;
        }
        // State A means the button is already on screen, so the call does nothing.
        if (_state == BorderAnimatinoState.PointA)
        {
            return;
        }


        // Once GameController has no current step left, a request to show the button sends it out
        // instead.
        if (GameController.instance != null && GameController.instance.CurrentStep == null)
        {
            AnimateOutScreen();
            return;
        }
        
        StartCoroutine(AnimateEnumerator(_pointA));
    }

    public void AnimateOutScreen()
    {
        if (_animationIsPlaying)
        {
            return;
        }
        
        if (_state == BorderAnimatinoState.PointB)
        {
            return;
        }
        
        // Counted before the move starts; OnComplete decrements the count and turns the blocker
        // off when it reaches zero.
        _animatingButtons++;
        
        if (GameController.instance != null)
        {
           GameController.instance.Blocker.SetActive(true); 
        }
        
      
        StartCoroutine(AnimateEnumerator(_pointB));
    }
   /// <summary>
   /// Static and shared by every BorderAnimateController, so it counts outgoing moves across all
   /// buttons.
   /// </summary>
   private static int _animatingButtons = 0;

    private IEnumerator AnimateEnumerator(Vector3 To)
    {
        // Stops any running idle timer and clears rotation, so every move starts from an unrotated
        // button.
        f_DoneWait();
        _animationIsPlaying = true;
        yield return new WaitForSeconds(WaitTime);
        _transform.DOMove(To, AnimateTime).SetEase(Ease.Linear).OnComplete(OnComplete);

        // The idle timer starts only for moves back on screen.
        if (To == _pointA)
        {
            f_StartWait();
        }
    }
    public void f_StartWait()
    {
        if (c_instrument != null && !c_instrument._isActive)
        {
            // The timer is started and stopped by name so that f_DoneWait can cancel it by the
            // same string.
            StopCoroutine("IEWait");
            StartCoroutine("IEWait");
        }
    }

    public void f_DoneWait()
    {
        StopCoroutine("IEWait");
        transform.localRotation = Quaternion.identity;
    }
    
    /// <summary>
    /// Repeats every 5 seconds while the instrument stays inactive: it waits 2 s, calls f_Wait,
    /// waits 3 s, then restarts itself.
    /// </summary>
    IEnumerator IEWait()
    {

        yield return new WaitForSeconds(2f);
        if (!c_instrument._isActive)
        {
            c_instrument.f_Wait();
            yield return new WaitForSeconds(3f);
            StartCoroutine("IEWait");
        }
    }

    private bool _animationIsPlaying;
    /// <summary>
    /// Runs when the DOMove finishes, so _animationIsPlaying blocks new show or hide requests until
    /// then.
    /// </summary>
    private void OnComplete()
    {
        // Only outgoing moves (from PointA) were counted.
        if (_state == BorderAnimatinoState.PointA && _animatingButtons > 0)
        {
            _animatingButtons--;
            if (_animatingButtons == 0 && GameController.instance != null)
            {
                GameController.instance.Blocker.SetActive(false);
            }
        }
        _animationIsPlaying = false;
        UiElement.CompleteAnimateBorder();
        if (_state == BorderAnimatinoState.PointA)
        {
            _state = BorderAnimatinoState.PointB;
            
        }
        else if (_state == BorderAnimatinoState.PointB)
        {
            _state = BorderAnimatinoState.PointA;
        }
    }
}
