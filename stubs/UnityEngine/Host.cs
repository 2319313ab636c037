// Stand-in for the Unity player's loop, part of the engine stand-in: the scenes in build order, each
// built by code, and the frames that load a pending level, call the scripts' Awake, Start, Update and
// LateUpdate through reflection, and step their coroutines. The start and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float until;
			public int frame;
		}

		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(string name, Action build)> scenes = new List<(string name, Action build)>();
		internal static int pending = -1;
		static readonly List<Routine> routines = new List<Routine>();
		static int frame;

		public static void Register(string name, Action build)
		{
			scenes.RemoveAll(scene => scene.name == name);
			scenes.Add((name, build));
		}

		public static void Frame(float seconds)
		{
			if (pending >= 0) Load();
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject gameObject in objects)
				foreach (Component component in gameObject.components)
					if (component is MonoBehaviour) scripts.Add((MonoBehaviour)component);
			foreach (MonoBehaviour script in scripts)
				if (Live(script) && !script.started)
				{
					script.started = true;
					Call(script, "Start");
				}
			foreach (MonoBehaviour script in scripts)
				if (Live(script)) Call(script, "Update");
			foreach (Routine routine in routines.ToArray())
				if (routine.frame < frame && routine.until <= Time.time) Step(routine);
			foreach (MonoBehaviour script in scripts)
				if (Live(script)) Call(script, "LateUpdate");
		}

		// Calls the method of that name on each script of the object, as Unity sends a message.
		public static void Send(GameObject gameObject, string method, params object[] args)
		{
			foreach (Component component in gameObject.components.ToArray()) Call(component, method, args);
		}

		internal static void Call(Component component, string method, params object[] args)
		{
			if (!(component is MonoBehaviour)) return;
			MethodInfo found = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (found == null || found.GetParameters().Length != args.Length) return;
			try
			{
				found.Invoke(component, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Step(routine);
		}

		static bool Live(MonoBehaviour script)
		{
			return script.enabled && !script.gameObject.destroyed && script.gameObject.activeInHierarchy;
		}

		// Runs a coroutine to its next yield; WaitForSeconds counts scaled time, null waits a frame.
		static void Step(Routine routine)
		{
			bool more = false;
			try
			{
				more = !routine.owner.gameObject.destroyed && routine.body.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
			}
			if (!more)
			{
				routines.Remove(routine);
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.until = Time.time + (wait == null ? 0 : wait.seconds);
			routine.frame = frame;
		}

		static void Load()
		{
			foreach (GameObject gameObject in objects) gameObject.destroyed = true;
			objects.Clear();
			routines.Clear();
			Application.loadedLevel = pending;
			Application.loadedLevelName = scenes[pending].name;
			pending = -1;
			scenes[Application.loadedLevel].build();
		}
	}
}
