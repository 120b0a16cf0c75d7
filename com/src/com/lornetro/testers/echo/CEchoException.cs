/*
 * Defines the echo tester's exception type, which passes a numeric reason and an optional cause or
 * formatted message to CException and names the reasons for display.
 */
using System;
using com.lornetro.trace;
using com.lornetro.util;

namespace com.lornetro.testers.echo {
	[System.Serializable]
	public class CEchoException : com.lornetro.util.CException {
		private const long serialVersionUID = 1959254319207397643L;

		public const int CANT_LOAD_CONFIG = 10;
		public const String CANT_LOAD_CONFIG_LIB = "CANT_LOAD_CONFIG";

		public CEchoException(int why, String aFormat, params Object[] aArgs)
			: base(why, aFormat, aArgs) { }

		public CEchoException(int why, System.Exception complement)
			: base(why, complement) { }
		public CEchoException(int why, String aMessage)
			: base(why, aMessage) { }
		public CEchoException(int why, System.Exception complement, String aMessage)
			: base(why, complement, aMessage) { }
		public CEchoException(int why, System.Exception complement, String aFormat, params Object[] aArgs)
			: base(why, complement, aFormat, aArgs) { }

		/// <summary>
		/// Maps reason 10 to "CANT_LOAD_CONFIG"; any other code falls back to
		/// CTraceUtil.padNumString with width 3.
		/// </summary>
		public override String whyToString(int aWhy) {
			switch (aWhy) {
				case CANT_LOAD_CONFIG : return CANT_LOAD_CONFIG_LIB;
			}
			return CTraceUtil.padNumString(aWhy, 3);
		}
	}
}
