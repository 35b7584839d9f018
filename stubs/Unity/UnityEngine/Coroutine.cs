// Stand-in for Unity's Coroutine: a running IEnumerator (with nested ones) that EngineHost steps frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal enum WaitKind { NextFrame, Seconds, EndOfFrame, Routine, Poll }

		internal MonoBehaviour m_Owner;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;
		internal WaitKind m_Kind;
		internal int m_YieldFrame;
		internal float m_Until;
		internal object m_Awaited;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			m_Stack.Push(routine);
		}

		internal IEnumerator Root
		{
			get
			{
				IEnumerator bottom = null;
				foreach (IEnumerator e in m_Stack)
					bottom = e;
				return bottom;
			}
		}

		internal void Stop()
		{
			m_Done = true;
			m_Stack.Clear();
		}

		// Is the current wait over? (called from the frame loop)
		internal bool Ready(bool endOfFrame)
		{
			if (m_Done)
				return false;
			switch (m_Kind)
			{
				case WaitKind.EndOfFrame:
					return endOfFrame;
				case WaitKind.NextFrame:
					return !endOfFrame && Time.frameCount > m_YieldFrame;
				case WaitKind.Seconds:
					return !endOfFrame && Time.time >= m_Until;
				case WaitKind.Routine:
					return !endOfFrame && (((Coroutine)m_Awaited).m_Done);
				case WaitKind.Poll:
					return !endOfFrame && !KeepWaiting(m_Awaited);
			}
			return false;
		}

		static bool KeepWaiting(object o)
		{
			if (o is AsyncOperation)
				return !((AsyncOperation)o).isDone;
			if (o is CustomYieldInstruction)
				return ((CustomYieldInstruction)o).keepWaiting;
			Type t = o.GetType();
			PropertyInfo p = t.GetProperty("keepWaiting", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (p != null && p.PropertyType == typeof(bool))
				return (bool)p.GetValue(o);
			p = t.GetProperty("isDone", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (p != null && p.PropertyType == typeof(bool))
				return !(bool)p.GetValue(o);
			return false;
		}

		static bool IsPollable(object o)
		{
			if (o is AsyncOperation || o is CustomYieldInstruction)
				return true;
			Type t = o.GetType();
			PropertyInfo p = t.GetProperty("keepWaiting", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (p != null && p.PropertyType == typeof(bool))
				return true;
			p = t.GetProperty("isDone", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			return p != null && p.PropertyType == typeof(bool);
		}

		// Runs the routine until it yields a wait or ends.
		internal void Step()
		{
			while (!m_Done && m_Stack.Count > 0)
			{
				IEnumerator top = m_Stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Stop();
					return;
				}
				if (m_Done)
					return;
				if (!moved)
				{
					if (m_Stack.Count > 0 && ReferenceEquals(m_Stack.Peek(), top))
						m_Stack.Pop();
					continue;
				}
				object cur = top.Current;
				m_Awaited = cur;
				if (cur == null)
				{
					m_Kind = WaitKind.NextFrame;
					m_YieldFrame = Time.frameCount;
				}
				else if (cur is WaitForSeconds)
				{
					m_Kind = WaitKind.Seconds;
					m_Until = Time.time + ((WaitForSeconds)cur).m_Seconds;
				}
				else if (cur is WaitForEndOfFrame)
				{
					m_Kind = WaitKind.EndOfFrame;
				}
				else if (cur is Coroutine)
				{
					m_Kind = WaitKind.Routine;
				}
				else if (IsPollable(cur))
				{
					m_Kind = WaitKind.Poll;
				}
				else if (cur is IEnumerator)
				{
					m_Stack.Push((IEnumerator)cur);
					continue;
				}
				else
				{
					m_Kind = WaitKind.NextFrame;
					m_YieldFrame = Time.frameCount;
				}
				return;
			}
			m_Done = true;
		}
	}
}
