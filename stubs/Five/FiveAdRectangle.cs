// Stand-in for the Five ad SDK's rectangle ad view: the slot and place it was made for and whether it is shown.
// No ad is fetched; showing prints one line, as the other ad stand-ins do.
using System;
using UnityEngine;

public class FiveAdRectangle : MonoBehaviour
{
	public string SlotId { get; private set; }
	public int Point { get; private set; }
	public bool IsShown { get; private set; }

	public void Init(string slotId, int point)
	{
		SlotId = slotId;
		Point = point;
	}

	public void Show()
	{
		if (!IsShown) Console.WriteLine("ad: five rectangle " + name + " shown");
		IsShown = true;
	}

	public void Hide() { IsShown = false; }
}
