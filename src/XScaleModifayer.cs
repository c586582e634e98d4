/*
 * Scales the object uniformly so that its bounds width equals XMaxSize percent of the screen
 * width, on Awake and on every physics step unless calulateStartOnly is set; scaleDownOnly
 * restricts this to shrinking.
 */
using UnityEngine; 
  
public class XScaleModifayer : MonoBehaviour 
{ 
    public float XMaxSize = 10.0f;
    public bool scaleDownOnly = false;
    public bool calulateStartOnly = false;
     
	void Awake() 
	{
		Calculate();
	}
  
    void FixedUpdate()
    {
		if(!calulateStartOnly)
		{
        	Calculate();
		}
    }
	
	public void Calculate()
    {
		Rect objectBounds = PreviewScreenUtil.getObjectBounds(gameObject);
		// Example: with a 1080-pixel screen and XMaxSize 10, the limit is 108; a bounds width of
		// 216 gives a factor of 0.5.
		float XMaxPixels = ((Screen.width / 100.0f) * XMaxSize);
	
		if(objectBounds.width >= XMaxPixels || !scaleDownOnly)
		{	
			float XScaleFactor = XMaxPixels / objectBounds.width;
			
			transform.localScale = transform.localScale * XScaleFactor;
		} 
    } 
} 
