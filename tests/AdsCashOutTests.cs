/*
 * Drives the game through text scripts passed to HostRun.Run and checks the text that comes back.
 * The areas covered are the cash-out page's tips and checks, the ad manager's labels and cancel
 * timer, the ad calls made during play, the ad service, the analytics event list, the entry
 * buttons and the recycling scroll view. A script is a newline-separated list of commands such as
 * wait, call, show, toggle, touch and prefs, and the prefs argument supplies the saved values the
 * checks read. Assertions cut the output with After, Text, Line and Pos, so a changed label or log
 * line in the game fails them. LevelFileTests calls LevelsDataLoad directly against a temporary
 * folder instead.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static HostRun;

/// <summary>Cash-out page, ADManager, ads in play, AdService, analytics, Entry, level files, scroll view.</summary>
public class AdsCashOutTests
{
    /// <summary>
    /// Prefix for every cash-out script: after one second of play it switches on Canvas/WZUI, the
    /// page whose UI.CashOut and toggles the tests then press.
    /// </summary>
    private const string Open = "wait 1\ncall Canvas/WZUI GameObject.SetActive true\n";

    /// <summary>
    /// A profile that passes every check for the default 0.3 amount: user_id is set, Money 1.0
    /// covers 0.3, and AD 3 meets the minimum of 3 ads. ADDAY 5 is deliberately below the 10 ads a
    /// day that the 0.5 amount needs.
    /// </summary>
    private static readonly Dictionary<string, object> SignedIn = new() { ["user_id"] = "u1", ["icon"] = "none", ["Money"] = 1.0, ["AD"] = 3, ["ADDAY"] = 5 };

    /// <summary>
    /// Copies SignedIn before applying the changes, so one test's changes never leak into the
    /// shared profile used by the others.
    /// </summary>
    private static Dictionary<string, object> With(params (string key, object value)[] changes)
    {
        var prefs = new Dictionary<string, object>(SignedIn);
        foreach (var (key, value) in changes) prefs[key] = value;
        return prefs;
    }

    /// <summary>
    /// Presses UI.CashOut after Open and the extra script, waits half a second and reads the tip
    /// only from output after "wait 0.5", so text shown earlier in the run is not picked up.
    /// </summary>
    private static string Tip(string script, Dictionary<string, object> prefs) => Text(After(Run(Open + script + "call UI UI.CashOut\nwait 0.5\nshow Canvas/MoneyTip\n", prefs: prefs), "wait 0.5"), "MoneyTip/TipText");

    [Fact]
    public void CashOutTipShowsThenHidesAndSignsInFirst()
    {
        // With no profile, the first press shows the "request in progress" tip. Only one of the
        // two presses reaches WXLogin, and 2.1 s later MoneyTip is inactive again.
        var o = Run(Open + "call UI UI.CashOut\nshow Canvas/MoneyTip\ncall UI UI.CashOut\nwait 2.1\nshow Canvas/MoneyTip\n");
        Assert.Equal("请求发起中......", Text(o, "MoneyTip/TipText"));
        Assert.Single(Regex.Matches(o, "WXLogin: not signed in"));
        Assert.Contains("Canvas/MoneyTip | inactive", After(o, "wait 2.1"));
        // A profile holding only user_id still logs that it is not signed in, and the run never
        // reaches GetCash.
        o = Run(Open + "call UI UI.CashOut\n", prefs: new() { ["user_id"] = "u1" });
        Assert.Contains("WxLogin: not signed in", o);
        Assert.DoesNotContain("GetCash", o);
    }

    [Fact]
    public void CashOutChecksBalanceAndAdCountsPerAmount()
    {
        // Each case breaks one rule of SignedIn. Money 0.2 is below 0.3, giving the balance tip.
        // AD 2 is below 3, giving the ad-count tip. The X amount only answers "coming soon".
        Assert.Equal("红包余额不足0.3元！", Tip("", With(("Money", 0.2))));
        Assert.Equal("广告播放次数少于3次，无法领取", Tip("", With(("AD", 2))));
        Assert.Equal("敬请期待", Tip("toggle Canvas/WZUI/X on\n", SignedIn));
        // The 0.5 amount counts today's ads: ADDAY 5 is below 10, so the tip names the daily
        // minimum and no GetCash request is made.
        var half = Run(Open + "toggle Canvas/WZUI/0.5 on\ncall UI UI.CashOut\nwait 0.5\nshow Canvas/MoneyTip\n", prefs: SignedIn);
        Assert.Equal("今天广告播放次数少于10次，无法领取！", Text(After(half, "wait 0.5"), "MoneyTip/TipText"));
        Assert.DoesNotContain("GetCash", half);
        Assert.Equal("红包余额不足1.0元！", Tip("toggle Canvas/WZUI/1.0 on\n", With(("Money", 0.9))));
        // The unchanged profile passes every check, so GetCash 0.3 is sent; it is logged as not
        // confirmed while the tip still says the withdrawal takes time.
        var o = Run(Open + "call UI UI.CashOut\nwait 0.5\nshow Canvas/MoneyTip\n", prefs: SignedIn);
        Assert.Contains("GetCash 0.3: request not confirmed", o);
        Assert.Equal("提现需要时间，请稍后查看微信服务通知！", Text(o, "MoneyTip/TipText"));
        // Cash_flow 1 blocks the default newcomer amount, and Is_today_cash 1 blocks the daily 0.3
        // amount, each with its own tip.
        Assert.Equal("新人专享只能领取一次", Tip("", With(("Cash_flow", 1))));
        Assert.Equal("每日专享和红包专享每天只能领取一次！", Tip("toggle Canvas/WZUI/0.3 on\n", With(("Is_today_cash", 1))));
    }

    [Fact]
    public void CashOutPageLabelsAdTestAgreementAndAccount()
    {
        // A small .png written from fixed bytes acts as the saved avatar (the icon pref) and is
        // deleted once the run returns.
        var png = Path.Combine(Path.GetTempPath(), "avatar-" + Guid.NewGuid().ToString("N") + ".png");
        File.WriteAllBytes(png, new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 64, 0, 0, 0, 32, 8, 2, 0, 0, 0 });
        var o = Run(Open + "toggle Canvas/WZUI/0.5 on\ncall UI UI.adTest\nwait 0.1\nshow Canvas\ncall UI UI.UserAgreement 1\ncall UI UI.UserAgreement 0\ncall UI UI.WXLogined\nwait 0.1\nshow UserInfo\nprefs AD\n",
            prefs: new() { ["user_name"] = "Tester", ["icon"] = png, ["ADDAY"] = 4 });
        File.Delete(png);
        // After 0.5 is toggled on, only the 0.3new label carries a colour line.
        Assert.Contains("color RGBA(0.275, 0.153, 0.051", Line(o, "WZUI/0.3new/Label"));
        Assert.DoesNotContain("color", Line(o, "WZUI/0.5/Label"));
        // UI.adTest raises today's count from the saved ADDAY 4 to 7 on the page, and the AD pref
        // reads 3 afterwards.
        Assert.Equal("今日广告数:7", Text(o, "MoneyPanel/ADText"));
        Assert.Contains("AD = 3", o);
        // UserAgreement 1 and 0 each reach Application.OpenURL, which the engine logs, one for the
        // agreement page and one for the privacy page.
        Assert.Contains("OpenURL: https://static.game.example/jump3dseries/user_agreement.html", o);
        Assert.Contains("OpenURL: https://static.game.example/jump3dseries/privacy_policy.html", o);
        // Only output after UI.WXLogined is searched, so the account name, avatar sprite and 0.72
        // scale come from the signed-in panel.
        var account = After(o, "call UI UI.WXLogined");
        Assert.Equal("账号：Tester", Text(account, "UserInfo/UserName"));
        Assert.Contains("sprite avatar", Line(account, "UserInfo/UserIcon"));
        Assert.Contains("scale (0.72, 0.72, 0.72)", Line(account, "UserInfo/UserIcon"));
    }

    [Fact]
    public void ADManagerLabelsRewardAdsAndCancel()
    {
        // Money 1.5 is printed in two formats, "¥   1.50" and "¥ 1.50"; Txt_Money 0.123 is printed
        // as given; GetCash_Chance 0.4 becomes "+0.4元提现资格". MoneyX must change between two reads
        // 0.3 s apart and stay between 0.3 and 0.5.
        var o = Run("wait 1\nshow MoneyPanel\nwait 0.3\nshow MoneyX\ncall UI ADManager.ShowAd 0\nwait 0.2\ncall UI ADManager.ShowAd 1\nwait 0.2\ncall UI ADManager.CancelAD\nshow NormalSceneUI\nprefs ShowExpressFeedAd\nwait 300\nshow NormalSceneUI\nprefs ShowExpressFeedAd\n",
            prefs: new() { ["Money"] = 1.5, ["Txt_Money"] = 0.123, ["GetCash_Chance"] = 0.4 });
        Assert.Equal("¥   1.50", Text(o, "MoneyPanel/Money"));
        Assert.Equal("¥ 1.50", Text(o, "MoneyPanel/Money2"));
        Assert.Equal("0.123", Text(o, "MoneyPanel/TxtMoney"));
        Assert.Equal("+0.4元提现资格", Text(o, "MoneyPanel/MoneyChance"));
        Assert.NotEqual(Text(o, "MoneyPanel/MoneyX"), Text(After(o, "wait 0.3"), "MoneyX"));
        Assert.Matches("^0\\.[345]元$", Text(o, "MoneyPanel/MoneyX"));
        // Output echoes each command after "> ", so splitting on "> call" keeps only the lines
        // produced by ShowAd 0, which signs in before finding no ad.
        var show0 = After(o, "call UI ADManager.ShowAd 0").Split("> call")[1];
        Assert.Contains("WXLogin: not signed in", show0);
        Assert.Contains("ShowRewardAd: no ad to show", show0);
        Assert.Contains("ShowRewardAd: no ad to show", After(o, "call UI ADManager.ShowAd 1"));
        // CancelAD hides CoinAnimation and turns ShowExpressFeedAd OFF until the 300-second wait,
        // after which both are back on.
        var cancelled = After(o, "call UI ADManager.CancelAD");
        Assert.Contains("CoinAnimation | inactive", cancelled.Split("> wait 300")[0]);
        Assert.Contains("ShowExpressFeedAd = OFF", cancelled);
        Assert.Contains("CoinAnimation | active", After(o, "wait 300"));
        Assert.Contains("ShowExpressFeedAd = ON", After(o, "wait 300"));
        // With CancelADDAY saved as ON, pressing the in-play button keeps feed ads off and never
        // calls DisposeAds.
        o = Run("wait 1\nshow NormalSceneUI\nprefs ShowExpressFeedAd\ncall UI PlayingSceneUIManager.ButtonPush\n", prefs: new() { ["CancelADDAY"] = "ON" });
        Assert.Contains("CoinAnimation | inactive", o);
        Assert.Contains("ShowExpressFeedAd = OFF", o);
        Assert.DoesNotContain("DisposeAds", o);
    }

    [Fact]
    public void AdsInPlayFollowResultsAndButtons()
    {
        // LevelSuccess starts at 4, so this finish is the fifth: the reward ad is tried, and the
        // counter reads 0 afterwards.
        var o = Run("wait 1\ncall UI MainSceneUIManager.NormalLevelBtnPush\nwait 0.3\ntouch FinishTrigger\nwait 0.2\ncall UI PlayingSceneUIManager.ButtonPush\nwait 0.2\ncall UI PlayingSceneUIManager.ExitBtnPush\nprefs redpacketType\nprefs LevelSuccess\n",
            prefs: new() { ["LevelSuccess"] = 4 });
        var entered = After(o, "call UI MainSceneUIManager.NormalLevelBtnPush").Split("> touch")[0];
        Assert.Contains("加载Banner广告", entered);
        Assert.Contains("LoadExpressBannerAd: no ad", entered);
        Assert.Contains("LoadRewardAd: no ad", entered);
        var finished = After(o, "touch FinishTrigger");
        Assert.Contains("加载信息流广告", finished);
        Assert.Contains("ShowRewardAd: no ad to show", finished);
        Assert.Contains("DisposeAds", After(o, "call UI PlayingSceneUIManager.ButtonPush"));
        Assert.Contains("DisposeAds", After(o, "call UI PlayingSceneUIManager.ExitBtnPush"));
        Assert.Contains("LevelSuccess = 0", o);
        // In the quiz level no banner or feed ad loads, and a fail with LevelFail already at 4
        // logs the ad for five fails.
        o = Run("wait 1\ncall Canvas/WZUI GameObject.SetActive true\ncall UI MainSceneUIManager.QAndALevelBtnPush\nwait 0.3\ntouch Room_Start(Clone)/Ground\nprefs LevelFail\n", prefs: new() { ["LevelFail"] = 4 });
        Assert.DoesNotContain("加载Banner广告", o);
        Assert.DoesNotContain("加载信息流广告", o);
        Assert.Contains("失败5次广告", o);
    }

    [Fact]
    public void AdServiceStartsAdMobAndAsksForInterstitials()
    {
        var o = Run("wait 0.1\ncall Services AdService.showInstertitial\n");
        Assert.Contains("[AdMob stand-in] AdMobStart", o);
        Assert.Contains("[AdMob stand-in] showBannerAd: no ad", o);
        Assert.Contains("[AdMob stand-in] showInterstitial: no ad", o);
        // The interstitial request finds no ad and the service then logs its own error line.
        Assert.Contains("Error: showinterstitial", o);
    }

    [Fact]
    public void AnalyticsRecordsGameEvents()
    {
        var o = Run("wait 1\ncall UI MainSceneUIManager.NormalLevelBtnPush\nwait 0.2\ntouch FinishTrigger\ncall UI PlayingSceneUIManager.ButtonPush\nwait 0.2\ntouch Room_Hazards(Clone)/Ground\npause\nresume\nquit\n");
        // Takes the last analytics line, which lists every event so far in order.
        var events = o.Split('\n').Last(l => l.StartsWith("analytics: "));
        Assert.StartsWith("analytics: start_game:启动游戏 | level_success:第 1 关通关成功 | failed_level:第 0 关闯关失败 | onPause | onResume | onKillProcess | AA x", events);
        // The number after "AA x" is only checked to lie within a range of 80 to 100, not to equal
        // a fixed count.
        Assert.InRange(int.Parse(Regex.Match(events, @"AA x(\d+)").Groups[1].Value), 80, 100);
    }

    [Fact]
    public void EntryButtonsAskForScenesThatThisBuildDoesNotHold()
    {
        // Application.LoadLevel in the engine always logs the missing-scene error, so finding one
        // error per scene name proves each button asked for its own scene.
        var o = Run("wait 0.1\ngui AnalyticsEntry\ngui Push\ngui Social\n");
        foreach (var scene in new[] { "AnalyticsEntry", "PushDemo", "SocialDemo" })
            Assert.Contains($"Error: Scene '{scene}' couldn't be loaded", o);
    }

    [Fact]
    public void ScrollViewLaysOutCellsAndRecyclesTheTopRow()
    {
        // Content moves up 120 units at a time, and ScrollView is shown at 0, 120 and 480 units.
        var o = Run("wait 0.1\nshow ScrollView\nmove Content 0 120 0\nwait 0.1\nshow ScrollView\nmove Content 0 240 0\nwait 0.1\nmove Content 0 360 0\nwait 0.1\nmove Content 0 480 0\nwait 0.1\nshow ScrollView\n");
        var first = o.Split("> show ScrollView")[1];
        // At the start, 12 cells are active, Content is 400 high, and cell011 sits at (250, -350)
        // showing Picture11.
        Assert.Equal(12, Regex.Matches(first, @"Content/cell0\d+ \| active").Count);
        Assert.Contains("Content | active | pos (0.00, 0.00, 0.00) | tag Untagged | size (0.00, 400.00)", first);
        Assert.Equal(new[] { 250f, -350f, 0f }, Pos(first, "cell011"));
        Assert.Contains("sprite Picture11", Line(first, "cell011"));
        // After 120 units the top cell cell00 has been reused for Picture12 at (50, -330).
        var second = o.Split("> show ScrollView")[2];
        Assert.Contains("sprite Picture12", Line(second, "cell00"));
        Assert.Equal(new[] { 50f, -330f, 0f }, Pos(second, "cell00"));
        // By 480 units, cells 02 to 07 hold Pictures 14 to 19, cell08 holds Picture8, and Content
        // has grown to 700.
        var last = o.Split("> show ScrollView")[3];
        Assert.Contains("sprite Picture14", Line(last, "cell02"));
        Assert.Contains("sprite Picture19", Line(last, "cell07"));
        Assert.Contains("sprite Picture8", Line(last, "cell08"));
        Assert.Contains("size (0.00, 700.00)", Line(last, "Content"));
    }
}

/// <summary>LevelsDataLoad's files, in this process: nothing in the game calls Save.</summary>
public class LevelFileTests
{
    [Fact]
    public void SaveWritesOneLinePerLevelAndLoadReadsThemBack()
    {
        // A fresh folder holds Assets/Resources/Levels. The current directory is pointed at it
        // because the level file is read back by a relative path, and Engine.Root is set because
        // Resources.Load looks under Engine.Root.
        var root = Path.Combine(Path.GetTempPath(), "bottle-levels-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(root, "Assets/Resources/Levels"));
        var log = new List<string>();
        // Error lines reach Debug.Logged, so the test collects them into log.
        Debug.Logged += log.Add;
        var cwd = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(root);
        Engine.Root = root;
        try
        {
            // Each LevelContainer becomes one JSON line in the file, so [1,2] and [3] give two
            // lines. Load parses them back.
            LevelsDataLoad.Save(new List<LevelContainer> { new(new[] { 1, 2 }), new(new[] { 3 }) }, SceneEnum.randomLevelScene);
            Assert.Equal(new[] { "{\"roomsIndexes\":[1,2]}", "{\"roomsIndexes\":[3]}" }, File.ReadAllLines("Assets/Resources/Levels/RandomLevels.json"));
            Assert.Equal(new[] { 1, 2 }, LevelsDataLoad.Load(SceneEnum.randomLevelScene)[0].roomsIndexes);
            LevelsDataLoad.Save(new List<LevelContainer> { new(new[] { 4 }) }, SceneEnum.normalLevelScene);
            Assert.Single(LevelsDataLoad.Load(SceneEnum.normalLevelScene));
            // Saving for mainScene and loading for loginScene each log an error, and the load
            // returns an empty list rather than throwing.
            LevelsDataLoad.Save(new List<LevelContainer>(), SceneEnum.mainScene);
            Assert.Empty(LevelsDataLoad.Load(SceneEnum.loginScene));
            Assert.Contains("Error: LevelsDataLoad.cs保存数据文件失败！", log);
            Assert.Contains("Error: LevelDataLoad.cs读取关卡.json文件失败！", log);
        }
        finally
        {
            // The handler, the current directory and the folder are all process-wide, so they are
            // undone in finally even when an assertion fails.
            Debug.Logged -= log.Add;
            Directory.SetCurrentDirectory(cwd);
            Directory.Delete(root, true);
        }
    }
}
