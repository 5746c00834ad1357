/*
 * Animates a menu button's scale along a curve on click, then runs the YManager action matching
 * the MenuButton value. Clicking again stops the named coroutine first, so the curve restarts from
 * zero instead of two animations running at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Button : MonoBehaviour
{
    [SerializeField] MenuButton me_button;

    [SerializeField]Transform mh_trans;

    [SerializeField] AnimationCurve mac_clickScale;

    private void OnMouseDown()
    {
        StopCoroutine( "Click" );
        StartCoroutine( "Click" );
    }

    IEnumerator Click()
    {
        float step = 0;

        while ( step < 1 )
        {
            // At 2.33 per second, step passes 1 after about 0.43 seconds.
            step += Time.deltaTime * 2.33f;

            mh_trans.localScale = new Vector3( mac_clickScale.Evaluate( step ), 
                                               mac_clickScale.Evaluate( step ), 1 );
            yield return null;
        }

        OnClick();
    }

    private void OnClick()
    {
        if ( me_button == MenuButton.rate )
        {
            YManager.RateApp();
        }
        else if( me_button == MenuButton.site )
        {
            YManager.OpenSite();
        }
        else if( me_button == MenuButton.exit )
        {
            YManager.AppTryExit();
        }
    }
}
