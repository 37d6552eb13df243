/*
 * On release, tells the list to snap to the entry named after this GameObject, then highlights
 * this button within charGroup.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class CharBT : MonoBehaviour, IPointerUpHandler, IPointerDownHandler{
	public ListControl listControl;
	private Image selfImg;

    void Start()
    {
		selfImg = GetComponent<Image>();
    }
	
	public void OnPointerUp(PointerEventData eventData)
	{
		listControl.snap = true;
		listControl.CharBTUp = true;
		listControl.setMoveto(gameObject.name);
		// Other children of charGroup turn blue, while this one turns white through selfImg, which
		// is cached in Start.
		foreach(Transform t in listControl.charGroup){
			if (t == transform) {
				selfImg.color = Color.white;
			} else {
				t.GetComponent<Image> ().color = Color.blue;
			}
		}

	}

	public void OnPointerDown(PointerEventData eventData){ 

	}
}	
