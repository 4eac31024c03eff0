/*
 * Drives the game through HostRun scripts and checks the printed state of sound sources, clocks,
 * cameras, the light, screen effects, pause and a start position. Each Run call takes a
 * newline-separated script of commands such as wait, touch, call and show, and returns output in
 * which every command is echoed after a "> " prefix. Tests cut that output with Split or After to
 * reach the state printed after one command, then read single object lines with Line, Text and
 * Pos.
 */
using System.Text.RegularExpressions;
using Xunit;
using static HostRun;

/// <summary>Sound, timers, cameras and lights, screen effects, pause, InitPositionChange.</summary>
public class SoundTimerCameraTests
{
    /// <summary>
    /// Reads the number after "volume" on the output line whose object path ends with pathEnd, for
    /// range checks on fades.
    /// </summary>
    private static float Volume(string output, string pathEnd) => float.Parse(Regex.Match(Line(output, pathEnd), @"volume ([\d.]+)").Groups[1].Value);

    [Fact]
    public void LevelMusicPlaysAfterItsDelayAndFadesIn()
    {
        var o = Run("wait 1\ncall UI MainSceneUIManager.NormalLevelBtnPush\nwait 0.6\nshow SoundManager\nwait 0.2\nshow SoundManager\nwait 1\nshow SoundManager\nshow Fan\nshow Book\n");
        // Split on the echoed command, so shows[0] is 0.6 s after the push, shows[1] 0.8 s and
        // shows[2] 1.8 s.
        var shows = o.Split("> show SoundManager").Skip(1).ToList();
        // At 0.6 s the menu music is still set, so the level music has not started yet.
        Assert.Contains("audio MainBGM", Line(shows[0], "SoundManager"));
        Assert.Contains("audio inGame playing", Line(shows[1], "SoundManager"));
        Assert.Contains("loop True 2D 100-100", Line(shows[1], "SoundManager"));
        // At 0.8 s the level music has just started and is fading in; one second later it has
        // settled near 0.6.
        Assert.InRange(Volume(shows[1], "SoundManager"), 0.01f, 0.3f);
        Assert.InRange(Volume(shows[2], "SoundManager"), 0.6f, 0.63f);
        // The room fan plays as a looping 3D source with a 1 to 20 range, unlike the 2D level
        // music.
        Assert.Contains("audio fans playing volume 0.80 loop True 3D 1-20", Line(o, "Room_Fans(Clone)/Fan"));
    }

    [Fact]
    public void StopFadesOutAndASecondStopCutsItAtOnce()
    {
        // Shared opening: enter level 3, start the skateboard sound, wait 1.5 s, then enter a stop
        // trigger.
        var level = "wait 1\ntype LevelInput 3\ncall UI TextSceneUIManager.NormalLevelSelectPush\nshow Book\ntouch Skateboard\nwait 1.5\ntouch StopTrigger ArmChair2\nwait 0.2\nshow Skateboard\n";
        var o = Run(level + "wait 0.4\nshow Skateboard\n");
        Assert.Contains("audio none stopped", Line(o, "Room_Furniture(Clone)/Book"));
        var fading = After(o, "wait 0.2");
        Assert.Contains("audio skateboard playing", Line(fading, "Skateboard"));
        // 0.2 s into the fade the volume is between 0.3 and 0.5; 0.4 s later the source has
        // stopped at 0.00.
        Assert.InRange(Volume(fading, "Skateboard"), 0.3f, 0.5f);
        Assert.Contains("audio skateboard stopped volume 0.00", Line(After(o, "wait 0.4"), "Skateboard"));
        // A second stop trigger during the fade logs the interrupt line and stops the sound at
        // once.
        o = Run(level + "touch StopTrigger Room_Furniture(Clone)/Platform\nshow Skateboard\n");
        Assert.Contains("中断声音渐出", o);
        Assert.Contains("audio skateboard stopped", Line(After(o, "touch StopTrigger Room_Furniture"), "Skateboard"));
        // Touching, leaving and touching again within 0.1 s must not log a new play line for the
        // skateboard, and the later stop still leaves it stopped.
        o = Run("wait 1\ntype LevelInput 3\ncall UI TextSceneUIManager.NormalLevelSelectPush\ntouch Skateboard\nwait 0.1\nleave Skateboard\ntouch Skateboard\nwait 0.1\ntouch StopTrigger ArmChair2\nwait 1\nshow Skateboard\n");
        Assert.DoesNotContain("播放音效  skateboard", o);
        Assert.Contains("stopped", Line(o, "Room_Furniture(Clone)/Skateboard"));
    }

    [Fact]
    public void LevelClockAndCountdownShowOnTheirTexts()
    {
        var o = Run("wait 1\ncall UI MainSceneUIManager.NormalLevelBtnPush\nwait 2.1\nshow Timer\nkey LeftShift down\nwait 0.1\nshow Timer\nwait 1\nshow Timer\ntime\nkey LeftShift up\nwait 0.1\ntime\n");
        // 2.1 s after entering the level, the clock shows two whole seconds.
        Assert.Matches(@"^00\.02\.\d\d$", Text(o, "Timer"));
        var paused = o.Split("> show Timer");
        // While LeftShift is held the time scale is 0, so the 1 s wait leaves the timer text the
        // same between the second and third shows.
        Assert.Equal(Text(paused[2], "Timer"), Text(paused[3], "Timer"));
        Assert.Contains("timeScale 0", After(o, "key LeftShift down"));
        Assert.Contains("timeScale 1", After(o, "key LeftShift up"));
        // Breaking the shelf starts a countdown that shows one whole second 1.5 s later.
        o = Run("wait 1\ntype LevelInput 3\ncall UI TextSceneUIManager.NormalLevelSelectPush\ntouch EventBreakShelf\nwait 1.5\nshow Countdown\ncall UI PlayingSceneUIManager.ButtonPush\n");
        Assert.Matches(@"^00\.01\.\d\d$", Text(o, "Countdown"));
        // The button push ends the text clock, and the log shows that this clock was not running.
        Assert.Contains("Error: 计时器text还未开始计时", After(o, "call UI PlayingSceneUIManager.ButtonPush"));
    }

    [Fact]
    public void CamerasAndTheLightFollowTheBottle()
    {
        var o = Run("wait 1\ncall UI MainSceneUIManager.NormalLevelBtnPush\nwait 0.1\nshow UICamera\nshow Bottle\nwait 0.2\nshow UICamera\nshow CameraFollowObject\nshow Bottle\nshow \"Directional Light\"\n" +
                    "move \"CM vcam1\" 0 150 0\nwait 0.05\nshow \"Main Camera\"\nmove \"CM vcam1\" 0 2 0\nwait 0.05\nshow \"Main Camera\"\n" +
                    "call \"Main Camera\" CineMachineController.StopFollow\nshow \"CM vcam2\"\ncall \"Main Camera\" CineMachineController.BeginFollow\ncall \"Main Camera\" CineMachineController.FollowTrans UICamera\nshow \"CM vcam2\"\n");
        var first = o.Split("> show UICamera")[1];
        var second = o.Split("> show UICamera")[2];
        // Distance from the UI camera to the point one unit above the bottle, at z -10.
        float Dist(string s)
        {
            var c = Pos(s, "UICamera");
            var b = Pos(s, "Bottle");
            return MathF.Sqrt(MathF.Pow(c[0] - b[0], 2) + MathF.Pow(c[1] - (b[1] + 1), 2) + MathF.Pow(c[2] + 10, 2));
        }
        var moved = MathF.Sqrt(Enumerable.Range(0, 3).Sum(i => MathF.Pow(Pos(second, "UICamera")[i] - Pos(first, "UICamera")[i], 2)));
        // In the 0.2 s between the shows the UI camera moved about 1 unit, checked to one decimal
        // place, yet it is still more than 0.5 from that point, so it trails the bottle.
        Assert.Equal(1f, moved, 1);
        Assert.True(Dist(second) > 0.5f);
        // The follow object matches the bottle in x and y; z is not compared.
        Assert.Equal(Pos(second, "Bottle").Take(2), Pos(second, "CameraFollowObject").Take(2));
        // The light's x rotation is the first number after "rot (" and must lie between 80 and 90.
        Assert.InRange(float.Parse(Regex.Match(Line(second, "Directional Light"), @"rot \(([\d.]+)").Groups[1].Value), 80f, 90f);
        // Raising vcam1 to y 150 makes vcam2 the live camera; bringing it back to y 2 makes vcam1
        // live again.
        Assert.Contains("live CM vcam2", Line(After(o, "move \"CM vcam1\" 0 150 0"), "Main Camera"));
        Assert.Contains("live CM vcam1", Line(After(o, "move \"CM vcam1\" 0 2 0"), "Main Camera"));
        Assert.Contains("CM vcam2 | inactive", After(o, "call \"Main Camera\" CineMachineController.StopFollow"));
        // StopFollow deactivates vcam2; BeginFollow and then FollowTrans make it active again,
        // following the UI camera from (0, -2, 0).
        Assert.Contains("CM vcam2 | active | pos (0.00, -2.00, 0.00) | tag Untagged | follow UICamera", After(o, "call \"Main Camera\" CineMachineController.FollowTrans"));
    }

    [Fact]
    public void EasterEggFlipsTheViewAndShakesEveryFourHundredFrames()
    {
        // Seed 2 fixes the random choices so the run repeats; the waits place shows before, during
        // and after a shake, and again after leaving.
        var o = Run("wait 1\ntouch EasterEggPlatform\nwait 0.7\nshow \"Main Camera\"\nwait 4.98\nwait 0.05\nshow \"Main Camera\"\nshow \"CM vcam1\"\nshow CameraFollowObject\nshow Bottle\nwait 0.55\nshow \"Main Camera\"\nshow \"CM vcam1\"\ncall UI PlayingSceneUIManager.ExitBtnPush\nwait 0.1\nshow \"Main Camera\"\n", seed: 2);
        var shows = o.Split("> show \"Main Camera\"").Skip(1).ToList();
        // The first show must have a flip on one axis and no shake yet.
        Assert.Matches("flip h True|flip h False v True", Line(shows[0], "Main Camera"));
        Assert.Contains("shake False", Line(shows[0], "Main Camera"));
        Assert.Contains("shake True", Line(shows[1], "Main Camera"));
        // During the shake vcam1 leaves its resting rotation and the follow object moves away from
        // the bottle; 0.55 s later the rotation is back.
        Assert.DoesNotContain("rot (-0.00, 25.00, 0.00)", Line(shows[1], "CM vcam1"));
        Assert.NotEqual(Pos(shows[1], "Bottle"), Pos(shows[1], "CameraFollowObject"));
        Assert.Contains("shake False", Line(shows[2], "Main Camera"));
        Assert.Contains("rot (-0.00, 25.00, 0.00)", Line(shows[2], "CM vcam1"));
        // Leaving for the menu clears both flips and the shake.
        Assert.Contains("flip h False v False | shake False", Line(shows[3], "Main Camera"));
    }

    [Fact]
    public void SignBoardStartsAtItsSecondPositionOnceTheMenuHasBeenLeft()
    {
        var o = Run("wait 1\nshow SignBoard\ncall UI MainSceneUIManager.NormalLevelBtnPush\nwait 0.1\ncall UI PlayingSceneUIManager.ExitBtnPush\nwait 0.1\nshow SignBoard\nprefs mainScene\n");
        // On first entry the sign sits at y 2; after a level has been left it sits at y 5, and
        // prefs mainScene is printed.
        Assert.Equal(new[] { -2f, 2f, 0f }, Pos(o, "SignBoard"));
        Assert.Equal(new[] { -2f, 5f, 0f }, Pos(After(o, "call UI PlayingSceneUIManager.ExitBtnPush"), "SignBoard"));
        // Starting with mainScene already 1 puts the sign at y 5 straight away.
        o = Run("wait 1\nshow SignBoard\n", prefs: new() { ["mainScene"] = 1 });
        Assert.Equal(new[] { -2f, 5f, 0f }, Pos(o, "SignBoard"));
    }
}
