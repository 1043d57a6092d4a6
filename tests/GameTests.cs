// One short test a job of the game (../shared/JOBS.md), through the scenes that the start (example/) builds and clicks.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	public GameTests ()
	{
		PlayerPrefs.DeleteAll ();
		Engine.quit = false;
		Application.platform = RuntimePlatform.Android;
		Program.Setup ();
		Open ("Home");
	}

	static GameManager Game { get { return SingletonMono<GameManager>.instance; } }
	static bool Music { get { return Program.Screen ().Contains ("music plays"); } }

	static void Open (string scene)
	{
		Application.LoadLevel (scene);
		Engine.Run (0.5f);
	}

	static void Click (string button)
	{
		Assert.True (Program.Type (button), button);
		Engine.Run (0.5f);
	}

	static GameObject Find (string name) { return Engine.objects.First (g => g.name == name); }
	static Transform Child (string parent, string name) { return Find (parent).transform.FindChild (name); }
	static string Sprite (string name) { return Find (name).GetComponent<Image> ().sprite.name; }
	static string Label (string name) { return Find (name).GetComponent<Text> ().text; }
	static string Animal (int loai) { return ((Loai)loai).ToString ().ToLower (); }

	[Fact]
	public void H1_HomeShowsSavedMoneyAndMute ()
	{
		Assert.Equal ("500", Label ("lbMoney"));
		Assert.False (Find ("cover").activeSelf);
		Assert.True (Music);
		Assert.Equal ("sound", Sprite ("sound"));
		PlayerPrefs.SetInt ("money", 730);
		PlayerPrefs.SetInt ("mute", 1);
		Open ("Home");
		Assert.Equal ("730", Label ("lbMoney"));
		Assert.False (Music);
		Assert.Equal ("mute", Sprite ("sound"));
	}

	[Fact]
	public void H2_SoundTogglesAndSavesMute ()
	{
		Click ("sound");
		Assert.Equal (1, PlayerPrefs.GetInt ("mute", 0));
		Assert.Equal ("mute", Sprite ("sound"));
		Assert.False (Music);
		Click ("sound");
		Assert.Equal (0, PlayerPrefs.GetInt ("mute", 1));
		Assert.Equal ("sound", Sprite ("sound"));
		Assert.True (Music);
	}

	[Fact]
	public void H3_RateUsCoverPaysOnlyOnAgree ()
	{
		Click ("FiveStar");
		Assert.True (Find ("cover").activeSelf);
		Click ("Agree");
		Assert.Equal ("1500", Label ("lbMoney"));
		Assert.Equal (1500, PlayerPrefs.GetInt ("money", 0));
		Assert.False (Find ("cover").activeSelf);
		foreach (string button in new[] { "Remind", "Cancel" }) {
			Click ("FiveStar");
			Click (button);
			Assert.False (Find ("cover").activeSelf);
		}
		Assert.Equal ("1500", Label ("lbMoney"));
	}

	[Fact]
	public void H4_NavigationBackKeyAndQuit ()
	{
		foreach (string button in new[] { "Play", "Home", "LeaderBoard", "Home", "Play" }) {
			Click (button);
			Assert.Equal (button == "Play" ? "Main" : button, Application.loadedLevelName);
		}
		Click ("escape");
		Assert.Equal ("Home", Application.loadedLevelName);
		Application.platform = RuntimePlatform.LinuxPlayer;
		Click ("Play");
		Click ("escape");
		Assert.Equal ("Main", Application.loadedLevelName);
		Click ("Home");
		Click ("Quit");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void L1_LeaderBoardMusicUnlessMutedAndHome ()
	{
		Click ("LeaderBoard");
		Assert.True (Music);
		Click ("Home");
		Click ("sound");
		Click ("LeaderBoard");
		Assert.False (Music);
		Click ("Home");
		Assert.Equal ("Home", Application.loadedLevelName);
	}

	[Fact]
	public void L2_ListIsHeldBetweenItsLimits ()
	{
		Click ("LeaderBoard");
		Click ("drag -500");
		Assert.Equal (-104f, Find ("list").transform.localPosition.x);
		Click ("drag 1000");
		Assert.Equal (180f, Find ("list").transform.localPosition.x);
		Click ("drag -100");
		Assert.Equal (80f, Find ("list").transform.localPosition.x);
	}
}
