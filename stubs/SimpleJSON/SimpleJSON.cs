// A small stand-in for the SimpleJSON library (own code): it only has the members the game calls.
// It reads JSON, never writes it back except through ToString().
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON {

	/// <summary>
	/// One parsed JSON value. Lookups never return null: a missing key or index gives an empty node
	/// whose Value is "", so chains like node["a"]["b"].Value are always safe.
	/// </summary>
	public class JSONNode {
		private enum Kind { Missing, Null, Bool, Number, String, Array, Object }

		private Kind kind;
		private string text = "";							//raw text of a string, number or bool
		private List<JSONNode> items;						//array elements
		private List<string> keys;							//object keys in source order
		private Dictionary<string, JSONNode> fields;		//object values by key

		private JSONNode(Kind k) {
			kind = k;
		}

		internal static JSONNode Empty() {
			return new JSONNode(Kind.Missing);
		}

		public JSONNode this[string key] {
			get {
				JSONNode n;
				if (kind == Kind.Object && key != null && fields.TryGetValue(key, out n)) {
					return n;
				}
				// A missing key gives a new node that is not equal to null here, since no ==
				// operator is defined, while the library's placeholder for a missing key compares
				// equal to null.
				return Empty();
			}
		}

		public JSONNode this[int i] {
			get {
				if (kind == Kind.Array && i >= 0 && i < items.Count) {
					return items[i];
				}
				if (kind == Kind.Object && i >= 0 && i < keys.Count) {
					return fields[keys[i]];
				}
				return Empty();
			}
		}

		public int Count {
			get {
				if (kind == Kind.Array) return items.Count;
				if (kind == Kind.Object) return keys.Count;
				return 0;
			}
		}

		/// <summary>
		/// The text of a string, number or bool; "" for null, missing, arrays and objects.
		/// </summary>
		public string Value {
			get { return text; }
		}

		public bool AsBool {
			get {
				if (kind == Kind.Number) {
					double d;
					return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d) && d != 0;
				}
				return string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
			}
		}

		public int AsInt {
			get {
				int i;
				if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
				double d;
				if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d) && d >= int.MinValue && d <= int.MaxValue) {
					return (int)d;
				}
				return 0;
			}
		}

		public float AsFloat {
			get {
				float f;
				return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
			}
		}

		public static implicit operator string(JSONNode node) {
			return node == null ? null : node.Value;
		}

		/// <summary>
		/// JSON text of the node: a string comes back in double quotes, a missing node as "".
		/// </summary>
		public override string ToString() {
			StringBuilder sb = new StringBuilder();
			Write(sb);
			return sb.ToString();
		}

		private void Write(StringBuilder sb) {
			switch (kind) {
			case Kind.Null:
				sb.Append("null");
				break;
			case Kind.Bool:
			case Kind.Number:
				sb.Append(text);
				break;
			case Kind.String:
				WriteString(sb, text);
				break;
			case Kind.Array:
				sb.Append('[');
				for (int i = 0; i < items.Count; i++) {
					if (i > 0) sb.Append(',');
					items[i].Write(sb);
				}
				sb.Append(']');
				break;
			case Kind.Object:
				sb.Append('{');
				for (int i = 0; i < keys.Count; i++) {
					if (i > 0) sb.Append(',');
					WriteString(sb, keys[i]);
					sb.Append(':');
					fields[keys[i]].Write(sb);
				}
				sb.Append('}');
				break;
			}
		}

		internal static void WriteString(StringBuilder sb, string s) {
			sb.Append('"');
			foreach (char c in s) {
				switch (c) {
				case '"': sb.Append("\\\""); break;
				case '\\': sb.Append("\\\\"); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				case '\b': sb.Append("\\b"); break;
				case '\f': sb.Append("\\f"); break;
				default:
					if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
					else sb.Append(c);
					break;
				}
			}
			sb.Append('"');
		}

		// ---- reader ----

		/// <summary>
		/// Parses text; whitespace and NUL characters around the value are skipped. Invalid or
		/// empty text gives an empty node.
		/// </summary>
		internal static JSONNode Parse(string s) {
			if (s == null) return Empty();
			try {
				int p = 0;
				JSONNode n = ReadValue(s, ref p);
				SkipSpace(s, ref p);
				return p == s.Length ? n : Empty();
			} catch (FormatException) {
				return Empty();
			}
		}

		private static void SkipSpace(string s, ref int p) {
			while (p < s.Length && (char.IsWhiteSpace(s[p]) || s[p] == '\0' || s[p] == '\uFEFF')) p++;
		}

		private static JSONNode ReadValue(string s, ref int p) {
			SkipSpace(s, ref p);
			if (p >= s.Length) throw new FormatException("unexpected end");
			char c = s[p];
			if (c == '{') return ReadObject(s, ref p);
			if (c == '[') return ReadArray(s, ref p);
			if (c == '"') {
				JSONNode str = new JSONNode(Kind.String);
				str.text = ReadString(s, ref p);
				return str;
			}
			if (Word(s, ref p, "true")) return new JSONNode(Kind.Bool) { text = "true" };
			if (Word(s, ref p, "false")) return new JSONNode(Kind.Bool) { text = "false" };
			if (Word(s, ref p, "null")) return new JSONNode(Kind.Null);
			int start = p;
			while (p < s.Length && "+-0123456789.eE".IndexOf(s[p]) >= 0) p++;
			double d;
			string num = s.Substring(start, p - start);
			if (num.Length == 0 || !double.TryParse(num, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) {
				throw new FormatException("bad value at " + start);
			}
			return new JSONNode(Kind.Number) { text = num };
		}

		private static bool Word(string s, ref int p, string w) {
			if (string.CompareOrdinal(s, p, w, 0, w.Length) != 0) return false;
			p += w.Length;
			return true;
		}

		private static void Expect(string s, ref int p, char c) {
			SkipSpace(s, ref p);
			if (p >= s.Length || s[p] != c) throw new FormatException("expected " + c + " at " + p);
			p++;
		}

		private static JSONNode ReadObject(string s, ref int p) {
			JSONNode n = new JSONNode(Kind.Object);
			n.keys = new List<string>();
			n.fields = new Dictionary<string, JSONNode>();
			p++;
			SkipSpace(s, ref p);
			if (p < s.Length && s[p] == '}') { p++; return n; }
			while (true) {
				SkipSpace(s, ref p);
				if (p >= s.Length || s[p] != '"') throw new FormatException("expected key at " + p);
				string key = ReadString(s, ref p);
				Expect(s, ref p, ':');
				JSONNode v = ReadValue(s, ref p);
				if (!n.fields.ContainsKey(key)) n.keys.Add(key);
				n.fields[key] = v;	//a repeated key keeps the last value
				SkipSpace(s, ref p);
				if (p < s.Length && s[p] == ',') { p++; continue; }
				Expect(s, ref p, '}');
				return n;
			}
		}

		private static JSONNode ReadArray(string s, ref int p) {
			JSONNode n = new JSONNode(Kind.Array);
			n.items = new List<JSONNode>();
			p++;
			SkipSpace(s, ref p);
			if (p < s.Length && s[p] == ']') { p++; return n; }
			while (true) {
				n.items.Add(ReadValue(s, ref p));
				SkipSpace(s, ref p);
				if (p < s.Length && s[p] == ',') { p++; continue; }
				Expect(s, ref p, ']');
				return n;
			}
		}

		private static string ReadString(string s, ref int p) {
			StringBuilder sb = new StringBuilder();
			p++;
			while (p < s.Length) {
				char c = s[p++];
				if (c == '"') return sb.ToString();
				if (c != '\\') { sb.Append(c); continue; }
				if (p >= s.Length) break;
				char e = s[p++];
				switch (e) {
				case 'n': sb.Append('\n'); break;
				case 'r': sb.Append('\r'); break;
				case 't': sb.Append('\t'); break;
				case 'b': sb.Append('\b'); break;
				case 'f': sb.Append('\f'); break;
				case 'u':
					int code;
					if (p + 4 > s.Length || !int.TryParse(s.Substring(p, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code)) {
						throw new FormatException("bad \\u escape at " + p);
					}
					sb.Append((char)code);
					p += 4;
					break;
				default: sb.Append(e); break;	//covers \" \\ \/
				}
			}
			throw new FormatException("unterminated string");
		}
	}

	public static class JSON {
		public static JSONNode Parse(string text) {
			return JSONNode.Parse(text);
		}
	}
}
