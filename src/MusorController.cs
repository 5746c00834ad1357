/*
 * Lets the player drag an object onto the PodnosController, or sends it back to where it started.
 * OnMouseDown stores the grab offset and sets the "SpringNotAnimate" tag, which OnMouseDrag and
 * OnMouseUp require along with an enabled collider. Every drag frame opens the PodnosController. A
 * release over the PodnosController tweens the object onto it, parents it there and reports to the
 * current TweezersGameStep. Any other release tweens the object home and closes the
 * PodnosController.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MusorController : MonoBehaviour
{
    /// <summary>
    /// Distance from the pointer to the object at grab time, with z zeroed, so dragging keeps the
    /// grab point under the pointer instead of snapping the centre to it.
    /// </summary>
    private Vector3 _offset;
    private Collider2D _collider2D;
    private Vector3 _startPoint;
    private bool _alongDirection;
    public AudioClip TakeSound;
    public AudioClip ExplisitCollectSound;
    private AudioClip CollectedSound;
    private bool _isPodnosOpenTriggered;
    public Transform Direction;
    public const float DirectionDistance = 0.15f;

    public Button.ButtonClickedEvent Event;
    public Button.ButtonClickedEvent OnCollected;

    void Start()
    {
        Init();
    }

    public void Init()
    {
        _collider2D = GetComponent<Collider2D>();
        _collider2D.enabled = true;
        _startPoint = transform.position;
        CollectedSound = Resources.Load<AudioClip>("Sounds/MusorCollected");
    }

    void OnMouseDown()
    {
        _isPodnosOpenTriggered = false;
        Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePosition.z = transform.position.z;
        _offset = mousePosition - transform.position;
        _offset.z = 0;
        
        // The tag serves as the drag flag. It is set back to "Untagged" on collection and when the
        // return tween ends.
        gameObject.tag = "SpringNotAnimate";
        if (Direction != null)
        {
            _alongDirection = true;
        }
        Sound.PlayClip(TakeSound);
    }

    void OnMouseDrag()
    {
        if (!_collider2D.enabled)
        {
            return;
        }
        if (gameObject.tag != "SpringNotAnimate")
        {
            return;
        }

        Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePosition.z = this.transform.position.z;
        mousePosition = mousePosition - _offset;

        // z is set 0.1 below the PodnosController's z, overriding the value computed above.
        mousePosition.z = GameController.instance.PodnosController.transform.position.z - 0.1f;
        Event?.Invoke();
        GameController.instance.PodnosController.Open();
        _isPodnosOpenTriggered = true;
        // Both branches set the same position. The first also clears _alongDirection, which stops
        // OnMouseExit from forcing a release.
        if (Direction != null && _alongDirection)
        {
            transform.position = mousePosition;
            _alongDirection = false;
        }
        else
        {
            transform.position = mousePosition;
        }
    }

    void OnMouseUp()
    {
        if (!_collider2D.enabled)
        {
            return;
        }
        if (gameObject.tag != "SpringNotAnimate")
        {
            return;
        }
        
        // The 0.05-radius check is centred on the pointer, not the object. It finds the
        // PodnosController only while that collider is on, which happens after it has finished
        // opening.
        Collider2D[] results = Physics2D.OverlapCircleAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), 0.05f);
        foreach (var result in results)
        {
            if (result.GetComponent<PodnosController>() != null)
            {
                gameObject.tag = "Untagged";
                Collect();
                return;
            }
        }

        MoveToStartPoint();
        GameController.instance.PodnosController.Close();
    }
    
    void OnMouseExit()
    {
        if (_alongDirection)
        {
            OnMouseUp();
        }
    }

    void MoveToStartPoint()
    {
        _collider2D.enabled = false;
        // This is a speed-based tween, so these values are units per second: 25 returns an object
        // 2.5 units away in 0.1 seconds, while 1 takes 2.5 seconds.
        float moveDuration = _alongDirection ? 1f : 25f;
        transform.DOKill();
        transform.DOMove(_startPoint, moveDuration).OnComplete(OnMovedEnd).SetEase(Ease.Linear).SetSpeedBased();
    }

    void OnMovedEnd()
    {
        Sound.PlayClip(TakeSound);
        _collider2D.enabled = true;
        gameObject.tag = "Untagged";
        Event?.Invoke();
    }

    void Collect()
    {
        _collider2D.enabled = false;
        // Moves to 0.1 above and 0.1 toward lower z from the PodnosController in 0.5 seconds. The
        // 1-second scale to 0.8 is still running when Collected fires.
        transform.DOMove(GameController.instance.PodnosController.transform.position + Vector3.up * 0.1f - Vector3.forward* 0.1f, 0.5f).OnComplete(Collected).SetEase(Ease.Linear);
        transform.DOScale(Vector3.one * 0.8f, 1f).SetEase(Ease.Linear);
    }

    private void Collected()
    {
        GameController.instance.PodnosController.Close();
        transform.SetParent(GameController.instance.PodnosController.transform);
        (GameController.instance.CurrentStep as TweezersGameStep).SoreCollected();
        OnCollected.Invoke();
        // Plays ExplisitCollectSound when it is assigned, otherwise the clip loaded in Init.
        Sound.PlayClip(ExplisitCollectSound? ExplisitCollectSound : CollectedSound);
    }

    public void Shake()
    {
        transform.DOShakeScale(0.5f, 1f, 10, 90f);
    }

    public void MoveUp()
    {
        // Updating _startPoint on completion makes later failed drops return to the shifted spot.
        transform.DOLocalMove(new Vector3(transform.localPosition.x, transform.localPosition.y + 0.1f, transform.localPosition.z), 1f).OnComplete(() =>
        {
            _startPoint = transform.position;
        });
    }

    public void MovePalka()
    {
        transform.DOLocalMove(new Vector3(transform.localPosition.x + 0.1f, transform.localPosition.y + 0.1f, transform.localPosition.z), 1f).OnComplete(() =>
        {
            _startPoint = transform.position;
        });
    }

    public void MovePalkaOposite()
    {
        transform.DOLocalMove(new Vector3(transform.localPosition.x - 0.1f, transform.localPosition.y - 0.1f, transform.localPosition.z), 1f).OnComplete(() =>
        {
            _startPoint = transform.position;
        });
    }
}
