// Stand-in for MiniJSON: Json.Deserialize hands on to Newtonsoft.Json and returns lists
// (List<object>), dictionaries (Dictionary<string, object>) and plain values.
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			try { return ToPlain(JToken.Parse(json)); }
			catch (JsonException) { return null; }
		}

		static object ToPlain(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Array: return token.Select(ToPlain).ToList();
				case JTokenType.Object: return ((JObject)token).Properties().ToDictionary(p => p.Name, p => ToPlain(p.Value));
				default: return ((JValue)token).Value;
			}
		}
	}
}
