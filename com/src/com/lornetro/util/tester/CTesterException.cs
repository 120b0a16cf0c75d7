/*
 * Tester exception that carries a numeric reason code; whyToString turns its three codes into
 * their names.
 */
using System;
using java.lang;

namespace com.lornetro.util.tester {
    [Serializable()]
    public class CTesterException : CException {
		#region CONSTANTES  ..........

		private const long serialVersionUID = 3834593227012715061L;

		public const int NO_ARGS = 1;

		public const int CONFIG_WRONG = 2;

		public const int ARGS_WRONG = 3;

		#endregion

		#region INTERFACE  ...........

		public override string whyToString(int aWhy) {
			switch (aWhy) {
				case NO_ARGS:
					return "NO_ARGS";

				case CONFIG_WRONG:
					return "CONFIG_WRONG";

				case ARGS_WRONG:
					return "ARGS_WRONG";

				// Codes other than 1, 2 and 3 go to the base class, so inherited reason codes keep
				// their own names.
				default:
					return base.whyToString(aWhy);
			}
		}

		#endregion

		#region CONSTRUCTEURS  .......

		public CTesterException(int aWhy):base(aWhy) {
		}



		public CTesterException(int aWhy, string aExplaination):base(aWhy, aExplaination) {
		}

		#endregion
		
	}
}
