// Stand-in for PlayMaker's FsmStateAction: the base of the game's actions. A new action is as
// PlayMaker's editor creates it: Reset() gives its defaults, then every Fsm* field still null gets
// an instance (a variable left empty is None), so the layout only sets what a designer would.
using System;
using System.Reflection;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	[Serializable]
	public abstract class FsmStateAction
	{
		[NonSerialized] internal FsmState state;
		[NonSerialized] internal bool finished;

		protected FsmStateAction()
		{
			Reset();
			CreateMissingFields();
		}

		public Fsm Fsm {
			get { return state.Fsm; }
		}

		public GameObject Owner {
			get { return state.Fsm.GameObject; }
		}

		public virtual void Reset()
		{
		}

		public virtual void OnEnter()
		{
		}

		public virtual void OnUpdate()
		{
		}

		// A 2D trigger of the owner while the action's state is active.
		internal virtual void DoTrigger2D(Trigger2DType type, Collider2D other)
		{
		}

		// The action is done: it gets no more OnUpdate until its state is entered again.
		public void Finish()
		{
			finished = true;
		}

		public void LogError(string text)
		{
			Debug.LogError(Owner.name + " : " + Fsm.Name + " : " + state.Name + " : " + GetType().Name + " : " + text);
		}

		internal void Init(FsmState state)
		{
			this.state = state;
		}

		// The serialized fields of Fsm* types (and their array elements) that are null get a new
		// instance; a new variable is None.
		internal void CreateMissingFields()
		{
			for (Type t = GetType(); t != typeof(FsmStateAction); t = t.BaseType) {
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!IsSerialized(field)) {
						continue;
					}
					Type type = field.FieldType;
					if (type.IsArray && IsFsmType(type.GetElementType())) {
						Array array = (Array)field.GetValue(this);
						for (int i = 0; array != null && i < array.Length; i++) {
							if (array.GetValue(i) == null) {
								array.SetValue(NewFsmValue(type.GetElementType()), i);
							}
						}
					} else if (IsFsmType(type) && field.GetValue(this) == null) {
						field.SetValue(this, NewFsmValue(type));
					}
				}
			}
		}

		// A field Unity would store: public or [SerializeField], and not [NonSerialized].
		internal static bool IsSerialized(FieldInfo field)
		{
			return (field.Attributes & FieldAttributes.NotSerialized) == 0
				&& (field.IsPublic || field.IsDefined(typeof(SerializeField), true));
		}

		static bool IsFsmType(Type type)
		{
			return (typeof(NamedVariable).IsAssignableFrom(type) && !type.IsAbstract)
				|| type == typeof(FsmOwnerDefault) || type == typeof(FsmEventTarget);
		}

		static object NewFsmValue(Type type)
		{
			object value = Activator.CreateInstance(type);
			NamedVariable variable = value as NamedVariable;
			if (variable != null) {
				variable.UseVariable = true;
			}
			return value;
		}
	}
}
