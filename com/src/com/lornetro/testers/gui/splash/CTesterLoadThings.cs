/*
 * Reports test progress to the splash: for a given call number, loadThing computes a progress
 * value against pNbCall and a label naming the call.
 */
using ikvm.@internal;
using ikvm.lang;
using java.awt;
using java.awt.@event;
using java.awt.image;
using java.lang;
using javax.swing;
using com.lornetro.gui.splash;

namespace com.lornetro.testers.gui.splash
{
	internal class CTesterLoadThings : global::com.lornetro.gui.splash.CLoadThings
	{
		internal CTesterLoadThings(global::com.lornetro.gui.splash.ISplashWaiter aSplashWaiter, global::com.lornetro.gui.splash.CSplash aSplash, int aNbCall, long aTempoBetweenCalls) : base(aSplashWaiter, aSplash, aNbCall, aTempoBetweenCalls)
		{
		}

		public override void loadThing(int aNbCall)
		{
			// Integer math: with pNbCall at 10, call 3 gives 300 / 10 = 30. When pNbCall is -1,
			// call 3 gives -300 instead.
			int scaled = aNbCall * 100;
			this.pSplash.setProgress((pNbCall != -1) ? (scaled / pNbCall) : (-scaled), new global::java.lang.StringBuilder().append("loadThing (").append(aNbCall).append(")").toString());
		}
	}
}
