using UnityEngine;
using UnityEngine.EventSystems;

public class DragItemScrip : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

	public void OnBeginDrag(PointerEventData eventData){
		GameMainScrip.instant.dragStart(gameObject);
	}

	public void OnDrag(PointerEventData eventData){
		transform.position = eventData.position;
		GameMainScrip.instant.draging();
	}

	public void OnEndDrag(PointerEventData eventData){
		GameMainScrip.instant.dragEnd(false);
	}
}
