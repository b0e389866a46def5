/*
 * Holds the menu-scene tests and Scene, the helper both test classes use to start from an empty
 * scene. Scene requests an index and runs one zero-length frame, and at that frame's end the
 * objects, pending invokes and clock are cleared.
 */
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Scene
{
	// Loads a new, empty scene as Application.LoadLevel does at the end of a frame.
	public static void Load(int level)
	{
		Application.LoadLevel(level);
		PlayerLoop.Frame(0);
	}
}

public class MenuTests
{
	[Fact]
	public void SplashLoadsTheMenuAfterOneSecond()
	{
		Scene.Load(0);
		new GameObject("splash").AddComponent<Saplash>();
		PlayerLoop.Frame(0);
		PlayerLoop.Frame(0.75f);
		Assert.Equal(0, Application.loadedLevel);
		PlayerLoop.Frame(0.25f);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void SelectPlaysItsClickAndLoadsTheSavedLevel()
	{
		AudioClip click = new AudioClip();
		int Click()
		{
			Select select = new GameObject("Select").AddComponent<Select>();
			select.clickSound = click;
			PlayerLoop.Frame(0);
			select.gameObject.SendMessage("OnMouseDown");
			Assert.Same(click, select.audio.lastPlayed);
			select.gameObject.SendMessage("OnMouseUp");
			PlayerLoop.Frame(0);
			return Application.loadedLevel;
		}
		// Before 5 is saved, the test expects GetInt's default of 0, so the first click loads
		// scene 0; after saving 5, the click loads 5.
		Scene.Load(3);
		Assert.Equal(0, Click());
		PlayerPrefs.SetInt("selectedLevel", 5);
		Assert.Equal(5, Click());
	}

	[Fact]
	public void SelectLevelPlaysTheClickShowsLoadingAndLoadsSceneThree()
	{
		Scene.Load(1);
		GameObject loading = new GameObject("loading");
		loading.SetActive(false);
		SelectLevel button = new GameObject("SelectLevel").AddComponent<SelectLevel>();
		button.loading = loading;
		PlayerLoop.Frame(0);
		button.gameObject.SendMessage("OnMouseDown");
		Assert.Equal("Sounds/click", button.audio.lastPlayed.name);
		button.gameObject.SendMessage("OnMouseUp");
		Assert.True(loading.activeSelf);
		PlayerLoop.Frame(0);
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void UtilsMapsTheLayoutToTheScreenAndReadsTheBackKey()
	{
		// Since 1920 / 800 = 2.4 and 1080 / 480 = 2.25, 400 maps to 960 and 240 to 540; the
		// default size is put back afterward. Escape counts as down only in the frame after Press.
		Screen.width = 1920;
		Screen.height = 1080;
		Assert.Equal(960, Utils.getX(400));
		Assert.Equal(960, Utils.percX(400));
		Assert.Equal(540, Utils.getY(240));
		Assert.Equal(540, Utils.percY(240));
		Screen.width = 800;
		Screen.height = 480;
		Input.Press(KeyCode.Escape);
		Assert.False(new Utils().isBackKeyPressed());
		PlayerLoop.Frame(0);
		Assert.True(new Utils().isBackKeyPressed());
		PlayerLoop.Frame(0);
		Assert.False(new Utils().isBackKeyPressed());
	}
}
