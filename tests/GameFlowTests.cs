/*
 * Plays the game through HostRun scripts, from start-up through the menu buttons, each mode,
 * results, level select, the test scene, login and exit, and checks the echoed output. The
 * assertions read object lines with Line, positions with Pos, text with Text and root objects with
 * Roots. Where room choice is random, a seed argument is passed to Run, and the checks allow any
 * outcome within stated bounds. Results are compared in order along the script, so After is used
 * to look only at output that follows a given command.
 */
using Xunit;
using static HostRun;

/// <summary>The start, the menu buttons, every mode, results, select, test scene, login, exit.</summary>
public class GameFlowTests
{
    [Fact]
    public void StartBuildsTheMainMenuAfterEightTenthsOfASecond()
    {
        // At 0.7 s WXUI is still inactive but by 0.85 s it is active, bracketing the 0.8 s build.
        // The bottle's height must lie between 0.9 and 1.01.
        var o = Run("wait 0.7\nshow Canvas/WXUI\nwait 0.15\nshow MainMenuRoom(Clone)\nshow Bottle\nshow SoundManager\nshow Canvas/WXUI\n");
        Assert.Contains("inactive", Line(After(o, "wait 0.7"), "Canvas/WXUI"));
        Assert.Contains("active", Line(o, "MainMenuRoom(Clone)/NormalPlatform"));
        Assert.InRange(Pos(o, "Bottle")[1], 0.9f, 1.01f);
        Assert.Contains("audio MainBGM playing", Line(o, "SoundManager"));
        Assert.StartsWith("Canvas/WXUI | active", Line(After(o, "wait 0.15"), "Canvas/WXUI"));
        Assert.DoesNotContain("Exception", o);
    }

    [Fact]
    public void NormalLevelButtonBuildsTheSavedLevel()
    {
        // Bottle is shown straight after the button, before any wait, so its spawn point (1, 1.3,
        // 0) is checked before it falls.
        var o = Run("wait 1\ncall UI MainSceneUIManager.NormalLevelBtnPush\nshow Bottle\nwait 1\nshow LevelNum\nshow RoomConfig\nshow Timer\nshow SoundManager\nshow Room_Start(Clone)/Spawn\nshow Room_Fans(Clone)\nshow EmptyRoom(Clone)\nshow Terminus_Finish(Clone)\n");
        Assert.Equal("第1关", Text(o, "LevelNum"));
        Assert.Equal(new[] { 1f, 1.3f, 0f }, Pos(After(o, "show Bottle"), "Bottle"));
        Assert.Equal(-2f, Pos(o, "EmptyRoom(Clone)")[0]);
        Assert.True(Pos(o, "Room_Fans(Clone)")[0] < Pos(o, "Terminus_Finish(Clone)")[0]);
        Assert.Contains("当前关卡配置号：0", o);
        Assert.Contains("难度：1", o);
        Assert.Contains("audio inGame playing", Line(o, "SoundManager"));
        // After the one-second wait, a timer reading starting either 00.00 or 00.01 is accepted.
        Assert.Matches(@"00\.00\.\d\d|00\.01\.\d\d", Text(o, "Timer"));
    }

    [Fact]
    public void NormalPlatformEntersTheLevelAndReportsOnce()
    {
        // LevelNum is still empty 0.4 s after touching the platform and reads 第1关 by 0.7 s.
        // Entering twice records start_level twice but greenhands_level only once.
        var o = Run("wait 1\ntouch NormalPlatform\nwait 0.4\nshow LevelNum\nwait 0.3\nshow LevelNum\ncall UI PlayingSceneUIManager.ExitBtnPush\nwait 0.2\ntouch NormalPlatform\nwait 0.7\nevents\n");
        Assert.Equal("", Text(After(o, "wait 0.4"), "LevelNum"));
        Assert.Equal("第1关", Text(After(o, "wait 0.3"), "LevelNum"));
        Assert.Contains("[ad stand-in] LoadExpressFeedAd: no ad", o);
        var events = After(o, "events");
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(events, "start_level").Count);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(events, "greenhands_level"));
    }

    [Theory]
    [InlineData("ShufflePlatform", "Terminus_Finish(Clone)")]
    [InlineData("TwoFourCodePlatform", "Terminus_TwoFourCode(Clone)")]
    [InlineData("QAndAPlatform", "Terminus_")]
    [InlineData("EasterEggPlatform", "Terminus_Finish(Clone)")]
    public void ModePlatformsBuildTwoRandomRoomsAndTheirFinishRoom(string platform, string terminus)
    {
        // Each mode platform builds exactly two Room_ roots plus one terminus. For the quiz
        // platform any root starting "Terminus_" counts.
        var o = Run($"wait 1\ntouch {platform}\nwait 0.7\nroots\n");
        Assert.Equal(2, Roots(o, "Room_").Count);
        Assert.Single(Roots(o, terminus));
        // The Chinese text is the error for an unknown room type.
        Assert.DoesNotContain("不存在房间定义类型", o);
    }

    [Fact]
    public void ClearedRandomLevelRollsNewRoomsAndAFailedOneIsRebuilt()
    {
        string Rooms(string o) => string.Join(",", Roots(o, "Room_"));
        var script = "wait 1\ntouch ShufflePlatform\nwait 0.7\n";
        // Each round shows the rooms, fails on Ground and presses next, shows the rooms again,
        // then finishes and presses next.
        for (int i = 0; i < 3; i++) script += $"roots\n# fail {i}\ntouch Ground\ncall UI PlayingSceneUIManager.ButtonPush\nwait 0.1\nroots\n# finish {i}\ntouch FinishTrigger\ncall UI PlayingSceneUIManager.ButtonPush\nwait 0.1\n";
        var o = Run(script + "roots\n", seed: 5);
        // The seven "> roots" outputs pair up as (0,1), (2,3) and (4,5). Each pair must match
        // because a failed level is rebuilt as it was, and with seed 5 at least two of the lists
        // must differ because a cleared level rolls new rooms.
        var parts = o.Split("> roots").Skip(1).Select(Rooms).ToList();
        for (int i = 0; i < 3; i++) Assert.Equal(parts[2 * i], parts[2 * i + 1]);
        Assert.True(parts.Distinct().Count() > 1);
    }

    [Fact]
    public void RandomButtonOnlyHidesTheMenu()
    {
        var o = Run("wait 1\ncall UI MainSceneUIManager.RandomLevelBtnPush\nwait 0.2\nshow MainUI\nshow MainMenuRoom(Clone)\n");
        Assert.Contains("UI/MainUI | inactive", o);
        Assert.Contains("MainMenuRoom(Clone) | active", o);
        Assert.DoesNotContain("Room_Start(Clone)", o);
    }

    [Fact]
    public void QuizLevelHasALightFinishRoomAndClearingAdvancesTheCounter()
    {
        // Whichever answer trigger carries the Finish tag decides the expected result: qAndALevel
        // becomes 1 if it does and stays 0 if not.
        var o = Run("wait 1\ncall UI MainSceneUIManager.QAndALevelBtnPush\nwait 0.2\nshow Room_Fans(Clone)\ntouch Terminus_Light(Clone)/QAndATrigger\nshow Terminus_Light(Clone)\ntouch \"Terminus_Light(Clone)/AnswerPlatform1/AnswerTrigger\"\nprefs qAndALevel\n");
        Assert.Contains("Room_Fans(Clone) | active", o);
        Assert.Contains("Terminus_Light(Clone) | active", o);
        var tag = Line(o, "AnswerPlatform1/AnswerTrigger").Contains("tag Finish");
        Assert.Contains(tag ? "qAndALevel = 1" : "qAndALevel = 0", o);
    }

    [Fact]
    public void TutorialSavesTheFlagAndNextReturnsToTheMenu()
    {
        // The first run finds the platform tagged Finish and checks that its answer reads 2. The
        // second run touches that platform to clear the tutorial.
        var o1 = Run("wait 1\ncall UI MainSceneUIManager.GreenHandLevelBtnPush\nwait 0.1\ntouch CountPlatform\nshow GreenHandRoom(Clone)\n");
        var finish = Line(o1, "FinishPlatform1").Contains("tag Finish") ? "FinishPlatform1" : "FinishPlatform2";
        Assert.Equal("2", Text(o1, finish == "FinishPlatform1" ? "Answer1" : "Answer2"));
        Assert.NotEqual("2", Text(o1, finish == "FinishPlatform1" ? "Answer2" : "Answer1"));
        var o = Run($"wait 1\ncall UI MainSceneUIManager.GreenHandLevelBtnPush\nwait 0.1\ntouch CountPlatform\ntouch {finish}\nprefs IsGreenHand\ncall UI PlayingSceneUIManager.ButtonPush\nwait 0.1\nshow MainMenuRoom(Clone)\nshow GreenHandRoom(Clone)\n");
        Assert.Contains("IsGreenHand = 1", o);
        Assert.Contains("MainMenuRoom(Clone) | active", o);
        Assert.DoesNotContain("GreenHandRoom(Clone) | active", After(o, "show MainMenuRoom(Clone)"));
    }

    [Fact]
    public void ChallengeBuildsTheShelfBreakPatternWithTheClockRunning()
    {
        // With seed 2 the challenge starts with Challenge_Start, has three to five ShelfBreak
        // rooms and one ShelfBreak terminus. The timer has passed one second.
        var o = Run("wait 1\ntouch ChallengePlatform\nwait 0.6\nwait 1\nroots\nshow Timer\n", seed: 2);
        var rooms = Roots(o, "Challenge_");
        Assert.Equal("Challenge_Start(Clone)", rooms[0]);
        Assert.InRange(rooms.Count(r => r == "Challenge_ShelfBreak(Clone)"), 3, 5);
        Assert.Single(Roots(o, "Terminus_ShelfBreak(Clone)"));
        Assert.Matches(@"00\.01\.\d\d", Text(o, "Timer"));
    }

    [Fact]
    public void FinishAdvancesTheLevelGroundFailsAndNextAndExitFollowTheResult()
    {
        var o = Run("wait 1\ncall UI MainSceneUIManager.NormalLevelBtnPush\nwait 0.2\ntouch FinishTrigger\nwait 0.2\nprefs normalLevel\nshow NextButton\nshow Canvas/RedPacketPage\nshow Terminus_Finish(Clone)/FinishPlatform\n" +
                    "call UI PlayingSceneUIManager.ButtonPush\nwait 0.1\nshow LevelNum\ntouch Ground\nshow NextButton\nprefs normalLevel\ncall UI PlayingSceneUIManager.ExitBtnPush\nwait 0.1\nshow MainMenuRoom(Clone)\nshow MainUI\n");
        // Compares string positions to show that normalLevel = 1 was saved before next was
        // pressed.
        Assert.True(o.IndexOf("normalLevel = 1") < o.IndexOf("> call UI PlayingSceneUIManager.ButtonPush"));
        Assert.Contains("| active | pos (0.00, 0.00, 0.00) | tag Untagged | sprite LevelSuccess", o);
        Assert.Contains("Canvas/RedPacketPage | active", o);
        Assert.Contains("particles playing", Line(o, "Terminus_Finish(Clone)/FinishPlatform"));
        Assert.Contains("播放音效  bottleFinish   globalTrigger", o);
        Assert.Equal("第2关", Text(o, "LevelNum"));
        // After the Ground fail, NextButton is hidden and normalLevel stays 1.
        Assert.Contains("UI/PlayingUI/NextButton | inactive", After(o, "touch Ground"));
        Assert.Contains("normalLevel = 1", After(o, "touch Ground"));
        Assert.Contains("MainMenuRoom(Clone) | active", o);
        Assert.Contains("UI/MainUI | active", After(o, "call UI PlayingSceneUIManager.ExitBtnPush"));
    }

    [Fact]
    public void LevelPastTheLastStartsAgainFromLevelOne()
    {
        // A saved index of 9 is past the last level, so it falls back to index 0, which is
        // displayed as 第1关.
        var o = Run("wait 1\ncall UI MainSceneUIManager.NormalLevelBtnPush\nwait 0.2\nshow LevelNum\n", prefs: new() { ["normalLevel"] = 9 });
        Assert.Contains("Error: 超出关卡数量，临时设置直接重新从第0关开始", o);
        Assert.Equal("第1关", Text(o, "LevelNum"));
    }

    [Fact]
    public void LevelSelectBuildsTheTypedLevelOrRoom()
    {
        // Typing 3 builds Room_Shelves under a 1.5 light. Typing 7 is out of range, logs the error
        // and starts from Room_Start. Quiz level 8 builds Room_TextQuestion with the light
        // terminus.
        var o = Run("wait 1\ntype LevelInput 3\ncall UI TextSceneUIManager.NormalLevelSelectPush\nshow \"Directional Light\"\nshow Room_Shelves(Clone)\n" +
                    "type LevelInput 7\ncall UI TextSceneUIManager.NormalLevelSelectPush\nshow Room_Start(Clone)\n" +
                    "type QAndALevelInput 8\ncall UI TextSceneUIManager.NormalLevelSelectPushQAndA\nshow Room_TextQuestion(Clone)\nshow Terminus_Light(Clone)\n");
        Assert.Contains("intensity 1.5", Line(o, "Directional Light"));
        Assert.Contains("Room_Shelves(Clone) | active", o);
        Assert.Contains("Error: 超出关卡数量，临时设置重新从第0关开始", o);
        Assert.Contains("Room_Start(Clone) | active", o);
        Assert.Contains("Room_TextQuestion(Clone) | active", o);
        Assert.Contains("Terminus_Light(Clone) | active", o);
        // Failing quiz level 8 and pressing next builds an interactive question room and no Finish
        // terminus.
        o = Run("wait 1\ntype QAndALevelInput 8\ncall UI TextSceneUIManager.NormalLevelSelectPushQAndA\ntouch Ground\ncall UI PlayingSceneUIManager.ButtonPush\nwait 0.1\nroots\n");
        var next = After(o, "call UI PlayingSceneUIManager.ButtonPush");
        Assert.Contains("生产交互题目房间", next);
        Assert.Empty(Roots(next, "Terminus_Finish"));
    }

    [Fact]
    public void TestButtonEntersTheTestSceneAndFinishingReturnsToTheMenu()
    {
        var o = Run("wait 1\ncall UI TextSceneUIManager.TextBtnPush\nshow TextScene(Clone)\nshow Bottle\nshow \"Main Camera\"\nshow UICamera\ntouch TestFinish\nwait 0.1\nshow MainMenuRoom(Clone)\n");
        Assert.Equal(new[] { -6f, -2f, 0f }, Pos(o, "TextScene(Clone)"));
        Assert.Equal(new[] { 0f, 3f, 0f }, Pos(o, "Bottle"));
        Assert.Contains("tag MainCamera", Line(o, "Main Camera"));
        Assert.Contains("tag SubCamera", Line(o, "UICamera"));
        Assert.Contains("MainMenuRoom(Clone) | active", After(o, "touch TestFinish"));
    }

    [Fact]
    public void LoginSceneShowsAndBothButtonsLeaveForTheMenu()
    {
        // Both login buttons must leave the login scene the same way, so one loop runs the same
        // script for each.
        foreach (var button in new[] { "WeChatLoginBtnPush", "VIsitorLoginBtnPush" })
        {
            var o = Run($"wait 1\nevent EnterLoginScene\nshow LoginScene\nshow LoginUI\nshow \"Directional Light\"\nshow Bottle\ncall UI LoginSceneUIManager.{button}\nwait 0.1\nshow LoginUI\nshow MainMenuRoom(Clone)\nshow \"Directional Light\"\n");
            var inLogin = After(o, "event EnterLoginScene");
            Assert.Contains("LoginScene | active", inLogin);
            Assert.Contains("UI/LoginUI | active", inLogin);
            // Only output before the button press is searched, so intensity 0 is the login scene's
            // light and not the menu's.
            Assert.Contains("intensity 0", Line(inLogin.Split("> call")[0], "Directional Light"));
            Assert.Contains("Bottle | inactive", inLogin);
            var after = After(o, "call UI");
            Assert.Contains("UI/LoginUI | inactive", after);
            Assert.Contains("MainMenuRoom(Clone) | active", after);
            Assert.Contains("intensity 1", Line(after, "Directional Light"));
        }
    }

    [Fact]
    public void ExitEndsTheGame()
    {
        // Quitting ends the run, so the later show command is never echoed.
        var o = Run("wait 1\ncall UI MainSceneUIManager.ExitBtnPush\nshow Bottle\n");
        Assert.Contains("退出游戏", o);
        Assert.DoesNotContain("> show Bottle", o);
    }
}
