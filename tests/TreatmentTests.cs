/*
 * Plays the treatment scenes step by step and checks what the player sees. This includes the
 * instrument buttons, the Blocker that stays active while they move, each kind of step from the
 * door to the ointment, and the result plate that leads back to the reception. Most tests chain
 * Play's step scripts to reach a step, then act in short batches so that state can be checked
 * mid-animation. The last two tests call GameController directly, reaching its private members
 * through reflection, to see how SetNeedInstrument and ChangeScene depend on the scene flags and
 * the current step.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Play;

public class TreatmentTests
{
    /// <summary>
    /// OnScreen is about -1.58, and OffScreen lies 0.6 further left, at about -2.18. Positions are
    /// compared to two decimals.
    /// </summary>
    const float OnScreen = -16 / 9f + 0.2f, OffScreen = OnScreen - 0.6f;

    [Fact]
    public void Instruments_RightOneTurnsYellowAndLiftsTheBlocker_WrongOneWobblesTheNeededOne()
    {
        Run("Bear", Door, Wait(1.5f));
        Assert.True(Active("Blocker"));
        Assert.Equal(OnScreen, Pos("Scissors").x, 2);
        // The Stapler is the wrong pick for the cut, so the needed Scissors should wobble instead.
        Assert.Contains("sound Wrong Instrument", More(new[] { "click Stapler" }));
        Assert.Equal("kachanieKnopki", Get<Animation>("Scissors").playing);
        var log = More(Wait(0.8f), new[] { "click Scissors" }, Wait(0.3f));
        // 0.3 s after the right pick the Blocker is still up, and it only drops within the next
        // 0.5 s.
        Assert.True(Active("Blocker"));
        log += More(Wait(0.5f));
        Assert.Contains("sound Right Instrument", log);
        Assert.Equal("bttn_yellow", Get<SpriteRenderer>("Scissors").sprite.name);
        Assert.Equal(OnScreen, Pos("Scissors").x, 2);
        Assert.Equal(OffScreen, Pos("Stapler").x, 2);
        Assert.False(Active("Blocker"));
    }

    [Fact]
    public void Instruments_PickedWhileOthersSlideIn_TheBlockerWaitsForTheOnesSlidingOut()
    {
        // Three taps finish Robot_1's staples step, and Ointment is clicked at once, while the
        // stapler is still sliding out.
        Run("Robot_1", Door, Select("Stapler"), new[] { "click Wound", "click Wound", "click Wound", "click Ointment" }, Wait(0.5f));
        Assert.Equal(OnScreen, Pos("Scissors").x, 2);
        // The Blocker waits for the stapler to reach OffScreen; 0.2 s later both conditions have
        // changed.
        Assert.NotEqual(OffScreen, Pos("Stapler").x, 2);
        Assert.True(Active("Blocker"));
        More(Wait(0.2f));
        Assert.Equal(OffScreen, Pos("Stapler").x, 2);
        Assert.False(Active("Blocker"));
    }

    [Fact]
    public void Instruments_StepWithoutOneLeavesTheBlockerOff_IdleNeededOneWobblesByItself()
    {
        Run("Bear", Wait(1.2f));
        // The door step needs no instrument, so the Blocker is off.
        Assert.False(Active("Blocker"));
        More(Door);
        bool wobbled = false;
        // Polls in 0.1 s slices for up to 7 s until the Scissors wobble on their own. At every
        // slice, the Stapler, which no step needs yet, must not animate.
        for (int i = 0; i < 70 && !wobbled; i++)
        {
            More(Wait(0.1f));
            wobbled = Get<Animation>("Scissors").playing != null;
            Assert.Null(Get<Animation>("Stapler").playing);
        }
        Assert.True(wobbled);
    }

    [Fact]
    public void Door_OpensOnAClickThenTheNextStepBegins()
    {
        Assert.Contains("sound Door", Run("Bear", Wait(1.2f), new[] { "click Door" }));
        // The Door Animator should be in its Open state right after the click.
        Assert.Equal("Open", Get<Animator>("Door").state);
        More(Wait(0.6f));
        Assert.True(Active("CutArea"));
    }

    [Fact]
    public void Cut_GrowsWhileDraggedDown()
    {
        // Cut(3) drags only from y 0.45 to 0.15, so the cut is partly drawn.
        Run("Bear", Door, Cut(3));
        Assert.False(Active("Punktir"));
        Assert.InRange(Obj("Razrez").transform.localScale.x, 0.3f, 0.9f);
        // An upward drag leaves the step where it was.
        More(Drag((0.3f, -0.2f), (0.3f, 0.4f)));
        Assert.True(Active("CutArea"));
        // Cut() selects the scissors again and drags the full seven moves.
        More(Cut());
        Assert.True(Active("BonesArea"));
    }

    [Fact]
    public void Bones_SetWhenDroppedClose_FlyBackWhenDroppedFar_ThenTheNext()
    {
        Run("Bear", Door, Cut(), Wait(1));
        // Stores the tray position, so the test can check that a rejected part comes back exactly
        // there.
        var tray = Pos("BonePart1");
        Assert.Contains("sound Bone Return", More(Drag((0, -0.33f), (0.2f, 0.6f)), Wait(1)));
        Assert.Equal(tray, Pos("BonePart1"));
        // (-0.1, 0.3) is 0.3 from (-0.4, 0.3), where Play.Bones drops the first part, and the part
        // flies back. (-0.2, 0.3) is 0.2 away and is accepted.
        Assert.Contains("sound Bone Return", More(Drag((0, -0.33f), (-0.1f, 0.3f)), Wait(1)));
        Assert.Contains("sound Bone Put", More(Drag((0, -0.33f), (-0.2f, 0.3f))));
        Assert.True(Get<SpriteRenderer>("Bone1").enabled);
        Assert.False(Get<SpriteRenderer>("BrokenBone1").enabled);
        // The second part is dropped at the same place as in Play.Bones, which ends the step.
        More(Wait(1), Drag((0, -0.33f), (0.4f, 0.3f)));
        Assert.True(Active("TubesArea"));
    }

    [Fact]
    public void Tube_FillsWhenDroppedOnItsPlace_ReturnsWhenDroppedAway()
    {
        Run("Bear", Door, Cut(), Bones, Wait(1));
        Assert.Contains("sound Tube Return", More(Drag((0.6f, -0.3f), (0.2f, 0.5f)), Wait(1)));
        // The tube returns to its exact start, with z -0.2.
        Assert.Equal(new Vector3(0.6f, -0.3f, -0.2f), Pos("Tube"));
        Assert.Contains("sound Tube Put", More(Drag((0.6f, -0.3f), (-0.3f, 0.1f))));
        Assert.Equal("TubeFilled", Get<SpriteRenderer>("Tube").sprite.name);
        More(Wait(0.6f));
        Assert.True(Active("StaplesArea"));
    }

    [Fact]
    public void Staples_OneATap_OrOneEveryHalfSecondWhileHeld()
    {
        Run("Bear", Door, Cut(), Bones, Tube, Select("Stapler"), new[] { "click Wound" });
        Assert.True(Obj("Scoba1").activeSelf);
        Assert.False(Obj("Scoba2").activeSelf);
        // Holding for 1.6 s adds the remaining staples without further taps.
        More(new[] { "down 0.2 0" }, Wait(1.6f), new[] { "up" });
        Assert.True(Obj("Scoba3").activeSelf);
        Assert.Equal("RazrezClosed", Get<SpriteRenderer>("Wound").sprite.name);
        Assert.True(Active("OintmentArea"));
    }

    [Fact]
    public void Ointment_AppearsWhileRubbing_ThenTheWoundFades_AndTheResultPlateComes()
    {
        // Replaces the static Infos with nine entries whose Id is "1" followed by the index, so
        // the "12" expected below is "1" plus the Bear index set here.
        ReceptionSceneController.Infos = Enumerable.Range(0, 9).Select(i => new Info { Id = "1" + i, Age = "" + i }).ToArray();
        ReceptionSceneController.InfosIndex = (int)ToyType.Bear;
        // Three strokes of ointment, a third of Play.Ointment's nine.
        Run("Bear", Door, Cut(), Bones, Tube, Staples, Select("Ointment"), Rub(-0.4f, 0, -0.3f, 3));
        Assert.True(Active("Oint1"));
        Assert.False(Active("Oint3"));
        // Six more make nine strokes in all, after which no step remains and the ointment button
        // slides off.
        More(Rub(-0.4f, 0, -0.3f, 6), Wait(1.5f));
        Assert.Equal(0, Alpha("Bruise"));
        Assert.Null(GameController.instance.CurrentStep);
        Assert.Equal(new Vector3(0, 0, -3), Pos("Result"));
        Assert.Equal(OffScreen, Pos("Ointment").x, 2);
        Assert.Equal("12", Get<TextMesh>("ResultId").text);
        // Clicking the plate shows the check mark, and the reception loads 1.5 s later.
        More(new[] { "click Result" }, Wait(0.6f));
        Assert.True(Active("Check"));
        Assert.Contains("scene 1_Reception", More(Wait(1.5f)));
    }

    [Fact]
    public void Home_LoadsTheReception_LeftMidSlideTheNextSceneStillLiftsItsBlocker()
    {
        Assert.Contains("scene 1_Reception", Run("Bear", Wait(1.2f), new[] { "click Home" }));
        // Home is clicked right after Scissors, while the buttons are still moving.
        Run("Bear", Door, Wait(1.2f), new[] { "click Scissors", "click Home" });
        // A fresh load of the same scene must still lift its Blocker after an instrument is
        // picked.
        Run("Bear", Door, Select("Scissors"));
        Assert.False(Active("Blocker"));
    }

    [Fact]
    public void Clamp_TurnsGearAndScrews_TheMechanismPlays_TheOilSoundFadesOut()
    {
        // The clamp's shake and oil sounds and the mechanism animation start as soon as the scene
        // opens.
        var log = Run("Girafe", Wait(0.1f));
        Assert.Contains("sound Clamp Shake", log);
        Assert.Contains("sound Oil", log);
        Assert.Equal("mechanism", Get<Animation>("Mechanism").playing);
        Assert.Contains("sound Screw", More(Wait(1.1f), new[] { "click Clamp" }, Wait(0.5f)));
        Assert.NotEqual(0, Obj("Gear").transform.eulerAngles.z, 1);
        // 0.5 s after the click, Screw1 should be partway along its path.
        Assert.InRange(Obj("Screw1").transform.localPosition.x, -0.09f, 0.04f);
        More(Wait(1));
        Assert.True(Active("BurnArea"));
        // The oil sound still plays when the burn step opens, and it stops within the next 0.6 s.
        Assert.True(Get<AudioSource>("Oil").isPlaying);
        More(Wait(0.6f));
        Assert.False(Get<AudioSource>("Oil").isPlaying);
    }

    [Fact]
    public void Burn_GrowsWithTheDistanceRubbed_ThenTheScobesFade()
    {
        var log = Run("Girafe", Clamp, Select("Lighter"), Rub(-0.2f, 0.2f, 0.2f, 3));
        Assert.Contains("sound Fire", log);
        float alpha = Alpha("Ojog");
        Assert.InRange(alpha, 0.3f, 0.6f);
        Assert.True(Active("Fire"));
        // A press and release with no movement must leave the alpha unchanged to three decimals,
        // because it grows only with the distance rubbed.
        More(new[] { "down -0.2 0.2", "up" });
        Assert.Equal(alpha, Alpha("Ojog"), 3);
        More(Rub(-0.2f, 0.2f, 0.2f, 2));
        Assert.True(Alpha("Ojog") > alpha);
        // Five more strokes make ten in all, the same count Play.Burn uses.
        More(Rub(-0.2f, 0.2f, 0.2f, 5), Wait(0.5f));
        Assert.Equal(0, Alpha("Scobes"));
        Assert.True(Active("WeldArea"));
    }

    [Fact]
    public void Weld_ShrinksItsSoreWhileRubbed()
    {
        // Three of the nine strokes in Play.Weld should shrink the sore to between 0.4 and 0.7 of
        // its scale.
        Run("Girafe", Clamp, Burn, Select("Lighter"), Rub(0, 0.4f, -0.2f, 3));
        Assert.InRange(Obj("WeldSore").transform.localScale.x, 0.4f, 0.7f);
        More(Rub(0, 0.4f, -0.2f, 6), Wait(1.5f));
        Assert.Equal(new Vector3(0, 0, -3), Pos("Result"));
    }

    [Fact]
    public void Trash_CollectedOnTheOpenTray_FliesBackWhenDroppedElsewhere_SpringShakes()
    {
        Assert.Contains("sound Spring", Run("Elephant", Select("Tweezers"), new[] { "click Spring" }, Wait(0.1f)));
        Assert.NotEqual(0, Obj("Coil1").transform.localEulerAngles.z);
        // The trash is dropped at (0.5, 0.6), away from the open tray, and after 1.5 s it should
        // be back at its start, within 0.01.
        More(Drag((-0.4f, 0.2f), (0.5f, 0.6f)), Wait(1.5f));
        Assert.InRange(Vector3.Distance(new Vector3(-0.4f, 0.2f, -0.3f), Pos("Trash1")), 0, 0.01f);
        More(new[] { "down -0.4 0.2", "move 0.9 -0.5", "wait 0.6" });
        // While the piece is held over the tray, the tray (Podnos) should have moved to y -0.55.
        Assert.Equal(-0.55f, Pos("Podnos").y, 2);
        Assert.Contains("sound MusorCollected", More(new[] { "up", "wait 0.6" }));
        // A collected piece is parented under the tray, and a Sore clone appears in the scene.
        Assert.Same(Obj("Podnos").transform, Obj("Trash1").transform.parent);
        Assert.Contains(Engine.Objects, g => g.name == "Sore(Clone)");
        More(Wait(1));
        // The next piece appears at y 0.3, the height Play.Trash uses for its second piece.
        Assert.Equal(0.3f, Pos("Trash2").y, 2);
    }

    [Fact]
    public void Vacuum_RisesSucksTheDirtInAndLowers_AnInstrumentWobblesIt()
    {
        Run("Elephant", Trash, Wait(2));
        // After the trash, the vacuum rests at y -0.27, where Play.Vacuum presses on it.
        Assert.Equal(-0.27f, Pos("Cleaner").y, 2);
        // Clicking an instrument in the vacuum step makes the vacuum wobble.
        More(new[] { "click Scissors" }, Wait(0.1f));
        Assert.Equal("kachanieCleaner", Get<Animation>("Cleaner").playing);
        More(Wait(1), Vacuum((-0.4f, 0.2f), (0.4f, 0.2f)));
        Assert.DoesNotContain(Engine.Objects, g => g.name == "Sore(Clone)");
        // After the sweep the sores are gone, the vacuum has dropped below y -1, and the result
        // plate is shown.
        Assert.True(Pos("Cleaner").y < -1);
        Assert.Equal(new Vector3(0, 0, -3), Pos("Result"));
    }

    [Theory]
    [InlineData("Doll", true, false, 10, false, false)]
    [InlineData("Doll", true, false, 1, true, true)]
    [InlineData("Duck", false, true, 2, true, false)]
    [InlineData("Duck", false, true, 4, true, true)]
    [InlineData("Bear", false, false, 1, true, true)]
    public void SetNeedInstrument_BlockerAndButtonRefresh(string scene, bool dolle, bool duck, int step, bool blocker, bool refreshed)
    {
        Run(scene, Wait(0.1f));
        var game = GameController.instance;
        Assert.Equal((dolle, duck), (game.m_dolle, game.m_duck));
        // Writes the private step index through reflection. GetField and GetMethod return null
        // when a name no longer matches, so a renamed member makes these lines throw.
        typeof(GameController).GetField("_currentStep", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(game, step);
        // Marks the first instrument active, so the test can tell whether SetNeedInstrument reset
        // it.
        game.AllInstruments[0]._isActive = true;
        typeof(GameController).GetMethod("SetNeedInstrument", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(game, new object[] { Instrument.Stapler });
        // Across the rows, the Doll scene at step 10 and the Duck scene at step 2 leave the first
        // instrument active, and only the Doll scene at step 10 leaves the Blocker off.
        Assert.Equal(blocker, game.Blocker.activeSelf);
        Assert.Equal(refreshed, !game.AllInstruments[0]._isActive);
    }

    [Fact]
    public void ChangeScene_IsOneBased_AndHidesAllOutOfRange()
    {
        Run("Doll", Wait(0.1f));
        // Room indices start at 1: index 1 shows only Room1, index 2 shows only Room2, and 0 or 3
        // hide both rooms.
        foreach (var (i, first, second) in new[] { (1, true, false), (2, false, true), (0, false, false), (3, false, false) })
        {
            GameController.instance.ChangeScene(i);
            Assert.Equal((first, second), (Active("Room1"), Active("Room2")));
        }
    }
}
