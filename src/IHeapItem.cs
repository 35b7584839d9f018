/*
 * Items that order themselves against their peers and keep their own heap index.
 */
using System;


	public interface IHeapItem<T> : IComparable<T>
	{
		int IHeapIndex { get; set; }
	}
