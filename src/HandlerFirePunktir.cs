/*
 * Fire effect with no completion visuals. While the swipe is counted, the fire particles follow
 * the pointer and a looping sound plays; both stop when the swipe ends. The step is checked on
 * every counted drag, so completion comes from the inherited rule that the stroke total reaches
 * 1500 pixels.
 */
using UnityEngine;

public class HandlerFirePunktir : HandlerSwipe
{
    public Transform FireParticles;
    private AudioSource _audioSource;
    protected override bool CheckNextStepOnMouseDrag
    {
        // True lets HandlerSwipe call CheckIfComplete after each counted drag.
        get { return true; }
    }

    private void Awake()
    {
        _audioSource = gameObject.AddComponent<AudioSource>();
        _audioSource.loop = true;
        _audioSource.playOnAwake = false;
        _audioSource.clip = Resources.Load<AudioClip>("Sounds/Fire");
    }


    private bool _isPointerOut;

    public override float MaxDistance
    {
        get { return 1500f; }
    }

    private void OnMouseEnter()
    {
        base.OnMouseDown();
    }

    protected override void OnMouseDown()
    {
        base.OnMouseDown();
        _isPointerOut = false;
    }

    private void OnMouseOver()
    {
        if (Input.GetMouseButton(0))
        {
            base.OnMouseDrag();
            _isPointerOut = false;
        }
    }

    private void OnMouseExit()
    {
        if (Input.GetMouseButton(0))
        {
            // Releasing on exit stops the particles and sound and clears the last position. The
            // flag then keeps Unity's drag callback from adding distance until the pointer is back
            // over the collider.
            OnMouseUp();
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
        FireParticles.gameObject.SetActive(true);
        FireParticlesState(true);
        if (!_audioSource.isPlaying)
        {
            _audioSource.Play();
        }

        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        pos.z = FireParticles.position.z;
        FireParticles.position = pos;
    }

    private void FireParticlesState(bool isOn)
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
        _audioSource.Stop();
    }
}
