/*
 * Provides extension methods that move a GameObject or Transform to one of nine screen anchors,
 * optionally inset by pixels and using a given camera. Every overload funnels into
 * DoScreenPlacement, which defaults to Camera.main and a zero offset.
 */
using UnityEngine;

public static class ScreenPlacementExtension
{
	public static void ScreenPlacement(this GameObject target, ScreenPosition position)
	{
		target.transform.DoScreenPlacement(position, Vector2.zero, Camera.main);
	}
	
	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Camera renderingCamera)
	{
		target.transform.DoScreenPlacement(position, Vector2.zero, renderingCamera);
	}
	
	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge)
	{
		target.transform.DoScreenPlacement(position, pixelsFromEdge, Camera.main);
	}
	
	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
	{
		target.transform.DoScreenPlacement(position, pixelsFromEdge, renderingCamera);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position)
	{
		// On a Transform, .transform returns the same Transform.
		target.transform.DoScreenPlacement(position, Vector2.zero, Camera.main);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Camera renderingCamera)
	{
		target.transform.DoScreenPlacement(position, Vector2.zero, renderingCamera);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge)
	{
		target.transform.DoScreenPlacement(position, pixelsFromEdge, Camera.main);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
	{
		target.transform.DoScreenPlacement(position, pixelsFromEdge, renderingCamera);
	}
	
	
	/// <summary>
	/// Converts an anchor's pixel point to world space at the target's depth and moves the target
	/// there.
	/// </summary>
	private static void DoScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
	{
		Vector3 screenPosition = Vector3.zero;
		// This is the view depth for ScreenToWorldPoint. Example: with the camera at z -10 and the
		// target at z 0, the distance is 10, so for a camera facing +z the target keeps its z.
		float distance = -renderingCamera.transform.position.z + target.position.z;
		
		// An enum value not listed here leaves screenPosition at zero, which moves the target to
		// the world origin.
		switch (position)
		{
			case ScreenPosition.UpperLeft:
				// The x offset moves inward from the left edge; for top anchors the y offset moves
				// down from the top. Example: UpperRight on a 1080×1920 screen with (20,30) gives
				// the pixel (1060,1890).
				screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, distance));
				break;
			case ScreenPosition.UpperMiddle:
				// Screen.width / 2 is integer division, so an odd width such as 1081 gives 540.
				screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, distance));
				break;
			case ScreenPosition.UpperRight:
				screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, distance));
				break;
			case ScreenPosition.Left:
				screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, distance));
				break;
			case ScreenPosition.Middle:
				screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, distance));
				break;
			case ScreenPosition.Right:
				screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, distance));
				break;
			case ScreenPosition.LowerLeft:
				// Lower anchors add the y offset upward from the bottom edge.
				screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, pixelsFromEdge.y, distance));
				break;
			case ScreenPosition.LowerMiddle:
				screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, pixelsFromEdge.y, distance));
				break;
			case ScreenPosition.LowerRight:
				screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, pixelsFromEdge.y, distance));
				break;
		}
		
		target.position = screenPosition;
	}
}
