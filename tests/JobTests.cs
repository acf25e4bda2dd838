/*
 * Checks each game behaviour end to end: the tests feed the same text commands the host reads,
 * then inspect objects, components and the captured console. Every test starts in a freshly built
 * Level 1, made by the GameTest constructor. "wait" turns seconds into frames of 0.02 s, so the
 * expected values below are rates multiplied by time. Teleport runs one frame, which is why 0.02
 * of oxygen drain shows up in several sums.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>One test for each thing the game does, asserting what shows it working.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void PrologueShowsThePicturesInTurnThenLoadsTheLevel()
    {
        // LoadScene only queues the prologue; the next Frame builds it and runs the scripts'
        // Start.
        SceneManager.LoadScene("Prologue");
        Engine.Frame();
        var prologue = Find<Prologue>();
        Assert.True(prologue.pic1.enabled);
        Assert.False(prologue.pic2.enabled);

        // A click, then 50 frames: the second picture shows and the level is not loaded yet.
        Play("click 0", "wait 1");
        Assert.False(prologue.pic1.enabled);
        Assert.True(prologue.pic2.enabled);
        Assert.Null(Find<Swimming>());

        // A LoadScene made during the click's frame takes effect only at the start of a later
        // frame, so one more frame is run before Swimming exists.
        Play("click 0", "wait 0.02");
        Assert.NotNull(Find<Swimming>());
    }

    [Fact]
    public void DolphinTurnsItsUpSideToTheCursorAndSwimsThereAtMostFiveUnitsASecond()
    {
        // Two seconds first, so the dolphin is already at speed. The cursor is ten units right of
        // the camera, at about the dolphin's height, so one more second at 5 units/s should cover
        // about 5 (4.8 to 5.25), with up pointing along +x.
        Play("mouse 10 -2", "wait 2");
        Vector3 start = Dolphin.transform.position;
        Play("wait 1");
        Assert.InRange(Vector3.Distance(start, Dolphin.transform.position), 4.8f, 5.25f);
        Assert.True(Dolphin.transform.up.x > 0.99f);
    }

    [Fact]
    public void HoldingTheLeftButtonBoostsOnceASoundAndLettingGoEasesBackOverASecond()
    {
        // While the button is held, speed passes 20 units/s. The second press, 0.1 s after letting
        // go, must not play the boost sound a second time.
        Play("mouse 10 -2", "press 0", "wait 2");
        Assert.True(Speed > 20);
        Play("release 0", "wait 0.1", "press 0", "wait 0.1");
        Assert.Equal(1, Count("sound: speed boost"));

        // After the release, speed falls from above 20 over about a second. It is between 10 and
        // 30 at 0.5 s and at most 5.25 at 1.1 s.
        Play("release 0", "wait 0.5");
        Assert.InRange(Speed, 10, 30);
        Play("wait 0.6");
        Assert.True(Speed <= 5.25f);
    }

    [Fact]
    public void RightClickSendsAnEchoFromTwoUnitsAheadAtTenUnitsASecondForThreeSeconds()
    {
        // One second of swimming right, a right click and one frame: the echo should be 2 units
        // ahead plus up to 0.3 of travel, moving at about 10 units/s in x.
        Play("mouse 10 -2", "wait 1", "click 1", "wait 0.02");
        Assert.Contains("sound: echo", Output);
        Assert.InRange(Vector3.Distance(Echo.position, Dolphin.transform.position), 2f, 2.3f);
        Assert.InRange(Echo.velocity.x, 9.9f, 10f);

        // 2.98 s is 149 frames. The echo is still there then and gone one frame later, three
        // seconds after it was sent.
        Play("wait 2.98");
        Assert.NotNull(Echo);
        Play("wait 0.02");
        Assert.Null(Echo);
    }

    [Fact]
    public void EscapeQuits()
    {
        // The key is down during the first of these two frames only.
        Play("key Escape", "wait 0.04");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void DolphinFlipsByTheSideOfTheCursorOnlyWhenItIsOverTwoUnitsAway()
    {
        // A cursor to the left gives scale y -1 and one to the right gives 1, whether the cursor
        // is above or below. The last step puts the cursor one unit left, within two units, where
        // 1 is expected.
        Play("mouse -10 -5", "wait 0.1");
        Assert.Equal(-1, Dolphin.transform.localScale.y);
        Play("mouse 10 3", "wait 0.1");
        Assert.Equal(1, Dolphin.transform.localScale.y);
        Play("mouse -10 1", "wait 0.1");
        Assert.Equal(-1, Dolphin.transform.localScale.y);
        Play("mouse 10 3", "wait 0.1");
        Assert.Equal(1, Dolphin.transform.localScale.y);
        Play("mouse -10 -2", "wait 0.1", "mouse -1 -2", "wait 0.02");
        Assert.Equal(1, Dolphin.transform.localScale.y);
    }

    [Fact]
    public void CameraClosesAnEighthOfTheGapToTheDolphinEachFrame()
    {
        // The camera starts at (0, 2, -10) and aims for the dolphin plus the offset, (8, 2, -10).
        // An eighth of the x gap of 8 is 1, giving (1, 2, -10).
        Dolphin.transform.position = new Vector3(8, 0);
        Engine.Frame();
        Assert.Equal(new Vector3(1, 2, -10), Camera.main.transform.position);
    }

    [Fact]
    public void OxygenDrainsAndAtZeroTheDolphinGoesAndComesBackFullTwoSecondsLater()
    {
        float before = Oxygen;
        // Oxygen drains one unit a second, so 50 frames take 1 off (checked to two decimals).
        Play("wait 1");
        Assert.Equal(before - 1, Oxygen, 2);

        GameObject dolphin = Dolphin;
        while (dolphin.activeSelf) Engine.Frame();
        Assert.Contains("Oxygen depleted! Dolphin is deactivated!", Output);
        // 1.98 s is 99 frames, and the dolphin is still off. One more frame brings it back at the
        // origin with a full 100.
        Play("wait 1.98");
        Assert.False(dolphin.activeSelf);
        Play("wait 0.02");
        Assert.True(dolphin.activeSelf);
        Assert.Equal(new Vector3(0, 0), dolphin.transform.position);
        Assert.Equal(100, Oxygen);
    }

    [Fact]
    public void BubbleAddsTwentyAndReachingTheMaximumPlaysTheRestoreSound()
    {
        // Starting 30 below full, the bubble's +20 is expected less Teleport's one frame of 0.02
        // drain.
        Find<OxygenBar>().ReduceOxygen(30);
        float before = Oxygen;
        Teleport(14);
        Assert.Equal(before + 20 - 0.02, Oxygen, 2);
        Assert.DoesNotContain("sound: oxygen restored", Output);

        // Moving to 17 puts the dolphin out of reach, which ends the contact, so coming back sends
        // a fresh enter. This +20 would pass 100, so the bar stops at the maximum less one frame,
        // and the restore sound plays.
        Teleport(17);
        Teleport(14);
        Assert.Equal(100 - 0.02, Oxygen, 2);
        Assert.Contains("sound: oxygen restored", Output);
    }

    [Fact]
    public void SeaSnakeReddensOverThreeSecondsThenTakesTwentyAtOnceAndEveryTwoSeconds()
    {
        var snake = Find<SeaSnake>().GetComponent<SpriteRenderer>();
        Teleport(20);
        float before = Oxygen;
        // Halfway through three seconds the snake is about half red. At 3 s it is fully red and
        // oxygen is down 3 of drain plus 20 = 23. Two seconds later it is down 5 of drain plus two
        // hits of 20 = 45.
        Play("wait 1.5");
        Assert.InRange(snake.color.r, 0.45f, 0.55f);
        Play("wait 1.5");
        Assert.Equal(Color.red, snake.color);
        Assert.Equal(before - 23, Oxygen, 1);
        Play("wait 2");
        Assert.Equal(before - 45, Oxygen, 1);
    }

    [Fact]
    public void PearlIsCollectedShowsTheIconTellsTheBigFishAndGoes()
    {
        // Teleport's one frame is enough for the pearl to be collected. Afterwards Find no longer
        // sees the pearl.
        Teleport(10);
        Assert.Contains("Pearl collected!", Output);
        Assert.True(Find<BigFish>().pearlImage.enabled);
        Assert.Contains("Big Fish notified of Pearl collection.", Output);
        Assert.Null(Find<PearlScript>());
    }

    [Fact]
    public void BigFishBumpedWithThePearlAnimatesHidesTheIconSoundsAndRisesTwentyUnits()
    {
        var fish = Find<BigFish>();
        // The pearl first, then the fish at 34; the fish's collider is not a trigger, so meeting
        // it is a collision.
        Teleport(10);
        Teleport(34);
        Assert.Contains("Big Fish animation triggered!", Output);
        Assert.Contains("animation: chobotnica animacia", Output);
        Assert.Contains("sound: big fish", Output);
        Assert.False(fish.pearlImage.enabled);

        // The fish rises about 2 units in the first second and, ten seconds later, has stopped at
        // y 20.
        Play("wait 1");
        Assert.Equal(2, fish.transform.position.y, 1);
        Play("wait 10");
        Assert.InRange(fish.transform.position.y, 19.9f, 20f);
    }

    [Fact]
    public void SwitchRevealsTheHiddenBubbleWhichThenAddsOxygen()
    {
        GameObject hidden = Find<Trigger>().targetObject;
        // The switch turns on the hidden bubble's sprite. The +20 expected at (28, 3) needs its
        // collider on as well, because Touch ignores disabled colliders.
        Teleport(26);
        Assert.True(hidden.GetComponent<SpriteRenderer>().enabled);

        Find<OxygenBar>().ReduceOxygen(50);
        float before = Oxygen;
        Teleport(28, 3);
        Assert.Equal(before + 20 - 0.02, Oxygen, 2);
    }

    [Fact]
    public void HintShowsInItsZoneAndTheNextClickHidesItAndRemovesTheZone()
    {
        GameObject hint = Find<TriggerImage>().imageObject;
        Assert.False(hint.activeSelf);
        // Entering the zone at x 6 activates the hint object; the next left click deactivates it
        // and takes the zone's script away.
        Teleport(6);
        Assert.True(hint.activeSelf);
        Play("click 0");
        Assert.False(hint.activeSelf);
        Assert.Null(Find<TriggerImage>());
    }

    [Fact]
    public void TipShowsAfterFiveSecondsInTheStartZoneAndAClickHidesItAndRemovesTheZone()
    {
        var tip = Find<FirstSeconds>().infoImage;
        // 4.9 s and then 5.1 s bracket the five-second mark at which the tip appears.
        Play("wait 4.9");
        Assert.False(tip.enabled);
        Play("wait 0.2");
        Assert.True(tip.enabled);
        Play("click 0");
        Assert.False(tip.enabled);
        Assert.Null(Find<FirstSeconds>());
    }

    [Fact]
    public void ReachingTheEndShowsTheEndImage()
    {
        GameObject image = Find<EndGame>().endGameImage;
        Assert.False(image.activeSelf);
        // The end zone's centre is x 44; after Teleport's frame the dolphin is inside it.
        Teleport(44);
        Assert.True(image.activeSelf);
        Assert.Contains("Image enabled successfully!", Output);
    }
}
