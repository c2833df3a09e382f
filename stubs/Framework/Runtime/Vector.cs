// Java-port runtime: java.util.Vector, a non-generic list of objects.
using System.Collections.Generic;

namespace java.util {
	/// <summary>
	/// Unlike Java's Vector, this is unsynchronized, and bad indexes or reads from an empty list
	/// throw ArgumentOutOfRangeException.
	/// </summary>
	public class Vector {
		private readonly List<object> items_ = new List<object>();

		public int Size() {
			return items_.Count;
		}

		public object ElementAt(int index) {
			return items_[index];
		}

		public object FirstElement() {
			return items_[0];
		}

		public object LastElement() {
			return items_[items_.Count - 1];
		}

		public int IndexOf(object obj) {
			return items_.IndexOf(obj);
		}

		public void AddElement(object obj) {
			items_.Add(obj);
		}

		public void Add(object obj) {
			items_.Add(obj);
		}

		public void InsertElementAt(object obj, int index) {
			items_.Insert(index, obj);
		}

		public void SetElementAt(object obj, int index) {
			items_[index] = obj;
		}

		public void RemoveElementAt(int index) {
			items_.RemoveAt(index);
		}

		public bool RemoveElement(object obj) {
			return items_.Remove(obj);
		}

		public void RemoveAllElements() {
			items_.Clear();
		}
	}
}
