/*
 * Lets a UI item follow the pointer while it is dragged and reports the start, each move and the
 * end to GameMainScrip; an end here reports false.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragItemScrip : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

	public void OnBeginDrag(PointerEventData eventData){
		GameMainScrip.instance.dragStart(gameObject);
	}

	public void OnDrag(PointerEventData eventData){
		transform.position = eventData.position;
		GameMainScrip.instance.draging();
	}

	public void OnEndDrag(PointerEventData eventData){
		GameMainScrip.instance.dragEnd(false);
	}
}
