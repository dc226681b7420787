/*
 * Drives the game end to end: Scene.Start builds a fresh scene, s.Do sends text commands and
 * Engine.Run and Engine.Frame advance time. The tests then check screen text, PlayerPrefs keys and
 * Engine.Log lines. Play.Prefs builds a prefs file from key and value pairs, so saved state such
 * as the best score, the game count or the save count can be set before launch. Play.Keep takes a
 * shot count, a flag and an optional stop condition and returns the shots fired. Play.Round is
 * always followed by saveme or nothanks, the save-me screen's commands. Sounds, ads, vibration,
 * analytics and store links are checked mostly as log lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of the game, played through the example's scene and commands.</summary>
public class JobTests
{
    [Fact]
    public void Launch_ShowsBestChoosesDefaultSkinsAndCountsTheDay()
    {
        // The game and shot counters are preset, so launch shows the stored best. It also writes
        // the default skin keys and counts the first day in a row.
        Scene s = Scene.Start(prefsFile: Play.Prefs(("best", 7), ("dataiJuz", 400)));
        Assert.StartsWith("== Start screen ==", s.Screen());
        Assert.Equal("BEST: 7", s.gz.punktyBestStart.text);
        Assert.Equal(0, PlayerPrefs.GetInt("zatwierdzonySkin"));
        Assert.Equal(1, PlayerPrefs.GetInt("zatwierdzonyTshirta"));
        // The trailing space belongs to the key, here and in "obronXstrzalow ". Dropping it reads
        // a different key.
        Assert.Equal(1, PlayerPrefs.GetInt("ktoryDzienPodRzad "));
        // A fresh start is expected to show 2 of the 10 skins unlocked.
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
        // The tolerance of 0.02 is the length of one Physics2D.Step. The first two gaps are 2.5 s.
        // The third is 2.42 s, 0.08 s sooner.
        Assert.Equal(2.5, shots[0].Time - start, 0.02);
        Assert.Equal(2.5, shots[1].Time - shots[0].Time, 0.02);
        Assert.Equal(2.42, shots[2].Time - shots[1].Time, 0.02);
        Assert.Contains("sound Kick 1", Engine.Log);
    }

    [Fact]
    public void MoveKeeper_ByTouchAndMouse_KeptBetweenTheEdges()
    {
        // The drag and mouse coordinates are screen pixels. The keeper's x comes out at 1, then 0,
        // and the last drag must stop at 2.2 rather than follow the finger further.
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
        // With nrPilek set to {2, 0}, the first save is expected to score 3 and the next save 1
        // more, reaching 4.
        s.gs.nrPilek = new[] { 2, 0 };
        s.Do("play");
        Play.Keep(s, 5, true, () => s.gz.punkty.text != "0");
        // One more frame lets the effects started by the save show up before they are checked.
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
        // The second save raises the record again, but the firework sound must stay a single log
        // line. So the record effects run once per round.
        Assert.Single(Engine.Log, "sound Firework 1");
        Play.Keep(s, 20, false, () => Time.timeScale < 1);
        // The last Keep lets a shot through. The loss slows time, and by then the counters of
        // saves and fireball saves have been stored.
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
        // After the conceded goal, time runs at 0.05. The save-me screen is expected after half a
        // second: at 0.4 s the game screen still shows, and at 0.6 s save-me shows.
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
        // Do returns null when the command was handled and a message otherwise, as "not on screen:
        // rateus" below shows.
        Assert.Null(s.Do("saveme"));
        Assert.StartsWith("== Game screen", s.Screen());
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("saveMe"));
        Assert.Contains("analytics SaveMe Klikniecie=1", Engine.Log);
        // The round goes on from score 1, so a further save must change it.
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
        // The first replay comes within 30 s of launch and shows no interstitial. After
        // Engine.Run(30) the next replay does.
        Assert.DoesNotContain("ad shown: interstitial", Engine.Log);
        Engine.Run(30);
        Play.Round(s, 1);
        s.Do("nothanks");
        s.Do("replay");
        Assert.Contains("ad shown: interstitial", Engine.Log);
        // While the ad is up, the loss screen stays; it gives way to the start screen after wait
        // 0.25.
        Assert.StartsWith("== Loss screen", s.Screen());
        s.Do("wait 0.25");
        Assert.StartsWith("== Start screen", s.Screen());
        Play.Round(s, 1);
        s.Do("nothanks");
        s.Do("replay");
        // The third replay falls well inside 90 s of the first ad, so the log must still hold
        // exactly one interstitial.
        Assert.Single(Engine.Log, "ad shown: interstitial");
    }

    [Fact]
    public void Skins_UnlockPopUpSelectMarksAndTheChosenSkinsAreUsed()
    {
        // The game count is one short of 10 and the save count one short of 20. Playing a single
        // round should therefore unlock one ball and one shirt, which pop up one after the other.
        Scene s = Scene.Start(prefsFile: Play.Prefs(("liczbaGier", 9), ("obronXstrzalow ", 19), ("KliknietoMnie0", 10)));
        Play.Round(s, 1);
        s.Do("nothanks");
        s.Do("replay");
        Assert.Contains("unlocked skin: Ball Games", s.Screen());
        s.Do("unlock use");
        Assert.Contains("unlocked skin: Shirt Shots", s.Screen());
        s.Do("unlock close");
        Assert.False(s.unlock.activeSelf);
        Assert.Contains("skins !", s.Screen());
        s.Do("skins");
        string screen = s.Screen();
        // Unlocked 04/10 is the 2 skins shown at a fresh start plus the 2 just unlocked. The "!"
        // marks an unlocked skin that has not been opened yet.
        Assert.Contains("Unlocked: 04/10", screen);
        Assert.Contains("skin 2 Ball Games: unlocked selected", screen);
        Assert.Contains("skin 3 Ball SaveMe: locked 0% ?", screen);
        Assert.Contains("shirts !", screen);
        s.Do("skin 5");
        // Skin 5 is locked and its hint shows progress toward 20 score: 1 of 20 after a best of 1.
        Assert.Equal("Get 20 score\n1/20", s.hint.zadanie.text);
        s.Do("hintclose");
        s.Do("shirts");
        Assert.Contains("skin 8 Shirt Shots: unlocked !", s.Screen());
        s.Do("skin 8");
        // Opening skin 8 clears the last "!" mark. Selecting it dresses the keeper at once.
        Assert.DoesNotContain("!", s.Screen());
        Assert.Equal("Shirt Shots", s.keeper.srLudzik.sprite.name);
        s.Do("back");
        s.Do("play");
        var shots = Play.Keep(s, 3, true);
        Assert.Equal("Ball Games", shots[0].Ball.srPilka.sprite.name);
    }

    [Fact]
    public void TrySkin_ARewardedAdLendsALockedBallForOneRound_ThenSaveMeStillContinues()
    {
        Scene s = Scene.Start(1);
        s.Do("skins");
        s.Do("skin 3");
        // Trying a locked ball plays a rewarded video and returns to the start screen with that
        // ball lent.
        Assert.Null(s.Do("try"));
        Assert.Contains("ad shown: rewarded video", Engine.Log);
        Assert.StartsWith("== Start screen", s.Screen());
        s.Do("play");
        Assert.Equal("Ball SaveMe", Play.Keep(s, 5, true, () => s.gz.punkty.text != "0")[0].Ball.srPilka.sprite.name);
        Play.Keep(s, 20, false, () => Time.timeScale < 1);
        Engine.Run(0.6f);
        Assert.StartsWith("== Loss screen", s.Screen());
        s.Do("replay");
        Play.Round(s, 1);
        // The lent ball was never stored as chosen. After the next round and save-me, shots use
        // the default "Ball" again.
        Assert.Equal(0, PlayerPrefs.GetInt("zatwierdzonySkin"));
        s.Do("saveme");
        Assert.StartsWith("== Game screen", s.Screen());
        Assert.Equal("Ball", Play.Keep(s, 4, true)[0].Ball.srPilka.sprite.name);
    }

    [Fact]
    public void Tabs_SwitchBetweenTheBallAndShirtGrids()
    {
        Scene s = Scene.Start();
        s.Do("skins");
        s.Do("shirts");
        string screen = s.Screen();
        Assert.Contains("skin 7 Shirt Skins", screen);
        Assert.DoesNotContain("skin 2 Ball Games", screen);
        // The tab not shown draws its image at half alpha.
        Assert.Contains("image balls: fill 1.00 alpha 0.50", screen);
        s.Do("balls");
        Assert.Contains("skin 2 Ball Games", s.Screen());
        Assert.Contains("image shirts: fill 1.00 alpha 0.50", s.Screen());
    }

    [Fact]
    public void Options_MenuToggles_MusicEffectsAndVibrationOffAreKept()
    {
        string prefs = Play.Prefs();
        Scene s = Scene.Start(prefsFile: prefs);
        s.Do("options");
        // The options button steps the Animator's "Opcje" parameter: first press 1, second press
        // 2.
        Assert.Equal(1, s.options.opcje.GetInteger("Opcje"));
        s.Do("options");
        Assert.Equal(2, s.options.opcje.GetInteger("Opcje"));
        s.Do("music off");
        s.Do("sfx off");
        s.Do("vibration off");
        // Restarting with the same prefs file checks that the off switches were kept. Both mixer
        // groups come back at -80.
        s = Scene.Start(1, prefs);
        Assert.True(s.mixer.GetFloat("Music", out float music) && s.mixer.GetFloat("Sfx", out float sfx) && music == -80 && sfx == -80);
        Assert.Contains("music on, sfx on, vibration on", s.Screen());
        s.Do("play");
        Play.Keep(s, 5, true, () => s.gz.punkty.text != "0");
        // Sound effects are muted through the mixer, so AudioSource.Play still writes its log
        // line. Vibration, by contrast, leaves no "vibrate" line.
        Assert.Contains("sound Keeper 1", Engine.Log);
        Assert.DoesNotContain("vibrate", Engine.Log);
    }

    [Fact]
    public void Reset_ClearsBestGamesAndSkinProgress()
    {
        Scene s = Scene.Start(prefsFile: Play.Prefs(("best", 5), ("liczbaGier", 7), ("obronXstrzalow ", 7)));
        s.Do("reset");
        // Adding the three keys checks them in one assertion.
        Assert.Equal(0, PlayerPrefs.GetInt("best") + PlayerPrefs.GetInt("liczbaGier") + PlayerPrefs.GetInt("obronXstrzalow "));
        s.Do("skins");
        Assert.Contains("skin 2 Ball Games: locked 0%", s.Screen());
    }

    [Fact]
    public void RateUs_OfferedOnTheTenthGame_FourStarsOpenTheStore()
    {
        // A stored count of 10 games puts the rate-us panel on screen at launch.
        Scene s = Scene.Start(prefsFile: Play.Prefs(("liczbaGier", 10)));
        Assert.True(s.rateUs.activeSelf && s.stars.activeSelf);
        s.Do("stars 4");
        // Choosing 4 stars is expected to leave four of gwiazdkiOff active.
        Assert.Equal(4, s.ru.gwiazdkiOff.Count(g => g.activeSelf));
        s.Do("confirm");
        Assert.Contains(Engine.Log, l => l.StartsWith("open url https://play.google.com/store/apps/details?id="));
        Assert.True(s.thanks.activeSelf);
        // After confirming, the rate-us panel is gone, so the command is refused.
        Assert.Equal("not on screen: rateus", s.Do("rateus"));
    }

    [Fact]
    public void Leaderboard_SignInAfterFirstScoredLoss_ReportShowAndSignOut()
    {
        Scene s = Scene.Start(1);
        s.Do("play");
        // The first Keep concedes without a point, up to the whistle. A loss with no score must
        // not sign in.
        Play.Keep(s, 5, false, () => Play.Logged("sound Whistle"));
        Assert.DoesNotContain("signed in", Engine.Log);
        Play.Keep(s, 5, true, () => s.gz.punkty.text == "1");
        Play.Keep(s, 20, false, () => Time.timeScale < 1);
        Assert.Contains("signed in", Engine.Log);
        Assert.True(s.lb.buttonLeaderboard.activeSelf);
        Engine.Run(0.6f);
        s.Do("nothanks");
        s.Do("replay");
        // Replay reports the best of 1 to the board. The leaderboard command then shows it and
        // returns null.
        Assert.Contains("score reported 1 to LEADERBOARD_ID_PLACEHOLDER", Engine.Log);
        Assert.Null(s.Do("leaderboard"));
        Assert.Contains("leaderboard LEADERBOARD_ID_PLACEHOLDER best 1", Engine.Log);
        s.Do("signout");
        Assert.False(Social.localUser.authenticated);
    }

    [Fact]
    public void Background_ReachesANewColourEachRound_TutorialHandSweeps()
    {
        Scene s = Scene.Start(1);
        Engine.Run(1.1f);
        // After 1.1 s at launch, the background has reached the first colour of the gradient list.
        Assert.Equal(s.gradient.kolory[0].ToString(), s.background.color.ToString());
        s.Do("play");
        // For 240 frames, the tutorial hand's anchorMin.x is sampled. It must sweep between about
        // 0.2 and 0.6.
        var hand = Enumerable.Range(0, 240).Select(i => { Engine.Frame(); return s.tutorial.rt.anchorMin.x; }).ToList();
        Assert.InRange(hand.Min(), 0.19f, 0.21f);
        Assert.InRange(hand.Max(), 0.59f, 0.61f);
        Play.Round(s, 1);
        s.Do("nothanks");
        s.Do("replay");
        Engine.Run(1.1f);
        // The next round's colour is checked only as one of the list's colours.
        Assert.Contains(s.background.color.ToString(), s.gradient.kolory.Select(c => c.ToString()));
    }

    [Fact]
    public void Sounds_KickPostAndKeeperSourcesTakenInTurn_MusicVolume()
    {
        Scene s = Scene.Start(1);
        s.Do("play");
        Play.Keep(s, 13, true);
        s.sounds.DzwiekSlupek();
        s.sounds.DzwiekSlupek();
        s.sounds.DzwiekSlupek();
        // Each kind of sound takes its sources in turn and wraps. Kick and post each have two
        // sources, so the third play is source 1 again. Keeper has three, so the fourth play is
        // Keeper 1.
        Assert.Equal(new[] { "Kick 1", "Kick 2", "Kick 1" }, Heard("Kick").Take(3));
        Assert.Equal(new[] { "Keeper 1", "Keeper 2", "Keeper 3", "Keeper 1" }, Heard("Keeper").Take(4));
        Assert.Equal(new[] { "Post 1", "Post 2", "Post 1" }, Heard("Post"));
        s.sounds.MuzykaOnOff(false);
        Assert.Equal(0, s.sounds.muzyka.volume);
        s.sounds.MuzykaOnOff(true);
        Assert.Equal(1, s.sounds.muzyka.volume);
    }

    /// <summary>
    /// Substring(6) strips "sound ", for example "sound Kick 2" gives "Kick 2".
    /// </summary>
    static string[] Heard(string what) => Engine.Log.Where(l => l.StartsWith("sound " + what)).Select(l => l.Substring(6)).ToArray();

    [Fact]
    public void Camera_ShakeReturnsToBase_MoveSettles_SetPosition()
    {
        Scene s = Scene.Start(1);
        // After 120 frames, the shake must have moved the shake axis by more than 0.05 at some
        // frame. It must end exactly back at zero, with the component disabled.
        s.shake.Shake(0.3f, 4, 3);
        var shaken = Enumerable.Range(0, 120).Select(i => { Engine.Frame(); return s.shake.ShakeAxis.localPosition.magnitude; }).ToList();
        Assert.True(shaken.Max() > 0.05f);
        Assert.Equal(0, s.shake.ShakeAxis.localPosition.magnitude);
        Assert.False(s.shake.enabled);
        s.shake.Move(1, 2);
        Engine.Run(1);
        // Move must reach exactly (1, 2) within 1 s and switch the component off. SetPosition
        // places the main axis at once, without running frames.
        Assert.Equal(new Vector3(1, 2), s.shake.MainAxis.position);
        Assert.False(s.shake.enabled);
        s.shake.SetPosition(new Vector2(3, 4));
        Assert.Equal(new Vector3(3, 4), s.shake.MainAxis.position);
    }

    [Fact]
    public void BackKey_Quits()
    {
        Scene s = Scene.Start();
        // The escape key sets Engine.Quit and logs "quit".
        s.Do("escape");
        Assert.True(Engine.Quit);
        Assert.Contains("quit", Engine.Log);
    }
}
