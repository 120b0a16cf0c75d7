using System;
namespace evtarix.x3.comm.protocol.@object.descr {

	using Document = org.w3c.dom.Document;
	using IKVM.Attributes;

	/// <summary>
	/// Fetches description documents as DOM and keeps a cache of entities keyed by string.
	/// </summary>
	public interface IDescriptionRetreiver {
		[Throws(new string[] { "java.lang.Exception" })]
		Document getDom(string str1, string str2, string str3, string str4, bool b);

		void AddCacheEntity(string str, object obj);

		object getCacheEntity(string str);
	}

}
