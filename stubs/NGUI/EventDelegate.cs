// Stand-in for NGUI's EventDelegate: a "call this method on that MonoBehaviour" reference, run by name via reflection, with parameters read from an object's field or property.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	[Serializable]
	public class Parameter
	{
		public UnityEngine.Object obj;
		public string field;

		public Parameter(UnityEngine.Object obj, string field) { this.obj = obj; this.field = field; }

		public object value
		{
			get
			{
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				FieldInfo f = obj.GetType().GetField(this.field, flags);
				// In this stub, a parameter with no field name, or with a name that matches no
				// field or property, throws here. NGUI's Parameter returns the object itself
				// instead.
				return f != null ? f.GetValue(obj) : obj.GetType().GetProperty(this.field, flags).GetValue(obj, null);
			}
		}
	}

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	public Parameter[] parameters = new Parameter[0];

	public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

	public bool Execute()
	{
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
		object[] args = new object[parameters.Length];
		Type[] types = new Type[args.Length];
		for (int i = 0; i < args.Length; ++i) { args[i] = parameters[i].value; types[i] = args[i].GetType(); }
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(mMethodName, flags, null, types, null);
			if (m == null) continue;
			try { m.Invoke(m.IsStatic ? null : mTarget, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			return true;
		}
		Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
		return false;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; ++i)
		{
			EventDelegate del = list[i];
			if (del != null) del.Execute();
			if (i < list.Count && list[i] != del) --i;
		}
	}
}
