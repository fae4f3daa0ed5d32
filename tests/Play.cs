using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as a new run would, with empty PlayerPrefs, on the example's scene, and
/// drives it with the example's commands.
/// </summary>
public abstract class Play
{
	protected Play()
	{
		PlayerPrefs.DeleteAll();
		typeof(UI_Manager).GetField("currentCarIndex", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		GameManager.currentLevel = 0;
		GameManager.tut_1_done = GameManager.tut_2_done = GameManager.tut_3_done = false;
		Program.Load();
	}

	protected static UI_Manager ui => UI_Manager.instance;
	protected static GameManager game => GameManager.instance;
	protected static UI_Controller controller => UI_Controller.instance;
	protected static RCCCarControllerV2 car => RCCCarControllerV2.instance;
	protected static Transform player => carManager.instance.getPlayer().transform;

	protected static void Do(params string[] lines)
	{
		foreach (string line in lines)
			Program.Run(line);
	}

	protected static string Open() => string.Join(" ", Scene.panels.Where(p => p.activeInHierarchy).Select(p => p.name));

	/// <summary>From the menu into a level, past the loading bar and the intro.</summary>
	protected static void StartLevel(int level) =>
		Do("UI_Manager.playBtnClicked_menu", "UI_Manager.levelBtnClicked " + level, "wait 5.2", "UI_Manager.gamePlay_show");

	protected static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.Equal(expected.x, actual.x, 0.01f);
		Assert.Equal(expected.y, actual.y, 0.01f);
		Assert.Equal(expected.z, actual.z, 0.01f);
	}
}
