// Stand-in for what a Unity scene file holds: the objects that a component's serialized fields
// point at. Fill gives each empty field of a GameObject, a Component, a Sprite, a list of them, a
// UnityEvent or a [System.Serializable] class a new object named after its field path.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;

public static class SceneFill {
	const int ListCount = 10;

	/// <summary>Fills c's empty fields; a field that can hold manager gets manager.</summary>
	public static void Fill(Component c, Component manager) {
		for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType) {
			FillFields(c, t, "", manager);
		}
	}

	static void FillFields(object target, Type type, string prefix, Component manager) {
		foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
			Type ft = f.FieldType;
			object value = f.GetValue(target);
			string name = prefix + f.Name;
			if (typeof(Component).IsAssignableFrom(ft) && ft.IsInstanceOfType(manager)) {
				f.SetValue(target, manager);
			} else if (typeof(UnityEngine.Object).IsAssignableFrom(ft)) {
				if (value == null) f.SetValue(target, New(ft, name, manager));
			} else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && typeof(UnityEngine.Object).IsAssignableFrom(ft.GetGenericArguments()[0])) {
				IList list = (IList)(value ?? Activator.CreateInstance(ft));
				if (list.Count > 0) continue;
				Type item = ft.GetGenericArguments()[0];
				for (int i = 0; i < ListCount; i++) {
					list.Add(New(item, item == typeof(Sprite) ? i.ToString() : name + "[" + i + "]", manager));
				}
				f.SetValue(target, list);
			} else if (ft == typeof(UnityEvent)) {
				if (value == null) f.SetValue(target, new UnityEvent());
			} else if (ft.IsClass && !ft.IsGenericType && ft != typeof(string) && ft.GetCustomAttribute<SerializableAttribute>() != null) {
				value = value ?? Activator.CreateInstance(ft);
				FillFields(value, ft, name + ".", manager);
				f.SetValue(target, value);
			}
		}
	}

	static UnityEngine.Object New(Type type, string name, Component manager) {
		if (type == typeof(Sprite)) return new Sprite { name = name };
		GameObject obj = new GameObject(name);
		obj.AddComponent<SpriteRenderer>();
		if (type == typeof(GameObject)) return obj;
		Component c = obj.AddComponent(type);
		if (c is MonoBehaviour) Fill(c, manager);
		return c;
	}
}
