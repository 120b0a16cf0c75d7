/*
 * Declares loading a W3C DOM Document from a file name, extension, solution, folder and forced
 * flag, plus a string-keyed object cache with add and get.
 */
using System;
namespace evtarix.x3.comm.protocol.@object.descr {

	using Document = org.w3c.dom.Document;
	using IKVM.Attributes;

	public interface IDescriptionRetreiver {
		[Throws(new string[] { "java.lang.Exception" })]
		Document getDom(string aFileName, string aExtension, string aSolution, string aFolder, bool aForced);

		void AddCacheEntity(string aKey, object aEntity);

		object getCacheEntity(string aKey);
	}

}
