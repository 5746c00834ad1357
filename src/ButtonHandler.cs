using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Lets a collider act as a UI-style button by invoking the Inspector-assigned click listeners.
/// </summary>
public class ButtonHandler : MonoBehaviour
{
    public Button.ButtonClickedEvent ButtonEvent;

    /// <summary>
    /// Unity calls this when the mouse is released over the same collider it was pressed on.
    /// </summary>
    public void OnMouseUpAsButton()
    {
        if (ButtonEvent != null)
        {
            ButtonEvent.Invoke();
        }
    }
}
