// Stand-in for the Android toast plugin: the toast's text is printed.
using UnityEngine;

public static class AndroidToast
{
	public static void ShowToastNotification(string text, int duration)
	{
		Engine.Out.WriteLine("toast: " + text);
	}
}
