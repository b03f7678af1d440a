using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// The host: does the engine's part, as the Unity player would. It registers the four scenes,
	/// loads the gameplay scene and runs 60 frames a second of game time, reading commands:
	///   wait S          runs S seconds of frames
	///   tap X Y         taps the screen at a pixel (x from the left, y from the bottom)
	///   tap NAME        taps where the named object is seen
	///   click NAME      presses the named button
	///   key back        presses Android's back key
	///   show            prints what a player would see
	///   quit            ends
	/// </summary>
	public static class Program
	{
		public static void RegisterScenes()
		{
			Engine.RegisterScene(Scenes.GamePlay, GamePlayScene.Build);
			Engine.RegisterScene((int)Navigation.LEVEL.FORTUNE_WHEEL, OtherScenes.FortuneWheel);
			Engine.RegisterScene((int)Navigation.LEVEL.PURCHASE, OtherScenes.Shop);
			Engine.RegisterScene((int)Navigation.LEVEL.LANGUAGE, OtherScenes.Language);
		}

		public static void Main()
		{
			RegisterScenes();
			Engine.LoadScene(Scenes.GamePlay);
			Engine.Frame();
			string line;
			while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
				if (!Command(line)) break;
		}

		/// <summary>Runs one command; false when the player quits.</summary>
		public static bool Command(string line)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return true;
			Console.WriteLine("> " + line.Trim());
			string rest = string.Join(" ", words.Skip(1));
			switch (words[0])
			{
				case "wait":
					Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
					break;
				case "tap":
					Vector2? point = words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
						&& float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y)
						? new Vector2(x, y) : Find(rest) is GameObject target ? Engine.ScreenPosition(target) : (Vector2?)null;
					if (point == null) { Console.WriteLine("Nothing named " + rest); break; }
					Engine.Tap(point.Value);
					Engine.Frame();
					Engine.Frame();
					break;
				case "click":
					if (Find(rest) is GameObject button) { Engine.Click(button); Engine.Frame(); }
					else Console.WriteLine("Nothing named " + rest);
					break;
				case "key" when rest == "back":
					Engine.PressKey(KeyCode.Escape);
					Engine.Frame();
					break;
				case "show":
					foreach (string seen in Show()) Console.WriteLine(seen);
					break;
				case "quit":
					return false;
				default:
					Console.WriteLine("Commands: wait S, tap X Y, tap NAME, click NAME, key back, show, quit");
					break;
			}
			return true;
		}

		/// <summary>An active object by the label show gives it, or by its name.</summary>
		public static GameObject Find(string name)
		{
			Dictionary<string, int> counts = Counts();
			GameObject[] active = Engine.SceneObjects.Where(go => go.activeInHierarchy).ToArray();
			return active.FirstOrDefault(go => Label(go, counts) == name) ?? active.FirstOrDefault(go => go.name == name);
		}

		/// <summary>Each object on screen with a text, image, sprite, mesh or button: its label, screen position and what it shows.</summary>
		public static IEnumerable<string> Show()
		{
			Dictionary<string, int> counts = Counts();
			foreach (GameObject go in Engine.SceneObjects.Where(go => go.activeInHierarchy))
			{
				string seen = Seen(go);
				Vector2 at = Engine.ScreenPosition(go);
				if (seen.Length == 0 || at.x < 0 || at.x > Screen.width || at.y < 0 || at.y > Screen.height || go.transform.lossyScale.x == 0) continue;
				yield return string.Format(CultureInfo.InvariantCulture, "{0} ({1:0}, {2:0}){3}", Label(go, counts), at.x, at.y, seen);
			}
		}

		static string Seen(GameObject go)
		{
			string seen = string.Empty;
			if (go.GetComponent<Text>() is Text text && text.enabled) seen += " \"" + text.text + "\"";
			if (go.GetComponent<TextMesh>() is TextMesh mesh) seen += " \"" + mesh.text + "\"";
			if (go.GetComponent<Image>() is Image image && image.enabled && image.color.a > 0) seen += " image " + image.sprite?.name;
			if (go.GetComponent<SpriteRenderer>() is SpriteRenderer sprite && sprite.enabled) seen += " sprite " + sprite.sprite?.name;
			if (go.GetComponent<MeshFilter>() is MeshFilter filter && filter.mesh != null) seen += " mesh " + filter.mesh.name;
			if (go.GetComponent<Button>() != null) seen += " [button]";
			return seen;
		}

		static Dictionary<string, int> Counts()
		{
			var counts = new Dictionary<string, int>();
			foreach (GameObject go in Engine.SceneObjects) counts[go.name] = counts.TryGetValue(go.name, out int n) ? n + 1 : 1;
			return counts;
		}

		/// <summary>The object's name, with its parents' names in front until one is unique.</summary>
		static string Label(GameObject go, Dictionary<string, int> counts)
		{
			string label = go.name;
			for (Transform t = go.transform.parent; counts[go.name] > 1 && t != null; t = t.parent)
			{
				label = t.name + "/" + label;
				if (counts[t.name] == 1) break;
			}
			return label;
		}
	}
}
