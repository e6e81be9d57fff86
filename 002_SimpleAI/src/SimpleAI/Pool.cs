using System.Collections;
using System.Collections.Generic;

namespace SimpleAI
{
	/// <summary>
	/// The new() constraint lets the pool build items with a parameterless constructor.
	/// </summary>
	public class Pool<T> : IEnumerable<T> where T : new()
	{
		public Pool(int capacity)
		{
		}

		public void Clear()
		{
		}

		public void Return(Node item)
		{
		}

		public void SetItemValue(Node item)
		{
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
		/// <summary>
		/// A Queue hands back freed indices in the order they were returned.
		/// </summary>
		private Queue<int> available;

		/// <summary>
		/// Node is a struct, so a caller holds a copy. Changing its Item alters only that copy
		/// until it is passed back through SetItemValue.
		/// </summary>
		public struct Node
		{
			public T Item;
			/// <summary>
			/// Internal, so code outside this assembly cannot change which slot a node points to.
			/// </summary>
			internal int NodeIndex;
		}
	}
}
