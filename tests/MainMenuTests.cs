/*
 * Checks the main menu that Play's constructor loaded and ran for one frame: the banner ad line in
 * Output, the drifting clouds, the turning windmill and the falling title. It also checks the
 * layout helpers XScaleModifayer and ScreenPlacement on a new object. The speed checks count 50
 * steps as one second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests : Play
{
	[Fact]
	public void The_banner_sits_at_the_bottom_centre_in_the_smart_size()
	{
		Assert.Contains("ad: banner YOUR_ADMOB_BANNER_UNIT_ID LowerCenter SMART_BANNER", Output);
	}

	[Fact]
	public void Three_to_six_clouds_drift_right_by_their_size_and_wrap_at_13()
	{
		Engine.Step();
		GameObject[] clouds = Engine.Objects.Where(o => o.name == "Cloud(Clone)").ToArray();
		Assert.InRange(clouds.Length, 3, 6);
		Assert.All(clouds, cloud => Assert.InRange(cloud.transform.localScale.x, 0.1f, 0.4f));

		Transform first = clouds[0].transform;
		float x = first.position.x, size = first.localScale.x;
		Engine.Step(50);
		// Over the 50 steps a cloud moves half its x scale, e.g. 0.15 for a scale of 0.3.
		Assert.Equal(x + size / 2, first.position.x, 3);

		// Just below 13, so one step carries it past the edge, and it must come back at -13 with
		// its height kept.
		first.position = new Vector3(12.999f, 2, 1);
		Engine.Step();
		Assert.Equal(-13f, first.position.x);
		Assert.Equal(2f, first.position.y);
	}

	[Fact]
	public void The_windmill_turns_clockwise_4_degrees_a_second()
	{
		Transform windmill = Get<Transform>("Windmuehle");
		float before = windmill.eulerAngles.z;
		Engine.Step(50);
		// Clockwise means z falls. Adding 360 before the modulo keeps a pass through 0 right: 2
		// before and 358 after gives (2 - 358 + 360) % 360 = 4.
		Assert.Equal(4f, (before - windmill.eulerAngles.z + 360) % 360, 2);
	}

	[Fact]
	public void The_title_drops_from_above_the_screen_and_lands_where_it_stood()
	{
		Transform title = Get<Transform>("Title");
		// The title starts at 9 and falls 0.16 a frame; the constructor's frame has already made
		// one fall.
		Assert.Equal(9f - 0.16f, title.position.y, 3);
		Engine.Step(40);
		Assert.Equal(9f - 41 * 0.16f, title.position.y, 3);
		Engine.Step(10);
		float landed = title.position.y;
		// The range lets the last fall end up to one 0.16 step below 2.5; after that the title
		// must not move.
		Assert.InRange(landed, 2.5f - 0.16f, 2.5f);
		Engine.Step(10);
		Assert.Equal(landed, title.position.y);
	}

	/// <summary>
	/// The sign is 72 px wide at scale 1 and the target is 128 px, a tenth of the 1280 px screen.
	/// scaleDownOnly keeps 72 but shrinks scale 2 (144 px) to 128. With calulateStartOnly, a later
	/// rescale to 3 stays at 216 px instead of returning to 128.
	/// </summary>
	[Theory]
	[InlineData(1f, false, false, 128f)]
	[InlineData(1f, true, false, 72f)]
	[InlineData(2f, true, false, 128f)]
	[InlineData(1f, false, true, 128f)]
	public void XScaleModifayer_scales_to_a_share_of_the_screen_width(float scale, bool scaleDownOnly, bool calulateStartOnly, float width)
	{
		GameObject sign = new GameObject("Sign");
		sign.transform.localScale = new Vector3(scale, scale, 1);
		XScaleModifayer modifayer = sign.AddComponent<XScaleModifayer>();
		modifayer.scaleDownOnly = scaleDownOnly;
		modifayer.calulateStartOnly = calulateStartOnly;
		Engine.Step();
		Assert.Equal(width, PreviewScreenUtil.getObjectBounds(sign).width, 2);
		sign.transform.localScale = new Vector3(3, 3, 1);
		Engine.Step();
		Assert.Equal(calulateStartOnly ? 216f : 128f, PreviewScreenUtil.getObjectBounds(sign).width, 2);
	}

	[Fact]
	public void The_title_is_XMaxSize_percent_of_the_screen_wide()
	{
		// 60% of the 1280 px screen is 768 px.
		Assert.Equal(1280 * 0.6f, PreviewScreenUtil.getObjectBounds(GameObject.Find("Title")).width, 2);
	}

	/// <summary>
	/// The screen is 1280×720 with 72 px to a world unit, centred on (640, 360). With the margin
	/// 72, 36, UpperRight lands at pixel (1208, 684), which is world (7.889, 4.5).
	/// </summary>
	[Theory]
	[InlineData(ScreenPosition.UpperLeft, 72, 684)]
	[InlineData(ScreenPosition.UpperMiddle, 712, 684)]
	[InlineData(ScreenPosition.UpperRight, 1208, 684)]
	[InlineData(ScreenPosition.Left, 72, 324)]
	[InlineData(ScreenPosition.Middle, 712, 324)]
	[InlineData(ScreenPosition.Right, 1208, 324)]
	[InlineData(ScreenPosition.LowerLeft, 72, 36)]
	[InlineData(ScreenPosition.LowerMiddle, 712, 36)]
	[InlineData(ScreenPosition.LowerRight, 1208, 36)]
	public void ScreenPlacement_puts_an_object_at_each_position_keeping_its_depth(ScreenPosition position, float pixelX, float pixelY)
	{
		GameObject sign = new GameObject("Sign");
		sign.transform.position = new Vector3(0, 0, 2);
		// The parity of the enum value picks, for each case, between the GameObject overload and
		// the Transform overload that takes Camera.main.
		if ((int)position % 2 == 0) sign.ScreenPlacement(position, new Vector2(72, 36));
		else sign.transform.ScreenPlacement(position, new Vector2(72, 36), Camera.main);
		Assert.Equal((pixelX - 640) / 72, sign.transform.position.x, 3);
		Assert.Equal((pixelY - 360) / 72, sign.transform.position.y, 3);
		// The object keeps its own depth of 2.
		Assert.Equal(2f, sign.transform.position.z, 3);
	}
}
