// Stand-in for PlayMaker, the visual state-machine plugin: named variables, events and the active
// state's name. The graphs themselves are scene data and are not written here.
using System;
using System.Collections.Generic;
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	[Serializable] public abstract class NamedVariable { public string Name; }
	[Serializable] public class FsmBool : NamedVariable { public bool Value; }
	[Serializable] public class FsmInt : NamedVariable { public int Value; }
	[Serializable] public class FsmVector3 : NamedVariable { public Vector3 Value; }
	[Serializable] public class FsmGameObject : NamedVariable { public GameObject Value; }
	public class FsmEvent { public string Name; public FsmEvent(string name) { Name = name; } }

	[Serializable]
	public class FsmVariables
	{
		readonly Dictionary<string, NamedVariable> vars = new Dictionary<string, NamedVariable>();
		T Get<T>(string name) where T : NamedVariable, new()
		{
			if (!vars.TryGetValue(name, out NamedVariable v)) vars[name] = v = new T { Name = name };
			return (T)v;
		}
		public FsmBool GetFsmBool(string name) => Get<FsmBool>(name);
		public FsmInt GetFsmInt(string name) => Get<FsmInt>(name);
		public FsmVector3 GetFsmVector3(string name) => Get<FsmVector3>(name);
		public FsmGameObject GetFsmGameObject(string name) => Get<FsmGameObject>(name);
		/// <summary>The variables of each kind in the order the graph declares them (a host's declared ones, then first use).</summary>
		public FsmBool[] BoolVariables => vars.Values.OfType<FsmBool>().ToArray();
		public FsmInt[] IntVariables => vars.Values.OfType<FsmInt>().ToArray();
	}

	[Serializable]
	public class Fsm
	{
		public readonly FsmVariables Variables = new FsmVariables();
		public string ActiveStateName = "";
		/// <summary>Events received, oldest first (the graph that would act on them is scene data).</summary>
		public readonly List<string> Events = new List<string>();
		public void Event(string name) => Events.Add(name);
	}
}

public class PlayMakerFSM : MonoBehaviour
{
	/// <summary>The events the graph declares, in order (scene data a host sets).</summary>
	public FsmEvent[] FsmEvents = new FsmEvent[0];
	/// <summary>The bool and int variables the graph declares, in order (scene data a host sets).</summary>
	public string[] BoolVariables, IntVariables;
	readonly Fsm fsm = new Fsm();
	public Fsm Fsm => fsm;
	public FsmVariables FsmVariables => fsm.Variables;
	public string ActiveStateName => fsm.ActiveStateName;
	public void SendEvent(string eventName) => fsm.Event(eventName);
	void Awake()
	{
		foreach (string n in BoolVariables) fsm.Variables.GetFsmBool(n);
		foreach (string n in IntVariables) fsm.Variables.GetFsmInt(n);
	}
}
