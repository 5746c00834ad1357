/*
 * Checks the reception scene. It covers which toys come in as patients given the last three
 * treated, which are kept in PlayerPrefs under db_aa as colon-separated toy numbers. It also
 * covers the card a clicked toy opens, the Back and Heal buttons, and the pictures and treatment
 * scene of each toy. Tests load 1_Reception with Run and read the toy components and named
 * objects; some call ReceptionSceneController directly instead of clicking.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class ReceptionTests
{
    /// <summary>
    /// Only toys active in the hierarchy count, so toys not shown on this load are skipped.
    /// </summary>
    static ReceptionToyController[] Toys() =>
        Engine.Objects.Select(g => g.GetComponent<ReceptionToyController>()).Where(t => t != null && t.gameObject.activeInHierarchy).ToArray();

    [Fact]
    public void Patients_TwoOrThreeOnDistinctChairs_NoneOfTheLastThree()
    {
        // Ten fresh loads, each starting from the same stored three.
        for (int run = 0; run < 10; run++)
        {
            PlayerPrefs.SetString("db_aa", "2:5:7");
            Run("1_Reception", Wait(1.1f));
            Assert.False(Active("Shtorka"));
            var toys = Toys();
            Assert.InRange(toys.Length, 2, 3);
            // Distinct parents mean that no two toys share a chair.
            Assert.Equal(toys.Length, toys.Select(t => t.transform.parent).Distinct().Count());
            // The stored numbers are compared with each toy's ToyType cast to int.
            Assert.All(toys, t => Assert.DoesNotContain((int)t.ToyType, new[] { 2, 5, 7 }));
        }
    }

    [Fact]
    public void Patients_FirstRunPicksLastThreeAndKeepsThemInAFile()
    {
        // With nothing stored, the scene has to choose the last three by itself.
        PlayerPrefs.DeleteAll();
        Run("1_Reception", Wait(0.1f));
        var used = PlayerPrefs.GetString("db_aa").Split(':').Select(int.Parse).ToArray();
        Assert.Equal(3, used.Distinct().Count());
        // The stored value should also appear in PlayerPrefs.txt as the key, a tab, then the
        // value.
        Assert.Contains("db_aa\t" + string.Join(":", used), System.IO.File.ReadAllText("PlayerPrefs.txt"));
        Assert.All(Toys(), t => Assert.DoesNotContain((int)t.ToyType, used));
    }

    [Fact]
    public void Card_ClickedToyOpensItsCard_ASecondToyShowsItsOwnValues()
    {
        Run("1_Reception", Wait(1.1f));
        foreach (var toy in Toys().Take(2))
        {
            More(new[] { "click " + toy.name }, Wait(1.1f));
            // Both values are compared to two and one decimals, so they are checked once the card
            // has settled.
            Assert.Equal(0.09f, Pos("Card").y, 2);
            Assert.Equal(0.5f, Get<SpriteRenderer>("Preloader").color.a, 1);
            var info = ReceptionSceneController.Infos[(int)toy.ToyType];
            Assert.Equal(info.Id, Get<TextMesh>("Id").text);
            Assert.Equal(info.Age, Get<TextMesh>("Age").text);
        }
    }

    [Fact]
    public void Back_ClosesAnOpenCard_ElseGoesToTheMenu()
    {
        Run("1_Reception", Wait(1.1f));
        More(new[] { "click " + Toys()[0].name }, Wait(1.1f));
        // With a card open, Back only starts closing it: the card rises above y 0.5 and is
        // deactivated 0.6 s later.
        Assert.DoesNotContain("scene 0_Start", More(new[] { "click Back" }, Wait(0.5f)));
        Assert.True(Pos("Card").y > 0.5f);
        More(Wait(0.6f));
        Assert.False(Active("Card"));
        // Once no card is open, the same button loads the start scene.
        Assert.Contains("scene 0_Start", More(new[] { "click Back" }));
    }

    [Fact]
    public void Heal_CurtainAdThenTheToysSceneAndTheLastThreeMoveOn()
    {
        PlayerPrefs.SetString("db_aa", "2:5:7");
        Run("1_Reception", Wait(1.1f));
        var toy = Toys()[0];
        More(new[] { "click " + toy.name }, Wait(1.1f), new[] { "click Heal" }, Wait(0.5f));
        Assert.True(Alpha("Shtorka") > 0.3f);
        var log = More(Wait(0.6f));
        Assert.Contains("YManager.InterstitialShow", log);
        // The ad must be logged right before the next scene load. Treatment scene names start with
        // a capital letter, unlike 1_Reception.
        Assert.Matches("YManager.InterstitialShow\\s+scene [A-Z]", log);
        // The oldest entry, 2, is dropped and the healed toy is appended at the end.
        Assert.Equal("5:7:" + (int)toy.ToyType, PlayerPrefs.GetString("db_aa"));
        Assert.Equal(toy.ToyType, ReceptionSceneController.LastToy);
    }

    [Fact]
    public void Card_EachToyHasItsPicturesAndItsTreatmentScene()
    {
        var expected = new (ToyType toy, string main, string small, string scene)[]
        {
            (ToyType.Giraffe, "14", "4", "Girafe"), (ToyType.Elephant, "16", "6", "Elephant"), (ToyType.Bear, "12", "2", "Bear"),
            (ToyType.Dolle, "15", "5", "Doll"), (ToyType.Dragon, "19", "9", "Dragon"), (ToyType.Duck, "13", "3", "Duck"),
            (ToyType.Gnome, "18", "8", "Gnome"), (ToyType.RobotMan, "11", "1", "Robot_2"), (ToyType.RobotWoman, "17", "7", "Robot_1"),
        };
        // As long as the table has no duplicates, equal counts mean it covers every ToyType.
        Assert.Equal(Enum.GetValues(typeof(ToyType)).Length, expected.Length);
        foreach (var (toy, main, small, scene) in expected)
        {
            Run("1_Reception", Wait(0.1f));
            ReceptionSceneController.instance.ClickOnToy(toy);
            Assert.Equal(main, Get<SpriteRenderer>("MainSprite").sprite.name);
            Assert.Equal(small, Get<SpriteRenderer>("SmallSprite").sprite.name);
            Assert.Contains("scene " + scene, More(Wait(1), new[] { "click Heal" }, Wait(1.1f)));
        }
    }
}
