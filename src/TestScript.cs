/*
 * Starts an analytics session when the scene loads, using the serialized per-platform keys and
 * full logging, through a shared singleton instance.
 */
using Analytics;
using UnityEngine;

public class TestScript : MonoBehaviour
{
	[SerializeField]
	[Header("Flurry Settings")]
	private string _iosApiKey = string.Empty;

	[SerializeField]
	private string _androidApiKey = string.Empty;

	private void Awake()
	{
		IAnalytics instance = MonoSingleton<Flurry>.Instance;
		instance.SetLogLevel(LogLevel.All);
		instance.StartSession(_iosApiKey, _androidApiKey);
	}

	/// <summary>
	/// Because of the Conditional attribute, calls to this method are compiled out of every build
	/// except the editor.
	/// </summary>
	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	private void Assert(bool condition, string message, Object context)
	{
		if (!condition)
		{
			Debug.LogError(message, context);
		}
	}

	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	private void AssertNotNull(object target, string message, Object context)
	{
	}
}
