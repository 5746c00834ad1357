/*
 * Shows the ID and age of the entry at ReceptionSceneController.InfosIndex and slides into view.
 * On click it pops a check mark, fades GameController's Shtorka to black and then loads the
 * "1_Reception" scene. Init loads the two sounds and hides Check, so it must run before Open or a
 * click.
 */
using System;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlateGameController : MonoBehaviour
{
    public TextMesh IdTextMesh;
    public TextMesh AgeTextMesh;
    public GameObject Check;

    private AudioClip _open;
    private AudioClip _mark;

    public void Init()
    {
        Check.SetActive(false);
        // With no Infos, the text meshes keep whatever text they already hold.
        if(ReceptionSceneController.Infos != null)
        {
            IdTextMesh.text = ReceptionSceneController.Infos[ReceptionSceneController.InfosIndex].Id;
            AgeTextMesh.text = ReceptionSceneController.Infos[ReceptionSceneController.InfosIndex].Age;
        }
        
        _open = Resources.Load<AudioClip>("Sounds/ResultOpen");
        _mark = Resources.Load<AudioClip>("Sounds/ResultCheckmark");
    }

    public void Open()
    {
        Sound.PlayClip(_open);
        gameObject.transform.DOMove(new Vector3(0, 0, -3), 1);
    }

    public void OnMouseUpAsButton()
    {
        Sound.PlayClip(_mark);
        OnCheck();
    }

    public void OnCheck()
    {
        Check.SetActive(true);
        Check.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.InOutBounce).OnComplete(StartShtorka);
    }

    private void StartShtorka()
    {
        // Resetting to clear first makes the 1-second fade start fully transparent.
        GameController.instance.Shtorka.color = Color.clear;
        GameController.instance.Shtorka.gameObject.SetActive(true);
        GameController.instance.Shtorka.DOColor(Color.black, 1).SetEase(Ease.Linear).OnComplete(OnCompleteShtorka);
    }

    private void OnCompleteShtorka()
    {
        SceneManager.LoadScene("1_Reception");
    }
}
