/*
 * Checks which level each menu button opens and where the back key leads from each level, using
 * the level lines in Output and the loaded level name.
 */
using LostPolygon.AndroidBluetoothMultiplayer;
using UnityEngine;
using Xunit;

public class NavigationTests : Play
{
	[Fact]
	public void The_menu_buttons_open_their_levels()
	{
		Run("press SinglePlayer", "step", "back");
		Run("press MultiPlayer", "step");
		Assert.Equal("MultiPlayer_Menu", Level);
		Run("back", "press Options", "step", "press Tutorial", "step");
		Assert.Equal("Tutorial", Level);
		// Removing carriage returns lets the check match whichever line ending the output writer
		// uses.
		Assert.Contains("level: SinglePlayer\nlevel: MainMenu", Output.Replace("\r", ""));
	}

	[Theory]
	[InlineData("Options", "MainMenu")]
	[InlineData("SinglePlayer", "MainMenu")]
	[InlineData("MultiPlayer_Menu", "MainMenu")]
	[InlineData("MultiPlayer_Lobby", "MultiPlayer_Menu")]
	[InlineData("Tutorial", "Options")]
	public void The_back_key_goes_where_GoSceneBack_says(string level, string back)
	{
		Open(level);
		Run("back");
		Assert.Equal(back, Level);
	}

	[Fact]
	public void In_MainMenu_the_back_key_quits_and_switches_Bluetooth_off()
	{
		Run("press MultiPlayer", "step 3");
		Assert.True(AndroidBluetoothMultiplayer.GetIsBluetoothEnabled());
		// The first back leaves the multiplayer menu; the second, in MainMenu, asks to quit and
		// turns Bluetooth off.
		Run("back", "step", "back");
		Assert.True(Engine.QuitRequested);
		Assert.False(AndroidBluetoothMultiplayer.GetIsBluetoothEnabled());
	}
}
