/*
 * Splash screen callback that reports whether it is ready and acts once the splash has ended.
 */
namespace com.lornetro.gui.splash
{
	public interface ISplashWaiter
	{
		bool isSpashWaiterReady();

		void doWhenSpashEnded();
	}
}
