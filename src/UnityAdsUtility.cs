/// <summary>
/// Plays Unity Ads videos and routes the outcome to optional callbacks. UnityAdsShow plays the
/// default placement and UnityAdsShow_Rewarded plays the placement named by the static zoneid, each
/// only if that ad is ready; otherwise nothing plays and no callback fires. HandleShowResult maps
/// Failed, Skipped and Finished to the matching Action in a private struct, invokes it when set,
/// then logs. Because that struct is a static field, the three setters overwrite its members in
/// place, and the actions stay registered across shows.
/// </summary>
public class UnityAdsUtility {
	private static UnityAdsCallback unityads_callback;

    static public string zoneid = "rewardedVideo";

    public static void Init() {

    }

	public static void UnityAdsShow() {
		if (UnityEngine.Advertisements.Advertisement.IsReady()) {
			var options = new UnityEngine.Advertisements.ShowOptions {
				resultCallback = HandleShowResult
			};
			UnityEngine.Advertisements.Advertisement.Show(null, options);
		}
	}

    public static void UnityAdsShow_Rewarded() {
        if (UnityEngine.Advertisements.Advertisement.IsReady(zoneid))
        {
            var options = new UnityEngine.Advertisements.ShowOptions
            {
                resultCallback = HandleShowResult
            };
            UnityEngine.Advertisements.Advertisement.Show(zoneid, options);
        }
    }

    private static void HandleShowResult(UnityEngine.Advertisements.ShowResult result) {
		if (result == UnityEngine.Advertisements.ShowResult.Failed) {
			if (unityads_callback.failed != null) {
				unityads_callback.failed();
			}
			DebugEx.AdLogWarning("再生失敗");
		} else if (result == UnityEngine.Advertisements.ShowResult.Skipped) {
			if (unityads_callback.skipped != null) {
				unityads_callback.skipped();
			}
			DebugEx.AdLogWarning("途中でスキップした");
		} else if (result == UnityEngine.Advertisements.ShowResult.Finished) {
			if (unityads_callback.finished != null) {
				unityads_callback.finished();
			}
			DebugEx.AdLog("最後まで再生した");
		}
	}

	public static void SetUnityAdsEventFailed(System.Action failed) {
		unityads_callback.failed = failed;
	}
	public static void SetUnityAdsEventSkipped(System.Action skipped) {
		unityads_callback.skipped = skipped;
	}
	public static void SetUnityAdsEventFinished(System.Action finished) {
		unityads_callback.finished = finished;
	}

    private struct UnityAdsCallback
    {
        public System.Action failed;
        public System.Action skipped;
        public System.Action finished;
    }
}
