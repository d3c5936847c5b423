// Stand-in for SimpleJSON, with only what the game's scripts call; System.Text.Json does the parsing.
// A missing key or index reads as an empty node: empty value, 0, no items.
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse (string text)
		{
			return new JSONNode (JsonDocument.Parse (text).RootElement);
		}
	}

	public class JSONNode
	{
		readonly JsonElement? _element;

		public JSONNode (JsonElement? element)
		{
			_element = element;
		}

		JsonValueKind Kind => _element?.ValueKind ?? JsonValueKind.Undefined;

		public JSONNode this [string key] => new JSONNode (Kind == JsonValueKind.Object && _element.Value.TryGetProperty (key, out JsonElement value) ? value : null);

		public JSONNode this [int index] => new JSONNode (index >= 0 && index < Count ? _element.Value [index] : null);

		public int Count => Kind == JsonValueKind.Array ? _element.Value.GetArrayLength () : 0;

		public string Value => Kind == JsonValueKind.String ? _element.Value.GetString ()
			: Kind == JsonValueKind.Number || Kind == JsonValueKind.True || Kind == JsonValueKind.False ? _element.Value.GetRawText () : string.Empty;

		public float AsFloat => float.TryParse (Value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0;

		public static implicit operator string (JSONNode node) => node.Value;
	}
}
