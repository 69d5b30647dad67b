// Stand-in for Malee's ReorderableList: ReorderableArray<T> is a plain list (its inspector drawing is absent).
using System.Collections;
using System.Collections.Generic;

namespace Malee
{
	/// <summary>
	/// Unlike Malee's class, which implements IList&lt;T&gt;, this stub has no Insert, Remove or
	/// Clear.
	/// </summary>
	[System.Serializable]
	public class ReorderableArray<T> : IEnumerable<T>
	{
		public List<T> array = new List<T>();

		public T this[int index]
		{
			get { return array[index]; }
			set { array[index] = value; }
		}

		public int Count { get { return array.Count; } }
		public int Length { get { return array.Count; } }

		public void Add(T item) { array.Add(item); }

		public IEnumerator<T> GetEnumerator() { return array.GetEnumerator(); }

		IEnumerator IEnumerable.GetEnumerator() { return array.GetEnumerator(); }
	}

	public class ReorderableAttribute : UnityEngine.PropertyAttribute
	{
	}
}
