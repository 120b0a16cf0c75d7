using java.lang;
using com.lornetro.util;
using org.w3c.dom;
using com.lornetro.tracecli;

namespace evtarix.x3.history
{
	/// <summary>
	/// Work item whose XML root tag is "evolution".
	/// </summary>
	public class CHistoryEvolution : CHistoryWork
	{
		//
		// Constantes
		//

		// 
		public const string TAG_EVOLUTION = "evolution";

		//
		// Methodes
		//

		// 
		internal override string getWorkElmtName()
		{
			// The same tag is passed to the base class when loading from a file, so a file whose
			// root is another tag is rejected.
			return TAG_EVOLUTION;
		}

		//
		// Construction
		//

		// Constructeur à partir d'un Element
		internal CHistoryEvolution(ITracer aTracer, CXFileDir aTargetDir, Element aElmt) : base(aTracer, aTargetDir, aElmt)
		{
		}

		// Constructeur à partir d'un fichier
		internal CHistoryEvolution(ITracer aTracer, CXFileUtf8 aFile) : base(aTracer, aFile, TAG_EVOLUTION)
		{ 
		}
	}

}
