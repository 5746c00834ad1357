/*
 * Sets up the reception scene. Awake fills the static Infos with a random age (3–6) and id
 * (100–200) for each ToyType, fades Shtorka from black to clear, and places two or three toys on
 * random chairs. A PlayerPrefs string holds three toy indices that are left out of the choice.
 * UpdateAnimals shifts that string when a toy is picked. ClickOnToy opens the plate, and Back
 * either closes it or returns to "0_Start".
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class ReceptionSceneController : MonoBehaviour
{
    public static Info[] Infos;
    /// <summary>
    /// Written by PlateController before a toy scene loads; LastToy reads it back as a ToyType.
    /// </summary>
    public static int InfosIndex = 0;
    public PlateController PlateController;
    public List<Transform> ChairPoints;
    private static List<ToyType> _toys;

 

    public static ReceptionSceneController instance;
    public SpriteRenderer Shtorka;
    private static readonly string mk_animalsUsing = "db_aa";
    
    
    /// <summary>
    /// True while the plate is open; Back uses it to decide between closing the plate and leaving
    /// the scene.
    /// </summary>
    private bool m_activ;
    
    public static ToyType LastToy
    {
        get { return (ToyType)InfosIndex; }
    }
    
    private void Awake()
    {
        instance = this;
        Infos=new Info[Enum.GetValues(typeof(ToyType)).Length];

        for (var i = 0; i < Infos.Length; i++)
        {
            Infos[i]=new Info()
            {
                Age = Random.Range(3,7).ToString(),
                Id = Random.Range(100,201).ToString()
            };
        }

        Init();
    }

    private void Init()
    {
        m_activ = false;
        Shtorka.color = Color.black;
        Shtorka.gameObject.SetActive(true);
        Shtorka.DOColor(Color.clear, 1)
            .SetEase(Ease.Linear).OnComplete(HideShtorka);

        List<int> animals = new List<int>() { 0, 1, 2, 3, 4, 5 };
        // Int Random.Range excludes its upper bound, so 2 or 3 toys appear.
        var countAnimalsActive = Random.Range(2, 4);
        // Random chairs are removed until countAnimalsActive of the six remain, and the remaining
        // chairs stay in ascending order.
        while (animals.Count > countAnimalsActive)
        {
            int i = Random.Range(0, animals.Count);
            animals.RemoveAt(i);
        }
        List<int> animalsActive=GetAnimalsActive(countAnimalsActive);
        for (int i = 0; i < animalsActive.Count; i++)
        {
            PlaceToy(animals[i], (ToyType)animalsActive[i]);
        }
    }

    private void PlaceToy(int chair,ToyType toyType)
    {
        var toy = Instantiate(Resources.Load<GameObject>("ReceptionToys/"+toyType));
        toy.transform.position = ChairPoints[chair].position;
        toy.transform.SetParent(ChairPoints[chair]);
        toy.transform.localPosition=new Vector3(toy.transform.localPosition.x, toy.transform.localPosition.y, -0.1f);
    }

    private List<int> GetAnimalsActive(int countAnimalsActive)
    {
        List<int> animalsActive = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7, 8 };

        // On first run, three random indices from 0–8 are stored, e.g. "1:4:7".
        if (!PlayerPrefs.HasKey(mk_animalsUsing))
        {
            while (animalsActive.Count > 3)
            {
                int i = Random.Range(0, animalsActive.Count);
                animalsActive.RemoveAt(i);
            }
            PlayerPrefs.SetString(mk_animalsUsing,animalsActive[0]+":"+animalsActive[1]+":"+animalsActive[2]);
        }
        
        animalsActive.Clear();
        
        var animalsUsing = GetAnimalsUsing();
        
        for (int i = 0; i < 9; i++)
        {
            // With "1:4:7" stored, the candidates are 0, 2, 3, 5, 6 and 8; the loop below then
            // trims them at random to the requested count.
            if(i!=int.Parse(animalsUsing[0]) && i!=int.Parse(animalsUsing[1]) && i!=int.Parse(animalsUsing[2]))
                animalsActive.Add(i);
        }
        while (animalsActive.Count > countAnimalsActive)
        {
            int i = Random.Range(0, animalsActive.Count);
            animalsActive.RemoveAt(i);
        }
        
        return animalsActive;
    }

    private string[] GetAnimalsUsing()
    {
        return PlayerPrefs.GetString(mk_animalsUsing).Split(':');
    }
    
    public void UpdateAnimals(ToyType toyType)
    {
        var animalsUsing = GetAnimalsUsing();
        // Drops the oldest entry and appends the picked toy, so "1:4:7" with toy 2 becomes
        // "4:7:2".
        PlayerPrefs.SetString(mk_animalsUsing,animalsUsing[1]+":"+animalsUsing[2]+":"+((int)toyType));
    }
    private void HideShtorka()
    {
        Shtorka.gameObject.SetActive(false);
    }

    public void ClickOnToy(ToyType toyType)
    {
        m_activ = true;
        PlateController.Init(toyType);
    }

    public void Back()
    {
        if (!m_activ)
        {
            SceneManager.LoadScene("0_Start");
        }
        else
        {
            PlateController.OnClose();
            m_activ = false;
        }
    }
}
