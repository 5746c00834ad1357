/*
 * Builds one looping sequence on target: it rises and turns for one second, then squashes for one
 * second, while a relative x move of 4 runs from time 0 across the whole 2 seconds, repeated four
 * times as a yoyo.
 */
using DG.Tweening;
using UnityEngine;

public class Sequences : MonoBehaviour
{
    public Transform target;


    void Start()
    {
        // SequenceS  will group tweens together into a single operation => CODE CLEANING)
        //!! Be careful, because sequences can be pretty consuming on GCAlloc.
        Sequence mySequence = DOTween.Sequence();

        mySequence.Append(target.DOMoveY(2, 1));
        mySequence.Join(target.DORotate(new Vector3(0, 135, 0), 1));
        mySequence.Append(target.DOScaleY(0.2f, 1));
        mySequence.Insert(0,target.DOMoveX(4, mySequence.Duration()).SetRelative());


        mySequence.SetLoops(4, LoopType.Yoyo);
    }
}
