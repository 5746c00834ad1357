/*
 * Grows a progress value, _scale, from world-space pointer movement while the press stays over the
 * collider. The handler is complete once _scale reaches 1, and the first counted movement hides
 * Punktir.
 */
using UnityEngine;

public class HandlerOtpil : HandlerSwipe
{
    public GameObject Punktir;
    public Transform Otpil;
    public AudioClip ExplisitSound;
    private AudioClip _clip;
	public bool m_smoolOtpil;
    public override float MaxDistance
    {
        get { return 500f; }
    }

    private void Awake()
    {
        _clip = ExplisitSound ? ExplisitSound : Resources.Load<AudioClip>("Sounds/Otpil");
		// The serialized _maxDistance is read only here, as a switch: set to 500 it triples each
		// movement's gain. MaxDistance itself always returns 500.
		if (_maxDistance == 500) {
			m_smoolOtpil = true;
		}
    }

    public override bool IsComplete
    {
        get
        {
            return _scale >= 1;
        }
    }

    protected override void OnMouseDown()
    {
        base.OnMouseDown();

        _touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        _isOver = true;
        Sound.PlayClip(_clip);
    }

    private bool _punktirHidden;
    private float _scale;
    private Vector3 _touchPos;
    private bool _isOver;

    protected override void OnSwipe(Vector2 delta)
    {
        // Resetting the inherited distance keeps HandlerSwipe from disabling the collider or
        // counting the swipe as done; completion rests on _scale alone.
        _distance = 0;

        if (!_isOver) return;
        // Movements under 0.01 inch are ignored, and so are upward ones: delta is the previous
        // position minus the current one, so a negative y means the pointer rose.
        if (delta.magnitude / Screen.dpi < 0.01f) return;
        if (delta.y < 0) return;

        float distance = Vector2.Distance(_touchPos, Camera.main.ScreenToWorldPoint(Input.mousePosition));

        if (_scale < 1f)
        {
			if (m_smoolOtpil == true) {
				_scale += distance*3;
			} else {
				_scale += distance;
			}
            _touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            // The floor makes the first accepted movement count for at least 0.15: for example,
            // 0.05 world units becomes 0.15.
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
                
                _punktirHidden = true;
            }
        }
    }

    private void OnMouseExit()
    {
        _isOver = false;
    }
}
