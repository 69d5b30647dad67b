// Stand-in for the SocialConnector plug-in: the share sheet prints one line (`share: <text> <url> <image>`).
public static class SocialConnector
{
	public static void Share(string text, string url, string textureUrl)
	{
		System.Console.WriteLine("share: " + text + " " + url + " " + textureUrl);
	}
}
