// Stand-in for Behavior Designer's runtime (BehaviorDesigner.Runtime, .Tasks): no editor graph. A BehaviorTree
// holds its named variables and its tasks (the graph drawn in the editor), which it runs in order as one Sequence
// once enabled: a running task runs again the next frame, a success moves on, a failure or the last success ends
// the tree. GlobalVariables are the variables every tree shares.
using System;
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public abstract class SharedVariable
    {
        public string Name { get; set; }
        public abstract object GetValue();
        public abstract void SetValue(object value);
    }

    public abstract class SharedVariable<T> : SharedVariable
    {
        public T Value { get; set; }
        public override object GetValue() { return Value; }
        public override void SetValue(object value) { Value = (T)value; }
    }

    public class SharedInt : SharedVariable<int> { }
    public class SharedFloat : SharedVariable<float> { }
    public class SharedBool : SharedVariable<bool> { }
    public class SharedTransformList : SharedVariable<List<Transform>> { }
    public class SharedTransform : SharedVariable<Transform>
    {
        public static implicit operator SharedTransform(Transform value) { return new SharedTransform { Value = value }; }
    }

    public class BehaviorTree : MonoBehaviour
    {
        private readonly Dictionary<string, SharedVariable> variables = new Dictionary<string, SharedVariable>();
        public List<Task> tasks = new List<Task>();
        private int current = -1;
        private bool started;

        public SharedVariable GetVariable(string name) { variables.TryGetValue(name, out SharedVariable v); return v; }

        public void SetVariable(string name, SharedVariable item) { item.Name = name; variables[name] = item; }

        public void SetVariableValue(string name, object value)
        {
            SharedVariable v = GetVariable(name);
            if (v == null) Debug.LogError("Error: No variable exists with name " + name);
            else v.SetValue(value);
        }

        public void EnableBehavior()
        {
            foreach (Task t in tasks) { t.Owner = this; t.OnAwake(); }
            current = tasks.Count > 0 ? 0 : -1;
            started = false;
        }

        /// <summary>
        /// Here the tasks run as one flat sequence, one OnUpdate per frame, ending at the first
        /// failure or after the last success. The real BehaviorTree runs the task graph built in
        /// the editor, with its composites.
        /// </summary>
        private void Update()
        {
            if (current < 0) return;
            Task t = tasks[current];
            if (!started) { t.OnStart(); started = true; }
            TaskStatus s = t.OnUpdate();
            if (s == TaskStatus.Running) return;
            started = false;
            current = s == TaskStatus.Success && current + 1 < tasks.Count ? current + 1 : -1;
        }
    }

    public class GlobalVariables
    {
        private static GlobalVariables instance;
        public static GlobalVariables Instance { get { return instance ?? (instance = new GlobalVariables()); } }
        private readonly Dictionary<string, SharedVariable> variables = new Dictionary<string, SharedVariable>();

        public SharedVariable GetVariable(string name) { variables.TryGetValue(name, out SharedVariable v); return v; }

        public void SetVariable(string name, SharedVariable item) { item.Name = name; variables[name] = item; }
    }
}

namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus { Inactive, Failure, Success, Running }

    public abstract class Task
    {
        protected GameObject gameObject;
        protected Transform transform;
        public BehaviorTree Owner { set { gameObject = value.gameObject; transform = value.transform; } }
        public virtual void OnAwake() { }
        public virtual void OnStart() { }
        public virtual TaskStatus OnUpdate() { return TaskStatus.Success; }
        public virtual void OnReset() { }
    }

    public abstract class Action : Task { }
    public abstract class Conditional : Task { }

    [AttributeUsage(AttributeTargets.Class)]
    public class TaskCategoryAttribute : Attribute { public TaskCategoryAttribute(string category) { } }

    [AttributeUsage(AttributeTargets.Class)]
    public class TaskDescriptionAttribute : Attribute { public TaskDescriptionAttribute(string description) { } }
}
