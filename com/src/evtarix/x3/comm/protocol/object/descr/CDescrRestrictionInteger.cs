/*
 * Integer restriction whose min and max are both -1 and whose initialized flag starts false in
 * both constructors. Its intialise hook is empty, so the restriction element is never read here.
 * isMatch accepts every value while initialized is false.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace evtarix.x3.comm.protocol.@object.descr
{
	public class CDescrRestrictionInteger : CDescrRestriction
	{
		[LineNumberTable((ushort)26)]
		protected internal override void intialise()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			135,
			162,
			105,
			131,
			105
		})]
		public override bool isMatch(string aValue)
		{
			if (!initialized)
			{
				return true;
			}
			// Once initialized is true, the value goes through CXStringUtils.strToInt with -1 as
			// the second argument, and the result must lie between -1 and -1 inclusive. For
			// example, "7" gives 7, which is outside that range, so it does not match.
			int parsed = com.lornetro.util.CXStringUtils.strToInt(aValue, -1);
			return parsed >= -1 && parsed <= -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			139,
			130,
			234,
			59,
			104,
			104,
			232,
			69
		})]
		public CDescrRestrictionInteger(org.w3c.dom.Element restricton) : base(restricton)
		{
			min = -1;
			max = -1;
			initialized = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			138,
			162,
			233,
			54,
			104,
			104,
			232,
			74
		})]
		public CDescrRestrictionInteger()
		{
			min = -1;
			max = -1;
			initialized = false;
		}

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int min;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int max;

		/// <summary>
		/// This field is internal, so code in the same assembly can set it; it is the only thing
		/// that switches isMatch from accepting everything to the range check.
		/// </summary>
		internal bool initialized;
	}
}
