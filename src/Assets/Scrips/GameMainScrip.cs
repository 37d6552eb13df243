/*
 * Runs one quiz stage: it reads the stage number from PlayerPrefs "stage", builds four coloured
 * draggable tiles from that stage's list of character numbers, and shows the target character,
 * answer and vocabulary sprites for it. Other components call dragStart and dragEnd; while a tile
 * is held, a coroutine repeats its sound. Dropping the tile whose number equals the stage starts a
 * timed reward sequence of animations and clips, then a menu that moves on by itself after ten
 * seconds. A wrong drop or a drop outside the zone sends the tile back to its start point.
 * Changing stage writes PlayerPrefs and reloads GameScene, so each stage starts from a fresh
 * Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameMainScrip : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so other scripts can reach it only after this object's Awake has run.
	/// </summary>
	public static GameMainScrip instance;

	public Canvas myCanvas;
	public Camera mainCamera;

	[System.NonSerialized]
	public int gameEventInt;

	/// <summary>
	/// Read once in Start; it picks the tile list and the sprite and sound paths, and touchBack and
	/// touchNext step from it.
	/// </summary>
	int gameStageInt;

	public GameObject dragHolder;
	public GameObject dropZone;
	
	[System.NonSerialized]
	public GameObject dragObj;
	public GameObject dragGroupPanel;
	Transform originParent;

	[System.NonSerialized]
	public int dragItemNumber = -1;

	/// <summary>
	/// The last stage: showMenu hides child 2 on it and AutoNext goes home instead of to the next
	/// stage.
	/// </summary>
	int maxStageInt = 26;

	/// <summary>
	/// Four character numbers for the current stage. Entry n belongs to tile "Dn" and to
	/// startDragPositionList[n]. For stages 1 to 26 the list holds the stage number itself, so
	/// exactly one tile is the right answer.
	/// </summary>
	List<int> choseIntList = new List<int>();

	public int scoreInt;

	public GameObject dropImage;

	public GameObject ansImage;
	public GameObject Vocabulary1;
	public GameObject Vocabulary2;

	/// <summary>
	/// Needs at least four entries; tile n starts at entry n and is sent back there after a wrong
	/// or outside drop.
	/// </summary>
	public List<Transform> startDragPositionList;


	public AudioSource audioSE;
	/// <summary>
	/// One flag object per dragStart. Ending a drag clears the newest flag, so that drag's sound
	/// coroutine stops at its next check.
	/// </summary>
	List<PlaySoundLoopClass> soundLoopList = new List<PlaySoundLoopClass>();


	public GameObject uiPanelObj;
	public GameObject tutorialPanel;

	// Use this for initialization
	void Awake () {
		instance = this;
	}
	void Start () {
		dragItemNumber = -1;
		gameEventInt = 0;
		gameStageInt = PlayerPrefs.GetInt("stage");
		StartCoroutine(delaySetUp());
	}	
	
	/// <summary>
	/// Destroy only takes effect at the end of the frame, so the one-frame yield lets old tiles
	/// leave the panel before new ones are added.
	/// </summary>
	IEnumerator delaySetUp () {
		choseIntList.Clear();
		for(int i = dragGroupPanel.transform.childCount-1; i >= 0; i--){
			Destroy(dragGroupPanel.transform.GetChild(i).gameObject);
		}
		yield return null;
		if(gameStageInt == 1){
			choseIntList.Add(15);
			choseIntList.Add(1);
			choseIntList.Add(16);
			choseIntList.Add(4);
			// Only stage 1 shows the tutorial, one second after setup.
			StartCoroutine(ShowTutorial());
		}else if (gameStageInt == 2){
			choseIntList.Add(8);
			choseIntList.Add(16);
			choseIntList.Add(2);
			choseIntList.Add(17);
		}else if (gameStageInt == 3){
			choseIntList.Add(3);
			choseIntList.Add(19);
			choseIntList.Add(16);
			choseIntList.Add(24);
		}else if (gameStageInt == 4){
			choseIntList.Add(4);
			choseIntList.Add(2);
			choseIntList.Add(6);
			choseIntList.Add(7);
		}else if (gameStageInt == 5){
			choseIntList.Add(1);
			choseIntList.Add(11);
			choseIntList.Add(9);
			choseIntList.Add(5);
		}else if (gameStageInt == 6){
			choseIntList.Add(7);
			choseIntList.Add(6);
			choseIntList.Add(17);
			choseIntList.Add(25);
		}else if (gameStageInt == 7){
			choseIntList.Add(25);
			choseIntList.Add(17);
			choseIntList.Add(16);
			choseIntList.Add(7);
		}else if (gameStageInt == 8){
			choseIntList.Add(14);
			choseIntList.Add(11);
			choseIntList.Add(8);
			choseIntList.Add(16);
		}else if (gameStageInt == 9){
			choseIntList.Add(9);
			choseIntList.Add(12);
			choseIntList.Add(6);
			choseIntList.Add(20);
		}else if (gameStageInt == 10){
			choseIntList.Add(9);
			choseIntList.Add(10);
			choseIntList.Add(25);
			choseIntList.Add(17);
		}else if (gameStageInt == 11){
			choseIntList.Add(5);
			choseIntList.Add(24);
			choseIntList.Add(17);
			choseIntList.Add(11);
		}else if (gameStageInt == 12){
			choseIntList.Add(12);
			choseIntList.Add(20);
			choseIntList.Add(9);
			choseIntList.Add(6);
		}else if (gameStageInt == 13){
			choseIntList.Add(23);
			choseIntList.Add(13);
			choseIntList.Add(14);
			choseIntList.Add(8);
		}else if (gameStageInt == 14){
			choseIntList.Add(14);
			choseIntList.Add(8);
			choseIntList.Add(13);
			choseIntList.Add(21);
		}else if (gameStageInt == 15){
			choseIntList.Add(5);
			choseIntList.Add(15);
			choseIntList.Add(3);
			choseIntList.Add(1);
		}else if (gameStageInt == 16){
			choseIntList.Add(25);
			choseIntList.Add(17);
			choseIntList.Add(7);
			choseIntList.Add(16);
		}else if (gameStageInt == 17){
			choseIntList.Add(17);
			choseIntList.Add(6);
			choseIntList.Add(7);
			choseIntList.Add(16);
		}else if (gameStageInt == 18){
			choseIntList.Add(20);
			choseIntList.Add(18);
			choseIntList.Add(8);
			choseIntList.Add(19);
		}else if (gameStageInt == 19){
			choseIntList.Add(19);
			choseIntList.Add(3);
			choseIntList.Add(26);
			choseIntList.Add(24);
		}else if (gameStageInt == 20){
			choseIntList.Add(8);
			choseIntList.Add(20);
			choseIntList.Add(11);
			choseIntList.Add(6);
		}else if (gameStageInt == 21){
			choseIntList.Add(18);
			choseIntList.Add(21);
			choseIntList.Add(22);
			choseIntList.Add(23);
		}else if (gameStageInt == 22){
			choseIntList.Add(23);
			choseIntList.Add(1);
			choseIntList.Add(26);
			choseIntList.Add(22);
		}else if (gameStageInt == 23){
			choseIntList.Add(22);
			choseIntList.Add(13);
			choseIntList.Add(23);
			choseIntList.Add(21);
		}else if (gameStageInt == 24){
			choseIntList.Add(19);
			choseIntList.Add(18);
			choseIntList.Add(11);
			choseIntList.Add(24);
		}else if (gameStageInt == 25){
			choseIntList.Add(17);
			choseIntList.Add(25);
			choseIntList.Add(10);
			choseIntList.Add(7);
		}else if (gameStageInt == 26){
			choseIntList.Add(24);
			choseIntList.Add(3);
			choseIntList.Add(26);
			choseIntList.Add(19);
		}

		// There are seven colours. Each tile takes a random one and removes it from the list, so
		// the four tiles never share a colour.
		List<Color> dragColorList = new List<Color>();
		dragColorList.Add(new Color32(7,152,225,255));
		dragColorList.Add(new Color32(50,48,175,255));
		dragColorList.Add(new Color32(113,180,77,255));
		dragColorList.Add(new Color32(248,101,49,255));
		dragColorList.Add(new Color32(217,33,244,255));
		dragColorList.Add(new Color32(214,0,0,255));
		dragColorList.Add(new Color32(255,231,0,255));

		
		for(int n = 0; n < 4; n++){
			GameObject dragGameObject = (GameObject)Instantiate(Resources.Load("Game/DragItem"));
			// dragStart reads the digit after the "D" as the tile index.
			dragGameObject.name = "D" + n;
			Sprite dragSprite = Resources.Load<Sprite>("Game/Char/char"+choseIntList[n]);
			dragGameObject.GetComponent<Image>().sprite = dragSprite;
			int colorIndex = Random.Range(0,dragColorList.Count);
			dragGameObject.GetComponent<Image>().color = dragColorList[colorIndex];
			dragColorList.RemoveAt(colorIndex);
			dragGameObject.transform.SetParent(dragGroupPanel.transform);
			// Each tile starts at zero scale and is given the popupHalf animation with a 0.1 s
			// delay.
			dragGameObject.transform.localScale =  Vector3.zero;
			dragGameObject.transform.position = startDragPositionList[n].position;
			dragGameObject.GetComponent<AnimateScrip>().animateStringList.Add("popupHalf");
			dragGameObject.GetComponent<AnimateScrip>().delayBeforStartAnimate.Add(0.1f);

		}


		//quiz icon
		Sprite tempDropSprite = Resources.Load<Sprite>("Game/Char/char"+gameStageInt);
		// Paths are built from the stage number; for example, stage 7 loads char7, 7Ans,
		// 7Vocabulary1 and 7Vocabulary2.
		dropImage.GetComponent<Image>().sprite = tempDropSprite;
		dropImage.GetComponent<Image>().color = Color.white;

		Sprite tempAnsSprite = Resources.Load<Sprite>("Game/Ans/"+gameStageInt+"Ans");
		ansImage.transform.GetChild(0).GetComponent<Image>().sprite = tempAnsSprite;
		// The answer stays hidden until startShowReward turns it on.
		ansImage.SetActive(false);

		Sprite tempVocab1Sprite = Resources.Load<Sprite>("Game/Vocabulary/"+gameStageInt+"Vocabulary1");
		Vocabulary1.transform.GetChild(0).GetComponent<Image>().sprite = tempVocab1Sprite;

		Sprite tempVocab2Sprite = Resources.Load<Sprite>("Game/Vocabulary/"+gameStageInt+"Vocabulary2");
		Vocabulary2.transform.GetChild(0).GetComponent<Image>().sprite = tempVocab2Sprite;

		yield return new WaitForSeconds(0.1f);
	}
	
	IEnumerator ShowTutorial(){
		yield return new WaitForSeconds(1);
		tutorialPanel.SetActive(true);
	}

	// Update is called once per frame
	void Update () {	

	}

	/// <summary>
	/// The clip is also stored on audioSE so startShowReward can wait on audioSE.clip.length after
	/// each call.
	/// </summary>
	public void playSE(string seString){
		AudioClip ac = Resources.Load ("Sound/" + seString) as AudioClip;
		audioSE.clip = ac;
		audioSE.PlayOneShot (ac);
	}	

	/// <summary>
	/// Keeps the tile's parent so dragEnd can put it back, moves the tile under dragHolder, and
	/// starts a new sound loop with its own flag.
	/// </summary>
	public void dragStart(GameObject senderObj){
		dragObj = senderObj;
		// For example, "D2" gives Substring(1,1) "2" and so index 2; only one-digit indexes fit.
		dragItemNumber = int.Parse(dragObj.name.Substring(1,1));
		originParent = dragObj.transform.parent;
		dragObj.transform.SetParent(dragHolder.transform);

		dragHolder.SetActive(true);
		dropZone.SetActive(true);

		PlaySoundLoopClass soundLoop = new PlaySoundLoopClass();
		soundLoopList.Add(soundLoop);
		soundLoop.playing = true;
				
		StartCoroutine(playSoundSELoop(soundLoop));

	}
	
	/// <summary>
	/// Plays Sound/{n}Start for the held tile, waits for the clip's length plus one second, then
	/// starts itself again unless the flag was cleared or the drag ended. It reads dragItemNumber
	/// afresh on each pass.
	/// </summary>
	IEnumerator playSoundSELoop(PlaySoundLoopClass soundLoop){
		if(dragItemNumber != -1){
			int alphabetInt = choseIntList[dragItemNumber];
			AudioClip ac = Resources.Load ("Sound/" + alphabetInt + "Start") as AudioClip;
			audioSE.PlayOneShot (ac);
			yield return new WaitForSeconds(ac.length+1);
			
			if(!soundLoop.playing || soundLoop == null ||  dragItemNumber == -1){
				yield break;
			}else{
				StartCoroutine(playSoundSELoop(soundLoop));
			}
		}		
	}

	public void draging(){
	}

	/// <summary>
	/// dropInBool is true for a drop inside the zone; the chosen tile is right only if its
	/// character number equals the stage number.
	/// </summary>
	public void dragEnd(bool dropInBool){
		if(dropInBool){
			int alphabetInt = choseIntList[dragItemNumber];
			if(alphabetInt == gameStageInt ){
				Debug.Log("right");	
				gameEventInt = 1;
				dragObj.transform.SetParent(originParent);
				// The Animator is turned off so the move and scale coroutines in startShowReward
				// can set the transform without it overriding them.
				dragObj.GetComponent<Animator>().enabled =  false;

				StartCoroutine(startShowReward(alphabetInt));
			}else{
				
				// On a wrong answer the sound stops, the newest loop flag is cleared and the tile
				// snaps back to its start point.
				audioSE.Stop();
				if(soundLoopList.Count > 0){
					soundLoopList[soundLoopList.Count-1].playing = false;
					soundLoopList.RemoveAt(soundLoopList.Count-1);
				}
				dragObj.transform.SetParent(originParent);
				dragObj.transform.position = startDragPositionList[dragItemNumber].position;
				Debug.Log("wrong");
			}

		}else{
			Debug.Log("out");

			// Drops outside the zone after a right answer are ignored; otherwise everything is
			// reset to the no-drag state.
			if(gameEventInt == 0){
				audioSE.Stop();
				if(soundLoopList.Count > 0){
					soundLoopList[soundLoopList.Count-1].playing = false;
					soundLoopList.RemoveAt(soundLoopList.Count-1);
				}
				if(dragItemNumber != -1){
					dragObj.transform.SetParent(originParent);
					dragObj.transform.position = startDragPositionList[dragItemNumber].position;
				}
				dragItemNumber = -1;
				dragHolder.SetActive(false);
				dropZone.SetActive(false);
			}

		}
	}
	
	/// <summary>
	/// Sequence: the other tiles pop down and are destroyed after 1 s, the right tile moves and
	/// scales onto the quiz icon, and then the answer, song and two vocabulary clips play one after
	/// another, each followed by a 0.5 s gap.
	/// </summary>
	IEnumerator startShowReward(int alphabetInt){
		tutorialPanel.SetActive(false);
		for(int i = dragGroupPanel.transform.childCount-1; i >= 0; i--){
			GameObject tempObj = dragGroupPanel.transform.GetChild(i).gameObject;
			if(dragObj != tempObj){
				tempObj.GetComponent<Animator>().Play("popdownHalf");
				Destroy(tempObj, 1f);
			}
		}
		
		StartCoroutine(myMoveTo(dragObj,dropImage.transform.position,0.5f));
		// The move and the scale both run for 0.5 s, so waiting only on the scale waits for both.
		yield return StartCoroutine(myScaleTo(dragObj, dropImage.transform.localScale, 0.5f));
		audioSE.Stop();
		if(soundLoopList.Count > 0){
			soundLoopList[soundLoopList.Count-1].playing = false;
			soundLoopList.RemoveAt(soundLoopList.Count-1);
		}		
		playSE(alphabetInt+"Char");

		dragObj.GetComponent<Animator>().enabled =  true;
		dragObj.GetComponent<Animator>().Play("popdown");
		// The quiz icon is removed; the answer image takes its place.
		Destroy(dropImage);
		yield return new WaitForSeconds(0.5f);
		ansImage.SetActive(true);
		ansImage.GetComponent<Animator>().Play("popup");
		playSE(alphabetInt+"Song");

		// audioSE.clip was set by the playSE call just before, so this waits for that clip to
		// finish plus 0.5 s.
		yield return new WaitForSeconds(audioSE.clip.length+0.5f);
		ansImage.GetComponent<Animator>().enabled = false;
		// Shrinks the answer to 0.65 and lifts it 160 local units over 0.5 s while the first
		// vocabulary item pops up.
		StartCoroutine(myScaleTo(ansImage,new Vector3(0.65f,0.65f,0.65f), 0.5f));
		StartCoroutine(myMoveTo(ansImage,ansImage.transform.localPosition + new Vector3(0,160,0),0.5f));
		Vocabulary1.SetActive(true);
		Vocabulary1.GetComponent<Animator>().Play("popup");

		playSE(alphabetInt+"Vocab1");
		
		yield return new WaitForSeconds(audioSE.clip.length+0.5f);
		Vocabulary2.SetActive(true);
		Vocabulary2.GetComponent<Animator>().Play("popup");

		playSE(alphabetInt+"Vocab2");
				

		yield return new WaitForSeconds(audioSE.clip.length+0.5f);	
		playSE(alphabetInt + "ExtraSong");

		yield return new WaitForSeconds(audioSE.clip.length+0.5f);

		showMenu();
	}

	/// <summary>
	/// On stage 1, child 1 is hidden; on maxStageInt, child 2 is hidden; on other stages both show.
	/// The ten-second AutoNext timer starts either way.
	/// </summary>
	void showMenu(){
		uiPanelObj.SetActive(true);

		if(gameStageInt == 1){
			uiPanelObj.transform.GetChild(1).gameObject.SetActive(false);
			uiPanelObj.transform.GetChild(2).gameObject.SetActive(true);
		}else if(gameStageInt == maxStageInt){
			uiPanelObj.transform.GetChild(1).gameObject.SetActive(true);
			uiPanelObj.transform.GetChild(2).gameObject.SetActive(false);
		}else{
			uiPanelObj.transform.GetChild(1).gameObject.SetActive(true);
			uiPanelObj.transform.GetChild(2).gameObject.SetActive(true);
		}

		StartCoroutine(AutoNext());
	}

	public void touchBack(){
		// For example, stage 5 stores 4; the reloaded scene's Start then reads it.
		PlayerPrefs.SetInt("stage", gameStageInt -1);
		SceneManager.LoadScene("GameScene");
	}	
		public void touchNext(){
		PlayerPrefs.SetInt("stage", gameStageInt +1);
		SceneManager.LoadScene("GameScene");
	}

	public void touchHome(){
		SceneManager.LoadScene("selectStageScene");
		gameEventInt = 0;
	}	

	/// <summary>
	/// After ten seconds it hides the menu and goes to the next stage, or home from the last stage.
	/// A button that loads a scene first destroys this object, which stops the coroutine.
	/// </summary>
	IEnumerator AutoNext (){
		yield return new WaitForSeconds(10);
		uiPanelObj.SetActive(false);

			if(PlayerPrefs.GetInt("stage") != maxStageInt){
				touchNext();
			}else{
				touchHome();
			}
	}

	/// <summary>
	/// Moves localPosition from where it starts to the target over time seconds, beginning one
	/// frame later. For example, with time 0.5 at 60 fps each frame adds about 0.033, so the move
	/// takes about 30 frames. The last line sets the exact target in case the final step
	/// overshoots.
	/// </summary>
	IEnumerator myMoveTo(GameObject senderObject, Vector3 toPosition, float time){
		Vector3 startPosition = senderObject.transform.localPosition;
		float percentMove = 0;
		while (percentMove < 1)
		{   
			yield return 0;
			percentMove += Time.deltaTime / time;
			senderObject.transform.localPosition = Vector3.Lerp(startPosition,toPosition, percentMove);
		}
		senderObject.transform.localPosition = toPosition;
	}

	/// <summary>
	/// Same timing as myMoveTo, applied to localScale.
	/// </summary>
	IEnumerator myScaleTo(GameObject senderObject, Vector3 toScale, float time){
		Vector3 startScale = senderObject.transform.localScale;
		float percentMove = 0;
		while (percentMove < 1)
		{   
			yield return 0;
			percentMove += Time.deltaTime / time;
			senderObject.transform.localScale = Vector3.Lerp(startScale,toScale, percentMove);
		}
		senderObject.transform.localScale = toScale;
	}
}
