/*
 * Tracks one pointer at a time, either mouse button 0 or a single finger, and reports Began, Moved
 * and Ended events to one DDTouchCallback. Update chooses the input source and the finger.
 * Callback converts each position to screen-centred, resolution-scaled coordinates, fills
 * DeltaPosition from the previous event and calls the receiver. The mIsMouse and mIsTouch flags
 * and mLastTouch carry state between frames. A callback returning false ends tracking, and the
 * component waits for a new press.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace RENLAVO {
public delegate bool DDTouchCallback(DDTouch aTouch);

public class DDTouch
{
	public Vector2 Position;
	public Vector2 DeltaPosition;
	public TouchPhase Phase;

	public override string ToString()
	{
		// Formats the phase, then the coordinates to one decimal, e.g. "Moved, x, 12.5, y, -40.0".
		return Phase + ", x, " + this.Position.x.ToString("f1") + ", y, " + this.Position.y.ToString("f1");
	}
}

public class DDTouchSingle : MonoBehaviour
{ // 单点触控
	/// <summary>
	/// Replaces any earlier callback; only one receiver is kept.
	/// </summary>
	public void AddCallback (DDTouchCallback cb) { mCallback = cb; }
	DDTouchCallback mCallback;

	bool mIsMouse		= false;
	bool mIsTouch		= false;
	/// <summary>
	/// fingerId of the tracked touch, set when that touch begins; other fingers are ignored until
	/// it ends.
	/// </summary>
	int mTouchFingerID	= -1;

	/// <summary>
	/// Last event passed on, stored already converted, so deltas come out in the same scaled units.
	/// </summary>
	private DDTouch mLastTouch;
	
	private void Callback(DDTouch aTouch)
	{
		aTouch = ConvertTo2DUI(aTouch);
		
		if (aTouch.Phase == TouchPhase.Began)
		{
			aTouch.DeltaPosition = Vector2.zero;
		}
		else if (aTouch.Phase == TouchPhase.Moved && (aTouch.Position == mLastTouch.Position))
		{
			// A Moved event at the previous position is dropped without updating mLastTouch, which
			// filters out held-mouse and Stationary repeats.
			return;
		}
		else
		{
			aTouch.DeltaPosition = aTouch.Position - mLastTouch.Position;
		}

		// A false return clears both flags, so no further Moved or Ended is sent for this press
		// and Update goes back to waiting for a new one.
		if (mCallback != null && (!mCallback(aTouch))) {
			mIsMouse 	= false;
			mIsTouch 	= false;
		}
		
		mLastTouch = aTouch;
	}

	private void Update()
	{
		if (mIsMouse)
		{
			// GetMouseButton is false on the release frame, so the hold branch and the release
			// branch never run together.
			if (Input.GetMouseButton(0))
			{
				DDTouch touch = new DDTouch();
				touch.Position = Input.mousePosition;
				touch.Phase = TouchPhase.Moved; // 假设模拟的手机横屏
				this.Callback(touch);
			}
			else if (Input.GetMouseButtonUp(0))
			{
				DDTouch touch = new DDTouch();
				touch.Position = Input.mousePosition;
				touch.Phase = TouchPhase.Ended; // 假设模拟的手机横屏
				// Tracking ends here whatever the callback returns.
				mIsMouse = false;
				this.Callback(touch);
			}
		}
		else if (mIsTouch)
		{
			for (int iTouch = 0; iTouch < Input.touchCount; ++iTouch)
			{
				Touch t = Input.GetTouch(iTouch);
				
				DDTouch touch = new DDTouch();
				touch.Position	= t.position;
				touch.Phase		= t.phase;
				// A cancelled touch is reported as Ended, so the receiver handles a single end
				// phase.
				if (touch.Phase == TouchPhase.Canceled)
					touch.Phase = TouchPhase.Ended;

				if (touch.Phase == TouchPhase.Ended && t.fingerId == mTouchFingerID)
					mIsTouch = false;
				// Stationary becomes Moved, which Callback then drops because the position is
				// unchanged.
				if (touch.Phase == TouchPhase.Stationary)
					touch.Phase = TouchPhase.Moved;
				
				// Only the tracked finger is forwarded, and at most one event per frame.
				if (t.fingerId == mTouchFingerID) {
					this.Callback(touch);
					break;
				}
			}
		}
		else
		{
			// A mouse press takes priority over touches. It is accepted only if this object's
			// scene is the last in SceneManager's list; otherwise Update returns, so copies in
			// earlier scenes ignore the press.
			if (Input.GetMouseButtonDown(0))
			{
                //check scene scene DDTouchSingle 重复
                if (gameObject.scene != SceneManager.GetSceneAt(SceneManager.sceneCount - 1))
                    return;

                mIsMouse = true;

                DDTouch touch = new DDTouch();
                touch.Position = Input.mousePosition;
				touch.Phase = TouchPhase.Began; // 假设模拟的手机横屏
				this.Callback(touch);
			}
			else
			for (int iTouch = 0; iTouch < Input.touchCount; ++iTouch)
			{
				Touch t = Input.GetTouch(iTouch);
				// The first touch found in Began phase becomes the tracked finger, after the same
				// last-scene check.
				if (t.phase == TouchPhase.Began)
				{
                    //check scene scene DDTouchSingle 重复
                    if (gameObject.scene != SceneManager.GetSceneAt(SceneManager.sceneCount - 1))
                        return;

                    mIsTouch = true;
					
					DDTouch touch = new DDTouch();
					touch.Position = t.position;
					touch.Phase = TouchPhase.Began;
					mTouchFingerID = t.fingerId;
					this.Callback(touch);
					break;
				}
			}
		}
	}

	private static DDTouch ConvertTo2DUI(DDTouch touch)
	{
		DDTouch tmp = new DDTouch();

        Vector2 zeroOffset = new Vector2();
        zeroOffset.x = Screen.width * 0.5f;
        zeroOffset.y = Screen.height * 0.5f;

        tmp.Phase	= touch.Phase;
		tmp.Position = touch.Position - zeroOffset;
		tmp.DeltaPosition = touch.DeltaPosition;

		float aspect	= DDCameraSizeRuntime.GetScreenAspect();
		// The scale starts as the larger of aspect and 1/aspect, then is normalised against a
		// 720x1280 reference using the screen side each branch picks.
		float dynamicScale 		= (aspect < 1) ? ( 1 / aspect ) : aspect;
		
		if(Screen.width < Screen.height)//竖屏状态
		{
			dynamicScale = (aspect < 1) 
				? (1280 * dynamicScale / Screen.height)
					: 720 * dynamicScale / Screen.width;
			
		}else{//横屏状态
			
			dynamicScale = (aspect < 1) 
				? (1280 * dynamicScale / Screen.width)
					: 720 * dynamicScale / Screen.height;
		}
		// Example: a 1080x1920 portrait screen with aspect 0.5625 gives 1.778 × 1280 / 1920 ≈
		// 1.185. A touch at (1080, 1920), centred to (540, 960), becomes about (640, 1138).
		tmp.Position *= dynamicScale ;
		tmp.DeltaPosition *= dynamicScale ;
		
		return tmp;
	}
}

} // DD
