// Stands in for the JSONObject class (a JSON tree for Unity) that the ad SDK and the game read
// server replies with; the parsing is System.Text.Json's. Empty or non-JSON text gives an object
// whose list is null.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	private Type type = Type.NULL;
	// The items of an array, or the values of an object (in the order of keys); null otherwise.
	public List<JSONObject> list;
	private List<string> keys;
	// The value of a string.
	public string str;
	// The JSON text of a number or a bool.
	private string mRaw;

	public JSONObject() { }

	public JSONObject(string text) : this(text, -2, false, false) { }

	// maxDepth <= 0 means no limit of its own; a non-strict parse allows comments and trailing commas.
	public JSONObject(string text, int maxDepth, bool storeExcessLevels, bool strict)
	{
		if (string.IsNullOrWhiteSpace(text))
			return;
		var options = new JsonDocumentOptions { MaxDepth = maxDepth > 0 ? maxDepth : 0, AllowTrailingCommas = !strict,
			CommentHandling = strict ? JsonCommentHandling.Disallow : JsonCommentHandling.Skip };
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(text, options))
				Read(doc.RootElement);
		}
		catch (JsonException)
		{
		}
	}

	private JSONObject(JsonElement element) { Read(element); }

	private void Read(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				type = Type.OBJECT;
				list = new List<JSONObject>();
				keys = new List<string>();
				foreach (JsonProperty p in e.EnumerateObject())
				{
					keys.Add(p.Name);
					list.Add(new JSONObject(p.Value));
				}
				break;
			case JsonValueKind.Array:
				type = Type.ARRAY;
				list = new List<JSONObject>();
				foreach (JsonElement item in e.EnumerateArray())
					list.Add(new JSONObject(item));
				break;
			case JsonValueKind.String:
				type = Type.STRING;
				str = e.GetString();
				break;
			case JsonValueKind.Number:
				type = Type.NUMBER;
				mRaw = e.GetRawText();
				break;
			case JsonValueKind.True:
			case JsonValueKind.False:
				type = Type.BOOL;
				mRaw = e.GetRawText();
				break;
		}
	}

	// Adds a string item; an empty object becomes an array.
	public void Add(string value)
	{
		if (type == Type.NULL)
		{
			type = Type.ARRAY;
			list = new List<JSONObject>();
		}
		list.Add(new JSONObject { type = Type.STRING, str = value });
	}

	public int Count { get { return list == null ? 0 : list.Count; } }

	public JSONObject this[int index] { get { return list[index]; } }

	public JSONObject this[string name] { get { return GetField(name); } }

	// The value of an object's field, or null when there is no such field.
	public JSONObject GetField(string name)
	{
		int index = keys == null ? -1 : keys.IndexOf(name);
		return index < 0 ? null : list[index];
	}

	// An object's fields: strings as their value, anything else as its JSON text.
	public Dictionary<string, string> ToDictionary()
	{
		var result = new Dictionary<string, string>();
		for (int i = 0; keys != null && i < keys.Count; i++)
			result[keys[i]] = list[i].type == Type.STRING ? list[i].str : list[i].ToString();
		return result;
	}

	// The JSON text of this value.
	public override string ToString()
	{
		switch (type)
		{
			case Type.STRING:
				return JsonSerializer.Serialize(str);
			case Type.ARRAY:
				return "[" + string.Join(",", list.ConvertAll(item => item.ToString())) + "]";
			case Type.OBJECT:
				var fields = new List<string>();
				for (int i = 0; i < keys.Count; i++)
					fields.Add(JsonSerializer.Serialize(keys[i]) + ":" + list[i]);
				return "{" + string.Join(",", fields) + "}";
			case Type.NULL:
				return "null";
			default:
				return mRaw;
		}
	}
}
