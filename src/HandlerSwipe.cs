/*
 * Tracks a drag in screen pixels. Each drag frame adds the distance moved since the last position
 * to _distance, passes the movement to OnSwipe and may ask the current step to check completion.
 * Once the total reaches MaxDistance, the next drag disables the collider and ends the swipe.
 */
using UnityEngine;
using System;
using UnityEngine.Serialization;

public class HandlerSwipe : HandlerBase
{

    protected virtual bool CheckNextStepOnMouseDrag
    {
        get { return true; }
    }

    public override bool IsComplete
    {
        get
        {
            return _distance >= MaxDistance;
        }
    }
    
    protected float _distance;

    [FormerlySerializedAs("MaxDistance")]public float _maxDistance = 100f;
	public virtual float MaxDistance
	{
		get { return _maxDistance; }
		set { _maxDistance = value; }
	}

	/// <summary>
	/// Zero means no stroke is in progress: a press or an enter sets the position only in that
	/// case, and release resets it to zero.
	/// </summary>
	private Vector2 _lastPos = Vector2.zero;

    protected virtual void OnMouseDown()
	{
        if (Math.Abs(_lastPos.sqrMagnitude) < 0.0001f)
        {
            _lastPos = Input.mousePosition;
        }
    }

    private void OnMouseEnter()
    {
        if (Math.Abs(_lastPos.sqrMagnitude) < 0.0001f)
        {
            _lastPos = Input.mousePosition;
        }
    }

    protected virtual void OnMouseDrag()
	{
        if (_distance >= MaxDistance)
        {
            Collider.enabled = false;
            OnSwipeEnd();
            return;
        }

		// Delta is the previous position minus the current one, so it points opposite to the
		// movement.
		var delta = _lastPos - (Vector2) Input.mousePosition;
		_lastPos = Input.mousePosition;
		_distance += delta.magnitude;
		OnSwipe(delta);
        
	    if (CheckNextStepOnMouseDrag)
	    {
	        GameController.instance.CurrentStep.CheckIfComplete();
        }
	}

    protected virtual void OnMouseUp()
    {
        _lastPos = Vector2.zero;
        OnSwipeEnd();
    }

    protected virtual void OnSwipeEnd()
    {

    }

    protected virtual void OnSwipe(Vector2 delta)
	{
        
    }
}
