/*
 * Each UnderCleaner call adds 10 per second to _volume until it reaches 25, and returns true from
 * then on.
 */
using DG.Tweening;
using UnityEngine;

public class WaterController : MonoBehaviour
{
    private const float MaxVolume = 25f;   
    private float _volume;
    
    public SpriteRenderer WaterSprite;
    
    public AnimationCurve ac_rotateWater;
    public bool UnderCleaner()
    {
        if (_volume >= MaxVolume)
        {
            return true;
        }
        _volume += Time.deltaTime *10;
        // At volume 12.5 the scale is Lerp(1, 0.3, 0.5) = 0.65.
        transform.localScale = Vector3.one * (Mathf.Lerp(1f, 0.3f, (_volume / MaxVolume)));
        transform.localRotation = new Quaternion(0,0,ac_rotateWater.Evaluate(_volume/MaxVolume),1);
        return false;
    }
} 
