/*
 * Sends the best score to a Google Play Games leaderboard and decides when to show the rate
 * prompt. PierwszyStartWGrze activates the platform and signs in. OdswierzLeaderborda, called from
 * GlownyZarzadca.StartGry, reports the given score only while the user is authenticated. The
 * leaderboard button's visibility follows the results of sign-in and score reports.
 */
using System;
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

public class Liderbord : MonoBehaviour
{
    const string best = "best";
    public GameObject buttonLeaderboard;
    public RateUs ru;
    public GameObject panelRateUSDzieki;
    public GameObject panelGwiazdki;
    public GameObject panelRateUSrodzic;
    public void PierwszyStartWGrze()
    {
        int rekord = PlayerPrefs.GetInt(best);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
        LogIn(rekord);
    }

    public void LogIn(int score)
    {
        try
        {
            // On failure the callback hides the button; in both cases it calls
            // OdswierzLeaderborda, which reports only when the user is authenticated.
            Social.localUser.Authenticate(success =>
            {
                buttonLeaderboard.SetActive(success);
                OdswierzLeaderborda(score);
            });
        }
        catch (Exception)
        {
            buttonLeaderboard.SetActive(false);
        }
    }

    public void OnShowLeaderBoard()
    {
        OdswierzLeaderborda(PlayerPrefs.GetInt(best));
        ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER");
    }

    public void OdswierzLeaderborda(int score)
    {

        // The rate panels appear when the game count is a multiple of ten above five (10, 20, 30,
        // and so on), and only if ru.SprawdzStan returns true.
        if (PlayerPrefs.GetInt("liczbaGier") > 5)
        {
            if (PlayerPrefs.GetInt("liczbaGier") % 10 == 0)
            {
                if (ru.SprawdzStan())
                {
                    panelRateUSDzieki.SetActive(false);
                    panelGwiazdki.SetActive(true);
                    panelRateUSrodzic.SetActive(true);
                }
            }
        }
        

        if (Social.localUser.authenticated)
        {
            for (int i = 0; i < 4; i++)
            {
                Social.ReportScore(score, "LEADERBOARD_ID_PLACEHOLDER", success =>
                {
                    buttonLeaderboard.SetActive(success);
                    if (success) { i = 100; }
                });
            }

            
        }
    }

    public void OnLogOut()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
    }
}
