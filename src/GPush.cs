/*
 * On Awake, reads the Android entry of the inspector account settings. When its application id
 * parses to a nonzero number, it initialises GrowthPush and sends a launch event, device tags and
 * a badge clear.
 */
using UnityEngine;

public class GPush : MonoBehaviour
{
    [System.Serializable]
    public class Param
    {
        public string applicationId = string.Empty;
        public string secret = string.Empty;

        public string senderId = "YOUR_SENDER_ID";
    }

    [System.Serializable]
    public class Account
    {
		public Param android;
		public Param ios;
    }

    [SerializeField]
    private Account account;

    private int applicationId;
    private string secret = string.Empty;

    private string senderId = "YOUR_SENDER_ID";

    public bool debug = true;
    public GrowthPush.Environment environment = GrowthPush.Environment.SANDBOX;

    void Awake()
    {
		var param = account.android;

		int.TryParse(param.applicationId, out applicationId);
		secret = param.secret;
		senderId = param.senderId;

        // The environment is set to RELEASE here, whatever the inspector holds.
        environment = GrowthPush.Environment.RELEASE;
        // TryParse leaves 0 for an empty or non-numeric id, which stops setup here.
        if (applicationId == 0)
        {
            Debug.LogError("Pushのパラメータが不明です！修正して下さい！");
            return;
        }
        GrowthPush.Initialize(this.applicationId, this.secret, this.environment, this.debug, this.senderId);
        GrowthPush.TrackEvent("Launch");
        GrowthPush.SetDeviceTags();
        GrowthPush.ClearBadge();
    }
}
