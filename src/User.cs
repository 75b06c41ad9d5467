using System;
using System.Collections.Generic;
using System.Text;
using LitJson;
using SimpleJSON;

public class User {
	public string Id;				//facebook id
	public string Name;				//full name
	public string FirstName;		//first name
	public string LastName;			//last name
	public string Mail;				//email
	public string CIN;				//identity card number
	public string Phone;			//phone number
	public int Age;					//age
	public UserGender Gender;		//gender
	public int Score;				//total score
	public string Picture;			//url photo user
	public bool LikedPage;			//has liked the facebook page
	public bool ProfileCompleted;	//has filled the form
	public UserLife Life;			//lives
	public LevelUser NextLevel;		//level to play next
	public List<Bonus> Bonuses;		//bonuses owned

	//constructor if no variables
	public User() {
		Id = String.Empty;
		Name = String.Empty;
		FirstName = String.Empty;
		LastName = String.Empty;
		Mail = String.Empty;
		CIN = String.Empty;
		Phone = String.Empty;
		Age = 0;
		Gender = UserGender.M;
		Score = 0;
		Picture = null;		//no picture yet: HUDControllerGame loads it only when not null
		LikedPage = false;
		ProfileCompleted = false;
		Life = new UserLife();
		NextLevel = new LevelUser();
		Bonuses = new List<Bonus>();
	}

	//copy: the bonuses, the lives and the next level are copied too, not shared
	public User(User temp) {
		this.Id = temp.Id;
		this.Name = temp.Name;
		this.FirstName = temp.FirstName;
		this.LastName = temp.LastName;
		this.Mail = temp.Mail;
		this.CIN = temp.CIN;
		this.Phone = temp.Phone;
		this.Age = temp.Age;
		this.Gender = temp.Gender;
		this.Score = temp.Score;
		this.Picture = temp.Picture;
		this.LikedPage = temp.LikedPage;
		this.ProfileCompleted = temp.ProfileCompleted;
		// Only nbrLife and timeLifeUP are carried over into the new UserLife.
		this.Life = new UserLife();
		this.Life.nbrLife = temp.Life.nbrLife;
		this.Life.timeLifeUP = temp.Life.timeLifeUP;
		this.NextLevel = new LevelUser(temp.NextLevel);
		this.Bonuses = new List<Bonus>();
		// temp.Bonuses must not be null, or this throws NullReferenceException; each Bonus goes
		// through its own copy constructor.
		for (int i = 0; i < temp.Bonuses.Count; i++) {
			this.Bonuses.Add(new Bonus(temp.Bonuses[i]));
		}
	}

	//constructor with the whole answer of /facebook/connect: "user", "life", "bonuses", "config"
	public User(JSONNode jsonResponse) {
		JSONNode user = jsonResponse["user"];
		this.Id = user["id"].Value;
		this.Name = user["name"].Value;
		this.FirstName = user["first_name"].Value;
		this.LastName = user["last_name"].Value;
		this.Mail = user["email_address"].Value;
		this.CIN = user["cin"].Value;
		this.Phone = user["phone"].Value;
		this.Age = user["age"].AsInt;
		// Any gender other than exactly "female", an empty or missing one included, becomes M;
		// toJSON writes M back as "male".
		this.Gender = user["gender"].Value == "female" ? UserGender.F : UserGender.M;
		this.Score = user["score"].AsInt;
		this.Picture = null;	//set from Facebook by UserManager
		this.LikedPage = user["liked_page"].AsBool;
		this.ProfileCompleted = user["profile_completed"].AsBool;
		this.Life = new UserLife(jsonResponse["life"]);
		this.NextLevel = new LevelUser(jsonResponse["config"]["next_level"]);
		this.Bonuses = new List<Bonus>();
		for (int i = 0; i < jsonResponse["bonuses"].Count; i++) {
			this.Bonuses.Add(new Bonus(jsonResponse["bonuses"][i]));
		}
	}

	//one more of this bonus, or a new one with qte 1
	public void AddBonus(string name) {
		// The match is exact and case-sensitive; only the first bonus with that name is counted
		// up, so a repeated entry from the server keeps its own qte.
		Bonus b = Bonuses.Find(o => o.nameBonus == name);
		if (b != null) {
			b.qte++;
		} else {
			Bonus nb = new Bonus();
			nb.nameBonus = name;
			nb.qte = 1;
			Bonuses.Add(nb);
		}
	}

	//profile sent to /user/profile: {"user":{...}}
	public string toJSON() {
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		writer.WritePropertyName("user");
		writer.WriteObjectStart();
		writer.WritePropertyName("id");
		writer.Write(Id);
		writer.WritePropertyName("email_address");
		writer.Write(Mail);
		writer.WritePropertyName("first_name");
		writer.Write(FirstName);
		writer.WritePropertyName("last_name");
		writer.Write(LastName);
		writer.WritePropertyName("gender");
		writer.Write(Gender == UserGender.F ? "female" : "male");
		writer.WritePropertyName("cin");
		writer.Write(CIN);
		writer.WritePropertyName("phone");
		writer.Write(Phone);
		writer.WritePropertyName("age");
		writer.Write(Age);
		writer.WriteObjectEnd();
		writer.WriteObjectEnd();
		return sb.ToString();
	}
}
