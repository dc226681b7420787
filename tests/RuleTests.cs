/*
 * Each test starts a scene with Scene.Start, seeds PlayerPrefs directly or through a file from
 * Play.Prefs, presses buttons with s.Do and advances frames with Play.Keep or Engine.Run. It then
 * checks the screen text, PlayerPrefs or Engine.Log. Time and PlayerPrefs are shared static state,
 * which is why test parallelization is disabled.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on, where a fault could hide.</summary>
public class RuleTests
{
    [Fact]
    public void SkinChallenges_ProgressAndHintFromTheGamesKeys()
    {
        Scene s = Scene.Start();
        foreach (var (key, value) in new[] { ("liczbaGier", 5), ("saveMe", 3), ("ktoryDzienPodRzad ", 1), ("best", 30), ("odblokowanoSkinow", 2), ("obronXstrzalow ", 10), ("obronXfirebali", 1) })
            PlayerPrefs.SetInt(key, value);
        var expected = new (float progress, string hint)[]
        {
            (1, "default balls"), (1, "default tShirt"), (0.5f, "Play 10 games\n5/10"), (1, "Use 3 save me\n3/3"),
            (1 / 3f, "Play for 3 days\n1/3"), (1, "Get 20 score\n30/20"), (0, " "), (0.4f, "Unlock 5 skins\n2/5"),
            (0.5f, "Defend 20 shots\n10/20"), (1 / 3f, "Defend 3 fireballs\n1/3"),
        };
        // The pairs are compared in order, one per skin button, so the expected array must follow
        // the order of s.ps.sb.
        Assert.Equal(expected, s.ps.sb.Select(b => (b.ps.Aktualizuj(), b.ps.GenerujeTekstPodpowiedzi())));
    }

    [Fact]
    public void Shots_TypeDrawSeriesOnOnePath_DelayAndSpeedWithinBounds()
    {
        Scene s = Scene.Start(3);
        GeneratorStrzalow g = s.gs;
        g.nrPilek = new int[0];
        // Chances below 0 or above 100 take the draw out of play, so every shot comes out as Ball
        // 2 in fixed series of three.
        g.procentSzansyNaKulkeDanegoTypu = new[] { -1f, 101f, 0f };
        g.procentSzansyPowtorzenieStrzalu = new[] { 0f, -1f, 0f };
        g.procentSzansyTrzeciePowtorzenieStrzalu = new[] { 0f, 101f, 0f };
        (g.czasMaxDoStrzalu, g.czasMinDoStrzalu, g.coIleZmniejszacCzas) = (1.5f, 1.2f, 0.1f);
        (g.pilkaSzybkoscMin[1], g.pilkaSzybkoscMax[1], g.pilkaSzybkoscKrok[1]) = (1, 1.3f, 0.3f);
        s.Do("play");
        float start = Time.time;
        var shots = Play.Keep(s, 7.5f, true);
        Assert.All(shots, x => Assert.Equal("Ball 2", x.Name));
        var times = new[] { start }.Concat(shots.Select(x => x.Time)).ToArray();
        // Worked gaps: the first wait is czasMaxDoStrzalu, 1.5. Shots inside a series are 0.4
        // apart. Later waits fall to 1.3 and stop at czasMinDoStrzalu, 1.2. The tolerance of 0.02
        // s is about one 60 fps frame.
        Play.Near(new[] { 1.5, 0.4, 0.4, 1.3, 0.4, 0.4, 1.2, 0.4, 0.4 }, times.Zip(times.Skip(1), (a, b) => (double)b - a), 0.02);
        // Shots in one series share a start point, and the next series starts elsewhere.
        Assert.Equal(shots[0].Start, shots[2].Start);
        Assert.NotEqual(shots[0].Start, shots[3].Start);
        Assert.Equal(shots[3].Start, shots[5].Start);
        // Speed over 8.3 begins at the minimum of 1 and reaches the maximum of 1.3 after one step
        // of 0.3.
        Play.Near(new[] { 1, 1, 1, 1.3, 1.3, 1.3, 1.3, 1.3, 1.3 }, shots.Select(x => (double)x.Speed / 8.3), 0.05);
    }

    [Fact]
    public void Concede_NoPointsIsATutorialMiss_SaveMeOnceARound()
    {
        Scene s = Scene.Start(1);
        s.gs.nrPilek = new[] { 1, 0 };
        s.Do("play");
        // A concede before any point leaves the game running at full time scale and does not write
        // best.
        Play.Keep(s, 5, false, () => Play.Logged("sound Whistle"));
        Assert.StartsWith("== Game screen", s.Screen());
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, PlayerPrefs.GetInt("best"));
        var shots = Play.Keep(s, 5, true, () => s.gz.punkty.text != "0");
        Assert.Equal("Ball 2", shots[0].Name);
        Play.Keep(s, 20, false, () => Time.timeScale < 1);
        Engine.Run(0.6f);
        // The first concede with points offers save-me, but a second concede in the same round
        // goes to the loss screen.
        s.Do("saveme");
        Play.Keep(s, 20, false, () => Time.timeScale < 1);
        Engine.Run(0.6f);
        Assert.StartsWith("== Loss screen", s.Screen());
    }

    [Fact]
    public void SaveMe_TheRingRunningOutOrNoThanksEndsTheRound()
    {
        Scene s = Scene.Start(1);
        Play.Round(s, 1);
        // At 4.5 s the save-me screen is still shown, and by 5 s the ring has run out.
        Engine.Run(4.5f);
        Assert.StartsWith("== Save-me screen", s.Screen());
        Engine.Run(0.5f);
        Assert.StartsWith("== Start screen", s.Screen());
        Play.Round(s, 1);
        s.Do("nothanks");
        Assert.StartsWith("== Loss screen", s.Screen());
        Assert.Equal(0, PlayerPrefs.GetInt("saveMe"));
    }

    [Fact]
    public void SkinSelection_KeptAfterFirstLaunch_UnlockClosedUnchosenKeepsItsMark()
    {
        Scene s = Scene.Start(prefsFile: Play.Prefs(("pierwszeUruchomienie", 100), ("zatwierdzonySkin", 4), ("zatwierdzonyTshirta", 1), ("best", 20)));
        Assert.Equal(4, PlayerPrefs.GetInt("zatwierdzonySkin"));
        Assert.Equal("Ball Score", s.ps.pilkaUnlock.sprite.name);
        // Closing the unlock panel keeps the skin chosen earlier.
        s.Do("unlock close");
        Assert.Equal(4, PlayerPrefs.GetInt("zatwierdzonySkin"));
        s.Do("skins");
        Assert.Contains("skin 5 Ball Score: unlocked !", s.Screen());
    }

    [Theory]
    [InlineData(15, 0, false)]
    [InlineData(20, 600, false)]
    public void RateUs_EveryTenthGamePastFive_UntilAnswered(int games, int answered, bool offered)
    {
        Scene s = Scene.Start(prefsFile: Play.Prefs(("liczbaGier", games), ("czyWduszonoButton", answered), ("jestemNowy2", 50)));
        Assert.Equal(offered, s.rateUs.activeSelf);
    }

    [Fact]
    public void RateUs_ThreeStarsThankWithoutTheStore()
    {
        Scene s = Scene.Start();
        s.Do("rateus");
        s.Do("stars 3");
        s.Do("confirm");
        // A three-star rating thanks the player and opens no url.
        Assert.DoesNotContain(Engine.Log, l => l.StartsWith("open url"));
        Assert.True(s.thanks.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("dalGwiazdek"));
    }
}
