/*
 * Slides between a closed and an open local position. Its collider is enabled only after opening
 * finishes and disabled as soon as closing begins. Opened and Closed fire when each tween
 * completes, and Clear drops all subscribers to both.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class PodnosController : MonoBehaviour
{
    private Collider2D _collider2D;

    private Vector3 ClosePoint = new Vector3(0f, -0.5f, -5f);
    private Vector3 OpenPoint = new Vector3(0f, 0.15f, -5f);

    public event Action Opened;
    public event Action Closed;

    void Start()
    {
        Init();
    }

    public void Init()
    {
        _collider2D = GetComponent<Collider2D>();
        _collider2D.enabled = false;
        transform.localPosition = ClosePoint;
    }

    [ContextMenu("Open")]
    public void Open()
    {
        transform.DOLocalMove(OpenPoint, 0.5f).OnComplete(OnOpened)
            .SetEase(Ease.OutBack);
    }

    [ContextMenu("Close")]
    public void Close()
    {
        // Disabled up front so nothing lands during the closing tween.
        _collider2D.enabled = false;
        transform.DOLocalMove(ClosePoint, 0.5f).OnComplete(OnClose)
            .SetEase(Ease.InBack);
    }

    private void OnClose()
    {
        Closed?.Invoke();
        _collider2D.enabled = false;
        // Closing hides every child, including objects that MusorController parents here on
        // collection.
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
        }
    }

    private void OnOpened()
    {
        Opened?.Invoke();
        _collider2D.enabled = true;
    }

    public void Clear()
    {
        Opened = null;
        Closed = null;
    }
}
