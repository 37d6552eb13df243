/*
 * Builds a ring of 26 stage cards from Resources and lays them out each frame as a carousel driven
 * by one float position, testindex. Dragging changes testindex directly. Releasing the drag or
 * calling setMoveto sets moveto, and Update then eases testindex toward the rounded moveto. From
 * testindex, Update gets a whole card index and a fraction, then places and scales the centre card
 * and three neighbours on each side by that fraction. It also hides cards four to nine steps away,
 * fixes the draw order, and tints the charGroup images so only the selected one is white.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class ListControl : MonoBehaviour, IEndDragHandler, IDragHandler {

	/// <summary>
	/// The card arrays share indices: slot i holds the card named i+1, whose child images show
	/// sprite map(i+1).
	/// </summary>
	Transform[] arr_CardItem=new Transform[26];
	RectTransform[] cardRect=new RectTransform[26];
	Image[] charaImg=new Image[26];
	public int indexSelect=0;
	public Transform charGroup;
	public float moveto;
	public int currentSelect=0;
	// Use this for initialization
	public bool CharBTUp=false;
	void Start () {
		for(int i=1;i<27;i++)
		{
		GameObject cardItem = Instantiate(Resources.Load("SelectStage/carditem")) as GameObject;
		cardItem.transform.SetParent(this.transform);
		cardItem.transform.localScale=Vector3.one;
		cardItem.name=i.ToString();
		cardItem.GetComponent<RectTransform>().anchoredPosition=new Vector2(1000,-195);
		foreach (Transform ts in cardItem.transform)
		{
			ts.GetComponent<Image>().sprite=Resources.Load<Sprite>("SelectStage/Image/map"+i);
			ts.GetComponent<Image>().SetNativeSize();
		}
		arr_CardItem[i-1]=cardItem.transform;
		cardRect[i-1]=arr_CardItem[i-1].GetComponent<RectTransform>();

		}

		// charaImg is filled in charGroup's child order, so image m is paired with card m when
		// Update colours them.
		int m=0;
		foreach(Transform chaImg in charGroup)
		{
			charaImg[m]=chaImg.GetComponent<Image>();
			m++;
		}

	}
	/// <summary>
	/// Takes a 1-based card number as text, so "5" gives moveto 4; Update eases testindex there
	/// while snap is true.
	/// </summary>
	public void setMoveto(string x)
	{
		moveto=int.Parse(x)-1;

	}
	public bool snap=true;
	public void OnEndDrag(PointerEventData eventData)
	{
		snap=true;
		// Snapping starts from where the drag stopped, and Update rounds moveto, so the carousel
		// settles on the nearest whole card.
		moveto=testindex;
	}
	public void OnDrag(PointerEventData eventData)
	{
		CharBTUp=false;
		snap=false;
		// The move is the pointer delta times Time.deltaTime times 0.5; dragging right lowers
		// testindex and brings lower-numbered cards to the centre.
		testindex-=eventData.delta.x*Time.deltaTime*0.5f;


	}
	public float testindex=0.2f;
	// Update is called once per frame
	void Update () {
		if(snap)
		{
			// Each frame closes 10*deltaTime of the remaining gap, about a sixth at 60 fps, so the
			// motion slows as it nears the target.
			testindex=Mathf.Lerp(testindex,Mathf.Round(moveto),10*Time.deltaTime);
			
			// indexSelect still holds last frame's whole part here, so this rounds testindex: a
			// fraction of 0.5 or more selects the next card.
			if(testindex-indexSelect<0.5f)
			{
				currentSelect=(int)testindex;
			}
			else
			{
				currentSelect=((int)testindex+1);
			}
			if(currentSelect<0)
				currentSelect=arr_CardItem.Length-1;

			if(currentSelect>arr_CardItem.Length-1)
				currentSelect=0;

			cardRect[currentSelect].anchoredPosition=new Vector2(0,-195);
			cardRect[currentSelect].localScale=(Vector2.one*0.9f);
		}
		else
		{
			currentSelect=indexSelect;
		}



		
		// This whole part can reach 26, the array length, and GetindexSelect maps that back to
		// card 0.
		indexSelect=(int)testindex;

		if(indexSelect<0)
		{
			indexSelect=arr_CardItem.Length;
		}
		if(indexSelect>arr_CardItem.Length)
			indexSelect=0;

		// Wraps the position around the ring and shifts moveto by the same 26 so the snap target
		// follows, e.g. moveto 27 becomes 1 when testindex passes 26.
		if(testindex>arr_CardItem.Length)
		{
			testindex=0;
			moveto-=arr_CardItem.Length;
		}
		if(testindex<0)
		{
			testindex=arr_CardItem.Length;
			moveto+=arr_CardItem.Length;
		}
		
                     // 1 - (testindex - indexSelect) falls from 1 at a whole position toward 0,
                     // and MoveTowards slides each card from its right-hand slot by that share.
                     // E.g. at fraction 0.5 the centre card sits at x -177.5 and card +1 at 177.5.
                     cardRect[GetindexSelect(indexSelect)].anchoredPosition =
                         Vector2.MoveTowards(new Vector2(-355, -195),
                             new Vector2(0, -195), (1 - (testindex - indexSelect)) *355);

                     cardRect[GetindexSelect(indexSelect-1)].anchoredPosition =
                         Vector2.MoveTowards(new Vector2(-555, -195),
                             new Vector2(-355, -195),
                             (1 - (testindex - indexSelect)) * 200);

                     cardRect[GetindexSelect(indexSelect-2)].anchoredPosition =
                         Vector2.MoveTowards(new Vector2(-755, -195),
                             new Vector2(-555, -195),
                             (1 - (testindex - indexSelect)) * 200);

                     cardRect[GetindexSelect(indexSelect - 3)].anchoredPosition =
                         Vector2.MoveTowards(new Vector2(-955, -195),
                             new Vector2(-755, -195),
                             (1 - (testindex - indexSelect)) * 200);

                     cardRect[GetindexSelect(indexSelect+1)].anchoredPosition =
                         Vector2.MoveTowards(new Vector2(0, -195),
                             new Vector2(355, -195), (1 - (testindex - indexSelect)) *355);

                     cardRect[GetindexSelect(indexSelect+2)].anchoredPosition =
                         Vector2.MoveTowards(new Vector2(355, -195),
                             new Vector2(555, -195),
                             (1 - (testindex - indexSelect)) * 200);
 
                     cardRect[GetindexSelect(indexSelect+3)].anchoredPosition =
                         Vector2.MoveTowards(new Vector2(555, -195),
                             new Vector2(755, -195),
                             (1 - (testindex - indexSelect)) * 200);

		// MoveTowards stops at its target, so the centre card keeps scale 0.9 until the fraction
		// passes 0.25; at 0.5 it is 0.8 while card +1 is 0.7.
		cardRect[GetindexSelect(indexSelect)].localScale=
			Vector2.MoveTowards(new Vector2(0.6f, 0.6f),
							 new Vector2(0.9f, 0.9f), (1 - (testindex - indexSelect)) * 0.4f);


		cardRect[GetindexSelect(indexSelect-1)].localScale=
					 Vector2.MoveTowards(new Vector2(0.4f, 0.4f),
										   new Vector2(0.6f, 0.6f),
										   (1 - (testindex - indexSelect)) * 0.3f);

		cardRect[GetindexSelect(indexSelect-2)].localScale =
					Vector2.MoveTowards(new Vector2(0.2f, 0.2f),
										 new Vector2(0.4f, 0.4f),
										 (1 - (testindex - indexSelect)) * 0.3f);

		cardRect[GetindexSelect(indexSelect-3)].localScale =
					Vector2.MoveTowards(new Vector2(0.1f, 0.1f),
										 new Vector2(0.2f, 0.2f),
										 (1 - (testindex - indexSelect)) * 0.3f);

		cardRect[GetindexSelect(indexSelect+1)].localScale=
					Vector2.MoveTowards(new Vector2(0.9f, 0.9f),
										 new Vector2(0.6f, 0.6f), (1 - (testindex - indexSelect)) * 0.4f);

		cardRect[GetindexSelect(indexSelect+2)].localScale=
					Vector2.MoveTowards(new Vector2(0.6f, 0.6f),
										 new Vector2(0.4f, 0.4f),
										 (1 - (testindex - indexSelect)) * 0.3f);

	  	cardRect[GetindexSelect(indexSelect+3)].localScale =
				     Vector2.MoveTowards(new Vector2(0.4f, 0.4f),
										   new Vector2(0.2f, 0.2f),
								           (1 - (testindex - indexSelect)) * 0.3f);

 
		// Cards four to nine steps away are parked beyond the visible slots at zero scale, e.g.
		// offset 4 at x = ±955.
		for(int i=4;i<10;i++)
		{

			cardRect[GetindexSelect(indexSelect-i)].anchoredPosition=new Vector2(-(155+i*200),-195);
			cardRect[GetindexSelect(indexSelect+i)].anchoredPosition=new Vector2(155+i*200,-195);
			cardRect[GetindexSelect(indexSelect-i)].localScale=Vector2.zero;
			cardRect[GetindexSelect(indexSelect+i)].localScale=Vector2.zero;


		}



		SetOrderIndex();

		// While CharBTUp is true the tints stay as they are; OnDrag clears it.
		if(!CharBTUp)
		{
			for(int i=0;i<charaImg.Length;i++)
			{
				if(i==currentSelect)
				{
					charaImg[i].color=Color.white;
				}
				else
				{
					charaImg[i].color=Color.blue;
				}
			}
		}
	}


	/// <summary>
	/// Wraps by one ring length only, e.g. -2 gives 24 and 27 gives 1. That is enough because
	/// Update passes indexSelect 0..26 plus offsets within ±9.
	/// </summary>
	int GetindexSelect(int index)
	{
		if(index<0) 
		{
			return arr_CardItem.Length+index;
		}
		else if(index>arr_CardItem.Length-1)
		{
			return index-arr_CardItem.Length;
		}
		return index;
	}
	/// <summary>
	/// Later siblings draw over earlier ones, so cards nearer the centre get higher sibling
	/// indices. Any card scaled above 0.8 is then moved last again, so the largest card stays on
	/// top even mid-shift.
	/// </summary>
	void SetOrderIndex()
	{
		arr_CardItem[GetindexSelect(indexSelect+3)].SetSiblingIndex(21);
		arr_CardItem[GetindexSelect(indexSelect-3)].SetSiblingIndex(20);

		arr_CardItem[GetindexSelect(indexSelect+2)].SetSiblingIndex(23);
		arr_CardItem[GetindexSelect(indexSelect-2)].SetSiblingIndex(22);

		arr_CardItem[GetindexSelect(indexSelect-1)].SetSiblingIndex(25);
		arr_CardItem[GetindexSelect(indexSelect+1)].SetSiblingIndex(24);

		arr_CardItem[GetindexSelect(indexSelect)].SetSiblingIndex(26);

		foreach(RectTransform rect in cardRect) {
			if(rect.localScale.x>0.8)
			{
				rect.SetSiblingIndex(26);
			}
		}



	}
}
