// Stand-in for the Five ad plug-in's FiveAdFormat: the interstitial orientations the game's settings name.
public enum FiveAdFormat
{
	INTERSTITIAL_PORTRAIT,
	INTERSTITIAL_LANDSCAPE
}
