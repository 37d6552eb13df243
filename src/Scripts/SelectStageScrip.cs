/*
 * Saves the chosen stage number under the PlayerPrefs key "stage" and loads GameScene. It also
 * plays the mascot's Tap animation, with a flag blocking repeat taps while the animation runs.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class SelectStageScrip : MonoBehaviour {
	public Animator mascotAnim;
	private bool isAction;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void selectStage(int sendStageInt)
	{
		Debug.Log("touch");
		PlayerPrefs.SetInt("stage",sendStageInt);
		SceneManager.LoadScene("GameScene");
	}


	public void TriggerAnim()
	{

		if(!isAction)
		{
			StartCoroutine(DoAnim());
			isAction = true;
		}

	}
	
	IEnumerator DoAnim()
	{

		mascotAnim.SetBool("Tap",true);
		yield return new WaitForSeconds(3);
		// Three seconds after the animation starts, this lets TriggerAnim start it again.
		isAction = false;
		
	}
}
