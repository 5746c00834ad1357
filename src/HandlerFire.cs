/*
 * Burns along a swipe. Each counted drag fades Ojog in by the share of MaxDistance covered, moves
 * the fire particles to the pointer and keeps a looping fire sound playing. Pointer enter, hover
 * with the button held, and exit stand in for press, drag and release, so a stroke can start
 * outside the collider. _isPointerOut keeps Unity's own drag callback from counting while the
 * pointer is off the collider. Reaching 1500 pixels fades out the Scobes, and only then is the
 * current step asked to check completion.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class HandlerFire : HandlerSwipe
{
    public List<SpriteRenderer> Scobes;
    public SpriteRenderer Ojog;
    public Transform FireParticles;
    /// <summary>
    /// False, so the step is not checked on every drag; the check runs only after the fade below
    /// finishes.
    /// </summary>
    protected override bool CheckNextStepOnMouseDrag
    {
        get { return false; }
    }

    private bool _isPointerOut;
    private AudioSource _audioSource;

    private void Awake()
    {
        _audioSource = gameObject.AddComponent<AudioSource>();
        _audioSource.loop = true;
        _audioSource.playOnAwake = false;
        _audioSource.clip = Resources.Load<AudioClip>("Sounds/Fire");
    }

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
            // Ending the swipe clears the last position, so distance travelled outside the
            // collider is not counted; re-entering starts again from the new pointer position.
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
        // Alpha grows with progress: for example, 750 of 1500 pixels gives 0.5.
        Ojog.color = new Color(1f, 1f, 1f, _distance / MaxDistance);
        FireParticles.gameObject.SetActive(true);
        FireParticlesState(true);
        if (!_audioSource.isPlaying)
        {
            _audioSource.Play();
        }

        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        pos.z = FireParticles.position.z;
        FireParticles.position = pos;
        
        if (_distance >= MaxDistance)
        {
            if (Scobes.Count > 0)
            {
                for (int i = 0; i < Scobes.Count; i++)
                {
                    // Every fade lasts 0.3 s, so the callback on the first one fires as they all
                    // end.
                    Tweener anim = Scobes[i].DOColor(new Color(1, 1, 1, 0f), 0.3f);
                    if (i == 0)
                    {
                        anim.OnComplete(() => { GameController.instance.CurrentStep.CheckIfComplete(); });
                    }
                }
            }
            else
            {
                // An empty tween gives the same 0.3 s delay before the completion check when there
                // are no Scobes to fade.
                DOTween.To(() => 0f, (value) => { }, 1f, 0.3f).OnComplete(() => { GameController.instance.CurrentStep.CheckIfComplete(); });
            }
        }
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
