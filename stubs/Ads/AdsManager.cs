// Stand-in for the ad network: shows no video and calls the reward callback, as a watched
// rewarded video does.
public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    public void ShowRewardedVideo(System.Action onRewarded)
    {
        onRewarded();
    }
}
