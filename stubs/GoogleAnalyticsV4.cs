// Stand-in for the GoogleAnalyticsV4 analytics plug-in: LogScreen prints the screen's name, nothing is sent.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public void LogScreen(string title) => Debug.Log("analytics screen: " + title);
}
