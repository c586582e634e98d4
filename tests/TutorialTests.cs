/*
 * Steps through the tutorial scene and checks each stage as it appears, then checks that the
 * tutorial ends by loading Options.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests : Play
{
	[Fact]
	public void The_tutorial_shows_the_game_then_ends_in_Options_after_three_passes()
	{
		Open("Tutorial");
		Rigidbody2D branch = Get<Rigidbody2D>("Branch");
		GameObject plane = Get<Transform>("Plane").gameObject, straw = Get<Transform>("Straw").gameObject;
		Assert.False(plane.activeSelf);
		Assert.False(straw.activeSelf);

		StepUntil(() => straw.activeSelf);
		Assert.Equal("The aim of the game is to prevent the biplane\n is flying in your straw stock.", Get<Text>("Text").text);
		// While the pointer is fully shown, the branch is kinematic with its spring off. When the
		// plane appears, both are back on and the pointer is hidden.
		StepUntil(() => branch.isKinematic);
		Assert.False(Get<SpringJoint2D>("Branch").enabled);
		Assert.Equal(1f, Get<SpriteRenderer>("Pointer").color.a, 3);

		StepUntil(() => plane.activeSelf);
		Assert.False(branch.isKinematic);
		Assert.True(Get<SpringJoint2D>("Branch").enabled);
		Assert.Equal(-3.5f, branch.transform.position.y, 3);
		Assert.False(Get<Transform>("Pointer").gameObject.activeSelf);
		Assert.Equal(0f, Get<SpriteRenderer>("Straw1").color.a, 3);

		Tutorial_Flugzeug flight = plane.GetComponent<Tutorial_Flugzeug>();
		// 552 steps are not yet enough for the flight to finish; once it finishes, the plane has
		// no x velocity.
		Engine.Step(2 * 276);
		Assert.False(flight.GetFlyFinished());
		StepUntil(flight.GetFlyFinished);
		Assert.Equal(0f, plane.GetComponent<Rigidbody2D>().velocity.x);
		StepUntil(() => Level == "Options");
		Assert.Contains("level: Options", Output);
	}
}
