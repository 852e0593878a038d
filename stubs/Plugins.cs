// Replacements for the outside code the scripts call: EncryptedPlayerPrefs, iTween's ValueTo,
// the recording service (Everyplay, a stand-in) and the analytics service (a stand-in).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

// Keeps each value in PlayerPrefs encoded with a check; a value changed by hand reads as the default.
public static class EncryptedPlayerPrefs
{
	static string Check(string key, string value) =>
		Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(key + "|" + value))).Substring(0, 16);

	static void Set(string key, string value) =>
		PlayerPrefs.SetString(key, Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) + ":" + Check(key, value));

	static string Get(string key)
	{
		string[] parts = PlayerPrefs.GetString(key, "").Split(':');
		if (parts.Length != 2) return null;
		try
		{
			string value = Encoding.UTF8.GetString(Convert.FromBase64String(parts[0]));
			return Check(key, value) == parts[1] ? value : null;
		}
		catch (FormatException) { return null; }
	}

	public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
	public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));
	public static int GetInt(string key, int defaultValue = 0) => int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;
	public static float GetFloat(string key, float defaultValue = 0) => float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : defaultValue;
}

// A tween lives as a component on its target and sends the value to the target's onupdate
// method every frame, ending exactly on "to"; ints in, ints out.
public class iTween : MonoBehaviour
{
	Hashtable args;
	float elapsed;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void ValueTo(GameObject target, Hashtable args) => target.AddComponent<iTween>().args = args;

	void Update()
	{
		float from = Convert.ToSingle(args["from"]), to = Convert.ToSingle(args["to"]);
		float time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
		elapsed += Time.deltaTime;
		float t = time <= 0 ? 1 : Math.Min(1, elapsed / time), s = 1.70158f;
		float eased = (args["easetype"] as string) switch
		{
			"EaseOutBack" => (t - 1) * (t - 1) * ((s + 1) * (t - 1) + s) + 1,
			"EaseInBack" => t * t * ((s + 1) * t - s),
			_ => t,
		};
		float value = t >= 1 ? to : from + (to - from) * eased;
		object sent = args["from"] is int && args["to"] is int ? (object)(int)Math.Round(value) : value;
		if (args["onupdate"] is string method) gameObject.SendMessage(method, sent);
		if (t >= 1) Destroy(this);
	}
}

// Stand-in for the recording service: supported and ready, it keeps whether it records and
// its maximum length; nothing is recorded.
public static class Everyplay
{
	internal static bool recording;
	internal static int maxMinutes;
	public static bool IsSupported() => true;
	public static bool IsRecordingSupported() => true;
	public static bool IsReadyForRecording() => true;
	public static bool IsRecording() => recording;
	public static void StartRecording() { recording = true; Debug.Log("Everyplay stand-in: recording (at most " + maxMinutes + " min)"); }
	public static void StopRecording() { recording = false; Debug.Log("Everyplay stand-in: recording stopped"); }
	public static void SetMaxRecordingMinutesLength(int minutes) => maxMinutes = minutes;
}

namespace UnityEngine.Analytics
{
	// Stand-in for the analytics service: each event is recorded and printed, not sent.
	public static class Analytics
	{
		internal static List<(string name, Dictionary<string, object> data)> events = new List<(string, Dictionary<string, object>)>();

		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			var data = new Dictionary<string, object>(eventData ?? new Dictionary<string, object>());
			events.Add((customEventName, data));
			Debug.Log("Analytics stand-in: " + customEventName + " " + string.Join(", ", data.Select(p => p.Key + "=" + p.Value)));
		}
	}
}
