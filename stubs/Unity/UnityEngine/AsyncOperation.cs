// Stand-in for Unity's AsyncOperation: a coroutine waits until isDone (virtual, so other operations can derive).
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_IsDone;

		public virtual bool isDone
		{
			get { return m_IsDone; }
		}

		public virtual float progress
		{
			get { return isDone ? 1f : 0f; }
		}

		internal void SetDone()
		{
			m_IsDone = true;
		}
	}
}
