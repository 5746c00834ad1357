/*
 * Moves an object to one of nine screen anchor points of the main camera, converted to world
 * space, while keeping the object's own depth. It runs only when SetAnchor is called, either from
 * code or from the component's Inspector context menu, so it does not follow later screen resizes
 * by itself.
 */
using System;
using UnityEngine;

/// <summary>
/// Nine anchor positions, read as rows from top to bottom and columns from left to right.
/// </summary>
public enum AnchorType
{
    LeftUp,
    MiddleUp,
    RightUp,
    LeftMiddle,
    Middle,
    RightMiddle,
    LeftDown,
    MiddleDown,
    RightDown,
}
public class Anchor : MonoBehaviour
{
    public AnchorType AnchorType;

    private Transform _transform;
    
    [ContextMenu("SetAnchor")]
    public void SetAnchor()
    {
        if (_transform == null)
        {
            _transform = transform;
        }
            Vector2 point;
        // Pixel coordinates start at the bottom-left, so the "Up" rows use pixelHeight and the
        // "Down" rows use 0; for example, MiddleUp on a 1920x1080 camera gives (960, 1080).
        switch (AnchorType)
        {
            case AnchorType.LeftUp:
                point = new Vector2(0, Camera.main.pixelHeight);
                break;
            case AnchorType.MiddleUp:
                point = new Vector2(Camera.main.pixelWidth / 2f, Camera.main.pixelHeight);
                break;
            case AnchorType.RightUp:
                point = new Vector2(Camera.main.pixelWidth, Camera.main.pixelHeight);
                break;
            case AnchorType.LeftMiddle:
                point = new Vector2(0, Camera.main.pixelHeight / 2f);
                break;
            case AnchorType.Middle:
                point = new Vector2(Camera.main.pixelWidth / 2f, Camera.main.pixelHeight / 2f);
                break;
            case AnchorType.RightMiddle:
                point = new Vector2(Camera.main.pixelWidth, Camera.main.pixelHeight / 2f);
                break;
            case AnchorType.LeftDown:
                point = Vector2.zero;
                break;
            case AnchorType.MiddleDown:
                point = new Vector2(Camera.main.pixelWidth / 2f, 0);
                break;
            case AnchorType.RightDown:
                point = new Vector2(Camera.main.pixelWidth, 0);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        // The Vector2 becomes a screen point with z 0, so the world point lies on the camera's own
        // depth plane; only its x and y are kept.
        Vector3 point3D = Camera.main.ScreenToWorldPoint(point);

        if (_transform == null)
        {
            Debug.LogError(gameObject.name);
        }
        
        // Restoring the object's previous z keeps its depth ordering, so only x and y change.
        point3D.z = _transform.position.z;
        _transform.position = point3D;
    }
}
