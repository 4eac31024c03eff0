/*
 * Plays the question rooms and termini through the host and checks that the printed question
 * agrees with the two answer platforms. The right answer sits under the trigger tagged Finish, the
 * wrong one under the trigger tagged Ground, and Answers reads both while checking that each tag
 * appears exactly once. Makes24 solves the 24-point cards independently, so the game's answer and
 * its data files can both be checked. Several tests loop over seeds because the questions are
 * random.
 */
using System.Text.RegularExpressions;
using Xunit;
using static HostRun;

/// <summary>Text, 24-point, light and shelf-break questions, through the start.</summary>
public class QuizTests
{
    /// <summary>The answer on the Finish-tagged platform and the one on the Ground-tagged platform.</summary>
    private static (string right, string wrong) Answers(string output, string room)
    {
        // Answer and Tag read platform i's answer text and its trigger's tag under the given room.
        string Answer(int i) => Text(output, room + "/AnswerPlatform" + i + "/Answer");
        string Tag(int i) => Regex.Match(Line(output, room + "/AnswerPlatform" + i + "/AnswerTrigger"), @"tag (\w+)").Groups[1].Value;
        // Ordering puts Ground last, so the pair equals { Finish, Ground } only when each tag
        // appears exactly once.
        Assert.Equal(new[] { "Finish", "Ground" }, new[] { Tag(1), Tag(2) }.OrderBy(t => t == "Ground"));
        return Tag(1) == "Finish" ? (Answer(1), Answer(2)) : (Answer(2), Answer(1));
    }

    /// <summary>
    /// Tries every ordered pair, replaces it by its sum, difference, product and, with a nonzero
    /// divisor, quotient, then recurses on the shorter list. For example [3, 8] gives 3 * 8 = 24.
    /// Ordered pairs cover both a - b and b - a.
    /// </summary>
    private static bool Makes24(List<double> cards)
    {
        if (cards.Count == 1) return Math.Abs(cards[0] - 24) < 1e-9;
        for (int i = 0; i < cards.Count; i++)
            for (int j = 0; j < cards.Count; j++)
            {
                if (i == j) continue;
                var rest = cards.Where((_, k) => k != i && k != j).ToList();
                var results = new List<double> { cards[i] + cards[j], cards[i] - cards[j], cards[i] * cards[j] };
                if (cards[j] != 0) results.Add(cards[i] / cards[j]);
                if (results.Any(r => Makes24(rest.Append(r).ToList()))) return true;
            }
        return false;
    }

    [Fact]
    public void TextQuestionAsksAProductWithOneRightAndOneWrongPlatform()
    {
        foreach (var seed in new[] { 1, 2, 3, 4 })
        {
            var o = Run("wait 1\ntype LevelInput 4\ncall UI TextSceneUIManager.NormalLevelSelectPush\nshow Room_TextQuestion(Clone)\ntouch Room_TextQuestion(Clone)/QAndATrigger\nshow Room_TextQuestion(Clone)\n", seed);
            // The question stays inactive until QAndATrigger is touched.
            var hidden = After(o, "show Room_TextQuestion").Split("> touch")[0];
            Assert.Contains("Question | inactive", hidden);
            var shown = After(o, "touch Room_TextQuestion");
            // Each seed must ask "a * b ?" with single digits, and the Finish answer must be the
            // product.
            var q = Regex.Match(Text(shown, "Room_TextQuestion(Clone)/Question"), @"^(\d) \* (\d) \?$");
            Assert.True(q.Success);
            var (right, wrong) = Answers(shown, "Room_TextQuestion(Clone)");
            Assert.Equal(int.Parse(q.Groups[1].Value) * int.Parse(q.Groups[2].Value), int.Parse(right));
            Assert.NotEqual(right, wrong);
            Assert.Contains("Question | active", shown);
        }
        // These three runs share the default seed, so the Finish platform found here is the same
        // one touched in the next run.
        var finish = Run("wait 1\ntype LevelInput 4\ncall UI TextSceneUIManager.NormalLevelSelectPush\nshow Room_TextQuestion(Clone)\n");
        var platform = Line(finish, "AnswerPlatform1/AnswerTrigger").Contains("tag Finish") ? "AnswerPlatform1" : "AnswerPlatform2";
        var other = platform == "AnswerPlatform1" ? "AnswerPlatform2" : "AnswerPlatform1";
        Assert.Contains("通关成功", Run($"wait 1\ntype LevelInput 4\ncall UI TextSceneUIManager.NormalLevelSelectPush\ntouch \"Room_TextQuestion(Clone)/{platform}/AnswerTrigger\"\n"));
        Assert.Contains("闯关失败", Run($"wait 1\ntype LevelInput 4\ncall UI TextSceneUIManager.NormalLevelSelectPush\ntouch \"Room_TextQuestion(Clone)/{other}/AnswerTrigger\"\n"));
    }

    [Fact]
    public void TwoFourCodeCardsMatchTheRightAnswer()
    {
        var answers = new HashSet<string>();
        foreach (var seed in Enumerable.Range(1, 8))
        {
            var o = Run("wait 1\ntouch TwoFourCodePlatform\nwait 0.7\nshow Cards\ntouch Terminus_TwoFourCode(Clone)/QAndATrigger\nshow Terminus_TwoFourCode(Clone)\n", seed);
            Assert.Contains("Cards | inactive", After(o, "show Cards"));
            var shown = After(o, "touch Terminus_TwoFourCode");
            // Each card's value comes from the digits in its prefab name and its x from its
            // printed position.
            var cards = Regex.Matches(shown, @"Cards/Poker(\d+)\(Clone\) \| active \| pos \(([-\d.]+)").Select(m => (value: double.Parse(m.Groups[1].Value), x: float.Parse(m.Groups[2].Value))).ToList();
            Assert.Equal(4, cards.Count);
            var cardsX = Pos(shown, "Terminus_TwoFourCode(Clone)/Cards")[0];
            // Cards must sit 1 unit apart, starting at the Cards parent's x.
            Assert.Equal(new[] { 0f, 1f, 2f, 3f }, cards.Select(c => c.x - cardsX));
            Assert.Equal("以下四张牌是否可以通过简单的加减乘法得到24？", Text(shown, "Terminus_TwoFourCode(Clone)/Question"));
            var (right, wrong) = Answers(shown, "Terminus_TwoFourCode(Clone)");
            Assert.Equal(Makes24(cards.Select(c => c.value).ToList()) ? "可以" : "不行", right);
            Assert.NotEqual(right, wrong);
            answers.Add(right);
        }
        // Over eight seeds both answers must occur.
        Assert.Equal(2, answers.Count);
    }

    [Fact]
    public void TwoFourCodeDataLinesAreRight()
    {
        var good = File.ReadAllLines(Path.Combine(RepoRoot, "Assets/Resources/QAndAQuestion/TwoFourCode.bytes"));
        var bad = File.ReadAllLines(Path.Combine(RepoRoot, "Assets/Resources/QAndAQuestion/TwoFourCodeIncorrect.bytes"));
        Assert.True(good.Length >= 20 && bad.Length >= 20);
        foreach (var line in good)
        {
            // Each line of the good file holds four cards from 1 to 12, followed by an expression.
            var items = System.Text.Json.JsonDocument.Parse(line).RootElement.GetProperty("twofour").EnumerateArray().ToList();
            var cards = items.Take(4).Select(i => i.GetInt32()).ToList();
            Assert.All(cards, c => Assert.InRange(c, 1, 12));
            var expression = items[4].GetString();
            // The expression must use exactly those cards, counting repeats, and DataTable.Compute
            // must evaluate it to 24.
            Assert.Equal(cards.OrderBy(c => c), Regex.Matches(expression, @"\d+").Select(m => int.Parse(m.Value)).OrderBy(c => c));
            Assert.Equal(24.0, Convert.ToDouble(new System.Data.DataTable().Compute(expression, null)));
        }
        foreach (var line in bad)
        {
            // No line of the incorrect file may be solvable under Makes24.
            var cards = System.Text.Json.JsonDocument.Parse(line).RootElement.GetProperty("InCorrect").EnumerateArray().Select(i => (double)i.GetInt32()).ToList();
            Assert.False(Makes24(cards));
        }
    }

    [Fact]
    public void LightQuestionCountsTheLampsAsTheyAreOnFirstEntry()
    {
        var kinds = new HashSet<string>();
        foreach (var seed in Enumerable.Range(1, 6))
        {
            // With qAndALevel 1 one lamp is switched on before the terminus, and the trigger is
            // touched twice to check that its answer log is not repeated.
            var o = Run("wait 1\ncall UI MainSceneUIManager.QAndALevelBtnPush\nwait 0.1\ntouch SpotLight1\nwait 0.1\ntouch Terminus_Light(Clone)/QAndATrigger\nshow Terminus_Light(Clone)\ntouch Terminus_Light(Clone)/QAndATrigger\n",
                seed, new() { ["qAndALevel"] = 1 });
            var kind = Regex.Match(Line(o, "Terminus_Light(Clone)/Question"), @"sprite LightQuestion_(\w+)").Groups[1].Value;
            kinds.Add(kind);
            // Maps the question sprite to the expected lamp count: bright 2, noBright 1, anything
            // else 3.
            var expected = kind == "bright" ? 2 : kind == "noBright" ? 1 : 3;
            var (right, wrong) = Answers(o, "Terminus_Light(Clone)");
            Assert.Equal(expected + "盏", right);
            Assert.NotEqual(right, wrong);
            Assert.DoesNotContain("正确平台", After(o, "show Terminus_Light"));
        }
        // Six seeds must produce at least two sprite kinds.
        Assert.True(kinds.Count >= 2);
    }

    [Fact]
    public void ShelfBreakQuestionCountsOnlyTheDestroyedPlatforms()
    {
        // One shelf breaks by stepping and one by countdown, and the expected right answer is 3.
        var o = Run("wait 1\ncall UI MainSceneUIManager.QAndALevelBtnPush\nwait 0.1\ntouch BreakShelf\nwait 0.6\ntouch EventBreakShelf\nwait 3.2\ntouch Terminus_ShelfBreak(Clone)/QAndATrigger\nshow Terminus_ShelfBreak(Clone)\n",
            prefs: new() { ["qAndALevel"] = 2 });
        Assert.Equal("踩碎了多少平台？", Text(o, "Terminus_ShelfBreak(Clone)/Question"));
        var (right, wrong) = Answers(o, "Terminus_ShelfBreak(Clone)");
        Assert.Equal("3块", right);
        Assert.NotEqual(right, wrong);
        // With no shelf broken, the answers must be exactly 0 right and 1 wrong.
        o = Run("wait 1\ncall UI MainSceneUIManager.QAndALevelBtnPush\nwait 0.1\ntouch Terminus_ShelfBreak(Clone)/QAndATrigger\nshow Terminus_ShelfBreak(Clone)\n", prefs: new() { ["qAndALevel"] = 2 });
        Assert.Equal(("0块", "1块"), Answers(o, "Terminus_ShelfBreak(Clone)"));
    }
}
