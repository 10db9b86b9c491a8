/*
 * Listens for the "WatchAdForReward" event, plays a video ad, and grants videoOilReward soft
 * currency once the playback callback reports it was watched.
 */
using UnityEngine;

public class AdController : MonoBehaviour
{
    public int videoOilReward;

    private void Start()
    {
        EventManager.Get().Add("WatchAdForReward", WatchAdForReward);

        // Invoke finds the method by its name string, so renaming GetFirstVideo requires updating
        // this call.
        Invoke("GetFirstVideo", 1.0f);

    }
    private void GetFirstVideo()
    {
        MyFyberManager.instance.RequestVideoAd(null);
    }

    void WatchAdForReward(object param)
    {
		GA.API.Design.NewEvent ("Watched Video Ad:For Reward");

		MyFyberManager.instance.PlayVideo (RewardPlayer);
     
    }
    void RewardPlayer(bool watched)
    {
        if (watched) {
            Menu.Instance.AddSoftCurrenct (videoOilReward);
        }
    }
}
