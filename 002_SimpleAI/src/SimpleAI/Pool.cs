/*
 * A fixed-size pool of preallocated items handed out by slot index. Get takes the oldest free slot
 * and marks it active, Return frees it, and enumeration yields only active items. Node is a
 * struct, so callers hold copies, and SetItemValue writes a copy's Item back into its slot.
 */
using System.Collections;
using System.Collections.Generic;

namespace SimpleAI
{
	public class Pool<T> : IEnumerable<T> where T : new()
	{
		public Pool(int capacity)
		{
			pool = new Node[capacity];
			active = new bool[capacity];
			available = new Queue<int>(capacity);
			for (int i = 0; i < capacity; i++)
			{
				pool[i].Item = new T();
				pool[i].NodeIndex = i;
			}
			Clear();
		}

		public void Clear()
		{
			available.Clear();
			for (int i = 0; i < pool.Length; i++)
			{
				active[i] = false;
				available.Enqueue(i);
			}
		}

		public Node Get()
		{
			// With no free slot the queue is empty and Dequeue throws InvalidOperationException.
			Node item = pool[available.Dequeue()];
			active[item.NodeIndex] = true;
			return item;
		}

		public void Return(Node item)
		{
			// Returning a node twice queues its slot twice, so later Gets can hand out the same
			// slot twice.
			active[item.NodeIndex] = false;
			available.Enqueue(item.NodeIndex);
		}

		public void SetItemValue(Node item)
		{
			pool[item.NodeIndex].Item = item.Item;
		}


		public IEnumerator<T> GetEnumerator()
		{
			for (int i = 0; i < pool.Length; i++)
			{
				if (active[i])
				{
					yield return pool[i].Item;
				}
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		private Node[] pool = null;
		private bool[] active = null;
		private Queue<int> available;

		public struct Node
		{
			public T Item;
			internal int NodeIndex;
		}
	}
}
