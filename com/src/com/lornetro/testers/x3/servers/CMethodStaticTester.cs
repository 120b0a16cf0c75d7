/*
 * Passes a text together with a BigDecimal's plain, non-exponent form, where 1E+3 becomes "1000",
 * to toStringDescr.
 */
using com.lornetro.util;

namespace com.lornetro.testers.x3.servers
{
	public class CMethodStaticTester : java.lang.Object
	{
		public CMethodStaticTester()
		{
		}

		public static string simuReturnString(string aText, java.math.BigDecimal aDecimal)
		{
			return CStringFacilities.toStringDescr(aText, aDecimal.toPlainString());
		}
	}
}
