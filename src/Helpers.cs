/*
 * Supplies a MonoBehaviour extension that runs a callback after a delay through a coroutine, a
 * reflection lookup of a property's value by name, and a JSON serializer for string-keyed
 * dictionaries.
 */
using System;
using System.Collections;

using UnityEngine;

public static class Helpers
{
    //IEnuerators
    public static void WaitAndCall(this MonoBehaviour mb, float time, Action callback)
	{
        // The coroutine runs on the given MonoBehaviour, so the callback is not run if that object
        // is disabled or destroyed before the delay ends.
        mb.StartCoroutine(WaitAndCallCoroutine(time, callback));
	}
    
    public static IEnumerator WaitAndCallCoroutine(float time, Action callback)
    {
        yield return new WaitForSeconds(time);
        callback();
    }

    public static object GetPropertyValue(this System.Object obj, string propertyName)
    {
        // GetProperty returns null when no public instance property has that name, and the
        // GetValue call then throws NullReferenceException.
        return obj.GetType().GetProperty(propertyName).GetValue(obj, null);
    }

    public static class Utilities
    {
        public static string ConvertToJsonString(System.Collections.Generic.Dictionary<string, object> data)
        {
            return System.Text.Json.JsonSerializer.Serialize(data, new System.Text.Json.JsonSerializerOptions
            {
                Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping
            });
        }
    }


    
}
