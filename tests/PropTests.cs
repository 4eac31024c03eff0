/*
 * Drives the game host through scripted command lines for each level prop and checks the object
 * states it prints. Each script first opens a level, either level one from the main scene button
 * or level n by typing n into the level input, then touches, leaves, taps or waits, and shows
 * objects. Run starts a fresh process per script, so runs share no prefs. Assertions cut the
 * output at echoed commands such as "> tap" or "> show", so each Line, Pos or Velocity lookup
 * reads the first state printed after that command rather than an earlier one.
 */
using System.Text.RegularExpressions;
using Xunit;
using static HostRun;

/// <summary>The bottle and the level props, played through the start.</summary>
public class PropTests
{
    /// <summary>
    /// The first wait lets the start scene settle before the button call, and the trailing wait
    /// lets the level load before any contact.
    /// </summary>
    private const string Level1 = "wait 1\ncall UI MainSceneUIManager.NormalLevelBtnPush\nwait 0.1\n";

    /// <summary>
    /// Picks a level by typing its number into LevelInput before pressing the text scene's select
    /// button; for example, Level(3) types "3".
    /// </summary>
    private static string Level(int n) => $"wait 1\ntype LevelInput {n}\ncall UI TextSceneUIManager.NormalLevelSelectPush\nwait 0.1\n";

    /// <summary>
    /// Reads the vector from the first show line whose path ends in pathEnd; a line with no
    /// velocity leaves the groups empty and float.Parse throws.
    /// </summary>
    private static float[] Velocity(string output, string pathEnd)
    {
        var m = Regex.Match(Line(output, pathEnd), @"velocity \(([-\d.]+), ([-\d.]+), ([-\d.]+)\)");
        return new[] { float.Parse(m.Groups[1].Value), float.Parse(m.Groups[2].Value), float.Parse(m.Groups[3].Value) };
    }

    [Fact]
    public void BottleJumpsFromAPlatformThenOnceInTheAirAndNoMore()
    {
        // Stands on the start platform, jumps from it, shows the bottle twice 0.05 s apart, then
        // leaves the platform so the last two taps happen in the air.
        var o = Run(Level1 + "touch Room_Start(Clone)/Platform\nwait 0.1\ntap\nshow Bottle\nwait 0.05\nshow Bottle\nleave Room_Start(Clone)/Platform\nwait 0.1\ntap\nshow Bottle\nwait 0.1\ntap\nshow Bottle\n");
        // Skip(1) drops the text before the first tap, so parts[0], parts[1] and parts[2] follow
        // the ground tap, the first air tap and the second air tap.
        var parts = o.Split("> tap").Skip(1).ToList();
        // A jump from a platform sets exactly (2.4, 8, 0) and starts the jump sound.
        Assert.Equal(new[] { 2.4f, 8f, 0f }, Velocity(parts[0], "Bottle"));
        Assert.Contains("audio jump playing", Line(parts[0], "Bottle/JumpSound"));
        // Only 0.05 s later gravity has lowered the vertical speed and a rotation appears, while
        // the show right after the tap had no rot field.
        var spinning = After(parts[0], "wait 0.05");
        Assert.True(Velocity(spinning, "Bottle")[1] < 8f);
        Assert.DoesNotContain("rot", Line(parts[0], "Bottle"));
        Assert.Contains("rot (", Line(spinning, "Bottle"));
        // The first air jump uses the weaker (2.1, 7, 0); the second air tap adds nothing, so
        // vertical speed keeps falling below 7.
        Assert.Equal(new[] { 2.1f, 7f, 0f }, Velocity(parts[1], "Bottle"));
        Assert.True(Velocity(parts[2], "Bottle")[1] < 7f);
    }

    [Fact]
    public void DoubleTapOrATapInTheAirBreaksTheBottle()
    {
        // Two PlayerTouch taps 0.5 s apart leave the bottle active, while the same taps 0.1 s
        // apart log the double-tap message and deactivate it.
        var slow = Run(Level1 + "touch Room_Start(Clone)/Platform\nwait 0.1\ntap PlayerTouch\nwait 0.5\ntap PlayerTouch\nshow Bottle\n");
        Assert.Contains("Bottle | active", After(slow, "show Bottle"));
        var quick = Run(Level1 + "touch Room_Start(Clone)/Platform\nwait 0.1\ntap PlayerTouch\nwait 0.1\ntap PlayerTouch\nshow Bottle\n");
        Assert.Contains("双击瓶子", quick);
        Assert.Contains("Bottle | inactive", After(quick, "show Bottle"));
        // The first tap has already launched the bottle, so a PlayerTouch tap after leaving the
        // platform breaks it and logs the timer-end message.
        var air = Run(Level1 + "touch Room_Start(Clone)/Platform\nwait 0.1\ntap\nleave Room_Start(Clone)/Platform\nwait 0.1\ntap PlayerTouch\nshow Bottle\n");
        Assert.Contains("Bottle | inactive", After(air, "show Bottle"));
        Assert.Contains("计时器text结束计时", After(air, "tap PlayerTouch"));
    }

    [Theory]
    [InlineData("Canvas/RedPacketPage")]
    [InlineData("Canvas/WZUI")]
    [InlineData("UI/LoginUI")]
    public void NoJumpWhileAPageIsOpen(string page)
    {
        // With a page active the tap must not jump, so the bottle is still falling; once the page
        // is closed, the second tap gives the full jump of 8.
        var o = Run(Level1 + $"call {page} GameObject.SetActive true\ntouch Room_Start(Clone)/Platform\nwait 0.1\ntap\nshow Bottle\ncall {page} GameObject.SetActive false\ntap\nshow Bottle\n");
        Assert.True(Velocity(o.Split("> tap")[1], "Bottle")[1] < 0);
        Assert.Equal(8f, Velocity(o.Split("> tap")[2], "Bottle")[1]);
    }

    [Fact]
    public void GroundFailsAndFinishFinishesOncePerRun()
    {
        // Touching FinishTrigger twice, with a leave between, logs success exactly once, and
        // touching the ground after finishing logs no failure.
        var o = Run(Level1 + "touch FinishTrigger\nleave FinishTrigger\ntouch FinishTrigger\ntouch Room_Start(Clone)/Ground\n");
        Assert.Single(Regex.Matches(o, "关通关成功"));
        Assert.DoesNotContain("闯关失败", o);
        // In the reverse order the ground contact fails the run and deactivates the bottle, and a
        // later finish contact logs no success.
        o = Run(Level1 + "touch Room_Start(Clone)/Ground\nshow Bottle\ntouch FinishTrigger\n");
        Assert.Contains("关闯关失败", o);
        Assert.Contains("Bottle | inactive", o);
        Assert.DoesNotContain("通关成功", o);
    }

    [Theory]
    [InlineData("Cactus", "瓶子碰到仙人掌")]
    [InlineData("Bathtub", "瓶子掉进浴缸")]
    [InlineData("Needle", "瓶子被扎碎")]
    public void HazardsEndTheRun(string hazard, string message)
    {
        // Level 2 contains each of these hazards, and a single touch must log its message and
        // deactivate the bottle.
        var o = Run(Level(2) + $"touch {hazard}\nshow Bottle\nshow NextButton\n");
        Assert.Contains(message, o);
        Assert.Contains("Bottle | inactive", o);
    }

    [Fact]
    public void CeilingFanSpinsAndSendsTheBottleAtTheCameraThenFails()
    {
        // Yaw(o) reads the first Blades line, and the third split piece follows the second show; a
        // 90-degree gain over 0.5 s, rounded to whole degrees, fixes the spin rate.
        var o = Run(Level1 + "show Blades\nwait 0.5\nshow Blades\ntouch CeilingFan\nwait 0.5\nshow Bottle\nwait 0.6\nshow Bottle\n");
        float Yaw(string s) => float.Parse(Regex.Match(Line(s, "Blades"), @"rot \([-\d.]+, ([-\d.]+)").Groups[1].Value);
        Assert.Equal(90f, Yaw(o.Split("> show Blades")[2]) - Yaw(o), 0);
        Assert.Contains("瓶子飞向摄像机", o);
        // Half a second after the fan contact the bottle's z lies between -1 and -7.9; 0.6 s later
        // the bottle is inactive at z -8 to two decimals.
        var flying = Pos(After(o, "touch CeilingFan"), "Bottle");
        Assert.InRange(flying[2], -7.9f, -1f);
        Assert.Contains("Bottle | inactive", After(o, "wait 0.6"));
        Assert.Equal(-8f, Pos(After(o, "wait 0.6"), "Bottle")[2], 2);
    }

    [Fact]
    public void FanBlowsTheBottleAlongXWhileItStaysInside()
    {
        // x holds the bottle's x before the fan, after 0.5 s inside it, and after 0.5 s outside;
        // the first gap must be 1, the second 0.
        var o = Run(Level1 + "show Bottle\ntouch Fan\nwait 0.5\nshow Bottle\nleave Fan\nwait 0.5\nshow Bottle\nshow Wind\n");
        var x = o.Split("> show Bottle").Skip(1).Select(p => Pos(p, "Bottle")[0]).ToList();
        Assert.Equal(1f, x[1] - x[0], 1);
        Assert.Equal(x[1], x[2]);
        Assert.Contains("particles playing", Line(o, "Wind"));
    }

    [Fact]
    public void SkateboardCarriesTheBottleUntilItsStopTriggerMeetsAnObstacle()
    {
        // p holds the skateboard's x after 0.6 s riding, 0.2 s after its stop trigger meets Wall,
        // 0.6 s after it meets ArmChair2, and 0.3 s later.
        var o = Run(Level(3) + "touch Skateboard\nwait 0.6\nshow Skateboard\ntouch StopTrigger Wall\nwait 0.2\nshow Skateboard\ntouch StopTrigger ArmChair2\nwait 0.6\nshow Skateboard\nwait 0.3\nshow Skateboard\nleave Skateboard\nshow Bottle\n");
        var p = o.Split("> show Skateboard").Skip(1).Select(s => Pos(s, "Skateboard")[0]).ToList();
        // Wall does not stop the board, so 0.2 s of travel adds about 0.4; ArmChair2 stops it at
        // once, and it then stays put.
        Assert.Equal(0.4f, p[1] - p[0], 1);
        Assert.InRange(p[2] - p[1], 0f, 0.05f);
        Assert.Equal(p[2], p[3], 2);
        // While riding, the bottle is parented under the skateboard; after leaving, it is back at
        // the root.
        Assert.Contains("Skateboard/Bottle | active", o);
        Assert.Contains("audio skateboard playing", Line(After(o, "wait 0.2"), "Skateboard"));
        Assert.Contains("audio skateboard stopped", Line(After(o, "wait 0.3"), "Skateboard"));
        Assert.StartsWith("Bottle | active", Line(After(o, "leave Skateboard"), "Bottle"));
    }

    [Fact]
    public void MovingShelvesMoveInTheirModesAndCarryTheBottle()
    {
        // shows follows the six show commands: the room twice 1 s apart, SingleMoveShelf 0.5 s,
        // 2.5 s and 3.5 s after the contact, then Bottle.
        var o = Run(Level(3) + "show Room_Shelves(Clone)\nwait 1\nshow Room_Shelves(Clone)\ntouch SingleMoveShelf\nwait 0.5\nshow SingleMoveShelf\nwait 2\nshow SingleMoveShelf\nwait 1\nshow SingleMoveShelf\nleave SingleMoveShelf\nshow Bottle\n");
        var shows = o.Split("> show").Skip(1).ToList();
        // Within that second MovingShelf rises more than 0.5, while SingleMoveShelf keeps its x
        // and CycleMoveShelf keeps its y.
        Assert.True(Pos(shows[1], "MovingShelf")[1] > Pos(shows[0], "MovingShelf")[1] + 0.5f);
        Assert.Equal(Pos(shows[0], "SingleMoveShelf")[0], Pos(shows[1], "SingleMoveShelf")[0]);
        Assert.Equal(Pos(shows[0], "CycleMoveShelf")[1], Pos(shows[1], "CycleMoveShelf")[1]);
        Assert.Contains("SingleMoveShelf/Bottle | active", shows[2]);
        // After the contact, SingleMoveShelf has moved more than 0.9 in x and then stops, and the
        // bottle leaves it without a scale entry in its line.
        Assert.True(Pos(shows[3], "SingleMoveShelf")[0] > Pos(shows[0], "SingleMoveShelf")[0] + 0.9f);
        Assert.Equal(Pos(shows[3], "SingleMoveShelf")[0], Pos(shows[4], "SingleMoveShelf")[0]);
        Assert.StartsWith("Bottle | active", Line(shows[5], "Bottle"));
        Assert.DoesNotContain("scale", Line(shows[5], "Bottle"));
    }

    [Fact]
    public void TrashCansBounceOrLaunchTheBottle()
    {
        // A hit bounces the bottle to vertical speed 6; after 0.5 s the lid shows 270, and the
        // can's line shows tag Untagged.
        var o = Run(Level(4) + "hit TrashCan\nshow Bottle\nwait 0.5\nshow TrashCan\n");
        Assert.Contains("垃圾桶反弹", o);
        Assert.Equal(6f, Velocity(After(o, "hit TrashCan"), "Bottle")[1]);
        Assert.Contains("rot (270", Line(After(o, "wait 0.5"), "TrashCan/Lid"));
        Assert.Contains("tag Untagged", Line(o, "TrashCans(Clone)/TrashCan"));

        // The bottle is at x 1 after 0.4 s, between 2 and 7.5 after 0.8 s more, and at about 8
        // after another second.
        o = Run(Level(4) + "wait 1\ntouch AutoTrashCan\nwait 0.4\nshow Bottle\nwait 0.8\nshow Bottle\nwait 1\nshow Bottle\n");
        var x = o.Split("> show Bottle").Skip(1).Select(s => Pos(s, "Bottle")[0]).ToList();
        Assert.Equal(1f, x[0]);
        Assert.InRange(x[1], 2f, 7.5f);
        Assert.Equal(8f, x[2], 1);

        // Once OpenTrigger has logged its message and CloseTrigger has been touched, DeathTrashCan
        // gives no bounce but sends the bottle toward the camera and deactivates it.
        o = Run(Level(4) + "touch OpenTrigger\ntouch TriggerOpenTrashCan\ntouch CloseTrigger\ntouch DeathTrashCan\nwait 1.2\nshow Bottle\n");
        Assert.Contains("垃圾桶开启-90", After(o, "touch OpenTrigger"));
        Assert.DoesNotContain("垃圾桶反弹", o);
        Assert.Contains("瓶子飞向摄像机", o);
        Assert.Contains("Bottle | inactive", o);

        // Touching DeathTrashCan turns its lid to 270; leaving and touching CloseTrigger returns
        // it, so its line shows no rot.
        o = Run(Level(4) + "touch DeathTrashCan\nwait 0.5\nshow DeathTrashCan/Lid\nleave DeathTrashCan\ntouch CloseTrigger\nwait 0.5\nshow DeathTrashCan/Lid\n");
        Assert.Contains("rot (270", Line(o, "DeathTrashCan/Lid"));
        Assert.DoesNotContain("rot", Line(After(o, "touch CloseTrigger"), "DeathTrashCan/Lid"));
    }

    [Fact]
    public void JumpWeakenerSlowsTheBottleOnLeaving()
    {
        var o = Run(Level1 + "touch JumpWeaken\nshow Bottle\nleave JumpWeaken\nshow Bottle\n");
        // Vertical speed after leaving must be two below the speed on entry, compared to two
        // decimals.
        Assert.Equal(Velocity(After(o, "touch JumpWeaken"), "Bottle")[1] - 2f, Velocity(After(o, "leave JumpWeaken"), "Bottle")[1], 2);
        Assert.Contains("减弱跳跃力度", After(o, "leave JumpWeaken"));
    }

    [Fact]
    public void ShelvesBreakByStepOrByCountdown()
    {
        // Splitting on "> show BreakShelf" gives the state 0.3 s and 0.6 s after stepping on it;
        // the second piece is cut at the next touch.
        var o = Run(Level(3) + "touch BreakShelf\nwait 0.3\nshow BreakShelf\nwait 0.3\nshow BreakShelf\ntouch EventBreakShelf\nwait 1\nshow EventBreakShelf\nwait 2.1\nshow EventBreakShelf\n");
        var shows = o.Split("> show BreakShelf");
        Assert.Contains("BreakShelf/Board1", shows[1]);
        var broken = shows[2].Split("> touch")[0];
        Assert.DoesNotContain("BreakShelf/Board1", broken);
        Assert.Contains("animator shelfBreak=True", Line(broken, "BreakShelf"));
        Assert.Contains("移除跳跃能力", o);
        // One second after the event shelf's contact, the countdown reads 00.01 or 00.02 followed
        // by two digits; 2.1 s later its boards are gone and the countdown is inactive.
        Assert.Matches(@"00\.0[12]\.\d\d", Text(After(o, "wait 1"), "Countdown"));
        var after = After(o, "wait 2.1");
        Assert.DoesNotContain("EventBreakShelf/Board", after);
        Assert.Contains("Countdown | inactive", after);
    }

    [Fact]
    public void BookChairsTiltAndClockReact()
    {
        // Three stages: the book is lifted, tilted and dropped onto the ground; the chairs are
        // touched and one foot meets the platform; then the tilt trigger is hit.
        var o = Run(Level(3) + "move Book 0 1 0\nwait 0.1\ntouch Book\nrotate Book 0 0 20\nwait 0.1\nshow Book\ntouch Book Room_Furniture(Clone)/Ground\nwait 0.1\n" +
                    "touch ArmChair\nwait 0.5\ntouch ChairFoot Room_Furniture(Clone)/Platform\nshow ArmChair\nwait 1\nshow ArmChair\ntouch ArmChair2\nshow ArmChair2\n" +
                    "touch TiltTrigger\nwait 0.5\nshow TiltShelf\nwait 1.5\n");
        Assert.Contains("书本发生运动", o);
        Assert.Contains("瓶子再次落到书本上", o);
        Assert.Contains("书本停止", o);
        Assert.Contains("kinematic", Line(o, "Room_Furniture(Clone)/Book"));
        Assert.Contains("播放音效  bookFall", o);
        Assert.Contains("椅子触碰到平台，停止动画", o);
        // The ChairBody line right after ChairFoot meets the platform must equal the line one
        // second later, with a rotation that is not 270, so the tilt froze partway.
        var stopped = Line(After(o, "touch ChairFoot"), "ArmChair/ChairBody");
        Assert.Equal(stopped, Line(After(o, "wait 1\n> show ArmChair"), "ArmChair/ChairBody"));
        Assert.Contains("rot", stopped);
        Assert.DoesNotContain("rot (0.00, 0.00, 270.00)", stopped);
        Assert.Contains("velocity (2.00, 0.00, 0.00)", Line(o, "ArmChair2/ChairBody"));
        // Half a second after the tilt trigger, TiltShelf shows z 330 and carries the Slippery
        // material.
        Assert.Contains("rot (0.00, 0.00, 330", Line(After(o, "touch TiltTrigger"), "TiltShelf"));
        Assert.Contains("material Slippery", Line(o, "TiltShelf"));
        Assert.Contains("左右摆动", o);
        Assert.Contains("播放音效  shelfTilt", o);
    }

    [Fact]
    public void LightsClockGumballsAndCupboardReact()
    {
        // SpotLight1's lamp is inactive before the contact and active after it; GroundClock's
        // contact sets birdAppear, and BottleTouchTrigger follows the bottle's x to one decimal.
        var o = Run(Level(2) + "show SpotLight1\ntouch SpotLight1\nwait 0.1\nshow SpotLight1\ntouch GroundClock\nwait 0.1\nshow GroundClock\nshow BottleTouchTrigger\nshow Bottle\n");
        Assert.Contains("Lamp | inactive", Line(o, "SpotLight1/Lamp"));
        Assert.Contains("Lamp | active", Line(After(o, "touch SpotLight1"), "SpotLight1/Lamp"));
        Assert.Contains("播放音效  lightTriggerLow", o);
        Assert.Contains("animator birdAppear=True", Line(o, "GroundClock"));
        Assert.Contains("播放音效  clock", o);
        Assert.Equal(Pos(o, "Bottle")[0], Pos(o, "BottleTouchTrigger")[0], 1);

        // Gumball particles play while the bottle touches the machine and stop once it leaves.
        o = Run(Level1 + "touch GumbalMachine\nwait 0.1\nshow Gumballs\nleave GumbalMachine\nshow Gumballs\n");
        Assert.Contains("particles playing", Line(o, "Gumballs"));
        Assert.Contains("particles stopped", Line(After(o, "leave"), "Gumballs"));

        o = Run(Level(3) + "wait 3\nshow CupBoard\n");
        // After 3 s in level 3, at least one drawer must show a negative z.
        Assert.Matches(@"Drawer\d \| active \| pos \([\d.]+, [\d.]+, -0\.\d+\)", o);
    }

    [Fact]
    public void RedEnvelopeStaysOnlyPastLevelTwoAndOpensItsPage()
    {
        // At normalLevel 1 the lights room has its clock but no HongBao.
        var o = Run(Level1 + "show Room_Lights(Clone)\n", prefs: new() { ["normalLevel"] = 1, ["AD"] = 40 });
        Assert.Contains("Room_Lights(Clone)/GroundClock", o);
        Assert.DoesNotContain("HongBao", o);
        // At normalLevel 4 HongBao may or may not appear, so seeds 1 to 8 are run and only runs
        // listing it before the touch are kept; at least one must.
        var kept = Enumerable.Range(1, 8).Select(seed => Run(Level1 + "show Room_Lights(Clone)\ntouch HongBao\nwait 0.1\nshow Canvas/RedPacketPage\nprefs redpacketType\nshow Room_Lights(Clone)\n",
            seed, new() { ["normalLevel"] = 4, ["AD"] = 40 })).Where(r => After(r, "show Room_Lights").Split("> touch")[0].Contains("HongBao")).ToList();
        Assert.NotEmpty(kept);
        // In a kept run the touch opens RedPacketPage, stores the redpacketType shown, and HongBao
        // no longer appears in the room afterwards.
        Assert.Contains("Canvas/RedPacketPage | active", kept[0]);
        Assert.Contains("redpacketType = 场景", kept[0]);
        Assert.DoesNotContain("HongBao", After(kept[0], "prefs redpacketType"));
    }
}
