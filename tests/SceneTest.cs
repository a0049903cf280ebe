using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from empty prefs with the tutorial done, and plays through the start.
/// </summary>
public abstract class SceneTest {
	protected SceneTest ()
	{
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("DidTutorial", 1);
	}
	protected static string Do (params string[] commands)
	{
		foreach (var command in commands)
			Play.Do (command);
		return Play.Screen ();
	}
	protected static string Scene => SceneManager.GetActiveScene ().name;
	protected static T Find<T> (string name) where T : class => GameObject.Find (name)?.GetComponent<T> ();
}
