/*
 * Drags an object with the pointer. On release, if it lies within DistanceThreshold of the target
 * it goes to the current TubesGameStep; otherwise it tweens back to its initial position. While
 * the object is held, Target, if set, fades to half alpha and pulses in scale, and on release it
 * fades out. Dragging can be limited to x between MinX and MaxX at the current y, and z moves to
 * just below BonesPodnosController's unless DoNotChangeZ is set.
 */
using DG.Tweening;
using UnityEngine;

public class TubeController : MonoBehaviour
{

    public SpriteRenderer Target;
    public Sprite Filled;
    public bool DoNotChangeZ;
    public bool OnlyXWithLimits;
    public float MinX;
    public float MaxX;

    public AudioClip ShakeClip; 
    public AudioClip Take;
    public AudioClip Put;
    public AudioClip Return;
    
    public bool EnableColliderOnStart = true;
    public float DistanceThreshold = 0.25f;
    
    private Vector3 _offset;
    private Vector3 _initPos;
    private Collider2D _collider2D;

    public Collider2D Collider
    {
        get { return _collider2D; }
    }

    /// <summary>
    /// Without a Target, drops are measured against the parent transform.
    /// </summary>
    private Transform TargetTransform
    {
        get
        {
            if (Target)
            {
                return Target.transform;
            }
            return transform.parent;
        }
    }
    
    void Start()
    {
        Init();
    }

    public void Init()
    {
        _initPos = transform.position;
        _collider2D = GetComponent<Collider2D>();
        if (EnableColliderOnStart)
        {
            _collider2D.enabled = true;
        }
    }

    void OnMouseDown()
    {
        Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePosition.z = transform.position.z;
        _offset = mousePosition - transform.position;
        if (Target)
        {
            // DOKill(true) completes running tweens, so earlier fades and pulses snap to their end
            // values before new ones start.
            Target.DOKill(true);
            Target.transform.DOKill(true);
            Target.DOColor(new Color(1f, 1f, 1f, 0.5f), 0.5f);
            Target.transform.localScale = Vector3.one * 0.9f;
            // -1 loops forever, yoyoing between 0.9 and 1 until release kills it.
            Target.transform.DOScale(Vector3.one, 0.5f).SetLoops(-1,LoopType.Yoyo);
        }
        Sound.PlayClip(Take);
    }

    void OnMouseDrag()
    {
        if(!_collider2D.enabled)
        {
            return;
        }

        Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePosition.z = this.transform.position.z;
        mousePosition = mousePosition - _offset;
        if (OnlyXWithLimits)
        {
            // With MinX -1 and MaxX 1, a pointer at x 1.4 places the object at x 1, keeping y
            // fixed.
            mousePosition.x = Mathf.Clamp(mousePosition.x, MinX, MaxX);
            mousePosition.y = transform.position.y;
     
        }
        if (!DoNotChangeZ)
        {
            mousePosition.z = (GameController.instance as IBonesPodnos).BonesPodnosController.transform.position.z - 0.1f;
        }
        transform.position = mousePosition;
    }

    void OnMouseUp()
    {
        
        if (Target)
        {
            Target.DOKill(true);
            Target.transform.DOKill(true);
            Target.DOColor(new Color(1f, 1f, 1f, 0f), 0.5f);
            Target.transform.DOScale(Vector3.one * 0.9f, 0.5f);
        }

        TubesGameStep tubesGameStep = GameController.instance.CurrentStep as TubesGameStep;

        // Vector2.Distance ignores z, so the drag's z change doesn't count. An object 0.2 away
        // with the default 0.25 threshold counts as placed.
        if (Vector2.Distance(transform.position, TargetTransform.position) < DistanceThreshold)
        {
            // The collider stays off for a placed tube, and OnMouseDrag checks it, so the tube
            // can't be dragged again.
            _collider2D.enabled = false;
            tubesGameStep.PlaceTube(transform);
             Sound.PlayClip(Put);
        }
        else
        {
            MoveToStartPoint();
        }
    }

    public void Shake()
    {
        transform.DOShakeScale(0.3f, 1f, 10, 90f);
        Sound.PlayClip(ShakeClip);
    }

    public void Fill()
    {
        if (Filled)
        {
            GetComponent<SpriteRenderer>().sprite = Filled;
        }
        
    }
    
    void MoveToStartPoint()
    {
        _collider2D.enabled = false;
        transform.DOMove(_initPos, 0.5f).OnComplete(OnMovedEnd)
            .SetEase(Ease.Linear);
    }
    
    void OnMovedEnd()
    {
        _collider2D.enabled = true;
        Sound.PlayClip(Return);
    }
    
    void OnDrawGizmosSelected() 
    {
        float y = transform.position.y;
        Gizmos.color = Color.magenta;
        Gizmos.DrawLine(new Vector3(MinX, y), new Vector3(MaxX, y));
    }
}
