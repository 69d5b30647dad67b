// Stand-in for the i-mobile plug-in (IMobileSdkAdsUnityPlugin): the ad alignment enums the game's settings name.
public class IMobileSdkAdsUnityPlugin
{
	public enum AdAlignPosition { LEFT, CENTER, RIGHT }
	public enum AdValignPosition { TOP, MIDDLE, BOTTOM }
}
