using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class MyExtention {
	/// <summary>
	/// True when both lists hold the same items in the same order.
	/// </summary>
	public static bool ListEqual<T>(this List<T> list, List<T> other) {
		return list.SequenceEqual(other);
	}

	public static void SetActive(this Component component, bool value) {
		component.gameObject.SetActive(value);
	}
}
