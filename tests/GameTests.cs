// One short test a job of the game, through the scenes that the start (example/) builds and clicks.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this reset runs before every test; clearing
	/// Engine.quit keeps a Quit from one test out of the next.
	/// </summary>
	public GameTests ()
	{
		PlayerPrefs.DeleteAll ();
		Engine.quit = false;
		Application.platform = RuntimePlatform.Android;
		Program.Setup ();
		Open ("Home");
	}

	static GameManager Game { get { return SingletonMono<GameManager>.instance; } }
	/// <summary>
	/// Music state is read from the text Program.Screen renders, not from an AudioSource.
	/// </summary>
	static bool Music { get { return Program.Screen ().Contains ("music plays"); } }

	static void Open (string scene)
	{
		Application.LoadLevel (scene);
		// Half a second of frames lets the new scene start up before the test reads it.
		Engine.Run (0.5f);
	}

	static void Click (string button)
	{
		// Program.Type returns false when no button of that name is on screen; the name becomes
		// the failure message.
		Assert.True (Program.Type (button), button);
		Engine.Run (0.5f);
	}

	/// <summary>
	/// First throws when nothing has the name, while Child returns null for a missing child, which
	/// the tests check with Assert.Null.
	/// </summary>
	static GameObject Find (string name) { return Engine.objects.First (g => g.name == name); }
	static Transform Child (string parent, string name) { return Find (parent).transform.FindChild (name); }
	static string Sprite (string name) { return Find (name).GetComponent<Image> ().sprite.name; }
	static string Label (string name) { return Find (name).GetComponent<Text> ().text; }
	/// <summary>
	/// The lower-cased Loai name is the string the tests use for an animal's button and its dice
	/// sprite, e.g. Loai.Bau gives "bau".
	/// </summary>
	static string Animal (int loai) { return ((Loai)loai).ToString ().ToLower (); }

	[Fact]
	public void HomeShowsSavedMoneyAndMute ()
	{
		// With nothing saved, Home shows a balance of 500.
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
	public void SoundTogglesAndSavesMute ()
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
	public void RateUsCoverPaysOnlyOnAgree ()
	{
		Click ("FiveStar");
		Assert.True (Find ("cover").activeSelf);
		// Agree adds 1000 (500 to 1500) and saves it; Remind and Cancel only close the cover.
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
	public void NavigationBackKeyAndQuit ()
	{
		foreach (string button in new[] { "Play", "Home", "LeaderBoard", "Home", "Play" }) {
			Click (button);
			// "Play" opens the scene "Main"; the other buttons open the scene with their own name.
			Assert.Equal (button == "Play" ? "Main" : button, Application.loadedLevelName);
		}
		Click ("escape");
		Assert.Equal ("Home", Application.loadedLevelName);
		// On Android escape leaves Main for Home; on LinuxPlayer it stays in Main.
		Application.platform = RuntimePlatform.LinuxPlayer;
		Click ("Play");
		Click ("escape");
		Assert.Equal ("Main", Application.loadedLevelName);
		Click ("Home");
		Click ("Quit");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void LeaderBoardMusicUnlessMutedAndHome ()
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
	public void ListIsHeldBetweenItsLimits ()
	{
		Click ("LeaderBoard");
		// The list's x is clamped to -104..180: -500 stops at -104, +1000 stops at 180, and -100
		// from 180 gives 80.
		Click ("drag -500");
		Assert.Equal (-104f, Find ("list").transform.localPosition.x);
		Click ("drag 1000");
		Assert.Equal (180f, Find ("list").transform.localPosition.x);
		Click ("drag -100");
		Assert.Equal (80f, Find ("list").transform.localPosition.x);
	}

	[Fact]
	public void MainOpensWithMoneyDiceMessageAndAds ()
	{
		// The AdMob stub writes to the console, so capturing it shows the banner and interstitial
		// calls.
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		// A saved balance of 10 opens Main at 500, while 11 is shown as it is.
		PlayerPrefs.SetInt ("money", 10);
		Click ("Play");
		Assert.Contains ("AdMob: banner", output.ToString ());
		Assert.Contains ("AdMob: interstitial", output.ToString ());
		Assert.True (Music);
		Assert.Equal ("500", Label ("lbMoney"));
		Assert.Equal (Animal (Game.kq1), Sprite ("xingau1"));
		Assert.Equal (Animal (Game.kq2), Sprite ("xingau2"));
		Assert.Equal (Animal (Game.kq3), Sprite ("xingau3"));
		Assert.Equal ("Nhấn xốc để bắt đầu", Label ("text"));
		Assert.True (Find ("thongbao").activeSelf);
		Engine.Run (1.1f);
		Assert.False (Find ("thongbao").activeSelf);
		PlayerPrefs.SetInt ("money", 11);
		Click ("Home");
		Click ("Play");
		Assert.Equal ("11", Label ("lbMoney"));
	}

	[Fact]
	public void ShakeClearsTheBoardAndDrawsUnderTheLid ()
	{
		Click ("Play");
		Click ("Xoc");
		Click ("bau");
		Click ("5k");
		Click ("cua");
		Click ("Mo");
		// Typing without running frames checks the state during the shake: Xoc hidden, Mo shown,
		// total reset to 0.
		Program.Type ("Xoc");
		Assert.False (Find ("Xoc").activeSelf);
		Assert.True (Find ("Mo").activeSelf);
		Assert.Equal ("0", Label ("lbTotalScore"));
		Engine.Run (0.5f);
		// After 0.5 s the lid "up" sits at the "mo" position and every "tien" chip is gone.
		Assert.Equal (Find ("mo").transform.localPosition, Find ("up").transform.localPosition);
		Assert.DoesNotContain (Engine.objects, g => g.name.StartsWith ("tien"));
		Assert.Equal (Animal (Game.kq1), Sprite ("xingau1"));
		Assert.Equal (Animal (Game.kq2), Sprite ("xingau2"));
		Assert.Equal (Animal (Game.kq3), Sprite ("xingau3"));
	}

	[Fact]
	public void BetsAddUpOnTheAnimalsChip ()
	{
		Click ("Play");
		Click ("bau");
		// A bet before the shake leaves no cover child on the animal.
		Assert.Null (Child ("bau", "cover"));
		Click ("Xoc");
		Click ("bau");
		Assert.NotNull (Child ("bau", "cover"));
		Assert.Equal (Find ("Xoc").transform.localPosition, Find ("bartien").transform.localPosition);
		Click ("5k");
		Click ("10k");
		Assert.Equal ("15", Child ("bau", "tien").FindChild ("money").GetComponent<Text> ().text);
		// 5k plus 10k puts 15 on bau and takes it from 500, leaving 485.
		Assert.Equal ("485", Label ("lbMoney"));
		Assert.Equal ("15", Label ("lbTotalScore"));
		Assert.Equal ("5k disabled", Sprite ("5k"));
		Assert.Equal ("10k pressed", Sprite ("10k"));
		Click ("CloseBarTien");
		Assert.Equal (-400f, Find ("bartien").transform.localPosition.y);
	}

	[Fact]
	public void BetsOverTheMoneyOrOver80TakeNothing ()
	{
		PlayerPrefs.SetInt ("money", 100);
		Click ("Play");
		Click ("Xoc");
		Click ("ga");
		Click ("40k");
		Click ("40k");
		// Two 40k chips reach 80 on one animal with 20 left, so the 1k chip is refused with the
		// notice and nothing is taken.
		Click ("1k");
		Assert.Equal ("Đã cược tối đa", Label ("text"));
		Assert.Equal ("20", Label ("lbMoney"));
		Assert.Equal ("80", Label ("lbTotalScore"));
		// This notice is still shown 1.6 s after the click and gone by 2.1 s.
		Engine.Run (1.1f);
		Assert.True (Find ("thongbao").activeSelf);
		Engine.Run (0.5f);
		Assert.False (Find ("thongbao").activeSelf);
		// 40k against a balance of 20 is refused and the chip on ga stays at 80.
		Click ("40k");
		Assert.Equal ("Bạn không đủ tiền", Label ("text"));
		Assert.Equal ("20", Label ("lbMoney"));
		Assert.Equal ("80", Child ("ga", "tien").FindChild ("money").GetComponent<Text> ().text);
		Engine.Run (1.1f);
		Assert.False (Find ("thongbao").activeSelf);
		Game.kq1 = Game.kq2 = Game.kq3 = (int)Loai.Bau;
		Click ("Mo");
		Click ("Xoc");
		Click ("40k");
		Click ("bau");
		Assert.True (Find ("thongbao").activeSelf);
		Assert.Equal ("20", Label ("lbMoney"));
		Assert.Null (Child ("bau", "tien"));
	}

	[Fact]
	public void OpenPaysTheShownAnimalAndTakesTheOthers ()
	{
		Click ("Play");
		// Clicking Mo before any frame has run leaves Mo shown.
		Program.Type ("Xoc");
		Program.Type ("Mo");
		Assert.True (Find ("Mo").activeSelf);
		Engine.Run (0.5f);
		Click ("bau");
		Click ("5k");
		Click ("cua");
		// Two bau and one tom: 500 minus two stakes of 5 is 490, the bau stake returns with 10 won
		// (5 per die), giving 505; the cua stake is lost.
		Game.kq1 = Game.kq2 = (int)Loai.Bau;
		Game.kq3 = (int)Loai.Tom;
		Click ("Mo");
		Assert.Equal ("505", Label ("lbMoney"));
		Assert.Equal (505, PlayerPrefs.GetInt ("money", 0));
		Transform payout = Child ("bau", "tien1");
		Assert.Equal ("10", payout.FindChild ("money").GetComponent<Text> ().text);
		// The payout chip is drawn with sorting order 11.
		Assert.Equal (11, payout.GetComponent<Canvas> ().sortingOrder);
		Assert.Equal (Child ("mo", "anchor3").localPosition, Child ("mo", "tien").localPosition);
		Assert.Null (Child ("cua", "tien"));
		Assert.True (Find ("Xoc").activeSelf);
		Assert.Equal (400f, Find ("up").transform.localPosition.y);
	}

	[Fact]
	public void EachAnimalIsPaidWhenADieShowsIt ()
	{
		Click ("Play");
		for (int loai = 1; loai <= 6; loai++) {
			Click ("Xoc");
			Click (Animal (loai));
			Click ("1k");
			Game.kq1 = loai;
			// The other two dice show the next animal, so exactly one die pays: each round nets
			// +1, giving 500 + loai.
			Game.kq2 = Game.kq3 = loai % 6 + 1;
			Click ("Mo");
			Assert.Equal (500 + loai + "", Label ("lbMoney"));
			Assert.NotNull (Child (Animal (loai), "tien1"));
		}
	}

	[Fact]
	public void MainSoundTogglesTheMusic ()
	{
		Click ("Play");
		Click ("sound");
		Assert.Equal (1, PlayerPrefs.GetInt ("mute", 0));
		Assert.Equal ("mute", Sprite ("sound"));
		Assert.False (Music);
		Click ("sound");
		Assert.Equal ("sound", Sprite ("sound"));
		Assert.True (Music);
	}

	[Fact]
	public void CancelRuleHidesTheRules ()
	{
		Click ("Play");
		Assert.True (Find ("luatchoi").activeSelf);
		Click ("CancelRule");
		Assert.False (Find ("luatchoi").activeSelf);
	}

	[Fact]
	public void HousePickLeavesTheAnimalOutForItsRounds ()
	{
		Click ("Play");
		Click ("CancelRule");
		Click ("KoCa");
		// The house pick keeps Ca off the dice for two rounds; over the next 20 rounds it must
		// show at least once.
		Click ("Next2Vong");
		bool shown = false;
		for (int round = 0; round < 22; round++) {
			Click ("Xoc");
			bool showsCa = new[] { Game.kq1, Game.kq2, Game.kq3 }.Contains ((int)Loai.Ca);
			Assert.False (round < 2 && showsCa);
			shown |= showsCa;
			Click ("Mo");
		}
		Assert.True (shown);
		for (int loai = 1; loai <= 6; loai++) {
			for (int round = 0; round < 10; round++) {
				// Each animal is then left out for one round, ten times over.
				Click ("Ko" + (Loai)loai);
				Click ("Next1Vong");
				Click ("Xoc");
				Assert.DoesNotContain (loai, new[] { Game.kq1, Game.kq2, Game.kq3 });
				Click ("Mo");
			}
		}
	}
}
