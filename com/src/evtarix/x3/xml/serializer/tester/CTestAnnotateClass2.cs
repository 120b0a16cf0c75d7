/*
 * Sample nested type in which only getTest is annotated, as id "1sub0" with size 10; test starts
 * as "test" and pTestCol2 as an empty ArrayList.
 */
using System;

using evtarix.x3.xml.serializer.ann.spgm;

using java.util;

namespace evtarix.x3.xml.serializer.tester
{
	[X3ParamClassAttribute]
	public class CTestAnnotateClass2 : Object
	{
		private string test;
		private List pTestCol2;
		
		[X3ParamAttribute("1sub0", 0, 10, "STRU")]
		public virtual string getTest()
		{
			return test;
		}
		
		public virtual void setpTestCol2(List pTestCol2)
		{
			this.pTestCol2 = pTestCol2;
		}
		
		public virtual void setTest(string test)
		{
			this.test = test;
		}
		
		/// <summary>
		/// testsub and pTestCol2 have setters but no getters, so nothing in this class reads them
		/// back.
		/// </summary>
		private CTestEmbededAnnotateClass testsub;
		
		public CTestAnnotateClass2() : base()
		{
			test = "test";
			pTestCol2 = new ArrayList();
		}
		
		public virtual void setTestsub(CTestEmbededAnnotateClass testsub)
		{
			this.testsub = testsub;
		}
	}
}
