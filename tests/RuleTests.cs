/*
 * Each test moves the player with Teleport, advances time or input with Play steps, then checks
 * printed Output lines, the Oxygen value or component state. Several tests try something, change
 * one condition and try again, so the order of steps within a test matters.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void BigFishBumpWithoutThePearlChangesNothingAndALaterOneWithItWorks()
    {
        var fish = Find<BigFish>();
        Teleport(34);
        Play("wait 1");
        Assert.Contains("You need to collect the Pearl first!", Output);
        Assert.DoesNotContain("animation:", Output);
        // The fish's y staying 0 confirms the first bump moved nothing.
        Assert.Equal(0, fish.transform.position.y);

        // Visiting position 10 before returning to 34 is what lets the second bump trigger the
        // animation.
        Teleport(10);
        Teleport(34);
        Assert.Contains("Big Fish animation triggered!", Output);
    }

    [Fact]
    public void LeavingTheStartZoneBeforeFiveSecondsStartsTheCountAgain()
    {
        var tip = Find<FirstSeconds>().infoImage;
        Play("wait 4");
        Teleport(0, 10);
        Teleport(0);
        // The count restarts on return, so only 4 s have passed here; 1.1 s more makes 5.1 s.
        Play("wait 4");
        Assert.False(tip.enabled);
        Play("wait 1.1");
        Assert.True(tip.enabled);
    }

    [Fact]
    public void LeavingTheSeaSnakeStopsItsDamageAndFadesItBackToBlackOverThreeSeconds()
    {
        var snake = Find<SeaSnake>().GetComponent<SpriteRenderer>();
        Teleport(20);
        Play("wait 3.1");
        Teleport(20, 10);
        float left = Oxygen;
        Play("wait 2.9");
        Assert.NotEqual(Color.black, snake.color);
        Play("wait 0.1");
        Assert.Equal(Color.black, snake.color);
        // Over the 3 s after leaving, Oxygen falls by only 3, checked to one decimal place.
        Assert.Equal(left - 3, Oxygen, 1);
    }

    [Fact]
    public void OxygenIsHeldBetweenZeroAndItsMaximumByRestoreAndReduce()
    {
        var oxygen = Find<OxygenBar>();
        // Both 500s overshoot, so the value is clamped to 100, then to 0.
        oxygen.RestoreOxygen(500);
        Assert.Equal(100, Oxygen);
        oxygen.ReduceOxygen(500);
        Assert.Equal(0, Oxygen);
        // The depletion message appears only once a frame runs.
        Engine.Frame();
        Assert.Contains("Oxygen depleted! Dolphin is deactivated!", Output);
    }

    [Fact]
    public void NoSecondEchoDuringTheCooldownAndEachEchoIsTurnedNinetyDegreesMore()
    {
        // The second click lands 1 s after the first, inside the cooldown, so only one echo
        // sounds.
        Play("click 1", "wait 1", "click 1", "wait 0.02");
        Assert.Equal(1, Count("sound: echo"));
        Assert.Equal(1, Echo.transform.up.y, 3);

        // This click comes 5 s after the first, past the cooldown, and the echo's up vector has
        // turned from y to x, a quarter turn.
        Play("wait 4", "click 1", "wait 0.02");
        Assert.Equal(2, Count("sound: echo"));
        Assert.Equal(1, Echo.transform.up.x, 3);
    }
}
