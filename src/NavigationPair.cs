using System;
using UnityEngine;
using UnityEngine.UI;


// For navigation from Main Menu
[Serializable]
public class NavigationPair
{
	public Button button;
	public UIScreenType screen;

	/// <summary>
	/// Defaults to no button and the Main screen.
	/// </summary>
	public NavigationPair ()
	{
		button = null;
		screen = UIScreenType.Main;
	}
}
