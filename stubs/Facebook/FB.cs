// A plain stand-in for Facebook's Unity SDK (own code): the sign-in service and the Graph API,
// answered from the JSON file named by the environment variable FB_GRAPH (read once, lazily):
// {"me":{"id","name","picture","likes":[page ids]}, "friends":[{"id","name","picture"}]}.
// Every callback runs at the start of the next frame, through UnityEngine.Engine.NextFrame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SimpleJSON;

public static class FB {
	private class Person {
		public string id;
		public string name;
		public string picture;
	}

	private static bool loaded;
	private static Person me;										//null when the file has no "me"
	private static List<Person> friends = new List<Person>();
	private static List<string> likes = new List<string>();			//page ids "me" likes
	private static List<string> scores = new List<string>();			//scores posted to me/scores
	private static int requestCount;
	private static List<string> posts = new List<string>();			//captions shared with Feed

	public static bool IsLoggedIn { get; private set; }

	public static string UserId { get; private set; } = "";

	public static string AccessToken { get; private set; } = "";

	/// <summary>
	/// Host only: the scores posted to me/scores, oldest first.
	/// </summary>
	public static IList<string> Scores {
		get { return scores.AsReadOnly(); }
	}

	/// <summary>
	/// Host only: the captions of the posts that Feed shared, oldest first.
	/// </summary>
	public static IList<string> Posts {
		get { return posts.AsReadOnly(); }
	}

	public static void Init(Facebook.InitDelegate onInitComplete) {
		Load();
		UnityEngine.Engine.NextFrame(() => {
			if (onInitComplete != null) onInitComplete();
		});
	}

	/// <summary>
	/// Unlike the real SDK, no login dialog opens and scope is ignored: the call succeeds at once
	/// when the graph file has a "me", and otherwise answers as a cancelled login.
	/// </summary>
	public static void Login(string scope, Facebook.FacebookDelegate callback) {
		Load();
		if (me == null) {
			Answer(callback, null, "User cancelled login");
			return;
		}
		IsLoggedIn = true;
		UserId = me.id;
		AccessToken = "token-" + me.id;
		Answer(callback, "{\"user_id\":" + Str(UserId) + ",\"access_token\":" + Str(AccessToken) + "}", null);
	}

	/// <summary>
	/// Unlike the real SDK, nothing is sent to Facebook: only five query shapes are answered from
	/// the loaded file, and every other query returns an error.
	/// </summary>
	public static void API(string query, Facebook.HttpMethod method, Facebook.FacebookDelegate callback, Dictionary<string, string> formData = null) {
		if (!IsLoggedIn) {
			Answer(callback, null, "Not logged in");
			return;
		}
		string path = query ?? "";
		int cut = path.IndexOf('?');
		if (cut >= 0) path = path.Substring(0, cut);
		path = path.Trim('/');
		string[] parts = path.Split('/');
		if (parts[0] == me.id) parts[0] = "me";

		if (method == Facebook.HttpMethod.GET && parts.Length == 1 && parts[0] != "") {
			Person p = Find(parts[0]);
			if (p == null) {
				Answer(callback, null, "Unknown id " + parts[0]);
			} else {
				Answer(callback, PersonJson(p), null);
			}
		} else if (method == Facebook.HttpMethod.GET && parts.Length == 2 && parts[0] == "me" && parts[1] == "picture") {
			Answer(callback, PictureJson(me.picture), null);
		} else if (method == Facebook.HttpMethod.GET && parts.Length == 2 && parts[0] == "me" && parts[1] == "friends") {
			StringBuilder sb = new StringBuilder("{\"data\":[");
			for (int i = 0; i < friends.Count; i++) {
				if (i > 0) sb.Append(',');
				sb.Append(PersonJson(friends[i]));
			}
			Answer(callback, sb.Append("]}").ToString(), null);
		} else if (method == Facebook.HttpMethod.GET && parts.Length == 3 && parts[0] == "me" && parts[1] == "likes") {
			bool liked = likes.Contains(parts[2]);
			Answer(callback, liked ? "{\"data\":[{\"id\":" + Str(parts[2]) + "}]}" : "{\"data\":[]}", null);
		} else if (method == Facebook.HttpMethod.POST && parts.Length == 2 && parts[0] == "me" && parts[1] == "scores") {
			string score;
			if (formData == null || !formData.TryGetValue("score", out score)) {
				Answer(callback, null, "Missing score");
				return;
			}
			scores.Add(score);
			Answer(callback, "{\"success\":true}", null);
		} else {
			Answer(callback, null, "Unsupported query");
		}
	}

	/// <summary>
	/// Unlike the real SDK, no share dialog opens: link, linkName, linkDescription and picture are
	/// ignored, and only the caption is kept.
	/// </summary>
	public static void Feed(string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "", Facebook.FacebookDelegate callback = null) {
		if (!IsLoggedIn) {
			Answer(callback, null, "Not logged in");
			return;
		}
		posts.Add(linkCaption);
		Answer(callback, "{\"id\":" + Str(me.id + "_" + posts.Count) + "}", null);
	}

	/// <summary>
	/// Unlike the real SDK, no request dialog opens: message and title are ignored, and the request
	/// id comes from a counter.
	/// </summary>
	public static void AppRequest(string message, string[] to, string title, Facebook.FacebookDelegate callback) {
		if (!IsLoggedIn) {
			Answer(callback, null, "Not logged in");
			return;
		}
		requestCount++;
		StringBuilder sb = new StringBuilder("{\"request\":" + Str((3000000000000000L + requestCount).ToString()) + ",\"to\":[");
		if (to != null) {
			for (int i = 0; i < to.Length; i++) {
				if (i > 0) sb.Append(',');
				sb.Append(Str(to[i]));
			}
		}
		Answer(callback, sb.Append("]}").ToString(), null);
	}

	/// <summary>
	/// Host only: the player likes that page on Facebook's side.
	/// </summary>
	public static void Like(string pageId) {
		Load();
		if (pageId != null && !likes.Contains(pageId)) likes.Add(pageId);
	}

	private static void Answer(Facebook.FacebookDelegate callback, string text, string error) {
		FBResult result = new FBResult(text, error);
		UnityEngine.Engine.NextFrame(() => {
			if (callback != null) callback(result);
		});
	}

	private static Person Find(string id) {
		if (id == "me") return me;
		foreach (Person f in friends) {
			if (f.id == id) return f;
		}
		return null;
	}

	private static string PictureJson(string url) {
		return "{\"data\":{\"url\":" + Str(url) + "}}";
	}

	private static string PersonJson(Person p) {
		return "{\"id\":" + Str(p.id) + ",\"name\":" + Str(p.name) + ",\"picture\":" + PictureJson(p.picture) + "}";
	}

	private static string Str(string s) {
		StringBuilder sb = new StringBuilder();
		SimpleJSON.JSONNode.WriteString(sb, s ?? "");
		return sb.ToString();
	}

	private static Person ReadPerson(JSONNode node) {
		return new Person { id = node["id"].Value, name = node["name"].Value, picture = node["picture"].Value };
	}

	private static void Load() {
		if (loaded) return;
		loaded = true;
		string file = Environment.GetEnvironmentVariable("FB_GRAPH");
		if (string.IsNullOrEmpty(file) || !File.Exists(file)) return;
		JSONNode root = JSON.Parse(File.ReadAllText(file));
		if (root == null) return;
		JSONNode meNode = root["me"];
		if (meNode["id"].Value != "") {
			me = ReadPerson(meNode);
			for (int i = 0; i < meNode["likes"].Count; i++) {
				if (!likes.Contains(meNode["likes"][i].Value)) likes.Add(meNode["likes"][i].Value);
			}
		}
		for (int i = 0; i < root["friends"].Count; i++) {
			friends.Add(ReadPerson(root["friends"][i]));
		}
	}
}

public class FBResult {
	public string Text;
	public string Error;

	public FBResult(string text = null, string error = null) {
		Text = text;
		Error = error;
	}
}

namespace Facebook {
	public enum HttpMethod { GET, POST, DELETE }

	public delegate void FacebookDelegate(FBResult result);

	public delegate void InitDelegate();
}

namespace Facebook.MiniJSON {
	// Only the namespace is needed (a script imports it); the game parses with SimpleJSON.
	public static class Json {
	}
}
