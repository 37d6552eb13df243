/*
 * Waits two seconds after the scene starts, then loads selectStageScene. A coroutine does the wait
 * so frames keep running.
 */
using System.Collections;

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour {
	// Use this for initialization
	void Start () {
		StartCoroutine(gotoMainMenu());
	}
	IEnumerator gotoMainMenu()
	{
		yield return new WaitForSeconds(2f);
		SceneManager.LoadScene("selectStageScene");
	}
	
}
