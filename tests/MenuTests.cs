using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void MenuLife_CloudsDriftFromTheLeftPointToThePool_DoorsFlip_UiSlidesIn()
    {
        Run("0_Start", Wait(0.1f));
        Assert.Equal(-1.5f, Pos("Play").y, 2);
        float preStartX = Pos("PreStartCloud").x;
        More(Wait(3));
        // Takes the first active clone as the cloud to follow through its whole trip.
        var cloud = Engine.Objects.First(g => g.name.EndsWith("(Clone)") && g.activeInHierarchy).transform;
        float x = cloud.position.x;
        Assert.InRange(x, -2.2f, -1.5f);
        More(Wait(1));
        Assert.True(cloud.position.x > x);

        var doorStates = new HashSet<string>();
        // Samples the Animator every 0.5 s for 20 s, so both Open and Close must show up at some
        // sample.
        for (int i = 0; i < 40; i++)
        {
            More(Wait(0.5f));
            doorStates.Add(Get<Animator>("Doors").state);
        }
        Assert.Equal(0, Pos("Play").y, 2);
        Assert.Contains("Open", doorStates);
        Assert.Contains("Close", doorStates);
        Assert.True(Pos("PreStartCloud").x > preStartX);

        // Waits in 0.5 s steps, up to 120 s, until the cloud is turned off at its right end, x
        // 2.2.
        for (int i = 0; i < 240 && cloud.gameObject.activeSelf; i++) More(Wait(0.5f));
        Assert.False(cloud.gameObject.activeSelf);
        Assert.Equal(2.2f, cloud.position.x, 2);
        for (int i = 0; i < 240 && !cloud.gameObject.activeSelf; i++) More(Wait(0.5f));
        Assert.True(cloud.position.x < -2, "the pool spawns the same cloud again at the left point");
    }

    [Fact]
    public void Play_SoundsSlidesUiOut_NightThenDay_CurtainThenReception()
    {
        var log = Run("0_Start", Wait(1), new[] { "click Play" }, Wait(1));
        Assert.Contains("sound Click", log);
        Assert.True(Pos("Play").y < -0.5f);
        Assert.True(Alpha("NightSky") > 0.2f);
        log += More(Wait(1));
        float night = Alpha("NightSky");
        log += More(Wait(1.5f));
        Assert.True(Alpha("NightSky") < night);
        Assert.True(Active("Block"));
        log += More(Wait(0.5f));
        Assert.True(Active("Shtorka") && Alpha("Shtorka") > 0);
        log += More(Wait(1));
        Assert.Contains("scene 1_Reception", log);
        Assert.DoesNotContain("error:", log);
    }

    [Theory]
    [InlineData("Rate", "YManager.RateApp")]
    [InlineData("Site", "YManager.OpenSite")]
    [InlineData("Exit", "YManager.AppTryExit")]
    public void MenuButton_SquashesAlongItsCurveThenCallsYManager(string button, string line)
    {
        // 0.15 s after the click the button is still squashing and the YManager line has not been
        // printed.
        Assert.DoesNotContain(line, Run("0_Start", Wait(1), new[] { "click " + button }, Wait(0.15f)));
        Assert.True(Obj(button).transform.localScale.x < 0.9f);
        // By 0.45 s the squash is over, the scale is back near 1 and the call has been logged.
        Assert.Contains(line, More(Wait(0.3f)));
        Assert.Equal(1, Obj(button).transform.localScale.x, 1);
    }

    [Fact]
    public void Anchor_PutsEachTypeOnItsScreenPointAndKeepsDepth()
    {
        Run("0_Start", Wait(0.1f));
        var anchor = Obj("MiddleAnchor").GetComponent<Anchor>();
        const float w = 16 / 9f;
        // Row by row from top-left, the nine enum values map to ±16/9 horizontally and ±1
        // vertically; each point keeps z at -8.
        var expected = new[] { (-w, 1f), (0, 1), (w, 1), (-w, 0), (0, 0), (w, 0), (-w, -1), (0, -1), (w, -1) };
        for (int i = 0; i < expected.Length; i++)
        {
            anchor.AnchorType = (AnchorType)i;
            anchor.SetAnchor();
            Assert.Equal(new Vector3(expected[i].Item1, expected[i].Item2, -8), anchor.transform.position);
        }
    }

    [Fact]
    public void BorderAnimate_ShowingAButtonOnScreenDoesNothing_HidingMovesItByTheOffset()
    {
        Run("0_Start", Wait(1));
        var border = Get<BorderAnimateController>("Rate");
        var start = Pos("Rate");
        border.AnimateToScreen();
        More(Wait(1));
        // The button already stands on screen, so showing it leaves it where it was.
        Assert.Equal(start, Pos("Rate"));
        border.AnimateOutScreen();
        More(Wait(1));
        Assert.Equal(start + border.OffSet, Pos("Rate"));
    }
}
