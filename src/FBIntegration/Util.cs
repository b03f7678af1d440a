/*
 * Turns a JSON response into plain objects. DeserializeScores takes the root's "data" property,
 * and ToObject converts it recursively. Objects become string-keyed dictionaries, arrays become
 * lists, numbers become longs and strings stay strings.
 */
using System.Collections.Generic;
using System.Text.Json;

namespace FBIntegration {

	public static class Util {

		/// <summary>
		/// The entries of the response's "data" array, each a dictionary of its fields.
		/// </summary>
		public static List<object> DeserializeScores (string rawResult) {
			using (JsonDocument document = JsonDocument.Parse(rawResult)) {
				JsonElement data;
				// A response without "data" gives an empty list.
				if (!document.RootElement.TryGetProperty("data", out data)) {
					return new List<object>();
				}
				// The cast holds only when "data" is an array.
				return (List<object>)ToObject(data);
			}
		}

		static object ToObject (JsonElement element) {
			switch (element.ValueKind) {
				case JsonValueKind.Object:
					Dictionary<string, object> fields = new Dictionary<string, object>();
					foreach (JsonProperty property in element.EnumerateObject()) {
						fields[property.Name] = ToObject(property.Value);
					}
					return fields;
				case JsonValueKind.Array:
					List<object> items = new List<object>();
					foreach (JsonElement item in element.EnumerateArray()) {
						items.Add(ToObject(item));
					}
					return items;
				case JsonValueKind.Number:
					return element.GetInt64();
				case JsonValueKind.String:
					return element.GetString();
				default:
					// A JSON true gives true; false, null and any other kind give false.
					return element.ValueKind == JsonValueKind.True;
			}
		}
	}
}
