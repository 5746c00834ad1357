/*
 * Runs the animated start scene and hands off to the reception scene. Start launches two endless
 * coroutines: one spawns pooled clouds at random intervals and the other toggles the doors.
 * SetTime flips between day and night by fading the night sky, tinting every sprite in SpritesList
 * and calling SwitchClouds, which stops or restarts cloud spawning. Spawned clouds are tracked in
 * _activeClouds so they can be faded or despawned later. PlayBtn chains a UI hide, a
 * night-and-back cycle and a fade to black before loading "1_Reception".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EZ_Pooling;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainSceneController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recent instance.
    /// </summary>
    public static MainSceneController instance;

    public Animator SunAndMoonAnimator;
    public SpriteRenderer NightSkyRenderer;
    public float CloudAlphaTime;
    public float ChangeNightTime;
    public Animator DoorsAnimator;

    public Transform LeftCloudPoint;
    public List<SpriteRenderer> SpritesList;
    public Transform RightCloudPoint;
    public List<Transform> CloudsList;
    public SpriteRenderer Shtorka;
    public ScreeUIController ScreeUiController;
    public GameObject BlockGameObject;

    /// <summary>
    /// Clouds currently on screen. SwitchClouds fades them and ClearClouds despawns them, so only
    /// clouds listed here are affected.
    /// </summary>
    private List<Transform> _activeClouds = new List<Transform>();
    /// <summary>
    /// Starts as day, so the first SetTime call switches to night.
    /// </summary>
    private bool _isDay = true;
    private bool _isGenerateClouds;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        _isGenerateClouds = true;
        Shtorka.gameObject.SetActive(false);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Started by name so that SwitchClouds can stop it with StopCoroutine("CloudGenerator").
        StartCoroutine("CloudGenerator");
        StartCoroutine(DoorOpener());
    }

    private IEnumerator CloudGenerator()
    {
        while (_isGenerateClouds)
        {
            float time = UnityEngine.Random.Range(1.5f, 3f);
            yield return new WaitForSeconds(time);
            // The flag can be cleared during the wait, so it is checked again to avoid spawning
            // one more cloud after clouds were switched off.
            if (!_isGenerateClouds) yield break;
            GenerateCloud();
        }
    }


    private IEnumerator DoorOpener()
    {
        while (true)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(3f, 7f));
            // A closing or closed door is opened and any other state is closed, so each 3–7 s tick
            // flips the doors.
            if (DoorsAnimator.GetCurrentAnimatorStateInfo(0).IsName("Close") ||
                DoorsAnimator.GetCurrentAnimatorStateInfo(0).IsName("Closed"))
                DoorsAnimator.SetTrigger("Open");
            else
                DoorsAnimator.SetTrigger("Close");
        }
    }

    public void GenerateCloud()
    {
        // Int Random.Range excludes its upper bound, so any prefab in CloudsList can be picked.
        // The cloud then gets a random height of 0.2–1.3, the right point and a random value of
        // 0.01–0.03.
        var cloud = EZ_PoolManager.Spawn(CloudsList[UnityEngine.Random.Range(0, CloudsList.Count)], LeftCloudPoint.position,
            Quaternion.identity);

        var cloudController = cloud.GetComponent<CloudController>();
        cloudController.Init(
            new Vector3(LeftCloudPoint.position.x, UnityEngine.Random.Range(0.2f, 1.3f), LeftCloudPoint.position.z),
            RightCloudPoint.position, UnityEngine.Random.Range(0.01f, 0.03f));

        _activeClouds.Add(cloud);
    }

    public void AddCloud(Transform cloud)
    {
        _activeClouds.Add(cloud);
    }

    public void RemoveCloud(Transform cloud)
    {
        _activeClouds.Remove(cloud);
        EZ_PoolManager.Despawn(cloud);
    }

    public void RemovePreStartCloud(Transform cloud)
    {
        _activeClouds.Remove(cloud);
        // Destroys the object instead of returning it to the pool as RemoveCloud does.
        Destroy(cloud.gameObject);
    }

    public void ClearClouds()
    {
        foreach (var cloud in _activeClouds)
        {
            EZ_PoolManager.Despawn(cloud);
        }

        // The list is replaced after the loop because removing items while iterating it with
        // foreach would throw.
        _activeClouds = new List<Transform>();
    }

    public void SetTime()
    {
        // The sun/moon animator toggles on every call, whatever _isDay holds.
        StartCoroutine(ChangeSunToMoon());
        if (!_isDay)
        {
            NightSkyRenderer.DOColor(new Color(1, 1, 1, 0), ChangeNightTime);
            SwitchClouds(true);
            foreach (var spr in SpritesList)
                spr.DOColor(Color.white, ChangeNightTime);
            _isDay = true;
        }
        else
        {
            NightSkyRenderer.DOColor(Color.white, ChangeNightTime);
            SwitchClouds(false);
            foreach (var spr in SpritesList)
                spr.DOColor(new Color(0.8f, 0.8f, 0.8f, 1), ChangeNightTime);
            _isDay = false;
        }
    }

    private IEnumerator ChangeSunToMoon()
    {
        if (SunAndMoonAnimator.GetCurrentAnimatorStateInfo(0).IsName("Sun") ||
            SunAndMoonAnimator.GetCurrentAnimatorStateInfo(0).IsName("Init"))
        {
            SunAndMoonAnimator.SetTrigger("Moon");
        }
        else
        {
            SunAndMoonAnimator.SetTrigger("Sun");
        }

        yield return null;
    }

    public void SwitchClouds(bool isOn)
    {
        if (isOn)
        {
            _isGenerateClouds = true;
            // Stopping first keeps a single generator loop running, even if the previous loop is
            // still waiting.
            StopCoroutine("CloudGenerator");
            StartCoroutine("CloudGenerator");
        }
        else
        {
            _isGenerateClouds = false;
            // Existing clouds are only faded to transparent over CloudAlphaTime and stay in
            // _activeClouds.
            foreach (var cloud in _activeClouds)
                cloud.GetComponent<SpriteRenderer>().DOColor(new Color(1, 1, 1, 0), CloudAlphaTime);
        }
    }


    public void PlayBtn()
    {
        StartCoroutine(Play());
    }

    private IEnumerator Play()
    {
        ScreeUiController.Animate(ScreeUIController.UI.Hide);
        // Each SetTime tween lasts ChangeNightTime, so waiting that long lets night finish before
        // day returns. The curtain starts after 2 × ChangeNightTime.
        SetTime();
        BlockGameObject.SetActive(true);
        yield return new WaitForSeconds(ChangeNightTime);
        SetTime();
        yield return new WaitForSeconds(ChangeNightTime);
        StartShtorka();
    }

    public void StartShtorka()
    {
        // Shtorka starts fully clear and fades linearly to black over 1 s, and the scene loads
        // only when that tween completes.
        Shtorka.color = Color.clear;
        Shtorka.gameObject.SetActive(true);
        Shtorka.DOColor(Color.black, 1).SetEase(Ease.Linear).OnComplete(OnCompleteShtorka);
    }

    private void OnCompleteShtorka()
    {
        SceneManager.LoadScene("1_Reception");
    }
}
