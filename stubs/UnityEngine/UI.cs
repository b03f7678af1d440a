// Stand-in for Unity's UI and event system: graphics hold their text, sprite and colour; buttons
// hold their onClick listeners; the event system finds the UI under a screen point, topmost first.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	/// <summary>Listeners added at run time, and the listeners a scene or prefab stores (a target's method by name), which a copy points at the copied target.</summary>
	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		readonly List<(Object target, string method)> stored = new List<(Object, string)>();

		public void AddListener(UnityAction call) => listeners.Add(call);
		public void RemoveListener(UnityAction call) => listeners.Remove(call);
		public void AddPersistentListener(Object target, string method) => stored.Add((target, method));

		public void Invoke()
		{
			foreach ((Object target, string method) in stored.ToArray())
				if (target != null) target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public).Invoke(target, null);
			foreach (UnityAction call in listeners.ToArray()) call();
		}

		internal UnityEvent CopyFor(Dictionary<Object, Object> map)
		{
			var copy = (UnityEvent)Activator.CreateInstance(GetType());
			foreach ((Object target, string method) in stored)
				copy.stored.Add((map.TryGetValue(target, out Object mapped) ? mapped : target, method));
			return copy;
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Selectable : MonoBehaviour
	{
		public enum Transition { None, ColorTint, SpriteSwap, Animation }

		public Transition transition = Transition.ColorTint;
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : Events.UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class ScrollRect : MonoBehaviour
	{
		public enum MovementType { Unrestricted, Elastic, Clamped }

		public RectTransform content;
		public MovementType movementType = MovementType.Elastic;
		public bool vertical = true;
	}

	public class Mask : MonoBehaviour
	{
		public bool showMaskGraphic = true;
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		public Vector2 position;
	}

	public struct RaycastResult
	{
		public GameObject gameObject;
	}

	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; private set; }

		/// <summary>
		/// Unity hands current to another event system, or to null, when this one is disabled. Here
		/// it stays until another is enabled.
		/// </summary>
		void OnEnable() => current = this;

		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			foreach (GameObject go in Hits(eventData.position)) raycastResults.Add(new RaycastResult { gameObject = go });
		}

		/// <summary>The active UI graphics whose rectangle holds the point, the one drawn last (on top) first.</summary>
		internal static IEnumerable<GameObject> Hits(Vector2 screen)
		{
			var order = new List<GameObject>();
			// The order is hierarchy order alone, so the object drawn last wins. Unity also sorts
			// hits by canvas sorting order and depth.
			foreach (GameObject root in Engine.SceneObjects.Where(go => go.transform.parent == null)) Flatten(root.transform, order);
			order.Reverse();
			return order.Where(go => Holds(go, screen)).ToArray();
		}

		static void Flatten(Transform t, List<GameObject> order)
		{
			order.Add(t.gameObject);
			foreach (Transform child in t.m_children) Flatten(child, order);
		}

		static bool Holds(GameObject go, Vector2 screen)
		{
			if (!(go.transform is RectTransform rt) || !go.activeInHierarchy) return false;
			UI.Graphic g = go.GetComponent<UI.Graphic>();
			if (g == null || !g.enabled || !g.raycastTarget) return false;
			Vector2 c = Engine.ScreenPosition(go);
			Vector3 s = rt.lossyScale;
			// Only the graphic's own rectangle is tested. Unlike Unity's graphic raycaster, a
			// parent Mask does not clip what can be hit.
			return Math.Abs(screen.x - c.x) <= Math.Abs(rt.sizeDelta.x * s.x) / 2 && Math.Abs(screen.y - c.y) <= Math.Abs(rt.sizeDelta.y * s.y) / 2;
		}
	}
}
