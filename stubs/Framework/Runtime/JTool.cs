// Java-port runtime: builds the jagged arrays of Java's multi-dimensional `new T[a][b][c]`.
using System;

namespace java.util {
	public static class JTool {
		// T is the jagged array type (e.g. int[][][]); dims gives the length of each level.
		public static T MakeArray<T>(int[] dims) {
			return (T)(object)Make(typeof(T), dims, 0);
		}

		private static Array Make(Type type, int[] dims, int level) {
			Type element = type.GetElementType();
			Array array = Array.CreateInstance(element, dims[level]);
			if (level + 1 < dims.Length) {
				for (int i = 0; i < array.Length; i++) {
					array.SetValue(Make(element, dims, level + 1), i);
				}
			}
			return array;
		}
	}
}
