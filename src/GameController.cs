/*
 * Runs the ordered list of game steps. It fades the black curtain out, prepares the plate game and
 * every instrument button, then begins step 0 and sets the instrument it needs. NextStep ends the
 * current step and begins the next one. Past the last step it clears the needed instrument, hides
 * the screen UI, opens the plate and raises the Blocker. Other scripts reach this controller
 * through the static instance, which Start assigns before Init runs.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public GameObject Blocker;
    public List<GameObject> Scenes;
    public List<InstrumentButton> AllInstruments;

    public Instrument NeedToSelectInstrument;

    [HideInInspector]
    public Sprite YellowInstrumentButton;
    [HideInInspector]
    public Sprite PinkInstrumentButton;
    public ScreeUIController ScreeUiController;
    public PodnosController PodnosController;

    public static GameController instance;
    
   public List<GameStep> Steps;

    private int _currentStep = 0;
    /// <summary>
    /// Returns null once _currentStep has moved past the last step, which other code uses to detect
    /// the end of the game.
    /// </summary>
    public GameStep CurrentStep
    {
        get
        {
            if (Steps.Count > _currentStep)
            {
                return Steps[_currentStep];
            }

            return null;
        }
    }

    public SpriteRenderer Shtorka;
    public PlateGameController PlateGameController;


	public bool m_dolle = false;
	public bool m_duck = false;

    void Start ()
    {
        // Assigned before Init, so anything Init triggers can already reach
        // GameController.instance.
        instance = this;
        Init();
    }

    private void Init()
    {
        PlateGameController.Init();
        Shtorka.color = Color.black;
        Shtorka.gameObject.SetActive(true);
        
        // Fades from opaque black to transparent over one second, then HideShtorka hides the curtain.
        Shtorka.DOColor(Color.clear, 1).SetEase(Ease.Linear).OnComplete(HideShtorka);
        YellowInstrumentButton = Resources.Load<Sprite>("Instruments/bttn_yellow");
        PinkInstrumentButton= Resources.Load<Sprite>("Instruments/bttn_pink");
        
        foreach (var button in AllInstruments)
        {
            button.Init();
        }

        // Indexes step 0 directly, so Steps must hold at least one entry.
        Steps[_currentStep].Begin();
        SetNeedInstrument(Steps[_currentStep].NeedInstrument);
    }

    private void HideShtorka()
    {
        Shtorka.gameObject.SetActive(false);
    }

    public void NextStep()
    {
        Steps[_currentStep].End();
        _currentStep++;
        // The index keeps increasing past the end, so CurrentStep reports null from here on.
        if (_currentStep < Steps.Count)
        {
            Steps[_currentStep].Begin();
            SetNeedInstrument(Steps[_currentStep].NeedInstrument);
        }
        else
        {
            SetNeedInstrument(Instrument.None);
            ScreeUiController.Animate(ScreeUIController.UI.Hide);
            PlateGameController.Open();
            Blocker.SetActive(true);
        }
    }
    /// <summary>
    /// i is 1-based: 1 shows only Scenes[0], and 0 or any out-of-range value hides every scene.
    /// </summary>
    public void ChangeScene(int i)
    {
        for (int sceneIndex = 0; sceneIndex < Scenes.Count; sceneIndex++)
        {
            Scenes[sceneIndex].SetActive(sceneIndex == i - 1);
        }
    }

    private void SetNeedInstrument(Instrument instrument)
    {
        NeedToSelectInstrument = instrument;
        // The Blocker is on whenever an instrument is awaited and off when none is.
        if (instrument == Instrument.None)
        {
            Blocker.SetActive(false);
        }
        else
        {
            Blocker.SetActive(true);
        }
		

		// With m_dolle set, step indices 10, 13 and 16 leave the buttons untouched and turn the
		// Blocker off; other steps refresh the buttons.
		if (m_dolle == true)
		{
			if (_currentStep != 10 && _currentStep != 13 && _currentStep != 16)
			{
				f_MoveButton();
			}
			else if(_currentStep == 10 || _currentStep == 13 || _currentStep == 16){Blocker.SetActive(false);}
		}
		// With m_duck set, step indices 2 and 3 skip the button refresh.
		if(m_duck == true && _currentStep!=3 && _currentStep!=2)
		{
			f_MoveButton();
		}
		
		if (m_duck == false && m_dolle == false)
		{
			f_MoveButton();
		}   
    }

	/// <summary>
	/// Refreshes every button, then brings all of them back on screen when the current step asks
	/// for it, unless that step is a ShtorkaGameStep.
	/// </summary>
	private void f_MoveButton()
	{
		foreach (var button in AllInstruments)
		{
			button.SetButton();
		}
		if (CurrentStep != null && !(CurrentStep is ShtorkaGameStep) && CurrentStep.RestoreAllInstruments)
		{
			foreach (var button in AllInstruments)
			{
				button.GetComponent<BorderAnimateController>().AnimateToScreen();
			}
		}
		
	}

    public void OnBtnReception()
    {
        SceneManager.LoadScene("1_Reception");
    }
}
