namespace com.lornetro.gui
{
	/// <summary>
	/// Helpers of the Swing views.
	/// </summary>
	public class CGuiFacilities : java.lang.Object
	{
		// One colour per trace colour number of CTraceCli (TRACE_RED_D = 0 ... TRACE_BLACK = 15).
		private static readonly java.awt.Color[] TRACE_COLORS = new java.awt.Color[]
		{
			new java.awt.Color(139, 0, 0),
			new java.awt.Color(0, 100, 0),
			new java.awt.Color(0, 0, 139),
			new java.awt.Color(128, 0, 64),
			new java.awt.Color(138, 43, 226),
			new java.awt.Color(139, 69, 19),
			new java.awt.Color(128, 128, 128),
			new java.awt.Color(255, 0, 0),
			new java.awt.Color(0, 170, 0),
			new java.awt.Color(0, 0, 255),
			new java.awt.Color(255, 0, 128),
			new java.awt.Color(100, 149, 237),
			new java.awt.Color(205, 173, 0),
			new java.awt.Color(192, 192, 192),
			new java.awt.Color(255, 255, 255),
			new java.awt.Color(0, 0, 0)
		};

		/// <summary>
		/// The colour of a trace colour number; an unknown number gives black.
		/// </summary>
		public static java.awt.Color getTraceColor(int aColor)
		{
			return (aColor >= 0 && aColor < TRACE_COLORS.Length) ? TRACE_COLORS[aColor] : TRACE_COLORS[TRACE_COLORS.Length - 1];
		}
	}
}
