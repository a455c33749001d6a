/*
 * Checks what start-up sets up and in what order: the singleton managers, the hand-over of the
 * bike from Starter to PlayerManager, the menu camera, and where the menu and bike are placed for
 * the saved track. It also checks that ShowMenu No leaves no menu. Last, it checks that the logo
 * scene plays, fades and loads level 1, either on its own or when a key is pressed once the logo
 * is playing.
 */
using UnityEngine;
using Xunit;

/// <summary>Start-up and logo intro.</summary>
public class StartupTests
{
	[Fact]
	public void StartUpHandsTheBikeOnAndOpensTheMenuOnTheSavedTrack()
	{
		Game.Start();
		// The value is set after the first start so that the restart reads it as the last chosen
		// track.
		PlayerPrefs.SetInt("spownpos", 5);   // Track6, on the second terrain
		Game.Restart();
		Starter starter = Game.Get<Starter>();
		MenuManager menu = Game.Get<MenuManager>();

		Assert.True(GeneralManager.getInstance() != null && TimeController.getInstance() != null);
		Assert.Same(starter.mPlayerVechicleGameObject, PlayerManager.msPlayerVechicleGameObject);
		Assert.Same(starter.mBikePrefab, PlayerManager.getInstance().mBikePrefab);
		Assert.True(Camera_Menager.getInstance().camera_menu.gameObject.activeSelf);
		Assert.False(Camera_Menager.getInstance().c_bike.gameObject.activeSelf);
		Assert.Equal(5, menu.loadLastSelectedTrack());
		// Saved track 5 picks the sixth child of the spawn points. The menu stands at that child's
		// MenuPosition, the bike stands on the child itself, and only the Canyon terrain is
		// loaded.
		Transform spawn = menu.mSpawnPointsGameObject.transform.GetChild(5);
		Assert.Equal(spawn.FindChild("MenuPosition").position, menu.mRootMenuObject.transform.position);
		Assert.Equal(spawn.position, Game.Find("BikeBody").transform.position);
		Assert.True(GameObject.Find("Terrain_Canyon") != null && GameObject.Find("Terrain_Alpine") == null);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void ShowMenuNoHidesTheMenu()
	{
		Game.Start("<config><BikeConnection value=\"Off\"/><ShowMenu value=\"No\"/></config>");
		Assert.Null(Object.FindObjectOfType(typeof(MenuManager)));
		Game.AssertNoExceptions();
	}

	[Fact]
	public void LogoPlaysFadesAndLoadsTheGameLevel()
	{
		Game.Start(logo: true);
		Logo_scene logo = Game.Get<Logo_scene>();
		Host.RunFrames(200);
		// After 200 frames the logo animation is playing, and its clip set has been played as a
		// one-shot.
		Assert.True(logo.animLogo[0].isPlaying);
		Assert.Same(logo.aclips, logo.audio.lastOneShot);
		Host.RunFrames(200);
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Game.Get<MenuManager>());
		Game.AssertNoExceptions();
	}

	[Fact]
	public void KeySkipsTheLogoOnceItPlays()
	{
		Game.Start(logo: true);
		Host.Press(KeyCode.Space);
		Host.RunFrames(2);
		// A key pressed in the first frames does not skip the logo; only a press after it has
		// started playing does.
		Assert.NotNull(Game.Get<Logo_scene>());
		Host.Release(KeyCode.Space);
		Host.RunFrames(200);
		Host.Press(KeyCode.Space);
		Host.RunFrames(2);
		Assert.Null(Object.FindObjectOfType(typeof(Logo_scene)));
		Assert.NotNull(Game.Get<MenuManager>());
		Game.AssertNoExceptions();
	}
}
