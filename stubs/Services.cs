// Stand-ins for the outside services the game reaches by message: sign-in and sharing (Twitter, Facebook, the
// rate-us popup), which refuse and grant nothing, and the reward-video networks, which have no video.
using UnityEngine;

public class SignInStandIn : MonoBehaviour
{
	void Refuse(string what) => Debug.Log(what + ": no sign-in service here, nothing granted");
	public void FollowOnTwitter() => Refuse("FollowOnTwitter");
	public void FBLogin() => Refuse("FBLogin");
	public void CreateRateUsPopup() => Refuse("CreateRateUsPopup");
}

/// <summary> No video network here: availability is never reported, so the game's flags stay false. </summary>
public class RewardVideoStandIn : MonoBehaviour
{
	void NoVideo(string what) => Debug.Log(what + ": no reward video here");
	public void IsRewardVideoAvailable() => NoVideo("IsRewardVideoAvailable");
	public void IsUnityAdVideoAvailable() => NoVideo("IsUnityAdVideoAvailable");
	public void ShowRewardVideo() => NoVideo("ShowRewardVideo");
	public void ShowUnityRewardVideo() => NoVideo("ShowUnityRewardVideo");
}
