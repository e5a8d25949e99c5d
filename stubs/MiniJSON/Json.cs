// Stand-in for the MiniJSON reader (Json) that the promotion scripts call; the parsing is
// LitJson's, turned into MiniJSON's shapes.
using System.Collections.Generic;
using LitJson;

namespace MiniJSON
{
	public static class Json
	{
		/// <summary>Objects as Dictionary&lt;string, object&gt;, arrays as List&lt;object&gt;,
		/// strings, numbers, booleans, null; null for text that is not JSON.</summary>
		public static object Deserialize(string json)
		{
			try { return Convert(JsonMapper.ToObject(json)); }
			catch (JsonException) { return null; }
		}

		static object Convert(JsonData data)
		{
			switch (data == null ? JsonType.None : data.GetJsonType())
			{
				case JsonType.Object:
					var dict = new Dictionary<string, object>();
					foreach (string key in data.Keys) dict[key] = Convert(data[key]);
					return dict;
				case JsonType.Array:
					var list = new List<object>();
					for (int i = 0; i < data.Count; i++) list.Add(Convert(data[i]));
					return list;
				case JsonType.String: return (string)data;
				case JsonType.Boolean: return (bool)data;
				case JsonType.Double: return (double)data;
				case JsonType.Int: return (long)(int)data;
				case JsonType.Long: return (long)data;
				default: return null;
			}
		}
	}
}
