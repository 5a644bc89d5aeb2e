// Stand-in for Behavior Designer's Behavior and BehaviorTree: the component that holds a behavior
// tree (the root task that the host lays out) and its variables by name. The game steps it with
// BehaviorManager.instance.Tick; disabling it stops the tree, enabling it starts the tree again.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	public abstract class Behavior : MonoBehaviour
	{
		[SerializeField] int group;
		[SerializeField] List<SharedVariable> variables = new List<SharedVariable>();
		[SerializeField] BehaviorSource source;
		[NonSerialized] Task rootTask;
		[NonSerialized] internal bool executing;
		[NonSerialized] internal bool awake;

		public int Group {
			get { return group; }
			set { group = value; }
		}

		public Task RootTask {
			get { return rootTask; }
			set {
				rootTask = value;
				awake = false;
				source = new BehaviorSource(this);
			}
		}

		public SharedVariable GetVariable(string name)
		{
			return variables.Find(v => v.Name == name);
		}

		// Declares a variable; a variable of that name already there takes the new value.
		public void SetVariable(string name, SharedVariable item)
		{
			SharedVariable variable = GetVariable(name);
			if (variable != null) {
				variable.SetValue(item.GetValue());
				return;
			}
			item.Name = name;
			variables.Add(item);
		}

		public void EnableBehavior()
		{
			if (BehaviorManager.instance == null) {
				new GameObject("Behavior Manager").AddComponent<BehaviorManager>();
			}
			executing = true;
		}

		public void DisableBehavior()
		{
			DisableBehavior(false);
		}

		// Pausing keeps where the tree is, for EnableBehavior to go on from there; stopping ends
		// the running tasks, so the tree starts again from its root.
		public void DisableBehavior(bool pause)
		{
			if (!pause && rootTask != null) {
				rootTask.Stop();
			}
			executing = false;
		}

		// Instantiate copies the variables but not the tasks, which are the game's classes: a
		// clone still refers to the source of the behavior it was made from, and copies that
		// behavior's tree as the engine copies fields, references into the copied hierarchy
		// turned into their copies.
		void Awake()
		{
			if (source == null || source.behavior == this) {
				return;
			}
			Behavior original = source.behavior;
			Dictionary<object, object> copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			Transform from = original.transform;
			Transform to = transform;
			while (to.parent != null) {
				from = from.parent;
				to = to.parent;
			}
			MapHierarchy(from, to, copies);
			for (int i = 0; i < variables.Count; i++) {
				copies[original.variables[i]] = variables[i];
			}
			RootTask = (Task)Copy(original.rootTask, copies);
		}

		void OnEnable()
		{
			EnableBehavior();
		}

		void OnDisable()
		{
			DisableBehavior();
		}

		// On the tree's first step: every task gets its object and its variables, then OnAwake.
		internal void Wake()
		{
			awake = true;
			List<Task> tasks = Tasks();
			foreach (Task task in tasks) {
				task.SetOwner(this);
				Bind(task);
			}
			foreach (Task task in tasks) {
				task.OnAwake();
			}
		}

		internal List<Task> Tasks()
		{
			List<Task> tasks = new List<Task>();
			if (rootTask != null) {
				AddTasks(rootTask, tasks);
			}
			return tasks;
		}

		static void AddTasks(Task task, List<Task> tasks)
		{
			tasks.Add(task);
			Composite composite = task as Composite;
			if (composite != null) {
				foreach (Task child in composite.Children) {
					AddTasks(child, tasks);
				}
			}
		}

		// As the editor gives every Shared* field of a task a variable, a field left null gets a
		// new one; a variable with a name is replaced by this behavior's variable of that name.
		void Bind(Task task)
		{
			foreach (FieldInfo field in SerializedFields(task.GetType())) {
				if (!typeof(SharedVariable).IsAssignableFrom(field.FieldType)) {
					continue;
				}
				SharedVariable variable = (SharedVariable)field.GetValue(task);
				if (variable == null && !field.FieldType.IsAbstract) {
					field.SetValue(task, Activator.CreateInstance(field.FieldType));
				} else if (variable != null && !string.IsNullOrEmpty(variable.Name)) {
					SharedVariable shared = GetVariable(variable.Name);
					if (field.FieldType.IsInstanceOfType(shared)) {
						field.SetValue(task, shared);
					}
				}
			}
		}

		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute), false) && (field.IsPublic || field.IsDefined(typeof(SerializeField), true))) {
						yield return field;
					}
				}
			}
		}

		static void MapHierarchy(Transform from, Transform to, Dictionary<object, object> copies)
		{
			copies[from.gameObject] = to.gameObject;
			Component[] fromComponents = from.GetComponents<Component>();
			Component[] toComponents = to.GetComponents<Component>();
			for (int i = 0; i < fromComponents.Length && i < toComponents.Length; i++) {
				copies[fromComponents[i]] = toComponents[i];
			}
			for (int i = 0; i < from.childCount && i < to.childCount; i++) {
				MapHierarchy(from.GetChild(i), to.GetChild(i), copies);
			}
		}

		// Tasks, lists and [Serializable] values are copied field by field; engine objects outside
		// the hierarchy and other classes stay shared.
		static object Copy(object value, Dictionary<object, object> copies)
		{
			object copy;
			if (value == null || value is string || value.GetType().IsValueType) {
				return value;
			}
			if (copies.TryGetValue(value, out copy)) {
				return copy;
			}
			Type type = value.GetType();
			if (value is IList) {
				IList list = (IList)value;
				IList newList = type.IsArray ? Array.CreateInstance(type.GetElementType(), list.Count) : (IList)Activator.CreateInstance(type);
				copies[value] = newList;
				for (int i = 0; i < list.Count; i++) {
					if (type.IsArray) {
						newList[i] = Copy(list[i], copies);
					} else {
						newList.Add(Copy(list[i], copies));
					}
				}
				return newList;
			}
			if (value is UnityEngine.Object || !(value is Task) && !type.IsDefined(typeof(SerializableAttribute), false)) {
				return value;
			}
			copy = Activator.CreateInstance(type, true);
			copies[value] = copy;
			foreach (FieldInfo field in SerializedFields(type)) {
				field.SetValue(copy, Copy(field.GetValue(value), copies));
			}
			return copy;
		}
	}

	public class BehaviorTree : Behavior
	{
	}

	// Where a behavior's tree comes from: an object outside any hierarchy, so a clone keeps the
	// very reference and finds through it the behavior to copy its tree from.
	sealed class BehaviorSource : UnityEngine.Object
	{
		internal readonly Behavior behavior;

		internal BehaviorSource(Behavior behavior)
		{
			this.behavior = behavior;
		}
	}
}
