/*
 * Shows Unity Ads rewarded videos for two rewards, a gift box and extra food, and grants each
 * reward only when the result callback reports the video finished. The extra-food path keeps its
 * spawner in a field so that the callback can read it later.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsJojulja : Singleton<UnityAdsJojulja>
{
	private NangjangEumsikSpawner currentNangJangSpawner;

	public void ShowRewardAdGiftBox()
	{
		Debug.Log("view");
		string placementId = "rewardedVideo";
		// When no ad is ready, nothing is shown and no callback fires, so the gift box stays.
		if (Advertisement.IsReady(placementId))
		{
			ShowOptions showOptions = new ShowOptions();
			showOptions.resultCallback = HandleResultGiftBox;
			Advertisement.Show(placementId, showOptions);
		}
	}

	private void HandleResultGiftBox(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("Player Gains +5 gems");
			// A finished view grants the reward, swaps the ad panel for the congratulations panel,
			// and removes the gift box.
			LocalDataController.Instance.SetExFood();
			Singleton<GuiJojulja>.Instance.HideAdsUI();
			Singleton<GuiJojulja>.Instance.ShowCongratsUI();
			Singleton<GiftBoxController>.Instance.DeleteGiftBox();
			break;
		case ShowResult.Skipped:
			Debug.Log("player did not fully watch ad");
			break;
		case ShowResult.Failed:
			Debug.Log("player filed to launch the ad");
			break;
		}
	}

	public void ShowRewardAdExFood(NangjangEumsikSpawner spawner)
	{
		// This is stored before the readiness check, and the callback reads the field, so a later
		// call replaces the spawner that gets rewarded.
		currentNangJangSpawner = spawner;
		string placementId = "rewardedVideo";
		if (Advertisement.IsReady(placementId))
		{
			ShowOptions showOptions = new ShowOptions();
			showOptions.resultCallback = HandleResultExFood;
			Advertisement.Show(placementId, showOptions);
		}
	}

	private void HandleResultExFood(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			LocalDataController.Instance.SetExFood(currentNangJangSpawner.ExFoodNum);
			// The spawner's play button is destroyed after its food amount is granted.
			Object.Destroy(currentNangJangSpawner.playBtn);
			Singleton<SoriJojulja>.Instance.PlayEffect(Singleton<PicaSoriJungsim>.Instance.FailedCutFood, 0.3f, -1f);
			break;
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			break;
		}
	}
}
