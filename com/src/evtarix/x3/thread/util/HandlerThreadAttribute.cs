/*
 * Attribute form of the HandlerThread annotation. CHandlerThread.execute compares its name() with
 * a request's method string to pick the handler. The name is stored under key name, or loaded with
 * a whole definition by the object-array constructor.
 */
using System.ComponentModel;
using IKVM.Attributes;

namespace evtarix.x3.thread.util
{
	[Modifiers(Modifiers.Final)]
	[InnerClass("evtarix.x3.thread.util.$ProxyHandlerThread", Modifiers.Final)]
	[Implements(new string[] { "evtarix.x3.thread.util.HandlerThread" })]
	public sealed class HandlerThreadAttribute : ikvm.@internal.AnnotationAttributeBase, HandlerThread
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public HandlerThreadAttribute(object[] a)
			: this()
		{
			setDefinition(a);
		}

		private HandlerThreadAttribute()
			: base(ikvm.@internal.ClassLiteral<HandlerThread>.Value)
		{
		}

		[HideFromJava]
		public HandlerThreadAttribute(string name)
			: this()
		{
			setValue("name", name);
		}

		string HandlerThread.name()
		{
			return (string)getValue("name");
		}
	}
}
