/*
 * Drifts a cloud horizontally at constant speed toward a target x, then asks MainSceneController
 * to remove it. Clouds marked IsPreStart start themselves from their scene position and register
 * themselves with the controller.
 */
using DG.Tweening;
using UnityEngine;

public class CloudController : MonoBehaviour
{
    
    
	public bool IsPreStart;
    // Use this for initialization
    void Start ()
    {
        if (IsPreStart)
        {
            // The speed falls between 0.01 and 0.03, so the duration 1/velocity is between about
            // 33 and 100 seconds; 0.02 gives 50 s.
            Init(transform.position, MainSceneController.instance.RightCloudPoint.position,
                Random.Range(0.01f, 0.03f));
            
            MainSceneController.instance.AddCloud(transform);
        }
    }

    public void Init(Vector3 pointA, Vector3 pointB, float velocity)
    {
        transform.position = pointA;
        // Only x is tweened, so the cloud keeps pointA's y and z the whole way.
        transform.DOMoveX(pointB.x, 1 / velocity).SetEase(Ease.Linear).OnComplete(OnComplete);
    }

    private void OnComplete()
    {
        // Pre-start clouds and spawned clouds are released through different MainSceneController
        // methods.
        if (IsPreStart)
        {
            MainSceneController.instance.RemovePreStartCloud(transform);
        }
        else
        {
            MainSceneController.instance.RemoveCloud(transform);
        }
    }
}
