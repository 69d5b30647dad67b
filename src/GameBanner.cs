/*
 * Subclass of AdManager whose MoreAppShow override does nothing when called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameBanner : AdManager 
{
	public override void MoreAppShow ()
	{
	}
}
