/*
 * Drives the example's scenes through Program.Run's text commands and checks the drawn GUI lines,
 * the scene's objects and the stored PlayerPrefs. The constructor runs before each test,
 * restarting with seed 1 so that random draws repeat from run to run. It also clears the static
 * popped count, which the engine reset leaves alone. All engine state is static, so the assembly
 * attribute makes the tests run one at a time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the example's levels from a fresh engine and plays them with its commands.
public class GameTests
{
	public GameTests()
	{
		Program.Start(1);
		sphereController.ballonsPopped = 0;
	}

	static void Run(params string[] lines)
	{
		foreach (string line in lines)
			Program.Run(line);
	}

	/// <summary>
	/// Types the name, presses New Game! and runs 6 frames, enough for level 1 to load and its
	/// scripts to start.
	/// </summary>
	static void Play() { Run("type Ann", "click New Game!", "wait 0.1"); }

	/// <summary>
	/// First throws when no object has the component, so the test fails at that point.
	/// </summary>
	static T Find<T>() where T : Component { return Engine.scene.Select(o => o.GetComponent<T>()).First(c => c != null); }

	static GameObject[] Balloons() { return GameObject.FindGameObjectsWithTag("balloon"); }

	/// <summary>
	/// Prefabs are outside the scene and new objects are appended, so Last gives the newest shot
	/// with that name.
	/// </summary>
	static GameObject Shot(string name) { return Engine.scene.Last(o => o.name == name); }

	// Puts the first balloon just above the barrel and shoots it.
	static void Pop()
	{
		Balloons()[0].transform.position = Find<CannonShootingController>().transform.position + new Vector3(0, 2, 0);
		// Holds space for 6 frames, releases it, then gives the shot 24 frames to travel.
		Run("down space", "wait 0.1", "up space", "wait 0.4");
	}

	[Fact]
	public void MenuSavesTheNameListsTheTopFiveAndStartsLevelOne()
	{
		for (int i = 0; i < 5; i++) {
			PlayerPrefs.SetInt("HScore" + i, 10 - i);
			PlayerPrefs.SetString("HScoreName" + i, "P" + i);
		}
		Run("type Ann", "wait 0.05");
		Assert.Equal("Ann", PlayerPrefs.GetString("HScoreName"));
		// The five stored entries appear as a single label, one line per entry.
		Assert.Contains("label: Name: P0 Score: 10\nName: P1 Score: 9\nName: P2 Score: 8\nName: P3 Score: 7\nName: P4 Score: 6", Engine.drawn);
		Run("click New Game!", "wait 0.05");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void HudCountsDownAndTheLevelsAdvance()
	{
		Play();
		Run("wait 1.5");
		Assert.Equal(new[] { "label: Name Ann", "label: Time 19", "label: Score 0" }, Engine.drawn);
		Run("wait 19");
		Assert.Equal(2, Application.loadedLevel);
		Run("wait 20");
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void EndOfTheGameRecordsTheNameAndScore()
	{
		Play();
		Pop();
		Run("wait 60");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("HScore0"));
		Assert.Equal("Ann", PlayerPrefs.GetString("HScoreName0"));
		Assert.Equal(new[] { "Ann" }, PlayerPrefsX.GetStringArray("Names"));
		Assert.Equal(new[] { 1 }, PlayerPrefsX.GetIntArray("Ann"));
	}

	[Fact]
	public void HigherScorePushesLowerOnesDownAndAnEqualOneGoesBelow()
	{
		Play();
		timeController time = Find<timeController>();
		time.AddScore("a", 5);
		time.AddScore("b", 9);
		time.AddScore("c", 5);
		// A slot never written reads as an empty name and 0, hence "0".
		Assert.Equal(new[] { "b9", "a5", "c5", "0", "0" }, Enumerable.Range(0, 5).Select(i => PlayerPrefs.GetString("HScoreName" + i) + PlayerPrefs.GetInt("HScore" + i)));
	}

	[Fact]
	public void PlayerPrefsXKeepsArraysAndAnUnsetKeyIsEmpty()
	{
		PlayerPrefsX.SetStringArray("s", new[] { "x", "", "y z" });
		PlayerPrefsX.SetIntArray("i", new[] { 3, -1, 70000 });
		Assert.Equal(new[] { "x", "", "y z" }, PlayerPrefsX.GetStringArray("s"));
		Assert.Equal(new[] { 3, -1, 70000 }, PlayerPrefsX.GetIntArray("i"));
		Assert.Empty(PlayerPrefsX.GetStringArray("none"));
		Assert.Empty(PlayerPrefsX.GetIntArray("none"));
	}

	[Fact]
	public void EmptyNameRecordsNoPlayer()
	{
		PlayerPrefs.SetString("HScoreName", "");
		sphereController.ballonsPopped = 4;
		timeController.SaveScore();
		Assert.Empty(PlayerPrefsX.GetStringArray("Names"));
	}

	[Fact]
	public void CannonMovesAndWrapsAtTheEdges()
	{
		Play();
		Transform cannon = Find<CannonController>().transform;
		Run("down right", "wait 0.5");
		// Holding right for 30 frames carries the cannon past x 10, and 15 more frames bring it
		// back in from the left, below -10.
		Assert.True(cannon.position.x > 10);
		Run("wait 0.25");
		Assert.True(cannon.position.x < -10);
	}

	[Fact]
	public void BarrelTurnsAboutZ()
	{
		Play();
		Run("down up", "wait 0.5");
		Vector3 aim = Find<CannonBarrelController>().transform.rotation * Vector3.up;
		// A turn about z keeps up in the xy plane, and a positive turn carries it toward negative
		// x: 30 degrees gives about (-0.5, 0.87, 0).
		Assert.True(aim.x < -0.2f && aim.z == 0);
	}

	[Fact]
	public void LongerHoldShootsHarderAlongTheBarrelAndZBoosts()
	{
		Play();
		Run("down up", "wait 0.5", "up up", "down space", "wait 0.1", "up space", "wait 0.05");
		float weak = Shot("sphere").GetComponent<Rigidbody>().velocity.x;
		Run("down space", "wait 0.3", "up space", "wait 0.05");
		float strong = Shot("sphere").GetComponent<Rigidbody>().velocity.x;
		// Both shots go left along the turned barrel, and the three-times-longer hold more than
		// doubles the speed.
		Assert.True(weak < 0 && strong < 2 * weak);
		Run("down z", "down space", "wait 0.1", "up space", "wait 0.05");
		// The comparison is to 3 decimal places.
		Assert.Equal(weak, Shot("bulletBoost").GetComponent<Rigidbody>().velocity.x, 3);
	}

	[Fact]
	public void BalloonsAppearEveryDelayInsideTheScreen()
	{
		Play();
		GameObject first = Balloons().Single();
		Run("wait 1.8");
		Assert.DoesNotContain(Balloons(), b => b != first);
		Run("wait 0.2");
		Vector3 position = Balloons().Single(b => b != first).transform.position;
		// The bounds follow the camera's view of about ±17.8 units across and ±10 up and down.
		Assert.True(position.x > -17.8f && position.x < 17.8f && position.y > -10 && position.y < 10.5f && position.z == 5);
	}

	[Fact]
	public void BalloonSpinsRisesChangesColourDriftsFromLevelTwoAndGoesOutOfView()
	{
		Play();
		GameObject balloon = Balloons()[0];
		balloon.transform.position = new Vector3(0, 0, 5);
		Run("wait 0.5");
		Assert.True(balloon.transform.position.y > 0 && balloon.transform.rotation.z > 0 && balloon.transform.position.x == 0);
		Assert.Equal("yellow", balloon.GetComponent<Renderer>().material.name);
		balloon.transform.position = new Vector3(0, 5, 5);
		Run("wait 0.05");
		Assert.Equal("green", balloon.GetComponent<Renderer>().material.name);
		// y 12 is above the view's top edge at 10, so the renderer turns invisible in that frame.
		balloon.transform.position = new Vector3(0, 12, 5);
		Run("wait 0.05");
		Assert.DoesNotContain(balloon, Engine.scene);
		Run("wait 22");
		var before = Balloons().ToDictionary(b => b, b => b.transform.position.x);
		Run("wait 2");
		Assert.Contains(before, b => b.Key.transform.position.x < b.Value);
	}

	[Fact]
	public void NineBirdsInARowSweepLeftAndTurnAtTheEdge()
	{
		Play();
		Vector3[] birds = Engine.scene.Where(o => o.GetComponent<BirdController>() != null).Select(o => o.transform.position).ToArray();
		Assert.Equal(9, birds.Length);
		Assert.All(birds, b => Assert.Equal(birds[0].y, b.y));
		Transform row = Find<BirdGenerator>().transform;
		Run("wait 1");
		Assert.True(row.position.x < -5);
		Run("wait 2.5");
		float x = row.position.x;
		Run("wait 0.5");
		Assert.True(row.position.x > x);
	}

	[Fact]
	public void BirdRowStartedOffCentreTurnsWhenItsLastBirdReachesTheRightEdge()
	{
		Run("type Ann", "click New Game!", "wait 0.01");
		Find<BirdGenerator>().transform.position = new Vector3(5, 0, 5);
		Run("wait 4");
		Transform last = Engine.scene.Last(o => o.GetComponent<BirdController>() != null).transform;
		float right = last.position.x;
		for (int i = 0; i < 40; i++) {
			Run("wait 0.1");
			right = System.Math.Max(right, last.position.x);
		}
		// The view's right edge is at about 17.8 units, so the last bird's furthest x should land
		// near it.
		Assert.InRange(right, 17, 18.5f);
	}

	[Fact]
	public void ShotPopsABalloonAndScoresButNotABird()
	{
		Play();
		GameObject balloon = Balloons()[0];
		Pop();
		Assert.DoesNotContain(balloon, Engine.scene);
		Assert.Equal(1, sphereController.ballonsPopped);
		Assert.Contains("label: Score 1", Engine.drawn);
		// Moving the shot onto a bird makes them touch, but the bird has no balloon tag, so
		// nothing pops.
		Shot("sphere").transform.position = Find<BirdController>().transform.position;
		Run("wait 0.05");
		Assert.Equal(1, sphereController.ballonsPopped);
		Assert.NotNull(Find<BirdController>());
	}

	[Fact]
	public void ChangeLevelKeepsTheCannonAndBalloons()
	{
		Play();
		GameObject cannon = Find<CannonController>().gameObject;
		GameObject balloon = Balloons()[0];
		balloon.transform.position = new Vector3(0, 0, 5);
		// The 3 is sent as an int to every object's changeLevel.
		Run("send changeLevel 3", "wait 0.05");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Contains(cannon, Engine.scene);
		Assert.Contains(balloon, Engine.scene);
		Run("send changeLevel 2", "wait 0.05");
		Assert.Equal(2, Application.loadedLevel);
	}
}
