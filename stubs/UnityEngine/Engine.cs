// Part of the plain stand-in of the Unity engine, written for this project: the scene, the life cycle
// of behaviours (Awake, OnEnable, Start, Update, OnGUI, OnDisable, OnDestroy), Instantiate, Destroy,
// Invoke and the messages, run frame by frame by the host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static bool loaded, quit;
		internal static readonly List<KeyValuePair<Rect, string>> draws = new List<KeyValuePair<Rect, string>>();
		static readonly List<Object> pendingDestroys = new List<Object>();
		static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static void Collect(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.transform.children.ToArray())
				Collect(child.gameObject, tree);
		}

		internal static Type FindType(string className)
		{
			return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
				.First(t => t.Name == className && typeof(Component).IsAssignableFrom(t));
		}

		static MethodInfo Method(Type type, string name, int parameters)
		{
			for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
				foreach (MethodInfo m in type.GetMethods(Members | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameters)
						return m;
			return null;
		}

		static void Run(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try {
				m.Invoke(mb, args);
			} catch (TargetInvocationException e) {
				Exception inner = e.InnerException;
				Console.Error.WriteLine(inner.GetType().Name + ": " + inner.Message + " (" + mb.GetType().Name + "." + m.Name + ")");
				Console.Error.WriteLine(inner.StackTrace);
			}
		}

		internal static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = Method(mb.GetType(), name, 0);
			if (m != null) Run(mb, m, null);
		}

		internal static void Activate(MonoBehaviour mb)
		{
			if (!mb.awoken) {
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (mb.enabled && mb.gameObject.active && !mb.destroyed)
				Call(mb, "OnEnable");
		}

		internal static void SetActive(List<GameObject> objects, bool state)
		{
			var changed = objects.Where(go => !go.destroyed && go.activeSelf != state).ToList();
			foreach (GameObject go in changed) go.activeSelf = state;
			if (!loaded) return;
			foreach (GameObject go in changed)
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) {
					if (state) Activate(mb);
					else if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
				}
		}

		// SendMessage (direction 0), SendMessageUpwards (1) and BroadcastMessage (-1).
		internal static void SendMessage(GameObject go, string name, object value, int direction)
		{
			var targets = new List<GameObject>();
			if (direction < 0) Collect(go, targets);
			else for (Transform t = go.transform; t != null; t = direction > 0 ? t.parent : null) targets.Add(t.gameObject);
			bool received = false;
			foreach (GameObject target in targets) {
				if (!target.active) continue;
				foreach (MonoBehaviour mb in target.components.OfType<MonoBehaviour>().ToArray()) {
					if (mb.destroyed) continue;
					MethodInfo m = value != null ? Method(mb.GetType(), name, 1) : null;
					if (m != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(value)) {
						received = true;
						Run(mb, m, new[] { value });
					} else if ((m = Method(mb.GetType(), name, 0)) != null) {
						received = true;
						Run(mb, m, null);
					}
				}
			}
			if (!received)
				Console.Error.WriteLine("SendMessage " + name + " has no receiver!");
		}

		internal static void AddInvoke(MonoBehaviour mb, string name, float time)
		{
			invokes.Add(Tuple.Create(mb, name, time));
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject root = original is Component ? ((Component)original).gameObject : (GameObject)original;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(root, null, map);
			foreach (object clone in map.Values.ToArray())
				if (clone is Component && !(clone is Transform))
					Remap(clone, map);
			if (position != null) {
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation.Value;
			}
			if (loaded) {
				var tree = new List<GameObject>();
				Collect(copy, tree);
				Awaken(tree);
			}
			return original is Component ? (Object)map[original] : copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelf = source.activeSelf;
			map[source] = go;
			map[source.transform] = go.transform;
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", Members);
			foreach (Component c in source.components.Skip(1)) {
				// MemberwiseClone copies every field of the component, private and non-serialized
				// ones included, whereas Unity's Instantiate copies only serialized fields and
				// leaves the others at their initial values.
				var clone = (Component)memberwiseClone.Invoke(c, null);
				clone.owner = go;
				var mb = clone as MonoBehaviour;
				if (mb != null) mb.awoken = mb.started = false;
				clone.OnCloned();
				go.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		// A field or array that pointed inside the cloned tree points at the clones; arrays are copied.
		static void Remap(object clone, Dictionary<object, object> map)
		{
			for (Type type = clone.GetType(); type != typeof(Object); type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(Members | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(clone);
					object mapped;
					if (value is Array) {
						var array = (Array)((Array)value).Clone();
						for (int i = 0; i < array.Length; i++)
							if (array.GetValue(i) != null && map.TryGetValue(array.GetValue(i), out mapped))
								array.SetValue(mapped, i);
						f.SetValue(clone, array);
					} else if (value is Object && map.TryGetValue(value, out mapped) && f.Name != "owner") {
						f.SetValue(clone, mapped);
					}
				}
		}

		internal static void Destroy(Object obj)
		{
			if ((object)obj != null && !pendingDestroys.Contains(obj))
				pendingDestroys.Add(obj);
		}

		static void Teardown(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb != null && mb.awoken) {
				if (mb.enabled && mb.gameObject.active) Call(mb, "OnDisable");
				Call(mb, "OnDestroy");
			}
			c.destroyed = true;
		}

		static void ProcessDestroys()
		{
			while (pendingDestroys.Count > 0) {
				Object obj = pendingDestroys[0];
				pendingDestroys.RemoveAt(0);
				if (obj.destroyed) continue;
				if (obj is GameObject) {
					var tree = new List<GameObject>();
					Collect((GameObject)obj, tree);
					foreach (GameObject go in tree) {
						foreach (Component c in go.components.ToArray()) Teardown(c);
						go.destroyed = true;
						scene.Remove(go);
					}
					Transform t = ((GameObject)obj).transform;
					if (t.parent != null) t.parent.children.Remove(t);
				} else if (obj is Component) {
					Teardown((Component)obj);
					((Component)obj).owner.components.Remove((Component)obj);
				} else {
					obj.destroyed = true;
				}
			}
		}

		// Awake and OnEnable of the behaviours of the active objects among these.
		static void Awaken(IEnumerable<GameObject> objects)
		{
			foreach (GameObject go in objects.Where(g => g.active))
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
					Activate(mb);
		}

		static bool Running(MonoBehaviour mb) { return mb.started && mb.enabled && mb.gameObject.active && !mb.destroyed; }

		static IEnumerable<T> Live<T>() where T : Behaviour
		{
			return scene.ToArray().Where(go => go.active).SelectMany(go => go.components.OfType<T>().ToArray());
		}

		internal static void Load()
		{
			loaded = true;
			Awaken(scene.ToArray());
			ProcessDestroys();
		}

		internal static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			foreach (MonoBehaviour mb in Live<MonoBehaviour>())
				if (!mb.started && mb.awoken && mb.enabled && mb.gameObject.active && !mb.destroyed) {
					mb.started = true;
					Call(mb, "Start");
				}
			foreach (MonoBehaviour mb in Live<MonoBehaviour>())
				if (Running(mb))
					Call(mb, "Update");
			Tuple<MonoBehaviour, string, float> due;
			while ((due = invokes.Where(i => i.Item3 <= Time.time).OrderBy(i => i.Item3).FirstOrDefault()) != null) {
				invokes.Remove(due);
				if (!due.Item1.destroyed) Call(due.Item1, due.Item2);
			}
			foreach (Behaviour b in Live<Behaviour>())
				if (b.enabled && !b.destroyed) b.EngineUpdate();
			draws.Clear();
			foreach (MonoBehaviour mb in Live<MonoBehaviour>())
				if (Running(mb))
					Call(mb, "OnGUI");
			ProcessDestroys();
			Input.EndFrame();
			Time.time += deltaTime;
		}
	}
}
