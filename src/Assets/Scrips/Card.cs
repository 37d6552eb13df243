/*
 * Makes a stage card button, named by its stage number, clickable only while ListControl's
 * currentSelect equals that number minus one; a click passes the number to
 * SelectStageScrip.selectStage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Card : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		Button btn = GetComponent<Button> ();
		btn.onClick.AddListener (TaskOnClick);
	}

	void Update(){
		if (FindObjectOfType<ListControl>().currentSelect == int.Parse(name) - 1) {
			GetComponent<Button> ().interactable = true;
		} else {
			GetComponent<Button> ().interactable = false;
		}
	}

	void TaskOnClick(){
		FindObjectOfType<SelectStageScrip>().selectStage(int.Parse(this.name));
	}
}
