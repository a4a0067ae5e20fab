// Stand-in for the LitJson plug-in (not served by the package registry), over System.Text.Json:
// only what PhoneInterface calls. A missing key throws, a JSON null reads as null, and the casts
// to string and int take only a JSON string and a JSON number.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace LitJson {

	public class JsonData {
		readonly JsonElement element;

		internal JsonData(JsonElement element) {
			this.element = element;
		}

		public JsonData this[string key] {
			get {
				if(element.ValueKind != JsonValueKind.Object || !element.TryGetProperty(key, out JsonElement value)) {
					throw new KeyNotFoundException("The given key '" + key + "' was not present in the JSON object.");
				}
				return value.ValueKind == JsonValueKind.Null ? null : new JsonData(value);
			}
		}

		public static explicit operator string(JsonData data) {
			if(data.element.ValueKind != JsonValueKind.String) {
				throw new InvalidCastException("Instance of JsonData doesn't hold a string");
			}
			return data.element.GetString();
		}

		public static explicit operator int(JsonData data) {
			if(data.element.ValueKind != JsonValueKind.Number || !data.element.TryGetInt32(out int value)) {
				throw new InvalidCastException("Instance of JsonData doesn't hold an int");
			}
			return value;
		}

		public override string ToString() {
			return element.GetRawText();
		}
	}

	public static class JsonMapper {
		public static JsonData ToObject(string json) {
			return new JsonData(JsonDocument.Parse(json).RootElement.Clone());
		}
	}
}
