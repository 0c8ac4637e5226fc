/*
 * Claims each down and double-tap gesture by returning true, so the detector keeps tracking the
 * touch.
 */
using Android.Views;

namespace Evlefen.Lib
{
	class GestureListener : GestureDetector.SimpleOnGestureListener
	{
		public override bool OnDown(MotionEvent e)
		{
			return true;
		}

		public override bool OnDoubleTap(MotionEvent e)
		{
			return true;
		}
	}
}
