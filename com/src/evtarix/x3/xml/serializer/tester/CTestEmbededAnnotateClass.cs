/*
 * Innermost sample type holding one int, annotated on both getValue (id "2sub0") and setvalue (id
 * "1"), each with paramNum 0 and size 20.
 */
using System;

using evtarix.x3.xml.serializer.ann.spgm;

namespace evtarix.x3.xml.serializer.tester
{
	[X3ParamClassAttribute]
	public class CTestEmbededAnnotateClass : Object
	{
		private int value = 0;
		
		public CTestEmbededAnnotateClass() : base()
		{
		}
		
		[X3ParamAttribute("2sub0", 0, 20, "STRU")]
		public virtual int getValue()
		{
			return value;
		}
		
		[X3ParamAttribute("1", 0, 20, "STRU")]
		public virtual void setvalue(int valud)
		{
			value = valud;
		}
	}
}
