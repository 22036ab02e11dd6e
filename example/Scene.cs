// Plays the engine's part for one cup: builds the scene, starts the cup, and delivers the events
// read from standard input, one a line, printing the scene after each.
// Usage: Example LEVEL SPEED MULTIPLIER [SOUNDSETTINGS]
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Scene {

	public GameController gameController;
	public CupScript cup;
	public GameObject ball; //The last collider that entered the cup

	static void Main(string[] args) {
		Scene scene = Build(int.Parse(args[0]), Number(args[1]), int.Parse(args[2]), args.Length > 3 ? int.Parse(args[3]) : 0);
		Console.WriteLine(scene);
		string line;
		while ((line = Console.ReadLine()) != null) {
			scene.Deliver(line);
			Console.WriteLine(scene);
		}
	}

	//A GameController with its score text, and the cup below it, started as the engine does
	public static Scene Build(int level, float speed, int multiplier, int soundSettings) {
		PlayerPrefs.SetInt("SoundSettings", soundSettings);
		Scene scene = new Scene();
		GameObject controller = new GameObject();
		scene.gameController = controller.AddComponent<GameController>();
		scene.gameController.speed = speed;
		scene.gameController.scoreMultiplier = multiplier;
		scene.gameController.scoreText = controller.AddComponent<TextMesh>();
		GameObject cup = new GameObject { tag = "Cup", parent = controller };
		cup.AddComponent<Rigidbody2D>();
		cup.AddComponent<AudioSource>();
		scene.cup = cup.AddComponent<CupScript>();
		scene.cup.level = level;
		scene.cup.cupText = new GameObject { parent = cup };
		scene.cup.pointMesh = scene.cup.cupText.AddComponent<TextMesh>();
		cup.SendMessage("Start");
		return scene;
	}

	//hit TAG R G B, wait SECONDS, speed F or multiplier N
	public void Deliver(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault()) {
		case "hit":
			ball = new GameObject { tag = words[1] };
			ball.AddComponent<SpriteRenderer>().color = new Color32(byte.Parse(words[2]), byte.Parse(words[3]), byte.Parse(words[4]), 255);
			cup.gameObject.SendMessage("OnTriggerEnter2D", ball.AddComponent<Collider2D>());
			break;
		case "wait":
			for (int frame = (int)Math.Round(Number(words[1]) * 60); frame > 0; frame--) {
				Time.Step(1 / 60f, cup.gameObject);
			}
			break;
		case "speed":
			cup.gameObject.SendMessage("ChangeSpeed", Number(words[1]));
			break;
		case "multiplier":
			cup.gameObject.SendMessage("ChangeMultiplier", (ObscuredInt)int.Parse(words[1]));
			break;
		default:
			Console.Error.WriteLine("unknown event: " + line);
			break;
		}
	}

	static float Number(string text) {
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	public override string ToString() {
		Color32 ballColor = ball == null ? new Color32() : (Color32)ball.GetComponent<SpriteRenderer>().color;
		return string.Format(CultureInfo.InvariantCulture, "score {0} balls {1} level balls {2} popup \"{3}\" alpha {4:0.00} velocity {5:0.##} {6:0.##} ball {7} {8} {9} {10} sound {11} destroyed {12}",
			gameController.scoreText.text, gameController.ballCounter, gameController.ballCounterForLevel,
			cup.pointMesh.text, cup.pointMesh.color.a, cup.GetComponent<Rigidbody2D>().velocity.x, cup.GetComponent<Rigidbody2D>().velocity.y,
			ball?.tag ?? "-", ballColor.r, ballColor.g, ballColor.b, cup.GetComponent<AudioSource>().plays > 0 ? "played" : "silent", cup.gameObject.destroyed ? "yes" : "no");
	}
}
