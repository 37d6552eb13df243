using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WelcomeScrip : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(delayTouch(1));
	}
	
	// Update is called once per frame
	void Update () {

	}
	IEnumerator delayTouch(float delayTimeFloat)
	{
		yield return new WaitForSeconds(delayTimeFloat);
	}

}
