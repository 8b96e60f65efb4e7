// Stand-in for UnityEngine.UI and UnityEngine.EventSystems: texts, images, buttons, input fields and the
// scroll rect keep their state (nothing is drawn); a click, a typed text or a drag reaches the scripts
// through their events and drag handlers; RaycastAll finds the graphics under a screen point.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
		public int fontSize = 14;

		/// <summary>
		/// Estimates half the font size per character instead of measuring glyphs as Unity does: 10
		/// characters at size 14 give 70.
		/// </summary>
		public float preferredWidth { get { return (text ?? string.Empty).Length * fontSize * 0.5f; } }
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class InputField : Selectable
	{
		public class OnChangeEvent : UnityEvent<string> { }

		string textField = string.Empty;
		public OnChangeEvent onValueChanged = new OnChangeEvent();

		public string text
		{
			get { return textField; }
			set
			{
				if (textField == value) return;
				textField = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class GraphicRaycaster : MonoBehaviour { }

	public class ScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public RectTransform content;
		public bool horizontal = true;
		/// <summary>
		/// Unity's ScrollRect starts with vertical scrolling on; here it is off.
		/// </summary>
		public bool vertical;
		bool dragging;

		public void OnBeginDrag(PointerEventData eventData) { dragging = true; }

		public void OnDrag(PointerEventData eventData)
		{
			content.localPosition += new Vector3(horizontal ? eventData.delta.x : 0, vertical ? eventData.delta.y : 0, 0);
		}

		public void OnEndDrag(PointerEventData eventData) { dragging = false; }

		void LateUpdate()
		{
			// Eases the content back to the origin whenever no drag is held, not to the nearest
			// position inside the viewport as Unity's elastic movement does.
			if (!dragging && content != null) content.localPosition = Vector3.Lerp(content.localPosition, Vector3.zero, Time.unscaledDeltaTime * 10f);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public Vector2 position;
		public Vector2 delta;

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}

	public struct RaycastResult
	{
		public GameObject gameObject;
	}

	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; private set; }

		void OnEnable() { current = this; }

		void OnDisable()
		{
			if (current == this) current = null;
		}

		/// <summary>Every active graphic under a canvas whose rect holds the point, topmost first.</summary>
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			foreach (UI.Graphic g in Runtime.GameObjects.Reverse().SelectMany(o => o.GetComponents<UI.Graphic>()))
			{
				Canvas canvas = g.GetComponentInParent<Canvas>();
				if (!g.isActiveAndEnabled || !g.raycastTarget || canvas == null || !canvas.enabled || !(g.transform is RectTransform rt)) continue;
				Transform root = canvas.transform.root;
				Vector3 scale = root.lossyScale;
				Vector3 p = root.InverseTransformPoint(rt.position);
				Vector3 s = rt.lossyScale;
				Vector2 size = new Vector2(rt.sizeDelta.x * s.x / scale.x, rt.sizeDelta.y * s.y / scale.y);
				Rect r = new Rect(Screen.width / 2f + p.x - size.x / 2, Screen.height / 2f + p.y - size.y / 2, size.x, size.y);
				if (r.Contains(eventData.position)) raycastResults.Add(new RaycastResult { gameObject = g.gameObject });
			}
		}
	}
}
