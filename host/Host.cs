// The start: does Unity's part for the game. It builds in code what the scenes and prefabs would hold
// (only the objects and fields that the scripts use), runs frames on game time and turns typed
// commands into touches. Art and sounds are blank placeholders named by their path.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	const string Usage = "commands: wait SECONDS | click PATH | drag PATH DX | drop PATH [TARGET] | show";

	/// <summary>
	/// Reads commands until input ends; any exception from a command is caught and printed with the
	/// usage text, and the loop goes on.
	/// </summary>
	public static void Main()
	{
		Start();
		for (string line; (line = Console.ReadLine()) != null;)
		{
			try { Command(line); }
			catch (Exception e) { Console.WriteLine(e.Message + "\n" + Usage); }
		}
	}

	/// <summary>
	/// Registers the scene builders, prefab builders and art and sound folders; LoadScene only
	/// queues the scene, so the first Frame is what builds Splash, at its end, and Start of its
	/// scripts runs on the next frame.
	/// </summary>
	public static void Start()
	{
		SceneManager.scenes["Splash"] = Splash;
		SceneManager.scenes["selectStageScene"] = SelectStage;
		SceneManager.scenes["GameScene"] = Game;
		Resources.prefabs["SelectStage/carditem"] = Carditem;
		Resources.prefabs["Game/DragItem"] = DragItem;
		// Resources.Load gives a Sprite for any path below one of these folders, so "Game/Char/a"
		// loads and a path outside them gives null.
		Resources.art = new List<string> { "SelectStage/Image", "Game/Char", "Game/Ans", "Game/Vocabulary" };
		Resources.sound = new List<string> { "Sound" };
		SceneManager.LoadScene("Splash");
		Engine.Frame();
	}

	public static void Command(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		if (words[0] == "wait")
		{
			// Runs seconds divided by deltaTime frames, rounded: with deltaTime 0.02, "wait 1"
			// runs 50 frames and "wait 0.01" gives 0.5, which Math.Round takes to 0, so no frame
			// runs.
			for (var n = Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Time.deltaTime); n > 0; n--) Engine.Frame();
			return;
		}
		if (words[0] == "show")
		{
			Show();
			return;
		}
		if (!new[] { "click", "drag", "drop" }.Contains(words[0]) || words.Length < 2)
		{
			Console.WriteLine(Usage);
			return;
		}
		var obj = Find(words[1]);
		if (obj == null)
		{
			Console.WriteLine("no object " + words[1]);
			return;
		}
		// Every pointer event starts at the object's world position; drag and drop then move it.
		var e = new PointerEventData { position = obj.transform.position };
		if (words[0] == "click")
		{
			// A click sends down, up and click in that order to every component that takes each
			// one; Button reacts only to the click.
			Send<IPointerDownHandler>(obj, h => h.OnPointerDown(e));
			Send<IPointerUpHandler>(obj, h => h.OnPointerUp(e));
			Send<IPointerClickHandler>(obj, h => h.OnPointerClick(e));
			return;
		}
		// Both drag and drop begin with BeginDrag and end with EndDrag on the dragged object, even
		// when the drop target is not found.
		Send<IBeginDragHandler>(obj, h => h.OnBeginDrag(e));
		if (words[0] == "drag")
		{
			// Drag moves only along x, by DX; a missing DX throws and Main prints the usage.
			e.delta = new Vector2(float.Parse(words[2], CultureInfo.InvariantCulture), 0);
			e.position += e.delta;
			Send<IDragHandler>(obj, h => h.OnDrag(e));
		}
		else if (words.Length > 2)
		{
			var target = Find(words[2]);
			if (target == null) Console.WriteLine("no object " + words[2]);
			else
			{
				// The delta runs from the dragged object to the target, so a drag handler that
				// follows position or delta ends on the target before OnDrop reaches it.
				e.delta = (Vector2)target.transform.position - e.position;
				e.position = target.transform.position;
				Send<IDragHandler>(obj, h => h.OnDrag(e));
				Send<IDropHandler>(target, h => h.OnDrop(e));
			}
		}
		Send<IEndDragHandler>(obj, h => h.OnEndDrag(e));
	}

	static void Send<T>(GameObject obj, Action<T> call)
	{
		// Copies the handlers first, so a handler that adds or removes components does not break
		// the loop.
		foreach (var handler in obj.components.OfType<T>().ToList()) call(handler);
	}

	// The active object at PATH: names from the scene's root, joined by '/'.
	public static GameObject Find(string path)
	{
		var names = path.Split('/');
		// Only active root objects match the first name; with duplicate names the first created
		// wins, and any missing or inactive step turns the result into null.
		var t = GameObject.all.FirstOrDefault(g => g.transform.parent == null && g.activeSelf && g.name == names[0])?.transform;
		foreach (var name in names.Skip(1)) t = t?.Cast<Transform>().FirstOrDefault(c => c.gameObject.activeSelf && c.name == name);
		return t?.gameObject;
	}

	/// <summary>
	/// Gives the same slash-joined path that Find takes, though Find also needs every step to be
	/// active.
	/// </summary>
	static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

	static void Show()
	{
		// Lists only objects active in the hierarchy that have an Image, Animator or Button, one
		// line each.
		foreach (var g in GameObject.all.Where(g => g.activeInHierarchy))
		{
			var image = g.GetComponent<Image>();
			var animator = g.GetComponent<Animator>();
			var button = g.GetComponent<Button>();
			if (image == null && animator == null && button == null) continue;
			// Only the x scale is printed, on the assumption that scale is uniform.
			var line = PathOf(g.transform) + " pos=" + (Vector2)g.transform.position + " scale=" + g.transform.localScale.x.ToString("0.##");
			if (image != null) line += " sprite=" + image.sprite?.name + " color=" + image.color;
			if (animator != null) line += " animator=" + animator;
			if (button != null) line += button.interactable ? " button=on" : " button=off";
			Console.WriteLine(line);
		}
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		var g = new GameObject(name);
		// SetParent keeps the world position, which is zero here, so the localPosition set next
		// makes x and y relative to the parent.
		if (parent != null) g.transform.SetParent(parent.transform);
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	// The first scene.
	static void Splash()
	{
		var splash = Make("Splash");
		splash.AddComponent<SplashScreen>();
		splash.AddComponent<WelcomeScrip>();
		splash.AddComponent<GoogleTracking>().googleAnalytics = splash.AddComponent<GoogleAnalyticsV4>();
	}

	static void SelectStage()
	{
		var canvas = Make("Canvas");
		canvas.AddComponent<Canvas>();
		var list = Make("ListControl", canvas).AddComponent<ListControl>();
		list.charGroup = Make("charGroup", canvas, 0, -450).transform;
		for (int i = 1; i <= 26; i++)
		{
			// Letters are named "1" to "26" and centred on x: i = 1 gives -437.5 and i = 26 gives
			// 437.5, so "Canvas/charGroup/1" is the leftmost.
			var letter = Make("" + i, list.charGroup.gameObject, (i - 13.5f) * 70);
			letter.AddComponent<Image>();
			letter.AddComponent<CharBT>().listControl = list;
		}
		var mascot = Make("mascot", canvas, -700, 250);
		// SelectStage sits at the root, not under Canvas.
		var stage = Make("SelectStage").AddComponent<SelectStageScrip>();
		stage.mascotAnim = mascot.AddComponent<Animator>();
		mascot.AddComponent<Button>().onClick.AddListener(stage.TriggerAnim);
	}

	// The prefab SelectStage/carditem.
	static GameObject Carditem()
	{
		// The clone is a root object; the script that instantiates it does any parenting.
		var card = Make("carditem(Clone)");
		card.AddComponent<Button>();
		card.AddComponent<Card>();
		Make("Image", card).AddComponent<Image>();
		return card;
	}

	static void Game()
	{
		var game = Make("GameMain").AddComponent<GameMainScrip>();
		game.audioSE = game.gameObject.AddComponent<AudioSource>();
		game.dragGroupPanel = Make("dragGroupPanel");
		game.dragHolder = Make("dragHolder");
		// The objects switched off here cannot be found or clicked until game scripts activate
		// them.
		game.dragHolder.SetActive(false);
		game.dropZone = Make("dropZone", null, 0, 150);
		game.dropZone.AddComponent<DropZoneScrip>();
		game.dropZone.SetActive(false);
		// Four start positions at x -450, -150, 150 and 450, all at y -250.
		game.startDragPositionList = Enumerable.Range(0, 4).Select(n => Make("startPosition" + n, null, -450 + 300 * n, -250).transform).ToList();
		game.dropImage = Make("dropImage", null, 0, 150);
		game.dropImage.AddComponent<Image>();
		game.ansImage = Picture("ansImage", 0, 150);
		game.Vocabulary1 = Picture("Vocabulary1", -400, -150);
		game.Vocabulary2 = Picture("Vocabulary2", 400, -150);
		game.Vocabulary1.SetActive(false);
		game.Vocabulary2.SetActive(false);
		game.uiPanelObj = Make("uiPanelObj");
		var buttons = new (string, UnityAction)[] { ("home", game.touchHome), ("back", game.touchBack), ("next", game.touchNext) };
		// The buttons are reached as "uiPanelObj/home", "uiPanelObj/back" and "uiPanelObj/next",
		// once the panel is active.
		foreach (var (name, action) in buttons) Make(name, game.uiPanelObj).AddComponent<Button>().onClick.AddListener(action);
		game.uiPanelObj.SetActive(false);
		game.tutorialPanel = Make("tutorialPanel");
		game.tutorialPanel.AddComponent<Image>();
		game.tutorialPanel.SetActive(false);
	}

	static GameObject Picture(string name, float x, float y)
	{
		// The Animator sits on the parent and the Image on its child named "Image".
		var g = Make(name, null, x, y);
		g.AddComponent<Animator>();
		Make("Image", g).AddComponent<Image>();
		return g;
	}

	// The prefab Game/DragItem.
	static GameObject DragItem()
	{
		var item = Make("DragItem(Clone)");
		item.AddComponent<Image>();
		item.AddComponent<Animator>();
		item.AddComponent<AnimateScrip>();
		item.AddComponent<DragItemScrip>();
		return item;
	}
}
