// Stand-in for the Unity engine, not the real thing: an Animator whose controller the host gives in code
// (states with a length, an event at their end and a next state; transitions on triggers). No curves.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum AnimatorControllerParameterType { Int = 3, Trigger = 9 }

	public class AnimatorControllerParameter
	{
		public string name;
		public AnimatorControllerParameterType type;
	}

	public struct AnimatorStateInfo
	{
		internal string state;

		public bool IsName(string name) { return state == name; }
	}

	public class Animator : Behaviour
	{
		class AnimState
		{
			public string name, animationEvent, next;
			public float length;
		}

		readonly List<AnimState> states = new List<AnimState>();
		readonly List<(string from, string trigger, string to)> transitions = new List<(string, string, string)>();
		readonly List<AnimatorControllerParameter> declared = new List<AnimatorControllerParameter>();
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		readonly HashSet<string> triggers = new HashSet<string>();
		AnimState current;
		float time;
		bool ended;

		public float speed = 1f;

		public AnimatorControllerParameter[] parameters { get { return declared.ToArray(); } }

		/// <summary>Host: the current state's name.</summary>
		public string state { get { return current == null ? null : current.name; } }

		/// <summary>Host: adds a state; the first is the default. length 0 never ends.</summary>
		public Animator State(string name, float length = 0f, string animationEvent = null, string next = null)
		{
			states.Add(new AnimState { name = name, length = length, animationEvent = animationEvent, next = next });
			if (current == null)
				current = states[0];
			return this;
		}

		/// <summary>Host: a transition on a trigger, from a state or (from null) from any state.</summary>
		public Animator On(string trigger, string to, string from = null)
		{
			transitions.Add((from, trigger, to));
			return Parameter(trigger, AnimatorControllerParameterType.Trigger);
		}

		public Animator Parameter(string name, AnimatorControllerParameterType type)
		{
			if (!declared.Any(p => p.name == name))
				declared.Add(new AnimatorControllerParameter { name = name, type = type });
			return this;
		}

		public void SetTrigger(string name) { triggers.Add(name); }

		public void SetInteger(string name, int value) { values[name] = value; }

		public int GetInteger(string name) { object value; return values.TryGetValue(name, out value) ? (int)value : 0; }

		public void SetBool(string name, bool value) { values[name] = value; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }

		public bool IsInTransition(int layerIndex) { return false; }

		internal void Restart() { Enter(states.FirstOrDefault()); }

		void Enter(AnimState s)
		{
			current = s;
			time = 0f;
			ended = false;
		}

		internal void Advance(float deltaTime)
		{
			if (current == null)
				return;
			foreach (var t in transitions)
				if ((t.from == null || t.from == current.name) && triggers.Remove(t.trigger))
				{
					Enter(states.First(s => s.name == t.to));
					break;
				}
			time += deltaTime * speed;
			if (ended || current.length <= 0f || time < current.length)
				return;
			ended = true;
			AnimState done = current;
			if (done.next != null)
				Enter(states.First(s => s.name == done.next));
			if (done.animationEvent != null)
				Engine.SendToObject(gameObject, done.animationEvent);
		}
	}
}
