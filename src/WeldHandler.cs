/*
 * Extends HandlerSwipe so the swipe follows hovering with the button held. Entering starts the
 * swipe and moving over it drags. Leaving ends it and blocks drags until the pointer moves over it
 * again with the button held or is pressed. Each swipe update shrinks Sore and moves the fire
 * particles to the pointer with emission on, and the swipe end turns emission off.
 */
using UnityEngine;

public class WeldHandler : HandlerSwipe
{
    public Transform Sore;
    public Transform FireParticles;

    private bool _isPointerOut;

    protected override bool CheckNextStepOnMouseDrag => true;
    public override float MaxDistance => 1500f;

    void OnMouseEnter()
    {
        // This calls the base press directly, so OnMouseOver resets _isPointerOut instead.
        base.OnMouseDown();
    }

    protected override void OnMouseDown()
    {
        base.OnMouseDown();
        _isPointerOut = false;
    }

    void OnMouseOver()
    {
        if (Input.GetMouseButton(0))
        {
            base.OnMouseDrag();
            _isPointerOut = false;
        }
    }

    void OnMouseExit()
    {
        if (Input.GetMouseButton(0)) 
        {
            base.OnMouseUp();
            _isPointerOut = true;
        }
    }

    protected override void OnMouseDrag()
    {
        if (_isPointerOut)
        {
            return;
        }
        base.OnMouseDrag();
    }

    protected override void OnSwipe(Vector2 delta)
    {
        // The scale is 1 minus _distance over MaxDistance, so 750 gives 0.5.
        Sore.localScale = Vector3.one * (1 - _distance / MaxDistance);
        FireParticles.gameObject.SetActive(true);
        FireParticlesState(true);
        
        Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePosition.z = FireParticles.position.z;
        FireParticles.position = mousePosition;
    }

    void FireParticlesState(bool isOn)
    {
        ParticleSystem[] particleSystems = FireParticles.GetComponentsInChildren<ParticleSystem>();

        for (int i = 0; i < particleSystems.Length; i++)
        {
            var emission = particleSystems[i].emission;
            emission.enabled = isOn;
        }
    }
    
    protected override void OnSwipeEnd()
    {
        FireParticlesState(false);
    }
}
