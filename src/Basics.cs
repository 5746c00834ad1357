/*
 * Starts two endless yoyo tweens when the scene loads. cubeA uses the DOMove shortcut and cubeB
 * uses the generic getter/setter To(), so both follow the same path: each moves by (-2, 2, 0)
 * relative to its start over one second, then back.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Color = UnityEngine.Color;

public class Basics : MonoBehaviour
{
    public Transform cubeA, cubeB;

    void Start()
    {
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);


        //SRС simplest tweens
        {
            cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
        }

        {
            DOTween.To(()=> cubeB.position, x=> cubeB.position = x, new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
            // To() is the operator you use to tween anything you wish.it disappears in end of work
          }
    }
}
