/*
 * Drives the treatment scenes through Play's scripted input and checks the state that follows. It
 * covers the lighter, file and scissors steps, the water under the vacuum, the curtain between
 * rooms, and a full heal of every toy from the reception to the result and back. Each test starts
 * a scene with Run, continues it with More, and reads objects by name between batches, so each
 * assertion sees the state at the moment the preceding input ends.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class MoreTreatmentTests
{
    [Fact]
    public void LighterVariants_EveryOjogShows_SeamFireFollowsTheMouseAndStopsOutside()
    {
        // Three strokes, against the ten in Play.Burns, should leave both marks at a middle alpha,
        // and at the same one.
        Run("Dragon", Select("Lighter"), Rub(-0.25f, 0.25f, 0.2f, 3));
        Assert.InRange(Alpha("Ojog1"), 0.3f, 0.6f);
        Assert.Equal(Alpha("Ojog1"), Alpha("Ojog2"));
        // Six more make nine strokes, and with a second's wait the scobes reach zero alpha.
        More(Rub(-0.25f, 0.25f, 0.2f, 6), Wait(1));
        Assert.Equal(0, Alpha("Scobes"));
        // Selecting the lighter again, then a press at the seam's left end and a move to x 0.2;
        // the fire should sit right under the pointer.
        More(Select("Lighter"), new[] { "down -0.35 -0.2", "move 0.2 -0.2" });
        Assert.Equal(0.2f, Pos("SeamFire").x, 2);
        Assert.True(Get<ParticleSystem>("SeamFire").emitting);
        // x 1 lies past the seam's right end at 0.35, and emission should stop there.
        More(new[] { "move 1 -0.2" });
        Assert.False(Get<ParticleSystem>("SeamFire").emitting);
        More(Rub(-0.35f, 0.35f, -0.2f, 10), Wait(0.5f));
        Assert.True(Active("ClawArea"));
    }

    [Fact]
    public void File_DownwardsHidesTheLineAndEndsTheStep_UpwardsDoesNothing()
    {
        // This drag runs upwards, from y -0.25 to 0.25, so the dotted line must still be shown
        // afterwards.
        Run("Dragon", Burns, Seam, Drag((0.4f, -0.25f), (0.4f, -0.05f), (0.4f, 0.25f)));
        Assert.True(Active("ClawPunktir"));
        // A short downward drag of 0.1 hides the line but does not finish the step.
        More(Drag((0.4f, 0.25f), (0.4f, 0.15f)));
        Assert.False(Active("ClawPunktir"));
        Assert.True(Active("ClawArea"));
        More(File(1));
        Assert.Equal(new Vector3(0, 0, -3), Pos("Result"));
    }

    [Theory]
    [InlineData("Dragon", 500, 1, true)]
    [InlineData("Robot_2", 100, 1, false)]
    [InlineData("Robot_2", 100, 2, true)]
    public void File_MaxDistance500FilesThreeTimesFaster(string scene, float maxDistance, int strokes, bool done)
    {
        Run(scene, Wait(0.1f));
        // Flattens the first two steps of the scene's heal script (Burns and Seam for Dragon, Cut
        // and Weld for Robot_2) so that only the file step is left to play.
        var skip = Play.Heal[scene].Take(2).SelectMany(s => s).ToArray();
        More(skip, File(strokes));
        Assert.Equal(maxDistance, Get<HandlerOtpil>("Claw")._maxDistance);
        // With a distance of 500, one stroke from y 0.25 down to -0.25 closes the step, while 100
        // needs two.
        Assert.Equal(done, !Active("ClawArea"));
    }

    [Theory]
    [InlineData("Doll", 4, true)]
    [InlineData("Bear", 4, false)]
    [InlineData("Bear", 7, true)]
    public void Cut_MaxDistance500CutsTwiceAsFast(string scene, int moves, bool done)
    {
        // Bear has a door step before the cut. Four moves drag the scissors from y 0.45 to 0.05,
        // and seven moves drag them down to -0.25.
        Run(scene, scene == "Bear" ? Door : Wait(0), Cut(moves));
        Assert.Equal(done, !Active("CutArea"));
    }

    [Fact]
    public void Water_ShrinksAndTurnsUnderTheVacuum_ThenIsSuckedIn()
    {
        // Presses on the vacuum and moves it so the nozzle, 0.2 above it, sits at (0.2, 0.1), the
        // same point Play.Heal uses for Gnome.
        Run("Gnome", new[] { "wait 2.5", "down 0 -0.27", "move 0.2 -0.1", "wait 1" });
        var water = Obj("Water").transform;
        Assert.InRange(water.localScale.x, 0.5f, 0.9f);
        Assert.NotEqual(0, water.localEulerAngles.z);
        // Holding it there and then releasing lets the water be drawn in, and the cut step opens.
        More(Wait(2.5f), new[] { "up" }, Wait(2.5f));
        Assert.DoesNotContain(Engine.Objects, g => g.name == "Water");
        Assert.True(Active("CutArea"));
    }

    [Fact]
    public void Curtain_FadesInSwitchesRoomsFadesOutAndTheNextStepBegins()
    {
        // The check falls mid-fade: the curtain is partly opaque and the first room is still
        // shown.
        Run("Doll", Cut());
        Assert.InRange(Alpha("CurtainArea"), 0.2f, 0.9f);
        Assert.True(Active("Room1"));
        More(Wait(0.7f));
        Assert.Equal((false, true, false, true), (Active("Room1"), Active("Room2"), Active("ToyInRoom1"), Active("ToyInRoom2")));
        More(Wait(1.5f));
        Assert.False(Active("CurtainArea"));
        Assert.True(Active("OintmentArea"));
        More(Wait(1));
        // This is the on-screen x that TreatmentTests names OnScreen.
        Assert.Equal(-16 / 9f + 0.2f, Pos("Ointment").x, 2);
    }

    [Fact]
    public void Curtain_InDuckTheUiStaysHidden()
    {
        Run("Duck", Cut(), Curtain, Wait(1));
        Assert.True(Active("DoorArea"));
        // -16/9 - 0.4 is TreatmentTests' OffScreen, so in Duck the scissors stay out of view.
        Assert.Equal(-16 / 9f - 0.4f, Pos("Scissors").x, 2);
        More(Door, Clamp, Wait(1));
        Assert.True(Active("OintmentArea"));
        Assert.Equal(-16 / 9f + 0.2f, Pos("Ointment").x, 2);
    }

    [Fact]
    public void EveryToy_HealsFromTheReceptionToTheResultAndBack()
    {
        foreach (ToyType toy in Enum.GetValues(typeof(ToyType)))
        {
            Run("1_Reception", Wait(0.1f));
            ReceptionSceneController.instance.ClickOnToy(toy);
            // Takes the scene name from the last "scene " line of the log, cutting off its
            // six-character prefix. Last throws, and so fails the test, if no scene was loaded.
            var scene = More(Wait(1), new[] { "click Heal" }, Wait(1.1f)).Split('\n').Last(l => l.StartsWith("scene ")).Substring(6);
            // Heal[scene] is a string[][] and is passed as the params array itself, one part per
            // step.
            var log = More(Play.Heal[scene]);
            Assert.Contains("sound ResultOpen", log);
            Assert.DoesNotContain("error:", log);
            Assert.Equal(ReceptionSceneController.Infos[(int)toy].Id, Get<TextMesh>("ResultId").text);
            Assert.EndsWith("scene 1_Reception", More(Result).Trim().Split('\n').Last(l => l.StartsWith("scene ")));
        }
    }
}
