// Stand-in for the Unity engine's UI, not the real thing: texts, images, buttons and toggles as plain
// state; the host (the example) wires onClick and onValueChanged as a scene file does.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1f;
		public readonly RectTransform rectTransform = new RectTransform();
	}

	public class Button : Behaviour
	{
		public readonly UnityEvent onClick = new UnityEvent();

		public Image image { get { return GetComponent<Image>(); } }
	}

	public class ToggleGroup : Behaviour
	{
		internal readonly List<Toggle> toggles = new List<Toggle>();
	}

	public class Toggle : Behaviour
	{
		public readonly UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
		ToggleGroup _group;
		bool _isOn;

		public ToggleGroup group
		{
			get { return _group; }
			set { _group = value; value.toggles.Add(this); }
		}

		/// <summary>A new value calls the listeners; turning one on turns off the others of its group first.</summary>
		public bool isOn
		{
			get { return _isOn; }
			set
			{
				if (_isOn == value)
					return;
				if (value && _group != null)
					foreach (Toggle other in _group.toggles.ToArray())
						if (other != this)
							other.isOn = false;
				_isOn = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		readonly List<Action> calls = new List<Action>();

		public void AddListener(Action call) { calls.Add(call); }

		public void Invoke()
		{
			foreach (Action call in calls.ToArray())
				call();
		}
	}

	public class UnityEvent<T>
	{
		readonly List<Action<T>> calls = new List<Action<T>>();

		public void AddListener(Action<T> call) { calls.Add(call); }

		public void Invoke(T value)
		{
			foreach (Action<T> call in calls.ToArray())
				call(value);
		}
	}
}
