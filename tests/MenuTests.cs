using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests {

	static string Code (Play play, string code) {
		return play.Do("click ButtonCode", "type InputCode " + code, "click ButtonValiderCode", "wait 0.1") + play.Screen;
	}

	[Fact]
	public void CodesAreAcceptedOnceAndTheirErrorsShown () {
		using (Play play = new Play()) {
			play.SignIn();
			play.Do("click ButtonCode", "click ButtonValiderCode");
			Assert.Contains("LabelErrorCode \"Veuillez saisir un code\"", play.Screen);
			play.Do("click ButtonAnnulerCode");
			Assert.DoesNotContain("PopupCode", play.Screen);
			Assert.Contains("Votre code a été accepté", Code(play, "T30K8M2Q"));
			Assert.Equal(1f + 1f / 48, play.Users.MultiplierUser);
			play.Do("click ButtonOK");
			Assert.Contains("LabelCode \"T30K8M2Q\"", play.Screen);
			play.Do("click ButtonRetour");
			Assert.Contains("déjà été utilisé", Code(play, "T30K8M2Q"));
			play.Do("click ButtonOK");
			Assert.Contains("mal écrit", Code(play, "ABC"));
			play.Do("click ButtonOK");
			Assert.Contains("Ce code n'est pas valide", Code(play, "ZZZZ9999"));
			play.Do("click ButtonOK");
			Assert.Contains("PopupCode", play.Screen);
			// In the game, an accepted code refreshes the bonus buttons.
			play.Do("click ButtonAnnulerCode");
			play.StartMission();
			Assert.Contains("Votre code a été accepté", Code(play, "SC5N3HVR"));
			play.Do("click ButtonOK");
			Assert.Contains("BonusScore\n      Label \"1\"", play.Screen);
		}
	}

	[Fact]
	public void PyramidOpensOneCapPerActiveCode () {
		using (Play play = new Play()) {
			play.SignIn();
			Code(play, "T30K8M2Q");
			play.Do("click ButtonOK", "click ButtonRetour");
			Code(play, "FU9B2DLE");
			play.Do("click ButtonOK");
			string screen = play.Screen;
			Assert.Equal(2, Regex.Matches(screen, "bouchon_ouvert").Count);
			Assert.Equal(10, Regex.Matches(screen, "bouchon_ferme").Count);
			Assert.Contains("Bouchon2\n      LabelCode \"FU9B2DLE\"", screen);
			play.Do("click ButtonRetour");
			Assert.Contains("ButtonJouer\n", play.Screen);
			Assert.DoesNotContain("PyramideScreen", play.Screen);
		}
	}

	[Fact]
	public void LeaderboardsShowFriendsAndThePlayerAndAreAskedOnceIn20Minutes () {
		StringWriter log = new StringWriter();
		TextWriter error = Console.Error;
		Console.SetError(TextWriter.Synchronized(log));
		try {
			using (Play play = new Play()) {
				play.SignIn();
				string screen = play.Screen;
				Assert.Contains("LabelTitleLeaderBoard \"Classement Hebdomadaire\"", screen);
				Assert.Contains("Band1\n      texturePic\n      LabelNameUser \"Amira Trabelsi\"", screen);
				Assert.Contains("LabelNameUser \"Sami Ben Ali\" {jaune}", screen);
				play.Do("click ButtonGeneral");
				Assert.Contains("\"Classement Général\"", play.Screen);
				play.Do("click ButtonAmis");
				Assert.Contains("\"Classement Amis\"", play.Screen);
				Assert.Equal(4, Regex.Matches(play.Screen, "LabelNameUser").Count);
				play.StartMission();
				play.Do("click ButtonMenuPrincipal", "click ButtonOui", "wait 1");
				Assert.Contains("Amira Trabelsi", play.Screen);
				Assert.Equal(1, Regex.Matches(log.ToString(), "POST /game/leaderboard").Count);
				play.Do("wait 1200", "click ButtonPyramide", "click ButtonRetour", "wait 0.1");
				Assert.Equal(2, Regex.Matches(log.ToString(), "POST /game/leaderboard").Count);
			}
		} finally {
			Console.SetError(error);
		}
	}

	[Fact]
	public void InTheGameARejectedRequestLeavesThePopupRefreshed () {
		using (Play play = new Play()) {
			play.SignIn();
			play.StartMission();
			play.Do("click ButtonMessage", "wait 0.1", "click ButtonRejeter0", "wait 0.1");
			Assert.Contains("PopupHelp", play.Screen);
			Assert.DoesNotContain("BandHelp0", play.Screen);
			play.Do("click ButtonMessage");
			Assert.Contains("LabelNbrMessage \"0\"", play.Screen);
			Assert.Contains("ButtonPause\n", play.Screen);
		}
	}

	[Fact]
	public void LifeRequestsAreListedAnsweredAndAsked () {
		using (Play play = new Play()) {
			play.SignIn();
			play.Do("click ButtonMessage", "wait 0.1");
			Assert.Contains("Amira Trabelsi vous demande de l'aider", play.Screen);
			play.Do("click ButtonAccepter0", "wait 0.1");
			Assert.DoesNotContain("BandHelp0", play.Screen);
			Assert.Empty(play.Users.listRequests);
			play.Do("click ButtonDemanderVies", "wait 0.1");
			Assert.Equal(new string[] { "1000000000000002", "1000000000000003", "1000000000000004" }, play.Users.listUserRequested.OrderBy(o => o));
			play.Do("click ButtonMessage");
			Assert.Contains("LabelNbrMessage \"0\"", play.Screen);
			// A friend asked already is not asked again.
			play.Do("click ButtonMessage", "click ButtonDemanderVies", "wait 0.1");
			Assert.Equal(3, play.Users.listUserRequested.Count);
		}
	}

	[Fact]
	public void BelowFiveLivesTheNextLifeComesAfter20Minutes () {
		using (Play play = new Play()) {
			play.SignIn();
			play.StartMission();
			play.Do("click ButtonMenuPrincipal", "click ButtonOui", "wait 1");
			string screen = play.Screen;
			Assert.Contains("LabelLife \"4\"", screen);
			Assert.Matches("LabelTimeLife \"19:[0-5]\\d\"", screen);
			play.Do("wait " + Mathf.FloorToInt(AllGameController.instance.currentTime - 1));
			Assert.Contains("LabelLife \"4\"", play.Screen);
			play.Do("wait 2");
			Assert.Contains("LabelLife \"5\"", play.Screen);
			Assert.DoesNotContain("LabelTimeLife \"", play.Screen);
		}
	}

	[Fact]
	public void LikingThePageFillsTheLives () {
		using (Play play = new Play()) {
			play.SignIn();
			play.StartMission();
			play.Do("click ButtonMenuPrincipal", "click ButtonOui", "wait 1");
			Code(play, "ABC");
			play.Do("click ButtonLikePage");
			Assert.Contains("PopupLikePage", play.Screen);
			play.Do("click ButtonFermerLike", "wait 0.1");
			Assert.Contains("LabelLife \"4\"", play.Screen);
			Code(play, "ABC");
			play.Do("click ButtonLikePage", "like", "click ButtonFermerLike", "wait 0.1");
			Assert.Contains("LabelHint \"+5 vies\"", play.Screen);
			play.Do("wait 1");
			Assert.DoesNotContain("LikePageHint\n", play.Screen);
			Assert.Contains("LabelLife \"5\"", play.Screen);
			Assert.Equal(5, play.Users.Player.Life.nbrLife);
		}
	}

	[Fact]
	public void SoundSliderSetsTheVolumesAndTheNextStartReadsThem () {
		using (Play play = new Play()) {
			play.SignIn();
			play.Do("slide SliderSound 0.5");
			AudioSource fx = GameObject.FindGameObjectWithTag("AudioSourceFX").audio;
			AudioSource music = GameObject.FindGameObjectWithTag("AudioSourceMusic").audio;
			Assert.Equal(0.5f, fx.volume);
			Assert.Equal(0.155f * 0.5f, music.volume, 5);
			Assert.Equal(1f, fx.transform.GetChild(0).audio.volume);
			play.Do("slide SliderSound 0.1");
			Assert.Equal(0.1f, fx.transform.GetChild(0).audio.volume);
			Assert.Contains("VolumeSound=0.1", File.ReadAllText(play.Prefs));
			play.Restart();
			play.SignIn();
			Assert.Equal(0.1f, GameObject.FindGameObjectWithTag("AudioSourceFX").audio.volume);
			Assert.Contains("SliderSound <0.1>", play.Screen);
		}
	}

	[Fact]
	public void RJ256HelpersGiveTheTextBackWithTheProtocolsCipher () {
		string text = "{\"user_id\":\"1000000000000001\",\"code\":\"é\"}";
		string crypted = CryptingScript.EncryptRJ256(text);
		Assert.Equal(text, CryptingScript.DecryptRJ256(crypted));
		Assert.Equal(crypted, ConnectionController.Encrypt(text));
	}
}
