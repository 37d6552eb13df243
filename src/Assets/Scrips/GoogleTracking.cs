/*
 * Logs a "Start" screen view to Google Analytics when this object starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoogleTracking : MonoBehaviour {
	public GoogleAnalyticsV4 googleAnalytics;	
	void Start (){
		googleAnalytics.LogScreen ("Start");
	}
}
