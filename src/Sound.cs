/*
 * Plays clips through one static AudioSource, created on demand on a GameObject kept across scene
 * loads. Instances also play their Enable clip when enabled and their Click clip when clicked.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
    public AudioClip Enable;
    public AudioClip Click;

    private static AudioSource _audioSource;

    private void Awake()
    {
        Init();
    }

    private static void Init()
    {
        if (_audioSource)
        {
            return;
        }
        GameObject obj = new GameObject("AudioSource");
        DontDestroyOnLoad(obj);
        _audioSource = obj.AddComponent<AudioSource>();
    }

    private void OnEnable()
    {
        if (Enable)
        {
            _audioSource.PlayOneShot(Enable);
        }
    }

    private void OnMouseUpAsButton()
    {
        if (Click)
        {
            _audioSource.PlayOneShot(Click);
        }
    }

    public static void PlayClip(AudioClip clip)
    {
        // Calling Init here lets PlayClip work before any Sound instance has woken. Null clips are
        // skipped.
        Init();
        if (clip != null)
        {
            _audioSource.PlayOneShot(clip);
        }
    }
}
