/*
 * Sample annotated type: the class carries X3Serialise and X3Spgm, and its two int getters and its
 * list getter are marked with parameter numbers 0, 1 and 2.
 */
using System;

using evtarix.x3.xml.serializer.ann.spgm;

using java.util;

namespace evtarix.x3.xml.serializer.tester
{
	[X3SerialiseAttribute, X3SpgmAttribute("COMBAT", "MORTAL")]
	public class CTestAnnotateClass : Object
	{
		internal List test3;
		internal int test = 0;
		internal int test2 = 0;
		
		public CTestAnnotateClass() : base()
		{
			test3 = new ArrayList();
		}
		
		[X3ParamAttribute("0", 0, 1, "t")]
		public virtual int getTest()
		{
			return test;
		}
		
		[X3ParamAttribute("1", 1, 1, "t")]
		public virtual int getTest2()
		{
			return test2;
		}
		
		[X3ParamObjectAttribute(new object[] { (byte)64, "Lcom/sage/x3/xml/serializer/ann/spgm/X3ParamObject;", "dim", "1", "isCollection", true, "paramNum", 2 })]
		public virtual List getTest3()
		{
			test3.add(new CTestAnnotateClass2());
			test3.add(new CTestAnnotateClass2());
			return test3;
		}
		
		public virtual void setTest(int test)
		{
			this.test = test;
		}
		
		public virtual void setTest2(int test2)
		{
			this.test2 = test2;
		}
		
		public virtual void setTest3(List test3)
		{
			this.test3 = test3;
		}
	}
}
