/*
 * Moves every node handed to doWhenTraverse into another document. The constructor stores a tracer
 * and the target document, and each callback casts the visited value to CLDomNode and calls
 * switchOwnerDocument with that target, whatever aIdx or aWhen is.
 */
namespace com.lornetro.util.xml
{
	[IKVM.Attributes.Implements(new string[] { "com.lornetro.util.ITraverser" })]
	[IKVM.Attributes.SourceFile("CLDomDocument.java")]
	internal class CLDomDocumentSwitcher : CTraverser, ITraverser
	{
		internal com.lornetro.tracecli.ITracer pTracer;
		
		internal CLDomDocument pNewDocument;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 31, 156, 130, 105, 104, 104 })]
		internal CLDomDocumentSwitcher(com.lornetro.tracecli.ITracer aTracer, CLDomDocument aNewDocument)
		{
			CLDomDocumentSwitcher _ = this;
			this.pTracer = aTracer;
			this.pNewDocument = aNewDocument;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 31, 153, 98, 136, 142 })]
		public override bool doWhenTraverse(object aValue, int aIdx, ITraverser.When aWhen)
		{
			// A value that is not a CLDomNode makes this cast throw InvalidCastException.
			CLDomNode aDomNode = (CLDomNode) aValue;
			aDomNode.switchOwnerDocument(this.pNewDocument);
			return false;
		}
	}
}
