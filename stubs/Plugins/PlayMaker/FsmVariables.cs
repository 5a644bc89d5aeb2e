// Stand-in for PlayMaker's FsmVariables: the named variables an FSM's layout declares. Actions
// share a variable by holding the same instance the layout added here.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	[Serializable]
	public class FsmVariables
	{
		[SerializeField] internal List<NamedVariable> variables = new List<NamedVariable>();

		// Host-facing layout: declares a variable (its Name set) and gives it back.
		public T Add<T>(T variable) where T : NamedVariable
		{
			variables.Add(variable);
			return variable;
		}

		public FsmFloat GetFsmFloat(string name)
		{
			return Find<FsmFloat>(name);
		}

		public FsmInt GetFsmInt(string name)
		{
			return Find<FsmInt>(name);
		}

		public FsmString GetFsmString(string name)
		{
			return Find<FsmString>(name);
		}

		public FsmVector3 GetFsmVector3(string name)
		{
			return Find<FsmVector3>(name);
		}

		public FsmGameObject GetFsmGameObject(string name)
		{
			return Find<FsmGameObject>(name);
		}

		// The declared variable of that name and type, or null.
		T Find<T>(string name) where T : NamedVariable
		{
			return (T)variables.Find(v => v is T && v.Name == name);
		}
	}
}
