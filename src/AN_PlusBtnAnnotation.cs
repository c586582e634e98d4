/// <summary>
/// Annotation styles for a plus button, with none as zero.
/// </summary>
public enum AN_PlusBtnAnnotation
{
	ANNOTATION_NONE = 0,
	ANNOTATION_BUBBLE = 1,
	ANNOTATION_INLINE = 2,
}
