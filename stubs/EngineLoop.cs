// Stand-in for the part of the Unity engine that runs a scene: one call advances one frame.
// Start runs once on each new component (an IEnumerator Start as a coroutine), then Update on each
// active, enabled one, then the coroutines whose wait is over.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class EngineLoop {
	internal static readonly List<GameObject> objects = new List<GameObject>();
	internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
	internal static readonly List<UnityEngine.Coroutine> coroutines = new List<UnityEngine.Coroutine>();
	internal static double time;
	static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
	static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

	/// <summary>Every GameObject of the scene.</summary>
	public static IReadOnlyList<GameObject> Objects => objects;

	/// <summary>Unloads the scene, as loading a new one does.</summary>
	public static void Reset() {
		objects.Clear();
		behaviours.Clear();
		coroutines.Clear();
		started.Clear();
		time = 0;
	}

	public static void Frame(float deltaTime) {
		Time.deltaTime = deltaTime;
		time += deltaTime;
		foreach (MonoBehaviour mb in behaviours.ToArray()) {
			if (!mb.gameObject.activeSelf || !mb.enabled || !started.Add(mb)) continue;
			if (Call(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
		}
		foreach (MonoBehaviour mb in behaviours.ToArray()) {
			if (mb.gameObject.activeSelf && mb.enabled && started.Contains(mb)) Call(mb, "Update");
		}
		foreach (UnityEngine.Coroutine co in coroutines.ToArray()) {
			if (co.Ready) co.Step();
		}
		coroutines.RemoveAll(co => co.done);
	}

	/// <summary>Calls a message method found by name, private ones and a base class's included.</summary>
	static object Call(MonoBehaviour mb, string message) {
		if (!messages.TryGetValue((mb.GetType(), message), out MethodInfo m)) {
			for (Type t = mb.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType) {
				m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			}
			messages[(mb.GetType(), message)] = m;
		}
		return m?.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
	}
}
