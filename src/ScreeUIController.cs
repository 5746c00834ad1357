/*
 * Collects the UI elements under child Anchors and plays their show or hide border animations.
 * Their colliders stay disabled until the longest animation ends. Start rebuilds all three lists
 * and then shows the UI, and Animate does nothing while UiElements is empty.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class ScreeUIController : MonoBehaviour
{
    public List<Anchor> AnchorLists;
    public List<UIElement> UiElements;
    public List<UIElement> UiToolbarElements;

    int _index;
    public enum UI
    {
        Show,
        Hide
    }
    
    private void Start()
    {
        AnchorLists=new List<Anchor>(GetComponentsInChildren<Anchor>());
        UiElements=new List<UIElement>();
        UiToolbarElements=new List<UIElement>();
        // Every anchor is positioned before any element is gathered or initialised.
        foreach (var anchor in AnchorLists)
        {
            anchor.SetAnchor();
        }
        foreach (var anchor in AnchorLists)
        {
            var elements = anchor.GetComponentsInChildren<UIElement>();
            UiElements.AddRange(elements);
            foreach (var element in elements)
            {
                // Elements that carry an InstrumentButton also go into the toolbar subset used by
                // AnimateToolbarOnly.
                if(element.GetComponent<InstrumentButton>() != null)
                    UiToolbarElements.Add(element);
            }
        }  
        foreach (var element in UiElements)
        {
            element.Init();
        }
        Animate(UI.Show);
    }

    public void Animate(UI mode,Action onFinish=null,bool onlyNonToolbar=false)
    {
        if (UiElements.Count == 0)
            return;
        float maxTimeAnimation=0f;
        for (int i = 0; i < UiElements.Count; i++)
        {
            
            if(onlyNonToolbar && UiElements[i].GetComponent<InstrumentButton>() != null)
                continue;
            // Old completion handlers are cleared so that repeated calls don't stack unblock
            // callbacks.
            UiElements[i].ClearOnCompleteAnimateBorder();
            // The longest BorderAnimateTime finishes last, so that element's completion unblocks
            // input and calls onFinish. Times 0.3, 0.5 and 0.4 pick index 1. If no time is above
            // zero, _index keeps its previous value.
            if (UiElements[i].BorderAnimateTime > maxTimeAnimation)
            {
                maxTimeAnimation = UiElements[i].BorderAnimateTime;
                _index = i;
            }
        }
        UiElements[_index].OnCompleteBorder += () =>
        {
            Block(false);
            if (onFinish != null)
                onFinish();
        };
        foreach (var element in UiElements)
        {
            if(onlyNonToolbar && element.GetComponent<InstrumentButton>() != null)
                continue;
            element.AnimateBorder(mode);
        }   
           
        // Blocking covers every element, including toolbar elements that onlyNonToolbar skips.
        Block(true);
    }

    public void AnimateToolbarOnly(UI mode=UI.Show)
    {
        if (UiToolbarElements.Count == 0)
            return;
        foreach (var element in UiToolbarElements)
        {
            element.AnimateBorder(mode);
        }   
    }

    public void Block(bool isBlock)
    {
        foreach (var element in UiElements)
        {
            element.Collider.enabled = !isBlock;
        } 
    }
}
