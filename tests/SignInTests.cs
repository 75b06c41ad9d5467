/*
 * Follows sign-in through Play's commands. A first connect shows the profile form, which checks
 * its fields before the play screen. A restart takes a registered player straight to the play
 * screen. A graph with no user and an old client version each give their own popup.
 */
using System.IO;
using Xunit;

public class SignInTests {

	[Fact]
	public void SignInShowsTheFormThenThePlayScreen () {
		using (Play play = new Play()) {
			// The loading screen shows first, and the connect button appears after a short wait.
			Assert.Contains("LoadingScreen", play.Screen);
			play.Do("wait 0.1");
			Assert.Contains("ButtonFacebookConnect", play.Screen);
			play.Do("click ButtonFacebookConnect", "wait 1");
			Assert.Contains("ContainerFormulaire", play.Screen);
			play.Do("type InputEmail sami@mail.example", "type InputCIN 01234567", "type InputTel 22123456", "type InputAge 27", "type InputPrenom Sami", "click ButtonValiderFormulaire", "wait 1");
			string screen = play.Screen;
			// The label shows a full name though the form typed only a first name.
			Assert.Contains("LabelName \"Sami Ben Ali\"", screen);
			Assert.Contains("LabelLife \"5\"", screen);
			Assert.Contains("LabelNbrMessage \"1\"", screen);
			Assert.Contains("BonusTimer30", screen);
			Assert.DoesNotContain("ContainerFormulaire", screen);
			// A new start of a registered player goes straight to the play screen.
			play.Restart();
			play.Do("click ButtonFacebookConnect", "wait 1");
			Assert.Contains("PlayScreen", play.Screen);
			Assert.Equal("Sami", play.Users.Player.FirstName);
		}
	}

	[Fact]
	public void FormRefusesAnEmptyOrBadFieldAndSendsNothing () {
		using (Play play = new Play()) {
			play.Do("click ButtonFacebookConnect", "wait 1");
			// CIN is left out and the first name is empty. Age is valid and gets no error.
			play.Do("type InputEmail sami-mail", "type InputTel 2212", "type InputAge 27", "type InputPrenom", "click ButtonValiderFormulaire", "wait 1");
			string screen = play.Screen;
			Assert.Contains("ErreurFirstName", screen);
			Assert.Contains("ErreurEmail", screen);
			Assert.Contains("ErreurNTel", screen);
			Assert.DoesNotContain("ErreurAge", screen);
			Assert.False(play.Users.Player.ProfileCompleted);
			// The first click on CheckReglement unticks it, giving ErreurReglement; the next click
			// ticks it again so the form goes through.
			play.Do("type InputEmail sami@mail.example", "type InputTel 22123456", "type InputPrenom Sami", "click CheckReglement", "click ButtonValiderFormulaire");
			Assert.Contains("ErreurReglement", play.Screen);
			play.Do("click CheckReglement", "click ButtonValiderFormulaire", "wait 1");
			Assert.Contains("PlayScreen", play.Screen);
			Assert.Equal("sami@mail.example", play.Users.Player.Mail);
		}
	}

	[Fact]
	public void CancelledLoginAndOldClientGetTheirPopups () {
		// The graph holds only an empty friend list, so connect finds no user and shows
		// PopupError.
		string noMe = Path.GetTempFileName();
		File.WriteAllText(noMe, "{\"friends\":[]}");
		using (Play play = new Play(noMe)) {
			play.Do("wait 0.1", "click ButtonFacebookConnect", "wait 0.1");
			Assert.Contains("PopupError", play.Screen);
			play.Do("click ButtonOK");
			Assert.Contains("ButtonFacebookConnect", play.Screen);
			Assert.DoesNotContain("PopupError", play.Screen);
		}
		// A server started with this version makes the client show PopupUpdate in place of the
		// connect button.
		using (Play play = new Play(version: "1.7_0")) {
			play.Do("wait 0.1", "click ButtonFacebookConnect", "wait 1");
			Assert.Contains("PopupUpdate", play.Screen);
			Assert.DoesNotContain("ButtonFacebookConnect", play.Screen);
		}
	}
}
