/*
 * At Start, each Animator state in animateStringList is played after the delay at the same index
 * in delayBeforStartAnimate, one coroutine per entry, so the delay list needs at least as many
 * entries as the name list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimateScrip : MonoBehaviour {

	public List<string> animateStringList = new List<string>();
	public List<float> delayBeforStartAnimate = new List<float>();

	// Use this for initialization
	void Start () {
		for(int i = 0; i < animateStringList.Count; i++){
			StartCoroutine(playAnimate(animateStringList[i], delayBeforStartAnimate[i]));
		}
	}

	IEnumerator playAnimate(string animateString, float delayFloat){
		yield return new WaitForSeconds(delayFloat);
		GetComponent<Animator>().Play(animateString);
	}
}
