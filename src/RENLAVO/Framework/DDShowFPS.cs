using UnityEngine;

namespace RENLAVO {

/// <summary>
/// Only serialized settings live here; the class declares no methods.
/// </summary>
public class DDShowFPS: MonoBehaviour 
{ 
	/// The update rate of the FPS counter
	public float mFpsMeasuringDelta = 0.5f;
	
	public float mX = 0.5f;
	public float mY = 0.07f;
	public int mFontSizeIn720 = 40;
}

} // DD
