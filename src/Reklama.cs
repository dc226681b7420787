/*
 * Handles full-screen and rewarded video ads through Google Mobile Ads. Full-screen ads are spaced
 * by unscaled time: the first may show 30 seconds after Start and later ones 90 seconds apart. The
 * rewarded video is loaded on Start and loaded again whenever a check finds none ready. Its reward
 * either unlocks a chosen skin or grants a save-me and resumes the game, depending on numerSkina.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Analytics;

public class Reklama : MonoBehaviour
{
	private string apId = "ca-app-pub-0000000000000000~0000000000";
	private const string fullScreenId = "ca-app-pub-0000000000000000/0000000000";
	private const string fullScreenIdNagroda = "ca-app-pub-0000000000000000/1111111111";
	private InterstitialAd interstitial;
	private float ileCzekacNaFull = 90f;
	private RewardBasedVideoAd rewardBasedVideo;
	public GlownyZarzadca gz;
	private float kiedyWyswietlicFull;
	public PanelSkiny ps;
	/// <summary>
	/// The value -5 means no skin is waiting; any value of 0 or more is a skin index to unlock when
	/// the reward arrives.
	/// </summary>
	private int numerSkina = -5;

	private void Start()
	{
		MobileAds.Initialize(apId);

		kiedyWyswietlicFull = Time.unscaledTime + ileCzekacNaFull/3f;
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded; 
		RequestRewardedVideo();
	}

	public bool NastepnyFullScreen()
	{
		bool result = false;
		// The first call only creates the ad, starts loading it and returns false, so nothing can
		// show before the second call.
		if (interstitial == null)
		{
			interstitial = new InterstitialAd(fullScreenId);
			interstitial.LoadAd(new AdRequest.Builder().Build());
		}
		else
		{
			if (!interstitial.IsLoaded())
			{
				interstitial.LoadAd(new AdRequest.Builder().Build());
			}
			if (kiedyWyswietlicFull < Time.unscaledTime && interstitial != null && interstitial.IsLoaded())
			{
				interstitial.Show();
				// Unscaled time keeps the interval running while the game's time scale changes.
				kiedyWyswietlicFull = Time.unscaledTime + ileCzekacNaFull;
				result = true;
			}
		}
		return result;
	}

	private AdRequest CreateAdRequest()
	{
		return new AdRequest.Builder().Build();
	}

	public bool CzyJestReklamaZNagrodaDlaSkinButton()
	{
		// Clearing the pending skin here means a reward counts as a save-me unless
		// PokazReklameZnagrodaDlaSkinButton sets a skin again before showing.
		numerSkina = -5;

		if (rewardBasedVideo != null && rewardBasedVideo.IsLoaded())
		{
			return true;
		}

		RequestRewardedVideo();
		return false;
	}

	public void PokazReklameZnagrodaDlaSkinButton(int nr)
	{
		if (rewardBasedVideo.IsLoaded())
		{
			numerSkina = nr;
			rewardBasedVideo.Show();
		}
	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		if(numerSkina >= 0)
        {
			ps.PrzelaczNaStartGra(numerSkina);
			numerSkina = -5;
		} else
        {
			int ileSaveMe = PlayerPrefs.GetInt("saveMe");
			ileSaveMe++;
			PlayerPrefs.SetInt("saveMe", ileSaveMe);

			Analytics.CustomEvent("SaveMe", new System.Collections.Generic.Dictionary<string, object>
			{{"Klikniecie", 1 }});
			gz.Gra(true);
		}
	}

	public bool CzyJestReklamaZnagroda()
	{
		if (rewardBasedVideo.IsLoaded())
		{
			return true;
		}
		RequestRewardedVideo();
		return false;
	}

	public void PokazReklameZnagroda()
	{
		if (rewardBasedVideo.IsLoaded())
		{
			rewardBasedVideo.Show();
		}
	}

	private void RequestRewardedVideo()
	{
		rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), fullScreenIdNagroda);
	}
}
