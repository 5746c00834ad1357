/*
 * Cutting gesture: downward movement while the press stays over the collider raises _scale, and
 * the handler is complete at 1. The first accepted movement hides Punktir and reveals
 * RazreztTransform. The cut then grows with _scale, either as its size or as its sprite alpha, as
 * chosen by Tween.
 */
using UnityEngine;

public class HandlerScissors : HandlerSwipe
{
    public GameObject Punktir;
    public Transform RazreztTransform;
    public TweenType Tween;
    private bool _punktirHidden;
    private float _scale;
    private Vector3 _touchPos;
    private bool _isOver;
    private SpriteRenderer _razrezSpriteRenderer;
    public AudioClip ExplisitSound;
    private AudioClip _clip;
    public bool m_smolScissors;

    public enum TweenType
    {
        Scale,
        Alpha

    }

    public override float MaxDistance
    {
        get { return 500f; }
    }

    public override bool IsComplete
    {
        get { return _scale >= 1f; }
    }

    private void Awake()
    {
        // The renderer is fetched only in Alpha mode, so Tween must not change after Awake.
        if (Tween == TweenType.Alpha)
        {
            _razrezSpriteRenderer = RazreztTransform.GetComponent<SpriteRenderer>();
        }
        _clip = ExplisitSound ? ExplisitSound : Resources.Load<AudioClip>("Sounds/Scissors");
		// A serialized _maxDistance of 500 switches to triple gain; otherwise each movement adds
		// one and a half times its world-space length.
		if (_maxDistance == 500) {
			m_smolScissors = true;
		}

    }

    protected override void OnMouseDown()
    {
        base.OnMouseDown();

        _touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        _isOver = true;
        Sound.PlayClip(_clip);
    }

    protected override void OnSwipe(Vector2 delta)
    {
        _distance = 0;

        if (!_isOver) return;
        if (delta.magnitude / Screen.dpi < 0.01f) return;
        if (delta.y < 0) return;

        // Converting Vector3 to Vector2 drops z, so only the x and y of the world points count.
        float distance = Vector2.Distance(_touchPos, Camera.main.ScreenToWorldPoint(Input.mousePosition));

        if (_scale < 1f)
        {
			if (m_smolScissors == true) {
				_scale += distance*3;
			} else {
				_scale += distance*1.5f;
			}
            _touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            if (_scale < 0.15f)
            {
                _scale = 0.15f;
            }

            if (!_punktirHidden)
            {
                if (Punktir != null)
                {
                    Punktir.SetActive(false);
                }

                if (RazreztTransform != null)
                {
                    RazreztTransform.gameObject.SetActive(true);
                    if (Tween == TweenType.Scale)
                    {
                        // The start value set here is overwritten below in the same call by
                        // _scale, which is already at least 0.15.
                        RazreztTransform.localScale =  new Vector3(0.1f, 0.1f, 1f);
                    }
                    else
                    {
                        _razrezSpriteRenderer.color = new Color(1f, 1f, 1f, 0.1f);
                    }
                }

                _punktirHidden = true;
            }
        }

        // The final accepted movement can push _scale past 1 (for example, 0.9 + 0.3 = 1.2), and
        // that value is applied here as is.
        if (RazreztTransform != null)
        {
            if (Tween == TweenType.Scale)
            {
                RazreztTransform.localScale = new Vector3(_scale, _scale, 1f);
            }
            else
            {
                _razrezSpriteRenderer.color = new Color(1f, 1f, 1f, _scale);
            }
        }
    }

    private void OnMouseExit()
    {
        _isOver = false;
    }
}
