/*
 * Signs in to Google Play Games and pushes saved progress to it. Awake puts Play Games behind
 * Unity's Social API and samples reachability once, and Start logs in only if it was reachable. A
 * successful login reports achievements from the stored spinner level and posts the best spin
 * amount. The show methods open the platform UI when signed in, or else start a login.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class TestGPGMenu : MonoBehaviour {

	public static TestGPGMenu Instance;

	//!! Managers !!

	public PlayerPrefsManager PPM;


	//For Using Data As A Key
	public string[] achiveList;


	// For Checking Network
	private bool netAvailability;

		public SoundController SC;

	string leaderboard = GPGSIds.leaderboard_top_spinners;

	void Awake()
	{
		Instance = this;

		// Activate makes Play Games the provider behind Social, so it has to run before this class
		// makes any Social call.
		var config = new PlayGamesClientConfiguration.Builder().Build();
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.Activate();

		// For Checking Network

		if (Application.internetReachability != NetworkReachability.NotReachable) {
			netAvailability = true;
		} 
		else {
			netAvailability = false;
		}
	}

	// Use this for initialization
	void Start () {
		if (netAvailability) {
			Login ();
		}
	}
		
	public void Login()
	{
		Social.localUser.Authenticate((bool success) =>
			{
				if(success)
				{					
					UnlockAchive (PPM.LoadSpinnerLevel ());
					SendScore (PPM.LoadBestSpinAmount ());
				}
				else
				{
					
				}
			});
	}

	public void ShowAchivements()
	{
		// When signed out this only starts a login; the achievements UI is not opened by this call
		// even if that login succeeds.
		if (Social.localUser.authenticated) {
			Social.ShowAchievementsUI ();
		} else {
			Login ();
		}
	}

	public void ShowLeaderBoard()
	{
			SC.PlayOpenShopPanelSound ();

		if (Social.localUser.authenticated) {
			Social.ShowLeaderboardUI ();
		} else {
			Login ();
		}
	}

	public void SendScore(int value)
	{
		if (Social.localUser.authenticated) {

			Social.ReportScore (value, leaderboard, (bool success) =>
				{
					if (success) {
					} 
					else {
					}

				});
		}
	}

	// For Achive Unlock

	public void UnlockAchive (int spinLevel)
	{

		// The stored spinner level sets how many leading entries of achiveList are reported at
		// 100: 5 gives 1, 10 gives 2, 15 gives 3, 20 gives 4, then 30 to 50 add one per five
		// levels, and 60 gives 10. Level 37 reports entries 0 to 5, and below 5 nothing is sent.
		// achiveList needs at least as many entries as the count reached.
		int achievementCount = 0;

		if (Social.localUser.authenticated) 
		{

			{
				// For unlocking achievement
				if (PPM.LoadSpinnerLevel () >= 60)
				{
					achievementCount = 10;
				}
				else if (PPM.LoadSpinnerLevel () >= 50)
				{
					achievementCount = 9;
				}
				else if (PPM.LoadSpinnerLevel () >= 45)
				{
					achievementCount = 8;
				}
				else if (PPM.LoadSpinnerLevel () >= 40)
				{
					achievementCount = 7;
				}
				else if (PPM.LoadSpinnerLevel () >= 35)
				{
					achievementCount = 6;
				}
				else if (PPM.LoadSpinnerLevel () >= 30)
				{
					achievementCount = 5;
				}
				else if (PPM.LoadSpinnerLevel () >= 20)
				{
					achievementCount = 4;
				}
				else if (PPM.LoadSpinnerLevel () >= 15)
				{
					achievementCount = 3;
				}
				else if (PPM.LoadSpinnerLevel () >= 10)
				{
					achievementCount = 2;
				}
				else if (PPM.LoadSpinnerLevel () >= 5)
				{
					achievementCount = 1;
				}

				for (int i = 0; i < achievementCount; i++) 
				{
					Social.ReportProgress(achiveList[i], 100, (bool success) =>
						{});
				


				}
			}



		}
	}

	// For checking Network

	public void OnApplicationFocus (bool focused)
	{
		if (focused && netAvailability) 
		{
		}
	}

	public void OnApplicationPause (bool paused)
	{
		if (!paused && netAvailability) 
		{
		}
	}
}
