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
		[SerializeField] Task rootTask;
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
	}

	public class BehaviorTree : Behavior
	{
	}
}
