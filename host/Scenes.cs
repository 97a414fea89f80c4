// The scenes, built in code as the engine's scene loader would build them: only the objects that
// the scripts look up or need. Also the assets the scripts load (blank placeholders for the art).
using UnityEngine;

public static class Scenes {
	public static void Register() {
		Application.AddScene("Menu", Menu);
	}

	static GameObject Make(string name, float x = 0, float y = 0, float z = 0) {
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	static Camera MainCamera(Vector3 position, Vector3 euler, bool orthographic, float size) {
		GameObject g = Make("Main Camera", position.x, position.y, position.z);
		g.tag = "MainCamera";
		g.transform.eulerAngles = euler;
		Camera cam = g.AddComponent<Camera>();
		cam.orthographic = orthographic;
		cam.orthographicSize = size;
		return cam;
	}

	// 0. The games menu.
	static void Menu() {
		MainCamera(new Vector3(0, 1, -10), Vector3.zero, false, 5);
		GetSomeGui gui = Make("Menu").AddComponent<GetSomeGui>();
		gui.numFields = 6;
		gui.gameNames.AddRange(new[] { "Snake", "Snake 3D", "Bricks", "Space Combat", "Credits", "Quit" });
		gui.sceneNames.AddRange(new[] { "Snake", "Snake3D", "Breakout", "SpaceCombat", "Credits", "Quit" });
	}
}
