// Stand-in for the Unity engine's UI, events and scene loading: only what the scripts in src/ and the host call.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public void SetNativeSize() { } // blank art has no size to take
	}

	public class Button : Behaviour, IPointerClickHandler
	{
		public UnityEvent onClick = new UnityEvent();
		public bool interactable = true;
		public void OnPointerClick(PointerEventData eventData)
		{
			if (interactable) onClick.Invoke();
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void Invoke() { foreach (var call in calls.ToList()) call(); }
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 delta, position;
	}
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
	public interface IDropHandler { void OnDrop(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string loading;

		public static void LoadScene(string sceneName) => loading = sceneName;

		// At the end of a frame: every object of the scene goes, and the host's builder of the new one runs.
		internal static void Apply()
		{
			if (loading == null) return;
			var sceneName = loading;
			loading = null;
			Debug.Log("load scene " + sceneName);
			foreach (var g in GameObject.all.ToList()) g.Destroy();
			Engine.coroutines.Clear();
			Engine.destroys.Clear();
			scenes[sceneName]();
		}
	}
}
