// Stand-in for the SimpleJSON plug-in, with only what Search calls; System.Text.Json does the parsing.
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse (string text)
		{
			using (JsonDocument document = JsonDocument.Parse (text)) {
				return new JSONNode (document.RootElement.Clone ());
			}
		}
	}

	// A missing key or index gives an empty node: Count 0, and null as a string.
	public class JSONNode
	{
		private readonly JsonElement element;

		internal JSONNode (JsonElement element)
		{
			this.element = element;
		}

		public JSONNode this [string key] {
			get {
				JsonElement value;
				return new JSONNode (element.ValueKind == JsonValueKind.Object && element.TryGetProperty (key, out value) ? value : default(JsonElement));
			}
		}

		public JSONNode this [int index] {
			get { return new JSONNode (index < Count && element.ValueKind == JsonValueKind.Array ? element [index] : default(JsonElement)); }
		}

		public int Count {
			get {
				if (element.ValueKind == JsonValueKind.Array) {
					return element.GetArrayLength ();
				}
				int count = 0;
				if (element.ValueKind == JsonValueKind.Object) {
					foreach (JsonProperty p in element.EnumerateObject ()) {
						count++;
					}
				}
				return count;
			}
		}

		public static implicit operator string (JSONNode node)
		{
			switch (node.element.ValueKind) {
			case JsonValueKind.String:
				return node.element.GetString ();
			case JsonValueKind.Undefined:
				return null;
			default:
				// An object or array converts to its raw JSON text here; in SimpleJSON its Value,
				// and so the string, is empty.
				return node.element.GetRawText ();
			}
		}

		public override string ToString ()
		{
			return element.ValueKind == JsonValueKind.Undefined ? string.Empty : element.GetRawText ();
		}
	}
}
