// Stand-in for the Unity engine's JsonUtility, over System.Text.Json with fields included.
using System.Text.Json;

namespace UnityEngine
{
    public sealed class JsonUtility
    {
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, Options);
        }
    }
}
