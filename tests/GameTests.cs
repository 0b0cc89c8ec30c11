using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// the engine stand-in has one world: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the main scene with the start's own method and drives it frame by frame with typed keys.
public class GameTests
{
	private static T Find<T>(string name) where T : Component => Object.FindObjectsOfType<T>(true).First(c => c.gameObject.name == name);

	private static int ScoreValue => Find<Score>("Score").ScoreValue;

	// the main scene, a key, and the 2.5 s the start screen takes to start the game
	private static void StartGame()
	{
		Game.Load();
		Game.Play("any", 1);
		Game.Play(null, 130);
	}

	// an object from the pools, put in play at the position
	private static BaseObject Pooled(string tag, int type, Vector3 position)
	{
		BaseObject pooled = Object.FindObjectsOfType<BaseObject>(true).Last(o => o.CompareTag(tag) && o.Type == type && !o.gameObject.activeSelf);
		pooled.gameObject.SetActive(true);
		pooled.transform.position = position;
		return pooled;
	}

	private static void HitNucleus(int times)
	{
		for (int i = 0; i < times; i++)
		{
			Pooled("GamaRay", 0, new Vector3(0.1f, 0f, 0f));
			Game.Play(null, 1);
		}
	}

	[Fact]
	public void StartScreenBlinksUntilAKeyStartsTheGame()
	{
		Game.Load();
		Text prompt = Find<Text>("StartText");
		Game.Play(null, 10);
		Assert.Equal(0f, prompt.alpha);
		Game.Play(null, 50);
		Assert.Equal(1f, prompt.alpha);
		Game.Play(null, 200);
		Assert.Equal(0, ScoreValue);
		Assert.Empty(Object.FindObjectsOfType<BaseObject>());

		Game.Play("any", 1);
		Game.Play(null, 130);
		Assert.False(prompt.gameObject.activeInHierarchy);
		Assert.True(ScoreValue > 0);
		Assert.NotEmpty(Object.FindObjectsOfType<BaseObject>());
	}

	[Fact]
	public void ScoreCountsTenEverySecondUntilGameOver()
	{
		StartGame();
		int score = ScoreValue;
		Game.Play(null, 50);
		Assert.Equal(score + 10, ScoreValue);
		Assert.Equal(ScoreValue.ToString(), Find<Text>("ScoreText").text);

		HitNucleus(10);
		score = ScoreValue;
		Game.Play(null, 200);
		Assert.Equal(score, ScoreValue);
	}

	[Fact]
	public void ObjectsComeInFromTheRimAndAFullPoolGrows()
	{
		Game.Load();
		BaseObject[] pool = Object.FindObjectsOfType<BaseObject>(true).Where(o => o.gameObject.name == "SmallEnergy(Clone)").ToArray();
		foreach (BaseObject inUse in pool)
		{
			inUse.gameObject.SetActive(true);
			inUse.transform.position = new Vector3(100f, 0f, 0f);
		}
		Game.Play("any", 1);
		Game.Play(null, 130);
		void ComesIn(BaseObject comer)
		{
			Vector3 start = comer.transform.position;
			Assert.InRange(start.magnitude, 15.5f, 16f);
			Game.Play(null, 10);
			Assert.True(comer.transform.position.magnitude < start.magnitude - 0.3f);
			Assert.True((comer.transform.position.normalized - start.normalized).magnitude < 0.001f);
		}

		ComesIn(Object.FindObjectsOfType<BaseObject>().Single(o => !pool.Contains(o)));
		GamaRayObject ray = null;
		for (int i = 0; i < 700 && ray == null; i++)
		{
			Game.Play(null, 1);
			ray = Object.FindObjectsOfType<GamaRayObject>().FirstOrDefault();
		}
		ComesIn(ray);
	}

	[Fact]
	public void ArrowsTurnTheElectronAndJumpItOutOnce()
	{
		Game.Load();
		EletronStats eletron = Find<EletronStats>("Eletron");
		Game.Play("left", 10);
		Assert.Equal(40f, System.MathF.Atan2(eletron.transform.position.y, eletron.transform.position.x) / Mathf.Deg2Rad, 2);
		Game.Play("right", 10);
		Assert.Equal(0f, eletron.transform.position.y, 3);

		eletron.IncreaseEnergy(4);
		Game.Play("up", 3);
		Assert.Equal(8.15f, eletron.transform.position.magnitude, 3);
		Assert.Equal(3, eletron.Energy);
		Assert.Equal(0.3f, Find<SpriteRenderer>("Ring1").color.a);
		Assert.Equal(1f, Find<SpriteRenderer>("Ring2").color.a);
	}

	[Fact]
	public void JumpsNeedEnergyAndStayWithinTheThreeOrbits()
	{
		Game.Load();
		EletronStats eletron = Find<EletronStats>("Eletron");
		void Jump(string key, float radius, int energy)
		{
			Game.Play(key, 1);
			Game.Play(null, 1);
			Assert.Equal(radius, eletron.transform.position.magnitude, 3);
			Assert.Equal(energy, eletron.Energy);
		}

		eletron.IncreaseEnergy(1);
		Jump("up", 5f, 1);
		eletron.IncreaseEnergy(5);
		Jump("up", 8.15f, 5);
		Jump("up", 11.3f, 4);
		Jump("up", 11.3f, 4);
		Jump("down", 8.15f, 3);
		Jump("down", 5f, 1);
		Jump("down", 5f, 1);
		eletron.IncreaseEnergy(1);
		Jump("up", 8.15f, 1);
		Jump("down", 8.15f, 1);
	}

	[Fact]
	public void AJumpPulsesNearGammaRaysAwayAtTheirOwnSpeed()
	{
		Game.Load();
		BaseObject ray = Pooled("GamaRay", 0, new Vector3(0f, 3f, 0f));
		ray.SetDirection(new Vector3(0f, -1f, 0f));
		Game.Play(null, 1);
		float step = 3f - ray.transform.position.y;

		Find<EletronStats>("Eletron").IncreaseEnergy(2);
		Game.Play("up", 1);
		float y = ray.transform.position.y;
		Game.Play(null, 1);
		Assert.Equal(step, ray.transform.position.y - y, 4);
	}

	[Fact]
	public void TheElectronCatchesEnergyAndGammaRays()
	{
		StartGame();
		EletronStats eletron = Find<EletronStats>("Eletron");
		void Catch(string tag, int type, int energy, int score)
		{
			int before = ScoreValue;
			BaseObject caught = Pooled(tag, type, eletron.transform.position);
			Game.Play(null, 1);
			Assert.False(caught.gameObject.activeSelf);
			Assert.Equal(energy, eletron.Energy);
			Assert.Equal(before + score, ScoreValue);
		}

		Catch("Energy", 0, 1, 50);
		Catch("Energy", 1, 3, 50);
		eletron.IncreaseEnergy(6);
		Catch("Energy", 1, 10, 50);
		Catch("GamaRay", 2, 9, -100);
		eletron.IncreaseEnergy(-9);
		Catch("GamaRay", 0, 0, -100);
	}

	[Fact]
	public void TheNucleusLosesALifeToAGammaRayAndGainsScoreFromEnergy()
	{
		StartGame();
		Material nucleus = (Material)typeof(AtomStats).GetField("nucleoMat", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Find<AtomStats>("Atom"));
		Pooled("GamaRay", 1, new Vector3(0.1f, 0f, 0f));
		Game.Play(null, 1);
		Assert.Equal("9", Find<Text>("LifeText").text);
		Assert.Equal("Damage4", nucleus.mainTexture.name);
		GamaRayObject emitted = Object.FindObjectsOfType<GamaRayObject>().Single();
		Assert.Equal(1, emitted.Type);
		Assert.Equal(2f, emitted.transform.position.magnitude, 3);
		Game.Play(null, 10);
		Assert.True(emitted.transform.position.magnitude > 2.3f);

		int score = ScoreValue;
		Pooled("Energy", 0, new Vector3(0.1f, 0f, 0f));
		Game.Play(null, 1);
		Assert.Equal(score + 50, ScoreValue);

		BaseObject ray = Pooled("GamaRay", 2, new Vector3(29.9f, 0f, 0f));
		ray.SetDirection(new Vector3(1f, 0f, 0f));
		Game.Play(null, 1);
		Assert.True(ray.gameObject.activeSelf);
		Game.Play(null, 1);
		Assert.False(ray.gameObject.activeSelf);
	}

	[Fact]
	public void AtNoLifeTheAtomExplodesAndAKeyBringsBackTheStartScreen()
	{
		StartGame();
		Transform piece = Find<Transform>("Piece0");
		float distance = piece.localPosition.magnitude;
		HitNucleus(10);
		BaseObject[] inPlay = Object.FindObjectsOfType<BaseObject>();
		Game.Play(null, 600);
		Assert.True(piece.localPosition.magnitude > distance + 10f);
		Assert.All(Object.FindObjectsOfType<BaseObject>(), o => Assert.Contains(o, inPlay));
		Assert.Equal(1f, Find<Text>("GameOverText").alpha);
		Assert.Equal(1f, Find<Text>("FinalScoreText").alpha);
		Assert.Equal("Score: " + ScoreValue, Find<Text>("FinalScoreText").text);

		Game.Play("any", 1);
		Assert.True(Find<StartScreen>("StartScreen").gameObject.activeInHierarchy);
		Assert.Equal(0, ScoreValue);
		Assert.Equal("10", Find<Text>("LifeText").text);
	}

	[Fact]
	public void TheMusicOutlivesAReloadAlone()
	{
		Game.Load();
		Game.Load();
		Assert.Single(Object.FindObjectsOfType<DontDestroy>());
	}

	[Fact]
	public void LookTurnsItsObjectToFaceThePoint()
	{
		LookAt look = new GameObject("Looker").AddComponent<LookAt>();
		look.Look(new Vector3(2f, 3f, 6f));
		Vector3 forward = look.transform.rotation * new Vector3(0f, 0f, 1f);
		Assert.Equal(2f / 7f, forward.x, 3);
		Assert.Equal(3f / 7f, forward.y, 3);
		Assert.Equal(6f / 7f, forward.z, 3);
	}
}
