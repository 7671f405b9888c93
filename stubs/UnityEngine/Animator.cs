// Stand-in for the Unity engine, not the real thing: an Animator whose controller the host gives in code
// (states with a length, an event at their end, a next state and a curve that moves a value over the state's
// length; transitions on triggers, and at a state's end on an integer parameter's value).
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
			public System.Action<float> curve;
		}

		readonly List<AnimState> states = new List<AnimState>();
		readonly List<(string from, string trigger, string to)> transitions = new List<(string, string, string)>();
		readonly List<(string from, string parameter, int value, string to)> exits = new List<(string, string, int, string)>();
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

		/// <summary>Host: adds a state; the first is the default. length 0 never ends. curve gets the share of
		/// the length that has run (from 0, under 1 while it loops) each frame, as a clip's curve sets a value.</summary>
		public Animator State(string name, float length = 0f, string animationEvent = null, string next = null, System.Action<float> curve = null)
		{
			states.Add(new AnimState { name = name, length = length, animationEvent = animationEvent, next = next, curve = curve });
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

		/// <summary>Host: when the state from ends, goes to the state to if the integer parameter holds value.</summary>
		public Animator OnEnd(string from, string parameter, int value, string to)
		{
			exits.Add((from, parameter, value, to));
			return Parameter(parameter, AnimatorControllerParameterType.Int);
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
			if (current.curve != null)
				current.curve(time / current.length);
			time += deltaTime * speed;
			if (ended || current.length <= 0f || time < current.length)
				return;
			ended = true;
			AnimState done = current;
			string next = exits.Where(e => e.from == done.name && GetInteger(e.parameter) == e.value).Select(e => e.to).FirstOrDefault() ?? done.next;
			if (next != null)
				Enter(states.First(s => s.name == next));
			if (done.animationEvent != null)
				Engine.SendToObject(gameObject, done.animationEvent);
		}
	}
}
