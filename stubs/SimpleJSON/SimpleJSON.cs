// Stand-in for the SimpleJSON library on top of System.Text.Json: parse, look up by key or index
// (a missing key or index gives an empty node), read as an int or a string.
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		readonly JsonElement? element;

		internal JSONNode(JsonElement? element) { this.element = element; }

		public JSONNode this[string key] =>
			new JSONNode(element?.ValueKind == JsonValueKind.Object && element.Value.TryGetProperty(key, out JsonElement v) ? v : (JsonElement?)null);

		public JSONNode this[int index] =>
			new JSONNode(element?.ValueKind == JsonValueKind.Array && index < element.Value.GetArrayLength() ? element.Value[index] : (JsonElement?)null);

		public int AsInt => element?.ValueKind == JsonValueKind.Number ? (int)element.Value.GetDouble()
			: int.TryParse(Value, out int i) ? i : 0;

		public string Value => element == null ? string.Empty : element.Value.ValueKind == JsonValueKind.String ? element.Value.GetString() : element.Value.GetRawText();

		public static implicit operator string(JSONNode node) => node?.Value;
		public override string ToString() => Value;
	}

	public static class JSON
	{
		public static JSONNode Parse(string json) => new JSONNode(JsonDocument.Parse(json).RootElement.Clone());
	}
}
