/*
 * Opens Options before each test, then sets the name, the sound toggle and the difficulty
 * scrollbar by commands. It checks what PlayerPrefs keeps and what Options and SinglePlayer show
 * when opened again.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OptionsTests : Play
{
	public OptionsTests()
	{
		Open("Options");
	}

	static string SoundLabel => Get<Text>("SoundLabel").text;
	static bool Muted => Get<AudioSource>("Music").mute;

	[Fact]
	public void Name_sound_and_difficulty_are_stored_and_shown_again()
	{
		Run("type Name Anna", "press Sound", "slide Difficulty 0.5");
		Assert.Equal("Sound Off", SoundLabel);
		Assert.True(Muted);

		// The mute must last after Options is left.
		Run("back");
		Engine.Step();
		Assert.Equal("MainMenu", Level);
		Assert.True(Muted);

		Open("Options");
		Assert.Equal("Anna", Get<InputField>("Name").text);
		Assert.False(Get<Toggle>("Sound").isOn);
		Assert.Equal(0.5f, Get<Scrollbar>("Difficulty").value);
		Run("press Sound");
		Assert.Equal("Sound On", SoundLabel);
		Assert.False(Muted);

		Open("SinglePlayer");
		Assert.Equal("Anna", Get<Text>("Username").text);
	}

	[Fact]
	public void The_first_opening_with_nothing_stored_runs_to_its_end()
	{
		Assert.True(Get<Toggle>("Sound").isOn);
		Assert.Equal(0f, Get<Scrollbar>("Difficulty").value);
		Assert.False(Muted);
		Assert.Equal("Sound Off", SoundLabel);
	}

	[Fact]
	public void An_empty_name_plays_as_Player1()
	{
		Run("type Name");
		Open("SinglePlayer");
		Assert.Equal("Player1", Get<Text>("Username").text);
	}

	[Theory]
	[InlineData(0.2f, 1, 0f)]
	[InlineData(0.25f, 2, 0.5f)]
	[InlineData(0.75f, 2, 0.5f)]
	[InlineData(0.8f, 3, 1f)]
	public void The_scrollbar_sets_the_difficulty_and_shows_it_again(float value, int difficulty, float shown)
	{
		// The invariant culture writes the value with a decimal point whatever the machine's
		// locale.
		Run("slide Difficulty " + value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		Assert.Equal(difficulty, PlayerPrefs.GetInt("Difficulty"));
		Open("Options");
		Assert.Equal(shown, Get<Scrollbar>("Difficulty").value);
	}
}
