// The host's side of the plain Unity stand-in, written for this project: what the start program
// needs to build and load the scene, step frames, feed fingers and keys, and read the screen back.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace StandIn
{
	public static class Host
	{
		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void SetPlatform(RuntimePlatform platform) { Application.platform = platform; }
		public static void SetDataPath(string path) { Application.persistentDataPath = path; }

		// Turns a built tree into an asset (a prefab): outside the scene, never found or updated.
		public static GameObject MakePrefab(GameObject root)
		{
			var tree = new List<GameObject>();
			Engine.Collect(root, tree);
			foreach (GameObject go in tree) {
				go.asset = true;
				Engine.scene.Remove(go);
			}
			return root;
		}

		// Loads the built scene: Awake and OnEnable of every active behaviour, then the Destroys they made.
		public static void Load() { Engine.Load(); }

		public static void Step(float deltaTime) { Engine.Step(deltaTime); }

		public static bool Quit { get { return Engine.quit; } }

		public static void Touch(int fingerId, Vector2 position, TouchPhase phase)
		{
			Input.touches.Add(new Touch { fingerId = fingerId, position = position, phase = phase });
		}

		public static void Key(string name, bool down)
		{
			if (down) Input.keys.Add(name);
			else Input.keys.Remove(name);
		}

		public static IEnumerable<GameObject> Objects { get { return Engine.scene.Where(go => go.active).ToArray(); } }

		// What OnGUI drew in the last frame.
		public static IEnumerable<KeyValuePair<Rect, string>> Drawn { get { return Engine.draws.ToArray(); } }
	}
}
