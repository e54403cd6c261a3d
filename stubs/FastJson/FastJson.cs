// Stands in for the FastJson helper the ranking screen uses; hands the work on to Newtonsoft.Json.
using Newtonsoft.Json;

public static class FastJson
{
	public static T Deserialize<T>(string json)
	{
		return JsonConvert.DeserializeObject<T>(json);
	}
}
