// Does Unity's part for this game: the build settings, each level built in code as its scene
// holds it (with the Inspector's values and named placeholder materials for the art), and frames
// run, 60 a second, from the commands read on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Seeds from the tick count, then runs one command per line of standard input until ReadLine
	/// gives null at the end.
	/// </summary>
	public static void Main()
	{
		Start(Environment.TickCount);
		for (string line; (line = Console.ReadLine()) != null;)
			Run(line);
	}

	/// <summary>
	/// Reset must come first because it clears the scene and replaces the random generator, so
	/// seeding after it keeps the seed. Build must also be set before Load(0), which calls it.
	/// </summary>
	public static void Start(int seed)
	{
		Engine.Reset();
		UnityEngine.Random.InitState(seed);
		Screen.width = 1280;
		Screen.height = 720;
		Engine.levels = new[] { "MainMenu", "Hovedscene1", "Hovedscene2", "Hovedscene3" };
		Engine.build = Build;
		Engine.Load(0);
	}

	/// <summary>
	/// Level 0 holds only the camera and the menu, and every other index builds the same play
	/// scene. With orthographicSize 10 and a 720-pixel screen, the camera maps 36 pixels to a unit,
	/// so the view spans about ±17.8 units in x and ±10 in y.
	/// </summary>
	static void Build(int level)
	{
		new GameObject("Main Camera").AddComponent<Camera>().orthographicSize = 10;
		if (level == 0) {
			new GameObject("Menu").AddComponent<MainMenuScript>().playername = "";
			return;
		}
		GameObject cannon = Visible("cannon", new Vector3(0, -8, 5));
		cannon.AddComponent<CannonController>();
		GameObject barrel = Visible("barrel", new Vector3(0, -7, 5));
		// The parent setter keeps the world position, so the barrel stays 1 unit above the cannon
		// and from then on moves and turns with it.
		barrel.transform.parent = cannon.transform;
		barrel.AddComponent<CannonBarrelController>();
		CannonShootingController shooting = barrel.AddComponent<CannonShootingController>();
		// Shots fall under gravity; balloons and birds, made below, do not.
		shooting.sphere = Prefab("sphere", true);
		shooting.sphere.gameObject.AddComponent<sphereController>();
		shooting.bulletBoost = Prefab("bulletBoost", true);
		shooting.bulletBoost.gameObject.AddComponent<sphereController>();

		BallGenerator balls = new GameObject("BallGenerator").AddComponent<BallGenerator>();
		balls.generateDelayInSeconds = 2;
		balls.balls = Prefab("balloon", false);
		// Clones copy the tag, and shots pop only objects tagged balloon.
		balls.balls.gameObject.tag = "balloon";
		BallController balloon = balls.balls.gameObject.AddComponent<BallController>();
		balloon.rotationSpeed = 90;
		balloon.ballonMaterials = new[] { new Material { name = "green" }, new Material { name = "yellow" } };

		BirdGenerator birds = new GameObject("BirdGenerator").AddComponent<BirdGenerator>();
		birds.transform.position = new Vector3(0, 0, 5);
		birds.bird = Prefab("bird", false);
		birds.bird.gameObject.AddComponent<BirdController>();
		birds.birdMaterials = new[] { new Material { name = "bird" } };

		new GameObject("Time").AddComponent<timeController>();
	}

	static GameObject Visible(string name, Vector3 position)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.position = position;
		gameObject.AddComponent<Renderer>().material = new Material { name = name };
		return gameObject;
	}

	/// <summary>
	/// The original is taken out of the scene, so it gets no messages, physics or drawing. The
	/// scripts clone it through the returned Rigidbody.
	/// </summary>
	static Rigidbody Prefab(string name, bool gravity)
	{
		GameObject gameObject = Visible(name, new Vector3(0, 0, 0));
		Engine.Prefab(gameObject);
		Rigidbody body = gameObject.AddComponent<Rigidbody>();
		body.useGravity = gravity;
		return body;
	}

	public static void Run(string line)
	{
		// Splits at the first space only, so "click New Game!" keeps the whole label as its
		// argument. An empty line gives an unknown command.
		string[] words = line.Trim().Split(' ', 2);
		string argument = words.Length > 1 ? words[1] : "";
		switch (words[0]) {
		case "type":
			Engine.typed = argument;
			break;
		case "click":
			Engine.clicked = argument;
			break;
		case "down":
			Engine.held.Add(argument);
			break;
		case "up":
			// A released key counts for GetKeyUp during the next frame only, because each frame
			// clears released.
			Engine.held.Remove(argument);
			Engine.released.Add(argument);
			break;
		case "wait":
			// Seconds become whole frames at 60 a second: "wait 0.1" runs 6 frames and "wait 0.05"
			// runs 3.
			for (int frames = (int)Math.Round(double.Parse(argument, CultureInfo.InvariantCulture) * 60); frames > 0; frames--)
				Engine.Frame(1 / 60f);
			break;
		case "send":
			string[] call = argument.Split(' ', 2);
			// A numeric second word is sent as an int and other text as a string. With no second
			// word the value is null, which calls the method with no argument; for example, "send
			// changeLevel 3" passes the int 3.
			object value = call.Length < 2 ? null : int.TryParse(call[1], out int number) ? number : call[1];
			// ToList copies the scene first, so a handler that adds objects does not break the
			// loop.
			foreach (GameObject gameObject in Engine.scene.ToList())
				gameObject.SendMessage(call[0], value);
			break;
		case "show":
			Console.WriteLine("level " + Application.loadedLevel);
			// drawn holds what the last frame's OnGUI drew.
			Engine.drawn.ForEach(Console.WriteLine);
			foreach (Renderer renderer in Engine.scene.Select(o => o.GetComponent<Renderer>()).Where(r => r != null && r.isVisible))
				Console.WriteLine(renderer.gameObject.name + " at " + renderer.transform.position + ", " + renderer.material.name);
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			break;
		}
	}
}
