/*
 * Exercises game rules that run without a loaded scene: per-scene saved values, the level index
 * makers, the clock singleton and the tutorial answer room. The static constructor prepares state
 * shared by every test: a fresh prefs file, a captured log, and the single ClockService that the
 * clock test reaches through its instance. Time moves only when a test calls Engine.Frame, and
 * results are checked through returned values or captured log lines.
 */
using UnityEngine;
using Xunit;

/// <summary>The pure rules that need no scene, through the game's own classes in this process.</summary>
public class RulesTests
{
    /// <summary>
    /// Collects every logged line for the error message checks, and is cleared before a check so
    /// earlier lines cannot match.
    /// </summary>
    private static readonly List<string> log = new();

    static RulesTests()
    {
        // A new file name per run keeps values saved by earlier runs out of reads that expect
        // defaults, such as the first 0 read below.
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "bottle-rules-" + Guid.NewGuid().ToString("N") + ".json");
        // The lock guards the list in case lines arrive from another thread, as with the Task.Run
        // contact in the tutorial test.
        Debug.Logged += line => { lock (log) log.Add(line); };
        // Created once here so ClockService.instance refers to this clock for the whole class.
        new GameObject("Clock").AddComponent<ClockService>();
    }

    [Fact]
    public void SceneDataServiceKeepsValuesUnderPlayerPrefsTypeKeys()
    {
        // A key that was never written reads as the type's default, 0.
        Assert.Equal(0, SceneDataService<int>.SceneDataGet(SceneEnum.challengeLevelScene));
        SceneDataService<int>.SceneDataSet(SceneEnum.normalLevelScene, 4);
        SceneDataService<string>.SceneDataSet(SceneEnum.loginScene, "done");
        SceneDataService<float>.SceneDataSet(SceneEnum.qAndALevelScene, 1.5f);
        // The saved values sit under plain PlayerPrefs keys, so they can be read without
        // SceneDataService.
        Assert.Equal(4, PlayerPrefs.GetInt("normalLevel"));
        Assert.Equal("done", PlayerPrefs.GetString("loginScene"));
        Assert.Equal(1.5f, SceneDataService<float>.SceneDataGet(SceneEnum.qAndALevelScene));
        // Reading normalLevel as double gives 0.0, not the int 4 saved above.
        Assert.Equal(0.0, SceneDataService<double>.SceneDataGet(SceneEnum.normalLevelScene));
    }

    [Fact]
    public void LevelIndexMakersStayInTheirRanges()
    {
        var challengeLengths = new HashSet<int>();
        var randomValues = new HashSet<int>();
        for (int i = 0; i < 300; i++)
        {
            var c = new ChallengeLevelIndexMake().LotShelfBreakGet();
            challengeLengths.Add(c.Length);
            // Each challenge array starts with 0 and holds 1 in every other slot; across the draws
            // its length takes exactly the values 4, 5 and 6.
            Assert.Equal(0, c[0]);
            Assert.All(c.Skip(1), v => Assert.Equal(1, v));
            // With 4 and 2 the maker returns two values, each from 0 to 3.
            var r = new RandomLevelIndexMake(4, 2).randomIndexs();
            Assert.Equal(2, r.Length);
            foreach (var v in r) randomValues.Add(v);
        }
        Assert.Equal(new[] { 4, 5, 6 }, challengeLengths.OrderBy(x => x));
        Assert.Equal(new[] { 0, 1, 2, 3 }, randomValues.OrderBy(x => x));
        // With a range of 0, every requested entry is 0.
        Assert.Equal(new[] { 0, 0, 0 }, new RandomLevelIndexMake(0, 3).randomIndexs());
    }

    [Fact]
    public void ClockCountsUpDownAndRefusesWrongStartsAndEnds()
    {
        var clock = ClockService.instance;
        clock.BeginTimeing(ClockEnum.text, false);
        // 4515 frames reads as 01.15.25: 75.25 seconds at 60 frames a second, shown as minutes,
        // seconds and hundredths.
        for (int i = 0; i < 4515; i++) Engine.Frame();
        Assert.Equal("01.15.25", clock.currentTimeingbyString(ClockEnum.text));
        log.Clear();
        // Starting a running clock again logs an error and leaves its count unchanged.
        clock.BeginTimeing(ClockEnum.text, false);
        Assert.Contains("Error: 计时器text已开始计时", log);
        Assert.Equal("01.15.25", clock.currentTimeingbyString(ClockEnum.text));
        clock.EndTimeing(ClockEnum.text);
        // The second end finds no running clock and logs the not-started error; an ended clock
        // reads as null text and -1.
        clock.EndTimeing(ClockEnum.text);
        Assert.Contains("Error: 计时器text还未开始计时", log);
        Assert.Null(clock.currentTimeingbyString(ClockEnum.text));
        Assert.Equal(-1, clock.CurrentTimeing(ClockEnum.text));

        var endings = 0;
        EventManager.CountdownClockEnding.Subscribe(e => endings++);
        // A countdown from 1 second: after 30 frames half a second is left, shown as 00.00.50.
        clock.BeginTimeing(ClockEnum.questionAnswer, true, 1f);
        for (int i = 0; i < 30; i++) Engine.Frame();
        Assert.Equal("00.00.50", clock.currentTimeingbyString(ClockEnum.questionAnswer));
        for (int i = 0; i < 40; i++) Engine.Frame();
        // The next 40 frames pass zero by about ten frames, and one ending per frame past zero is
        // expected, hence 9 to 12.
        Assert.InRange(endings, 9, 12);
        // Restarting sets the countdown back to 1 second, so the next 30 frames raise no ending.
        clock.RestartTimeing(ClockEnum.questionAnswer);
        Assert.True(clock.ClockState(ClockEnum.questionAnswer));
        endings = 0;
        for (int i = 0; i < 30; i++) Engine.Frame();
        Assert.Equal("00.00.50", clock.currentTimeingbyString(ClockEnum.questionAnswer));
        Assert.Equal(0, endings);
        clock.EndTimeing(ClockEnum.questionAnswer);

        var copy = new GameObject("Clock2");
        copy.AddComponent<ClockService>();
        // After one frame the second ClockService has met the existing instance; its object is
        // destroyed, which Unity's == reports as null, and instance is still the first clock.
        Engine.Frame();
        Assert.True(copy == null);
        Assert.Same(clock, ClockService.instance);
    }

    [Fact]
    public void TutorialCountOffersAnotherAnswerWhenItsOnlyLightIsOff()
    {
        var lamp = new GameObject("Lamp");
        lamp.SetActive(false);
        var count = new GameObject("CountPlatform");
        var answer = new GameObject("GreenHandRoom").AddComponent<GreenHandSceneAnswerText>();
        // Scene.Set fills the component's fields by name because no scene supplies them; the
        // single lamp starts inactive.
        Scene.Set(answer, "lightList", new List<GameObject> { lamp });
        Scene.Set(answer, "_detection", count.AddComponent<TriggerDetection>());
        Scene.Set(answer, "answerUI", new GameObject("AnswerUI"));
        foreach (var n in new[] { "1", "2" })
        {
            Scene.Set(answer, "answerText" + n, new GameObject("Answer" + n).AddComponent<TMPro.TextMeshPro>());
            Scene.Set(answer, "finishPlat" + n, new GameObject("FinishPlatform" + n));
        }
        // One frame runs the component's setup before any contact.
        Engine.Frame();
        var bottle = new GameObject("Bottle") { tag = "Player" };
        // The contact runs on a pool thread with a 5 second limit, so a hang fails the test
        // instead of blocking it.
        Assert.True(Task.Run(() => Engine.AddContact(count.AddComponent<BoxCollider>(), bottle.AddComponent<BoxCollider>())).Wait(5000));
        // The texts are sorted because either platform may get 0; one answer must be 0 and the
        // other anything else.
        var texts = new[] { "Answer1", "Answer2" }.Select(n => GameObject.Find(n).GetComponent<TMPro.TextMeshPro>().text).OrderBy(t => t).ToList();
        Assert.Equal("0", texts[0]);
        Assert.NotEqual("0", texts[1]);
    }
}
