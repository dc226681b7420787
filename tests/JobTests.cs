using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of the game, played through the example's scene and commands.</summary>
public class JobTests
{
    [Fact]
    public void Launch_ShowsBestChoosesDefaultSkinsAndCountsTheDay()
    {
        Scene s = Scene.Start(prefsFile: Play.Prefs(("best", 7), ("dataiJuz", 400)));
        Assert.StartsWith("== Start screen ==", s.Screen());
        Assert.Equal("BEST: 7", s.gz.punktyBestStart.text);
        Assert.Equal(0, PlayerPrefs.GetInt("zatwierdzonySkin"));
        Assert.Equal(1, PlayerPrefs.GetInt("zatwierdzonyTshirta"));
        Assert.Equal(1, PlayerPrefs.GetInt("ktoryDzienPodRzad "));
        Assert.Equal("02/10", s.ps.skinyOdblokowane.text);
    }

    [Fact]
    public void PlayRound_CountsTheGameAndShootsScriptedShotsSooner()
    {
        Scene s = Scene.Start(1);
        s.Do("play");
        float start = Time.time;
        var shots = Play.Keep(s, 8, true);
        Assert.Equal(1, PlayerPrefs.GetInt("liczbaGier"));
        Assert.Equal(new[] { "Ball 1", "Ball 1", "Ball 2" }, shots.Select(x => x.Name));
        Assert.Equal(2.5, shots[0].Time - start, 0.02);
        Assert.Equal(2.5, shots[1].Time - shots[0].Time, 0.02);
        Assert.Equal(2.42, shots[2].Time - shots[1].Time, 0.02);
        Assert.Contains("sound Kick 1", Engine.Log);
    }

    [Fact]
    public void MoveKeeper_ByTouchAndMouse_KeptBetweenTheEdges()
    {
        Scene s = Scene.Start(1);
        s.Do("play");
        s.Do("drag 540 732");
        Assert.Equal(1f, s.keeper.transform.position.x, 2);
        s.Do("mouse 540 348");
        Assert.Equal(0f, s.keeper.transform.position.x, 2);
        s.Do("drag 0 1080");
        Assert.Equal(2.2f, s.keeper.transform.position.x, 2);
    }

    [Fact]
    public void SaveShot_ScoresWithEffects_RecordOnceAndCounters()
    {
        Scene s = Scene.Start(1);
        s.gs.nrPilek = new[] { 2, 0 };
        s.Do("play");
        Play.Keep(s, 5, true, () => s.gz.punkty.text != "0");
        Engine.Frame();
        Assert.Equal("3", s.gz.punkty.text);
        Assert.Equal("+3", s.gz.znikajacyTextPlusPunkty.tekst.text);
        Assert.True(s.gz.znikajacyTextPlusPunkty.tekst.gameObject.activeInHierarchy);
        Assert.True(s.keeper.f.flash.color.a > 0);
        Assert.True(s.shake.enabled);
        Assert.Contains(Engine.Find<Transform>(), t => t.name == "Save particle");
        Assert.True(s.record.activeSelf && s.confetti.activeSelf);
        foreach (string line in new[] { "sound Keeper 1", "vibrate", "sound Firework 1" }) Assert.Contains(line, Engine.Log);
        Play.Keep(s, 5, true, () => s.gz.punkty.text == "4");
        Assert.Single(Engine.Log, "sound Firework 1");
        Play.Keep(s, 20, false, () => Time.timeScale < 1);
        Assert.Equal(1, PlayerPrefs.GetInt("obronXstrzalow "));
        Assert.Equal(1, PlayerPrefs.GetInt("obronXfirebali"));
    }

    [Fact]
    public void Concede_WithPoints_StoresBestSlowsAndShowsSaveMeAfterHalfASecond()
    {
        Scene s = Scene.Start(1);
        s.Do("play");
        Play.Keep(s, 5, true, () => s.gz.punkty.text == "1");
        Play.Keep(s, 20, false, () => Time.timeScale < 1);
        Assert.Equal(1, PlayerPrefs.GetInt("best"));
        Assert.Equal(0.05f, Time.timeScale, 3);
        Engine.Run(0.4f);
        Assert.StartsWith("== Game screen", s.Screen());
        Engine.Run(0.2f);
        Assert.StartsWith("== Save-me screen", s.Screen());
        Assert.Equal("1", s.gz.punktySaveMe.text);
    }

    [Fact]
    public void SaveMe_WatchingTheAdContinuesTheRoundWithTheScore()
    {
        Scene s = Scene.Start(1);
        Play.Round(s, 1);
        Assert.Null(s.Do("saveme"));
        Assert.StartsWith("== Game screen", s.Screen());
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("saveMe"));
        Assert.Contains("analytics SaveMe Klikniecie=1", Engine.Log);
        var shots = Play.Keep(s, 4, true, () => s.gz.punkty.text != "1");
        Assert.NotEmpty(shots);
        Assert.NotEqual("1", s.gz.punkty.text);
    }

    [Fact]
    public void Replay_BackToStart_InterstitialFirstAfter30sThenEvery90s()
    {
        Scene s = Scene.Start(1);
        Play.Round(s, 1);
        s.Do("nothanks");
        s.Do("replay");
        Assert.StartsWith("== Start screen", s.Screen());
        Assert.DoesNotContain("ad shown: interstitial", Engine.Log);
        Engine.Run(30);
        Play.Round(s, 1);
        s.Do("nothanks");
        s.Do("replay");
        Assert.Contains("ad shown: interstitial", Engine.Log);
        Assert.StartsWith("== Loss screen", s.Screen());
        s.Do("wait 0.25");
        Assert.StartsWith("== Start screen", s.Screen());
        Play.Round(s, 1);
        s.Do("nothanks");
        s.Do("replay");
        Assert.Single(Engine.Log, "ad shown: interstitial");
    }

    [Fact]
    public void Skins_UnlockPopUpSelectMarksAndTheChosenSkinsAreUsed()
    {
        Scene s = Scene.Start(prefsFile: Play.Prefs(("liczbaGier", 10), ("obronXstrzalow ", 20), ("jestemNowy8", 50), ("KliknietoMnie0", 10)));
        Assert.Contains("+ Unlock", s.Screen());
        Assert.Equal("Ball Games", s.ps.pilkaUnlock.sprite.name);
        s.Do("unlock use");
        Assert.False(s.unlock.activeSelf);
        Assert.Contains("skins !", s.Screen());
        s.Do("skins");
        string screen = s.Screen();
        Assert.Contains("Unlocked: 04/10", screen);
        Assert.Contains("skin 2 Ball Games: unlocked selected", screen);
        Assert.Contains("skin 3 Ball SaveMe: locked 0% ?", screen);
        Assert.Contains("shirts !", screen);
        s.Do("skin 5");
        Assert.Equal("Get 20 score\n0/20", s.hint.zadanie.text);
        s.Do("hintclose");
        s.Do("shirts");
        Assert.Contains("skin 8 Shirt Shots: unlocked !", s.Screen());
        s.Do("skin 8");
        Assert.DoesNotContain("!", s.Screen());
        Assert.Equal("Shirt Shots", s.keeper.srLudzik.sprite.name);
        s.Do("back");
        s.Do("play");
        var shots = Play.Keep(s, 3, true);
        Assert.Equal("Ball Games", shots[0].Ball.srPilka.sprite.name);
    }

    [Fact]
    public void TrySkin_ARewardedAdLendsALockedBallForOneRound()
    {
        Scene s = Scene.Start(1);
        s.Do("skins");
        s.Do("skin 3");
        Assert.Null(s.Do("try"));
        Assert.Contains("ad shown: rewarded video", Engine.Log);
        Assert.StartsWith("== Start screen", s.Screen());
        Play.Round(s, 1);
        s.Do("replay");
        s.Do("play");
        var shots = Play.Keep(s, 3, true);
        Assert.Equal("Ball", shots[0].Ball.srPilka.sprite.name);
        Assert.Equal(0, PlayerPrefs.GetInt("zatwierdzonySkin"));
    }
}
