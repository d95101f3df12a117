// Stand-in for LitJson (served by no registry here): JsonMapper.ToObject and JsonData, with the parsing
// handed on to System.Text.Json. A cast to a kind the value is not throws, as LitJson does.
using System;
using System.Text.Json;

namespace LitJson {
	public static class JsonMapper {
		public static JsonData ToObject (string json) {
			return new JsonData (JsonDocument.Parse (json).RootElement);
		}
	}

	public class JsonData {
		JsonElement value;

		public JsonData (JsonElement value) {
			this.value = value;
		}

		public JsonData this [string key] { get { return new JsonData (value.GetProperty (key)); } }

		JsonElement Holding (string kind, params JsonValueKind[] kinds) {
			if (Array.IndexOf (kinds, value.ValueKind) < 0) {
				throw new InvalidCastException ("Instance of JsonData doesn't hold " + kind);
			}
			return value;
		}

		public static explicit operator string (JsonData data) {
			return data.Holding ("a string", JsonValueKind.String).GetString ();
		}

		public static explicit operator bool (JsonData data) {
			return data.Holding ("a boolean", JsonValueKind.True, JsonValueKind.False).GetBoolean ();
		}

		public static explicit operator int (JsonData data) {
			return data.Holding ("an int", JsonValueKind.Number).GetInt32 ();
		}
	}
}
