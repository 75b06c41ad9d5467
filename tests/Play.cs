using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A new start of the game for each test: the host's scenes, the server stand-in on a loopback
/// port reached through the proxy setting, and the Facebook stand-in's graph.
/// </summary>
public class Play : IDisposable {
	static int port = 18300;
	public static readonly string Repo = FindRepo();
	public readonly GameServer Server;
	public readonly string Prefs = Path.GetTempFileName();

	public Play (string graph = "stubs/Facebook/graph.json", string version = null) {
		port++;
		Server = new GameServer(Path.Combine(Repo, "stubs/server/seed.json"), Path.Combine(Repo, graph), version);
		Server.Start(port);
		WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
		Environment.SetEnvironmentVariable("FB_GRAPH", Path.Combine(Repo, graph));
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Prefs);
		Restart();
	}

	/// <summary>
	/// Quits and starts the game again (the server keeps its state, the prefs file stays).
	/// </summary>
	public void Restart () {
		Engine.Reset();
		foreach (Type type in typeof(GameController).Assembly.GetTypes().Concat(typeof(Engine).Assembly.GetTypes())) {
			if (type.IsGenericTypeDefinition || type == typeof(Engine)) {
				continue;
			}
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (!field.IsLiteral && !field.IsInitOnly) {
					field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
				}
			}
			if (type.TypeInitializer != null) {
				type.TypeInitializer.Invoke(null, null);
			}
		}
		PlayerPrefs.Reload();
		Host.Start();
	}

	public void Dispose () {
		Server.Stop();
		File.Delete(Prefs);
	}

	static string FindRepo () {
		string dir = AppDomain.CurrentDomain.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "Game.sln"))) {
			dir = Path.GetDirectoryName(dir);
		}
		return dir;
	}

	/// <summary>
	/// Runs the player's commands and gives what they printed.
	/// </summary>
	public string Do (params string[] commands) {
		string output = string.Empty;
		foreach (string command in commands) {
			output += Host.Run(command);
		}
		return output;
	}

	public string Screen {
		get { return Host.Show(); }
	}

	public static T Find<T> (string tag) where T : Component {
		return GameObject.FindGameObjectWithTag(tag).GetComponent<T>();
	}

	public UserManager Users {
		get { return Find<UserManager>("UserManager"); }
	}

	public MissionsController Missions {
		get { return Find<MissionsController>("MissionsController"); }
	}

	public GameController Game {
		get { return Find<GameController>("GameController"); }
	}

	/// <summary>
	/// Signs in; a new player fills the form and reaches the play screen.
	/// </summary>
	public void SignIn () {
		Do("click ButtonFacebookConnect", "wait 1");
		if (!Users.Player.ProfileCompleted) {
			Do("type InputEmail sami@mail.example", "type InputCIN 01234567", "type InputTel 22123456", "type InputAge 27", "type InputPrenom Sami", "click ButtonValiderFormulaire", "wait 1");
		}
	}

	/// <summary>
	/// From the play screen (or an end popup's button) into a started mission.
	/// </summary>
	public void StartMission (string button = "ButtonJouer") {
		Do("click " + button, "wait 12", "click ButtonCommencer", "wait 1");
	}

	/// <summary>
	/// Makes every match that the goals still ask for.
	/// </summary>
	public void MatchAllGoals () {
		foreach (LevelConfig goal in Missions.missions.ToArray()) {
			while (!goal.isDone) {
				Do("match " + goal.type + " " + goal.direction);
			}
		}
	}
}
