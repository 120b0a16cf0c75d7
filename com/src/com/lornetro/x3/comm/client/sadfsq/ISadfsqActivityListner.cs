/*
 * Progress callback that receives an activity label and a percentage and returns a bool; __Fields
 * mirrors the shared NO_LISTNER reference and is hidden from Java.
 */
namespace com.lornetro.x3.comm.client.sadfsq
{
	public interface ISadfsqActivityListner
	{
		public static readonly ISadfsqActivityListner NO_LISTNER;

		[IKVM.Attributes.HideFromJavaAttribute]
		public static class __Fields
		{
			public readonly static com.lornetro.x3.comm.client.sadfsq.ISadfsqActivityListner NO_LISTNER = com.lornetro.x3.comm.client.sadfsq.ISadfsqActivityListner.NO_LISTNER;
		}

		bool listenActivity(string aActivityLib, int aPercent);
	}
}
