// Stand-in for the PreviewScreenUtil plugin: an object's rectangle on screen in pixels, taken as
// a sprite one unit wide and high, scaled by its localScale at its position, seen by Camera.main.
using UnityEngine;

public static class PreviewScreenUtil
{
	public static Rect getObjectBounds(GameObject gameObject)
	{
		Camera camera = Camera.main;
		Transform transform = gameObject.transform;
		Vector3 centre = camera.WorldToScreenPoint(transform.position);
		float pixelsPerUnit = camera.pixelHeight / (2 * camera.orthographicSize);
		float width = transform.localScale.x * pixelsPerUnit;
		float height = transform.localScale.y * pixelsPerUnit;
		return new Rect(centre.x - width / 2, centre.y - height / 2, width, height);
	}
}
