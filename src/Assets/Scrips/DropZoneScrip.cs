/*
 * Reports a drop onto this object to GameMainScrip as dragEnd(true).
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DropZoneScrip : MonoBehaviour, IDropHandler {

	public void OnDrop(PointerEventData eventData){
		GameMainScrip.instance.dragEnd(true);
	}
}
