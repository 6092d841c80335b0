/*
 * Shows on a Text component the build time derived from the assembly version, plus the current
 * InterTiming time.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace CalbeTor
{

[RequireComponent(typeof(Text))]
public class BuildDate : MonoBehaviour
{
	/// <summary>
	/// g is the general short date and time pattern of the current culture.
	/// </summary>
	[Tooltip("Date/time format.")]
	public string format = "g";

	public static BuildDate instance { get; private set;}
	void Awake()
	{
		instance = this;
	}

    public void OnShow()
    {
        // The cast truncates, so 12.9 shows as 12.
        int seconds = (int)InterTiming.Instance.GetCurrTime();
        GetComponent<Text>().text = ToString(format)+"+"+seconds;
    }
	
    public void NotShow()
    {
        GetComponent<Text>().text = string.Empty;
    }

	public static Version Version() { return Assembly.GetExecutingAssembly().GetName().Version; }

	public static DateTime Date()
	{
		Version version = Version();
		DateTime buildDate = new DateTime(2000, 1, 1, 0, 0, 0);
		TimeSpan ts = new TimeSpan(version.Build, 0, 0, version.Revision * 2);
		return buildDate.Add(ts);
	}

	public static string ToString(string format = null)
	{ return Date().ToString(format); }
}
}
