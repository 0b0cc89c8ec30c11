// The start: builds the main scene by code, as the scene file would hold it (scenes are not part of the source),
// and runs the game with the moves typed on standard input, one a line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Game
{
	/// <summary>
	/// Prefabs go on this layer, and the mask given to the atom, pulse and electron is 1 &lt;&lt; 8
	/// = 256, so the two must stay in step.
	/// </summary>
	private const int objectsLayer = 8;
	private static readonly string[] moves = { "wait", "any", "left", "right", "up", "down" };

	public static void Main()
	{
		Load();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			int frames = 1;
			// An empty line, an unknown move or a count that is not a whole number prints the
			// usage; words after the second are ignored.
			if (words.Length == 0 || !moves.Contains(words[0]) || words.Length > 1 && !int.TryParse(words[1], out frames))
			{
				Console.WriteLine("moves: wait N, any, left N, right N, up N, down N (the key held for N frames, 1 if not given)");
				continue;
			}
			// "wait" holds no key; "any" is held as a key that sets Input.anyKey but moves no
			// axis.
			Play(words[0] == "wait" ? null : words[0], frames);
			Console.WriteLine(Screen());
		}
	}

	// loads scene 0, the main scene, as the Unity player does when the game starts
	public static void Load()
	{
		// The builder is registered only once, so calling Load again reloads scene 0 without
		// adding a second copy.
		if (SceneManager.scenes.Count == 0)
			SceneManager.scenes.Add(BuildMainScene);
		SceneManager.LoadScene(0);
		PlayerLoop.Frame();
	}

	// holds the key (null for none) for the frames, then lets it go
	public static void Play(string key, int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			Input.key = key;
			PlayerLoop.Frame();
		}
		// With zero or negative frames no frame runs; the key is released either way.
		Input.key = null;
	}

	private static string Screen()
	{
		// Labels faded to zero alpha are left out.
		IEnumerable<string> texts = Object.FindObjectsOfType<Text>().Where(t => t.alpha > 0f).Select(t => t.text);
		// First throws if no active image is named "EnergyBar"; inactive objects are not searched.
		Image energyBar = Object.FindObjectsOfType<Image>().First(i => i.gameObject.name == "EnergyBar");
		IEnumerable<string> objects = Object.FindObjectsOfType<BaseObject>().Select(o => "\n  " + o.gameObject.tag + " " + o.transform.position);
		// Indexing [0] throws when no active EletronStats is left.
		return $"time {Time.time:F2} | {string.Join(" | ", texts)} | energy {energyBar.fillAmount:F1} | electron {Object.FindObjectsOfType<EletronStats>()[0].transform.position}"
			+ string.Concat(objects);
	}

	private static void BuildMainScene()
	{
		LayerMask objects = 1 << objectsLayer;
		Text scoreText = Label("ScoreText", "0"), lifeText = Label("LifeText", "10");
		Image energyBar = Add<Image>("EnergyBar");
		UIManager uiManager = Add<UIManager>("UIManager");
		Score score = Add<Score>("Score");
		ObjectsManager objectsManager = Add<ObjectsManager>("ObjectsManager");
		GameController gameController = Add<GameController>("GameController");
		GameOver gameOver = Add<GameOver>("GameOver");
		StartScreen startScreen = Add<StartScreen>("StartScreen");
		Atom atom = Add<Atom>("Atom");
		AtomStats atomStats = atom.gameObject.AddComponent<AtomStats>();
		AudioSource atomAudio = atom.gameObject.AddComponent<AudioSource>();
		AtomExplode nucleus = Add<AtomExplode>("Nucleus", atom.transform);
		Eletron eletron = Add<Eletron>("EletronPivot");
		Pulse pulse = eletron.gameObject.AddComponent<Pulse>();
		AudioSource eletronAudio = eletron.gameObject.AddComponent<AudioSource>();
		EletronStats eletronStats = Add<EletronStats>("Eletron", eletron.transform);
		// Parented first, so this world position becomes an offset of 5 units to the right of the
		// pivot at the origin.
		eletronStats.transform.position = new Vector3(5f, 0f, 0f);
		SpriteRenderer[] rings = { Add<SpriteRenderer>("Ring1"), Add<SpriteRenderer>("Ring2"), Add<SpriteRenderer>("Ring3") };
		rings[1].color = rings[2].color = new Color(1f, 1f, 1f, 0.3f);
		Add<DontDestroy>("Music").gameObject.AddComponent<AudioSource>();

		Set(uiManager, "scoreText", scoreText, "atomLifeText", lifeText, "energyBar", energyBar);
		Set(score, "uiManager", uiManager);
		// Kept disabled so its spawn-time decay runs only after StartObjectsManager turns it on.
		objectsManager.enabled = false;
		// The index lists start as { 0 }, so only small objects spawn until AddIndex adds other
		// sizes.
		Set(objectsManager, "energy", new[] { Prefab<BaseObject>("SmallEnergy", "Energy", 0, 2f), Prefab<BaseObject>("MedEnergy", "Energy", 1, 2f) },
			"gamaRay", new[] { Prefab<GamaRayObject>("SmallGamaRay", "GamaRay", 0, 3f), Prefab<GamaRayObject>("MedGamaRay", "GamaRay", 1, 3f), Prefab<GamaRayObject>("BigGamaRay", "GamaRay", 2, 3f) },
			"objectsParent", new GameObject("Objects").transform, "energyIndexList", new List<int> { 0 }, "gamaIndexList", new List<int> { 0 },
			"timeEnergyFrequencyDecay", 0.01f, "timeGamaFrequencyDecay", 0.01f);
		Set(gameController, "objectsManager", objectsManager, "score", score, "gameOver", gameOver);
		Set(gameOver, "blackPanel", Add<Image>("BlackPanel"), "gameOverText", Label("GameOverText", "Game Over"), "scoreText", Label("FinalScoreText", ""),
			"pressAnyKey", Label("PressAnyKeyText", "Press any key"), "score", score);
		Set(startScreen, "text", Label("StartText", "Press any key to start", startScreen.transform), "image", Add<Image>("StartBackground", startScreen.transform),
			"gameController", gameController);
		Set(atom, "objectsLayer", objects, "objectsManager", objectsManager, "atomStats", atomStats, "score", score, "audioSource", atomAudio,
			"badHit", Clips("BadHit", 3), "goodHit", Clips("GoodHit", 2));
		Set(atomStats, "uiManager", uiManager, "gameController", gameController, "particleExplode", Add<ParticleSystem>("Explosion", atom.transform),
			"damageTextures", Enumerable.Range(0, 6).Select(i => new Texture { name = "Damage" + i }).ToArray(), "nucleoMat", new Material { name = "Nucleus" },
			"atomExplode", nucleus, "atom", atom, "explodeClip", Clip("Explode"));
		Transform[] pieces = new Transform[4];
		for (int i = 0; i < pieces.Length; i++)
		{
			pieces[i] = new GameObject("Piece" + i).transform;
			// Four pieces 0.3 from the nucleus, one on each axis: i = 1 gives (0, 0.3, 0), up to
			// float rounding. They are placed before SetParent, which keeps world position.
			pieces[i].position = new Vector3(Mathf.Cos(i * Mathf.Deg2Rad * 90f), Mathf.Sin(i * Mathf.Deg2Rad * 90f), 0f) * 0.3f;
			pieces[i].SetParent(nucleus.transform);
		}
		Set(nucleus, "pieces", pieces);
		Set(eletron, "eletron", eletronStats.gameObject, "eletronStats", eletronStats, "pulse", pulse, "spriteRings", rings, "audioSource", eletronAudio,
			"jumpIn", Clip("JumpIn"), "jumpOut", Clip("JumpOut"));
		Set(pulse, "objectsLayer", objects, "particle", Add<ParticleSystem>("PulseParticles", eletron.transform), "audioSource", eletronAudio,
			"pulse", Clip("Pulse"), "pushedObjectClip", Clip("Pushed"));
		Set(eletronStats, "objectsLayer", objects, "radius", 0.7f, "uiManager", uiManager, "score", score, "audioSource", eletronAudio,
			"energyAbsorbClip", Clip("EnergyAbsorb"), "gamaAbsorbClip", Clip("GamaAbsorb"));
	}

	private static T Add<T>(string name, Transform parent = null) where T : Component, new()
	{
		var gameObject = new GameObject(name);
		gameObject.transform.SetParent(parent);
		return gameObject.AddComponent<T>();
	}

	private static Text Label(string name, string text, Transform parent = null)
	{
		Text label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	// a prefab: kept inactive, out of play, for the objects manager to clone
	private static GameObject Prefab<T>(string name, string tag, int type, float speed) where T : BaseObject, new()
	{
		T prefab = Add<T>(name);
		Set(prefab, "type", type, "speed", speed);
		prefab.gameObject.tag = tag;
		// Clones keep this layer, and the physics masks must include it to find them.
		prefab.gameObject.layer = objectsLayer;
		prefab.gameObject.AddComponent<CircleCollider2D>();
		// While inactive, the prefab is skipped by FindObjectsOfType, so physics queries and the
		// screen dump leave it out.
		prefab.gameObject.SetActive(false);
		return prefab.gameObject;
	}

	// blank placeholders for the sounds
	private static AudioClip Clip(string name) => new AudioClip { name = name };

	private static AudioClip[] Clips(string name, int count) => Enumerable.Range(0, count).Select(i => Clip(name + i)).ToArray();

	// sets serialized fields, private ones too, as Unity's scene loader does: name, value, name, value, ...
	public static void Set(object target, params object[] fields)
	{
		// Arguments come in name-value pairs; an odd count throws IndexOutOfRangeException on the
		// missing value.
		for (int i = 0; i < fields.Length; i += 2)
		{
			FieldInfo field = null;
			// Walks up the base types, since GetField on a derived type does not return a base
			// class's private field, such as BaseObject.type on GamaRayObject. An unknown name
			// runs past object and throws NullReferenceException.
			for (Type type = target.GetType(); field == null; type = type.BaseType)
				field = type.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			field.SetValue(target, fields[i + 1]);
		}
	}
}
