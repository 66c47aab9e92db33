using System.Collections.Generic;
using System.Linq;

public static class MyExtention {
	/// <summary>
	/// True when both lists hold the same items in the same order.
	/// </summary>
	public static bool ListEqual<T>(this List<T> list, List<T> other) {
		return list.SequenceEqual(other);
	}
}
