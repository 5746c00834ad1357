/*
 * Shows a sliding info plate for a chosen toy and starts that toy's scene. Init fills the id and
 * age texts from ReceptionSceneController.Infos, loads two sprites by toy type, and slides the
 * plate from y 1.8 to 0.09 over one second while the ms_preloader overlay fades in. OnClose fades
 * the overlay out and slides the plate back up, after which the sprites are released and the
 * object is hidden. OnHill instead fades the reception scene's Shtorka to black and, once that
 * finishes, records the toy and loads its scene.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlateController : MonoBehaviour
{
    public GameObject mg_preloader;

    public SpriteRenderer ms_preloader;
    
    public SpriteRenderer MainSprite;
    public SpriteRenderer SmallSprite;

    public TextMesh IdTextMesh;
    public TextMesh AgeTextMesh;
    /// <summary>
    /// Set by Init and read after the fade in OnCompleteShtorka to choose which scene to load.
    /// </summary>
    private ToyType _toyType;

    public void Init(ToyType toyType)
    {
        _toyType = toyType;
        print("END= " + _toyType + "   -> " + (int) _toyType);
        gameObject.SetActive(true);
        transform.position = new Vector3(0f, 1.8f, 0f);

        // Infos is indexed by the enum's integer value, so it needs an entry for this ToyType;
        // ReceptionSceneController.Awake creates one per enum value.
        IdTextMesh.text = ReceptionSceneController.Infos[(int)toyType].Id;
        AgeTextMesh.text = ReceptionSceneController.Infos[(int)toyType].Age;

        switch (toyType)
        {
            case ToyType.Giraffe:
                MainSprite.sprite=Resources.Load<Sprite>("MainSprites/14");
                SmallSprite.sprite=Resources.Load<Sprite>("SmallSprites/4");
                break;
            
            case ToyType.Elephant:
                MainSprite.sprite=Resources.Load<Sprite>("MainSprites/16");
                SmallSprite.sprite=Resources.Load<Sprite>("SmallSprites/6");
                break;
            
            case ToyType.Bear:
                MainSprite.sprite=Resources.Load<Sprite>("MainSprites/12");
                SmallSprite.sprite=Resources.Load<Sprite>("SmallSprites/2");
                break;
            
            case ToyType.Dolle:
                MainSprite.sprite=Resources.Load<Sprite>("MainSprites/15");
                SmallSprite.sprite=Resources.Load<Sprite>("SmallSprites/5");
                break;
            
            case ToyType.Dragon:
                MainSprite.sprite=Resources.Load<Sprite>("MainSprites/19");
                SmallSprite.sprite=Resources.Load<Sprite>("SmallSprites/9");
                break;
            
            case ToyType.Duck:
                MainSprite.sprite=Resources.Load<Sprite>("MainSprites/13");
                SmallSprite.sprite=Resources.Load<Sprite>("SmallSprites/3");
                break;
            
            case ToyType.Gnome:
                MainSprite.sprite=Resources.Load<Sprite>("MainSprites/18");
                SmallSprite.sprite=Resources.Load<Sprite>("SmallSprites/8");
                break;
            
            case ToyType.RobotMan:
                MainSprite.sprite=Resources.Load<Sprite>("MainSprites/11");
                SmallSprite.sprite=Resources.Load<Sprite>("SmallSprites/1");
                break;
            
            case ToyType.RobotWoman:
                MainSprite.sprite=Resources.Load<Sprite>("MainSprites/17");
                SmallSprite.sprite=Resources.Load<Sprite>("SmallSprites/7");
                break;
            
            // A value with no case throws before the plate opens.
            default:
                throw new System.ArgumentOutOfRangeException(nameof(toyType));
        }
        Open();
    }

    private void Clear()
    {
        MainSprite.sprite = null;
        SmallSprite.sprite = null;
        
        // Nulling the references first lets UnloadUnusedAssets free the two sprites that Init
        // loaded.
        Resources.UnloadUnusedAssets();
    }

    private void Open()
    {
        if (mg_preloader != null)
        {
            mg_preloader.SetActive(true);
            // Both coroutines are started by name, so they can be stopped by name. Stopping the
            // fade-out here keeps it from lowering the alpha or deactivating mg_preloader while
            // the fade-in runs.
            StopCoroutine ("IEDiactivPreloader");
            StartCoroutine ("IEActivPreloader");
        }
        transform.DOMoveY(0.09f, 1.0f);
    }

    private void Close()
    {
        // The plate is hidden and its sprites released only after the one-second slide finishes.
        transform.DOMoveY(1.8f, 1.0f).OnComplete(ActionOnClose);
    
    }
    private void ActionOnClose()
    {
        Clear();
        gameObject.SetActive(false);
    }

    public void OnHill()
    {
        StartShtorka();
    }
    
    
    public void StartShtorka()
    {
        ReceptionSceneController.instance.Shtorka.color = Color.clear;
        ReceptionSceneController.instance.Shtorka.gameObject.SetActive(true);
        ReceptionSceneController.instance.Shtorka.DOColor(Color.black, 1).SetEase(Ease.Linear).OnComplete(OnCompleteShtorka);
    }

    private void OnCompleteShtorka()
    {
        YManager.InterstitialShow();
        // The recently-used rotation and the static index are updated before loading, so the next
        // reception scene leaves this toy out and LastToy returns it.
        ReceptionSceneController.instance.UpdateAnimals(_toyType);
        ReceptionSceneController.InfosIndex = (int)_toyType;
        switch (_toyType)
        {
            case ToyType.Giraffe:
                SceneManager.LoadScene("Girafe");
                break;
            case ToyType.Elephant:
                SceneManager.LoadScene("Elephant");
                break;
            case ToyType.Bear:
                SceneManager.LoadScene("Bear");
                break;
            case ToyType.Dolle:
                SceneManager.LoadScene("Doll");
                break;
            case ToyType.Dragon:
                SceneManager.LoadScene("Dragon");
                break;
            case ToyType.Duck:
                SceneManager.LoadScene("Duck");
                break;
            case ToyType.Gnome:
                SceneManager.LoadScene("Gnome");
                break;
            case ToyType.RobotMan:
                SceneManager.LoadScene("Robot_2");
                break;
            case ToyType.RobotWoman:
                SceneManager.LoadScene("Robot_1");
                break;
            default:
                // Covers the same cases as Init, and any other value throws.
                throw new System.ArgumentOutOfRangeException();
        }
    }

    public void OnClose()
    {
        if (mg_preloader != null)
        {
            StopCoroutine ("IEActivPreloader");
            StartCoroutine ("IEDiactivPreloader");
        }
        Close();
    }

    IEnumerator IEActivPreloader()
    {
        float step = 0.0f;

        // Alpha grows by one unit per second and stops at 0.5 or more, so the fade takes about
        // half a second, or about 30 frames at 60 fps.
        while (step < 0.5f)
        {
            step += 1.0f * Time.deltaTime;
            ms_preloader.color = new Color (0, 0, 0, step);
            yield return null;
        }
    }

    IEnumerator IEDiactivPreloader()
    {
        // Starting from the current alpha lets a fade-out that interrupts the fade-in continue
        // from where it is. mg_preloader is deactivated only once alpha drops to zero or below.
        float step = ms_preloader.color.a;

        while (step>0.0f)
        {
            step -= 1.0f * Time.deltaTime;
            ms_preloader.color = new Color (0, 0, 0, step);
            yield return null;
        }

        mg_preloader.SetActive(false);
    }
}
