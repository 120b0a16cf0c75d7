/*
 * A DOM document node of the document-fragment kind. Both constructors pass DOCUMENT_FRAGMENT_NODE
 * to the CLDomDocument base, and the parameterless one supplies the tracer from
 * CTracerNull.getInstance().
 */
namespace com.lornetro.util.xml
{
	public class CLDomDocumentFragment : CLDomDocument
	{
		/// <summary>
		/// Runs the base class's rk once, before this class is first used.
		/// </summary>
		static CLDomDocumentFragment()
		{
			CLDomDocument.rk();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static new void rl()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(41)]
		public CLDomDocumentFragment(com.lornetro.tracecli.ITracer aTracer) : base(aTracer, org.w3c.dom.Node.DOCUMENT_FRAGMENT_NODE)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(43)]
		public CLDomDocumentFragment() : this(com.lornetro.tracecli.CTracerNull.getInstance())
		{
		}
	}
}
