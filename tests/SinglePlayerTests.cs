/*
 * Starts a single-player game from the main menu and checks passes, crashes, speed-ups by
 * difficulty, sound and the draggable tree. Bales counts the active bale objects, and Passes steps
 * until the flight counter shows a given number.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SinglePlayerTests : Play
{
	public SinglePlayerTests()
	{
		Run("press SinglePlayer");
		Engine.Step(2);
	}

	static Game_Steuerung Game => Get<Game_Steuerung>("Game_Steuerung");
	static string Flights => Get<Text>("Flights").text;
	static int Bales => Engine.Objects.Count(o => o.name.StartsWith("Bale") && o.activeSelf);

	static void Passes(int flights)
	{
		StepUntil(() => Flights == "Flights " + flights);
	}

	[Fact]
	public void A_pass_is_counted_and_a_crash_costs_a_heart_three_bales_and_the_collider()
	{
		// Counting the constructor's frames, the plane still waits at x -11 after 49 more steps;
		// 280 more finish the first pass.
		Engine.Step(49);
		Assert.Equal(-11f, Game.plane.transform.position.x);
		Engine.Step(280);
		Assert.Equal("Flights 1", Flights);
		Assert.Contains("sound: plane", Output);

		Run("hit StrawCollider1");
		Assert.False(Get<Image>("Life1").enabled);
		Assert.True(Get<Image>("Life2").enabled);
		// A crash removes three of the nine bales. The next straw collider exists again only
		// between 30 and 60 frames later, and by then the explosion clone is gone.
		Assert.Equal(6, Bales);
		Assert.Contains("sound: explosion", Output);
		Assert.Null(GameObject.Find("StrawCollider1"));
		Engine.Step(30);
		Assert.Null(GameObject.Find("StrawCollider2"));
		Engine.Step(30);
		Assert.NotNull(GameObject.Find("StrawCollider2"));
		Assert.DoesNotContain(Engine.Objects, o => o.name == "Explosion(Clone)");
	}

	/// <summary>
	/// Difficulty 1 is still at 200 after five passes; difficulty 2 adds 20 by the fifth pass and
	/// difficulty 3 adds 25 by the third.
	/// </summary>
	[Theory]
	[InlineData(1, 5, 200)]
	[InlineData(2, 4, 200)]
	[InlineData(2, 5, 220)]
	[InlineData(3, 3, 225)]
	public void The_speed_rises_with_the_difficulty(int difficulty, int flights, float speed)
	{
		PlayerPrefs.SetInt("Difficulty", difficulty);
		Passes(flights);
		Assert.Equal(speed, Game.plane_speed);
	}

	[Fact]
	public void The_speed_up_count_starts_again_after_a_crash()
	{
		PlayerPrefs.SetInt("Difficulty", 3);
		Passes(2);
		Run("hit StrawCollider1");
		Passes(3);
		// The crash restarts the count, so the third pass is back at 200 and the speed-up comes at
		// the fifth, three passes after the crash.
		Assert.Equal(200f, Game.plane_speed);
		Passes(5);
		Assert.Equal(225f, Game.plane_speed);
	}

	[Fact]
	public void The_third_crash_ends_the_game_with_the_interstitial()
	{
		for (int i = 1; i <= 3; i++)
		{
			Run("hit StrawCollider" + i);
			Engine.Step(60);
		}
		Assert.Equal("Game over!", Get<Text>("EndMessage").text);
		Assert.Equal("--------------------", Get<Text>("DeleteText").text);
		Assert.Null(GameObject.Find("Plane"));
		Assert.All(new[] { "Life1", "Life2", "Life3" }, life => Assert.False(Get<Image>(life).enabled));
		Assert.Equal(0, Bales);
		Assert.Contains("ad: interstitial YOUR_ADMOB_INTERSTITIAL_UNIT_ID", Output);
	}

	[Fact]
	public void The_plane_and_the_explosion_are_silent_while_sound_is_off()
	{
		// Sound is stored as the text of a bool.
		PlayerPrefs.SetString("Sound", "False");
		Passes(1);
		Run("hit StrawCollider1");
		Assert.DoesNotContain("sound:", Output);
	}

	[Fact]
	public void Dragging_the_tree_moves_it_between_its_limits_and_stretches_the_branch()
	{
		Transform tree = Get<Transform>("Tree"), branch = Get<Transform>("Branch");
		// Drag positions are screen pixels, 72 to a unit around y 360. 180 gives -2.5, while 720
		// and 0 are held at the limits -2 and -4.5.
		Run("drag Tree 180");
		Engine.Step();
		Assert.Equal(-2.5f, tree.position.y, 3);
		Run("drag Tree 720");
		Engine.Step();
		Assert.Equal(-2f, tree.position.y);
		Run("drag Tree 0");
		Engine.Step();
		Assert.Equal(-4.5f, tree.position.y);
		Assert.Equal(-2.5f, branch.position.y);
		// The branch stays at -2.5 and stretches over the 2-unit gap down to the tree, to a y
		// scale of 2 / 0.9 ≈ 2.222.
		Assert.Equal(2f / 0.9f, branch.localScale.y, 3);
	}
}
