// Stand-in for the tormeMex SDK's DDMiniJSON.Json (its own copy of MiniJSON): hands over to MiniJSON.Json.
namespace DDMiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			return MiniJSON.Json.Deserialize(json);
		}

		public static string Serialize(object obj)
		{
			return MiniJSON.Json.Serialize(obj);
		}
	}
}
