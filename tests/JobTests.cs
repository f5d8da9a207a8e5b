/*
 * xUnit cases that boot the host, drive it with the same text commands Program.Run reads or with
 * direct Engine.Frame calls, then check objects, PlayerPrefs and captured console output. The
 * constructor sends Console to a buffer, wipes saved preferences, restores the first-run flag and
 * calls Program.Boot, so each case begins on a freshly built main menu after one frame. Helpers
 * look objects up by name, read button and image state, and sample a value once per frame.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

// Each test starts the host afresh; the engine is static, so the tests run in turn.
public class JobTests {
	/// <summary>
	/// Collects every Console write, Debug.Log included, so cases can look for the ads, store and
	/// log lines.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public JobTests() {
		Console.SetOut(output);
		// DeleteAll also rewrites the prefs file, so values saved by an earlier case or run do not
		// carry over.
		PlayerPrefs.DeleteAll();
		GameManager.Instance.first_time = true;
		Program.Boot();
	}

	static void Run(params string[] commands) { foreach(string c in commands) Program.Run(c); }
	static GameObject Find(string name) => GameObject.Find(name);
	static T Find<T>() => UnityEngine.Object.FindObjectOfType<T>();
	static bool Enabled(string name) => Find(name).GetComponent<Button>().enabled;
	static float Alpha(string name) => Find(name).GetComponent<Image>().color.a;
	static float StripX => Find("Levels").transform.localPosition.x;
	static string Scene => Application.loadedLevelName;
	/// <summary>
	/// Runs a frame before each read; 64 frames make one second at the 1/64 s step when timeScale
	/// is 1.
	/// </summary>
	static float[] Sample(Func<float> value, int frames = 64) => Enumerable.Range(0, frames).Select(i => { Engine.Frame(); return value(); }).ToArray();
	/// <summary>
	/// Bypasses the buttons; the frame lets the new scene's scripts run Start.
	/// </summary>
	static void Load(string scene) { Application.LoadLevel(scene); Engine.Frame(); }

	[Fact]
	public void MainMenuOpensWithTimeAudioAndFirstTimeSetup() {
		AudioSource audio = Find("AudioSource").GetComponent<AudioSource>();
		foreach(bool firstTime in new[] { false, true }) {
			// Each pass spoils time scale, pause, the mobile flag and volume, so the reload must
			// put them back; only the first-time pass expects full volume and the ad set-up.
			Time.timeScale = 0;
			AudioListener.pause = true;
			GameManager.Instance.crossplatform_mobile = false;
			GameManager.Instance.first_time = firstTime;
			audio.volume = 0.3f;
			output.GetStringBuilder().Clear();
			Load("0_MainMenu");
			Assert.True(Time.timeScale == 1 && !AudioListener.pause && GameManager.Instance.crossplatform_mobile);
			Assert.Equal(firstTime ? 1 : 0.3f, audio.volume);
			Assert.Equal(firstTime, output.ToString().Contains("ads: interstitial initialised"));
		}
	}

	[Fact]
	public void ExitDialogBlocksTheMenuButtonsUntilNo() {
		GameObject dialog = Find<MainMenuScript>().exitDialouge;
		// With the dialog open, Play and RateUs leave the scene and the store untouched.
		Run("key Escape", "click Play", "click RateUs");
		Assert.True(dialog.activeSelf);
		Assert.Equal("0_MainMenu", Scene);
		Assert.DoesNotContain("store:", output.ToString());
		Run("click Yes");
		Assert.True(Application.quit);
		Run("click No", "click RateUs", "click Play");
		Assert.False(dialog.activeSelf);
		Assert.Contains("store: rate-us page opened", output.ToString());
		Assert.Equal("1_Levels", Scene);
	}

	[Fact]
	public void BackgroundMusicOutlivesSceneLoads() {
		BgSoundController music = BgSoundController.Instance;
		Run("click Play", "click Back");
		Assert.Same(music, Assert.Single(UnityEngine.Object.FindObjectsOfType<BgSoundController>()));
		Assert.Same(music, BgSoundController.Instance);
	}

	[Fact]
	public void LevelSelectFirstRunUnlocksLevelOne() {
		Run("click Play");
		Assert.True(PlayerPrefs.GetInt("Level") == 1 && PlayerPrefs.GetInt("levelConditions") == 1);
		Assert.True(Find("Lock1") == null && Find("Lock2") != null);
		Assert.True(Find("Level1").transform.localScale.x == 1.25f && StripX == 0);
	}

	[Theory]
	[InlineData(6, -800, true)]
	[InlineData(10, -1600, false)]
	public void LevelSelectOpensOnTheLastChosenLevelsPage(int chosen, float x, bool leftEnabled) {
		PlayerPrefs.SetInt("levelConditions", chosen);
		Run("click Play");
		Assert.True(Find("Level" + chosen).transform.localScale.x == 1.25f && StripX == x);
		Assert.True(Enabled("Left") == leftEnabled && Alpha("Left") == (leftEnabled ? 1 : 0.5f));
		Assert.True(Enabled("Right") && Alpha("Right") == 1);
	}

	[Fact]
	public void ArrowsPageTheStripAndStopAtTheEnds() {
		// The strip reaches -1600 after two clicks, where Left is disabled, so Program.Run drops
		// the third.
		Run("click Play", "click Left", "click Left", "click Left");
		Assert.True(StripX == -1600 && !Enabled("Left") && Alpha("Left") == 0.5f && Enabled("Right"));
		Run("click Right");
		Assert.True(StripX == -800 && Enabled("Left") && Alpha("Left") == 1 && !Enabled("Level1"));
		// 0.2 s is 13 frames; the level buttons are expected to be back on within that time.
		Run("wait 0.2");
		Assert.True(Enabled("Level1"));
		Run("click Right", "click Right");
		Assert.True(StripX == 0 && !Enabled("Right") && Alpha("Right") == 0.5f);
	}

	[Fact]
	public void PlayStartsAnUnlockedLevelOnly() {
		PlayerPrefs.SetInt("Level", 2);
		// Level 2 is the highest unlocked level; the locked Level3 is still highlighted at scale
		// 1.25, but Play shows no loading screen.
		Run("click Play", "click Level3", "click Play");
		Assert.True(Find("Level3").transform.localScale.x == 1.25f && Find("Level1").transform.localScale.x == 1);
		Assert.Null(Find("Loading"));
		Run("click Level2", "click Play", "click Play", "wait 0.9");
		Assert.True(PlayerPrefs.GetInt("levelConditions") == 2 && Find("Loading") != null);
		Assert.DoesNotContain("interstitial shown", output.ToString());
		Run("wait 0.2");
		// Splitting on the ad line gives two parts only when it appears exactly once, even though
		// Play was clicked twice.
		Assert.True(output.ToString().Split("ads: interstitial shown").Length == 2 && Scene == "1_Levels");
		Run("wait 1");
		Assert.Equal("2_GamePlay", Scene);
	}

	[Fact]
	public void BackOrEscapeReturnsToTheMenuInLandscape() {
		Screen.orientation = ScreenOrientation.Unknown;
		Run("click Play");
		Assert.Equal(ScreenOrientation.Landscape, Screen.orientation);
		Run("click Back");
		Assert.Equal("0_MainMenu", Scene);
		Run("click Play", "key Escape");
		Assert.Equal("0_MainMenu", Scene);
	}

	[Fact]
	public void MenuAnimationsSwingPulseAndBob() {
		float[] swing = Sample(() => Find("Play").transform.eulerAngles.z);
		// swing[3] is read after four frames, 4/64 s: falling from 5 at 45 degrees a second gives
		// 5 - 2.8125 = 2.1875, checked to three decimals.
		Assert.Equal(5 - 45 * 4 / 64f, swing[3], 3);
		Assert.True(swing.Min() is >= -5 and < -4.5f && swing.Max() is > 4.5f and <= 5);
		Run("click Play");
		float[] pulse = Sample(() => Find("Arrow").transform.localScale.x);
		Assert.True(pulse.Min() is >= 0.98f and < 0.981f && pulse.Max() is > 0.999f and <= 1);
		Transform down = Find("DownArrow").transform, left = Find("LeftArrow").transform;
		Assert.Equal(new Vector3(0, 2, 0), down.position);
		Run("wait 0.5");
		// By the end of the half second, the down arrow is 0.2 lower than y 2 and the left one 0.2
		// further right than x -3.
		Assert.Equal(1.8f, down.position.y, 3);
		Assert.Equal(-2.8f, left.position.x, 3);
	}

	[Fact]
	public void TextBlinksForAtMostASecondEachWay() {
		float[] alpha = Sample(() => Find("TapToPlay").GetComponent<tk2dTextMesh>().color.a, 320);
		int switches = 0, run = 0;
		for(int i = 1; i < alpha.Length; i++) {
			// run counts consecutive frames with the same alpha and resets on a change, which also
			// counts as a switch; a run above 64 frames, one second, fails.
			run = alpha[i] == alpha[i - 1] ? run + 1 : 0;
			if(run == 0) switches++;
			Assert.InRange(run, 0, 64);
		}
		// At least four changes in the five seconds sampled.
		Assert.InRange(switches, 4, 320);
	}

	[Fact]
	public void BackgroundScrollsAndRestoresItsOffset() {
		Material material = Find("Background").GetComponent<Renderer>().sharedMaterial;
		Run("wait 2.5");
		// Time.time is not reset between cases, so the expected offset is computed from it with
		// the same formula rather than fixed.
		float x = Mathf.Repeat(Time.time * Find<bgScrollling>().speed, 1);
		Assert.Equal(new Vector2(x, 0), material.GetTextureOffset("_MainTex"));
		Assert.Contains("X1 :" + x, output.ToString());
		foreach(string name in new[] { "collision", "partical1" })
			Assert.True(Find(name).GetComponent<ParticleSystem>().isPlaying && Find(name).GetComponent<Renderer>().sortingOrder == 50);
		Run("click Play");
		Assert.Equal(new Vector2(0, 0), material.GetTextureOffset("_MainTex"));
	}

	[Fact]
	public void PointsShowTheSavedCount() {
		PlayerPrefs.SetInt("Points", 7);
		// 0.1 s is 6 frames, time for the points text to show the saved 7.
		Run("wait 0.1");
		Assert.Equal(" : 7", Find("Points").GetComponent<tk2dTextMesh>().text);
	}

	[Fact]
	public void OneZombieCopySpawnsAtASpawnPoint() {
		Load("2_GamePlay");
		RandomGeneration spawner = Find<RandomGeneration>();
		// The two templates are off the scene list, so the single active Enemy collider must be
		// the one spawned copy.
		GameObject zombie = Assert.Single(UnityEngine.Object.FindObjectsOfType<Collider>(), c => c.gameObject.tag == "Enemy").gameObject;
		Assert.Contains(zombie.name, spawner.zombies.Select(z => z.name + "(Clone)"));
		Assert.Contains(zombie.transform.position, spawner.spawn_pos.Select(p => p.position));
	}

	[Fact]
	public void BombHomesOnTheZombieAndDies() {
		Load("2_GamePlay");
		NavMeshAgent agent = Find("Bomb").GetComponent<NavMeshAgent>();
		Run("wait 0.05");
		// 0.05 s rounds to 3 frames; the destination is still the origin.
		Assert.Equal(new Vector3(0, 0, 0), agent.destination);
		Run("touch Bomb BodyPart1");
		Assert.Equal(GameObject.FindGameObjectWithTag("Enemy").transform.position, agent.destination);
		Run("touch Bomb " + GameObject.FindGameObjectWithTag("Enemy").name);
		Assert.Null(Find("Bomb"));
		Load("2_GamePlay");
		// After a reload the bomb lasts its wait of 3 s: the load frame plus 186 frames is about
		// 2.92 s, still present; 6 more frames reach about 3.02 s.
		Run("wait 2.9");
		Assert.NotNull(Find("Bomb"));
		Run("wait 0.1");
		Assert.Null(Find("Bomb"));
	}

	[Fact]
	public void RagdollLosesJointsAndBodiesButKeepsColliders() {
		Load("2_GamePlay");
		GameObject player = Find("Player");
		// Joints and rigidbodies are gone from all three body parts, and their colliders are kept.
		Assert.Empty(player.GetComponentsInChildren(typeof(CharacterJoint)).Concat(player.GetComponentsInChildren(typeof(Rigidbody))));
		Assert.Equal(3, player.GetComponentsInChildren(typeof(Collider)).Length);
	}

	[Fact]
	public void MinimapFollowsThePlayerFromAbove() {
		Load("2_GamePlay");
		Transform player = Find("Player").transform;
		player.position = new Vector3(4, 7, -2);
		player.eulerAngles = new Vector3(0, 30, 0);
		Engine.Frame();
		// The camera takes the player's x and z but keeps height 50, and its yaw follows the
		// player's 30 degrees under a 90-degree pitch.
		Assert.Equal(new Vector3(4, 50, -2), Find("Minimap").transform.position);
		Assert.Equal(new Vector3(90, 30, 0), Find("Minimap").transform.eulerAngles);
	}

	[Fact]
	public void HealthFindsThePlayerAndResetsTheTimeScale() {
		Load("2_GamePlay");
		HealthScript health = Find<HealthScript>();
		// The player handler is read from a private field by reflection.
		Assert.Same(Find<vp_FPPlayerDamageHandler>(), typeof(HealthScript).GetField("m_Player_health", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(health));
		Time.timeScale = 0.25f;
		health.reset_scale();
		Assert.Equal(1, Time.timeScale);
	}
}
