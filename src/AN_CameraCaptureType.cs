/// <summary>
/// Selects how a camera capture is returned, thumbnail or full-size photo.
/// </summary>
public enum AN_CameraCaptureType
{
	Thumbnail = 0,
	FullSizePhoto = 1,
}
