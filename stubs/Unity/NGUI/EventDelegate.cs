// Stand-in for NGUI's EventDelegate: a target+method name or a callback that Execute() runs, and the list helpers.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	// One argument of a method called by name: an object, or a field/property of it.
	[Serializable]
	public class Parameter
	{
		public UnityEngine.Object obj;
		public string field;
		public Type expectedType = typeof(void);

		public Parameter() { }
		public Parameter(UnityEngine.Object obj, string field) { this.obj = obj; this.field = field; }

		public object value
		{
			get
			{
				if (obj == null)
					return null;
				if (string.IsNullOrEmpty(this.field))
					return obj;
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				for (Type t = obj.GetType(); t != null; t = t.BaseType)
				{
					PropertyInfo pi = t.GetProperty(this.field, flags | BindingFlags.DeclaredOnly);
					if (pi != null)
						return pi.GetValue(obj, null);
					FieldInfo fi = t.GetField(this.field, flags | BindingFlags.DeclaredOnly);
					if (fi != null)
						return fi.GetValue(obj);
				}
				return null;
			}
		}
	}

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	[SerializeField] Parameter[] mParameters;

	[NonSerialized] Callback mCachedCallback;

	public EventDelegate() { }

	public EventDelegate(Callback call)
	{
		mCachedCallback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	// One slot per argument of the named method (filled by the caller or the layout before Execute).
	public Parameter[] parameters
	{
		get
		{
			if (mParameters == null)
			{
				MethodInfo mi = FindMethod();
				int count = mi == null ? 0 : mi.GetParameters().Length;
				mParameters = new Parameter[count];
				for (int i = 0; i < count; ++i)
				{
					mParameters[i] = new Parameter();
					mParameters[i].expectedType = mi.GetParameters()[i].ParameterType;
				}
			}
			return mParameters;
		}
	}

	MethodInfo FindMethod()
	{
		if (ReferenceEquals(mTarget, null) || string.IsNullOrEmpty(mMethodName))
			return null;
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
		{
			foreach (MethodInfo mi in t.GetMethods(flags))
				if (mi.Name == mMethodName)
					return mi;
		}
		return null;
	}

	// Runs the callback, or the target's method with the parameter values. False if there was nothing to run.
	public bool Execute()
	{
		if (mCachedCallback != null)
		{
			mCachedCallback();
			return true;
		}
		if (mTarget == null || string.IsNullOrEmpty(mMethodName))
			return false;

		MethodInfo mi = FindMethod();
		if (mi == null)
		{
			Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
			return false;
		}
		ParameterInfo[] pis = mi.GetParameters();
		object[] args = new object[pis.Length];
		Parameter[] ps = parameters;
		if (ps.Length != pis.Length)
		{
			Debug.LogError("Failed to call " + mTarget.GetType() + "." + mMethodName + ": expected " + pis.Length + " parameters, have " + ps.Length);
			return false;
		}
		for (int i = 0; i < args.Length; ++i)
			args[i] = ps[i] == null ? null : ps[i].value;
		try
		{
			mi.Invoke(mTarget, args);
		}
		catch (TargetInvocationException e)
		{
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
		return true;
	}

	// Same callback, or same target and method name.
	public override bool Equals(object obj)
	{
		EventDelegate del = obj as EventDelegate;
		if (del == null)
			return false;
		if (mCachedCallback != null || del.mCachedCallback != null)
			return mCachedCallback != null && mCachedCallback.Equals(del.mCachedCallback);
		return ReferenceEquals(mTarget, del.mTarget) && string.Equals(mMethodName, del.mMethodName);
	}

	public override int GetHashCode()
	{
		return 0;
	}

	// Runs every delegate of the list; delegates added or removed while it runs are seen as the list changes.
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
			return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				del.Execute();
				if (i >= list.Count)
					break;
				if (list[i] != del)
					continue;
			}
			++i;
		}
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null)
			return null;
		EventDelegate del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	public static void Set(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null)
			return;
		list.Clear();
		list.Add(del);
	}

	// Appends: adding the same callback twice runs it twice.
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null)
			return null;
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev)
	{
		if (list == null)
			return;
		list.Add(ev);
	}

	public static bool Remove(List<EventDelegate> list, EventDelegate ev)
	{
		if (list == null)
			return false;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null && list[i].Equals(ev))
			{
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}
}
