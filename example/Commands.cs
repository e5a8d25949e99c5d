// The start's commands, one a line, each running frames as a phone would:
//   wait N | tap NAME | tap X Y | hold left N | hold right N | key NAME [N] | show
// A tap, a hold and a key each take one more frame to come up.
// The tests drive the game through them too.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

public static class Commands
{
	static void Frames(int count)
	{
		for (int i = 0; i < count && !Host.HasQuit; i++) Host.Frame();
	}

	static Vector2 ScreenPoint(Vector3 world)
	{
		Camera camera = Camera.main;
		float halfWidth = camera.orthographicSize * Screen.width / Screen.height;
		return new Vector2((world.x - camera.transform.position.x + halfWidth) / (2 * halfWidth) * Screen.width,
			(world.y - camera.transform.position.y + camera.orthographicSize) / (2 * camera.orthographicSize) * Screen.height);
	}

	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words[0])
		{
			case "wait":
				Frames(int.Parse(words[1]));
				break;
			case "tap":
				Vector2 point;
				if (words.Length > 2) point = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
				else
				{
					GameObject target = GameObject.Find(words[1]);
					if (target == null) { Console.WriteLine("no active object named " + words[1]); return; }
					point = ScreenPoint(target.transform.position);
				}
				Host.SetInput(true, point);
				Frames(1);
				Host.SetInput(false, point);
				Frames(1);
				break;
			case "hold":
				float x = words[1] == "left" ? Screen.width / 4f : Screen.width * 3 / 4f;
				Host.SetInput(true, new Vector2(x, Screen.height / 2f));
				Frames(int.Parse(words[2]));
				Host.SetInput(false, new Vector2(x, Screen.height / 2f));
				Frames(1);
				break;
			case "key":
				Host.SetInput(false, Input.mousePosition, Enum.Parse<KeyCode>(words[1]));
				Frames(words.Length > 2 ? int.Parse(words[2]) : 1);
				Host.SetInput(false, Input.mousePosition);
				Frames(1);
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
		}
	}

	/// <summary>What a player would see: each active object, the GUI buttons of the last frame,
	/// then the stored PlayerPrefs.</summary>
	static void Show()
	{
		foreach (GameObject root in Host.Objects.Where(o => o.transform.parent == null)) Show(root.transform, 0);
		foreach (var (position, image) in Host.Buttons)
			Console.WriteLine("GUI button (" + position.x + ", " + position.y + ", " + position.width + " x " + position.height
				+ ") image=" + image.width + " x " + image.height);
		Console.WriteLine("PlayerPrefs: " + string.Join(" ", Host.Prefs.Select(p => p.Key + "=" + p.Value)));
	}

	static void Show(Transform t, int depth)
	{
		GameObject go = t.gameObject;
		if (!go.activeSelf) return;
		string line = new string(' ', depth * 2) + go.name + " " + t.position;
		SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
		if (renderer != null && renderer.sprite != null) line += " sprite=" + renderer.sprite.name;
		if (renderer != null && renderer.color != Color.white) line += " color=" + renderer.color;
		if (go.GetComponent<TextMesh>() != null) line += " text=\"" + go.GetComponent<TextMesh>().text + "\"";
		Text text = go.GetComponent<Text>();
		if (text != null && text.enabled) line += " text=\"" + text.text + "\"";
		if (go.GetComponent<Animator>() != null) line += " animator=" + Host.State(go.GetComponent<Animator>());
		foreach (string clip in Host.Playing(go)) line += " plays=" + clip;
		Console.WriteLine(line);
		foreach (Transform child in Host.Children(t)) Show(child, depth + 1);
	}

}
