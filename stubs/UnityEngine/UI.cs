// Stand-in for Unity's UI (UnityEngine.UI) and its events (UnityEngine.Events): not the engine, only
// the state the scripts set and a host's tap on a button.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveListener(UnityAction call) { calls.Remove(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
	}

	public class UnityEvent<T0>
	{
		List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		Sprite over;

		// As in Unity, reads back the sprite shown: the override if set, else sprite.
		public Sprite overrideSprite { get { return over != null ? over : sprite; } set { over = value; } }
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : UnityEvent { }

		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		// Host: a tap, which reaches the button only as in Unity (active, enabled, interactable, and
		// no enabled CanvasGroup on it or above that is not interactable or lets taps through).
		public bool Tap()
		{
			if (!gameObject.activeInHierarchy || !enabled || !interactable) return false;
			for (Transform t = transform; t != null; t = t.parent)
			{
				CanvasGroup g = t.GetComponent<CanvasGroup>();
				if (g != null && g.enabled && !(g.interactable && g.blocksRaycasts)) return false;
			}
			onClick.Invoke();
			return true;
		}
	}

	public class Slider : Behaviour
	{
		public class SliderEvent : UnityEvent<float> { }

		public float minValue, maxValue = 1;
		public SliderEvent onValueChanged = new SliderEvent();
		float current;

		// Clamped to [minValue, maxValue]; a change is reported to onValueChanged.
		public float value
		{
			get { return current; }
			set
			{
				value = Mathf.Clamp(value, minValue, maxValue);
				if (value == current) return;
				current = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class LayoutElement : Behaviour
	{
		public float minHeight = -1;
	}
}
