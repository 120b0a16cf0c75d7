/*
 * Declares a trace display that takes coloured text, can clear it and reports whether it is open.
 * It exposes view switches for object, level, name, delta and local trace, plus getMemoTrame and a
 * filter level; ADD_ONE_LINE is the constant 1.
 */
using IKVM.Attributes;

namespace com.lornetro.trace
{
	public interface ITraceViewer
	{
		[HideFromJava]
		public static class __Fields
		{
			public const int ADD_ONE_LINE = 1;
		}

		public const int ADD_ONE_LINE = 1;

		void addLineColor(string aText, int aColor, int aNbLine);

		void setTextColor(string aText, int aColor);

		bool getViewObj();

		bool getViewLevel();

		bool getViewName();

		bool getViewDelta();

		int getFilterLevel();

		bool isOpen();

		bool getViewLocalTrace();

		void clearText();

		bool getMemoTrame();
	}
}
