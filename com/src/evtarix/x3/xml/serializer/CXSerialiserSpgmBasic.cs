/*
 * Builds a serialiser that gives its base "get", "is" and "set" and a new handler, then links the
 * handler from getHandler(null) back to this serialiser and registers it for five annotation
 * types.
 */
using evtarix.x3.xml.serializer.ann.spgm;
using ikvm.@internal;

namespace evtarix.x3.xml.serializer
{
	public class CXSerialiserSpgmBasic : CXSerialiserSpgmDefault
	{
		public CXSerialiserSpgmBasic() : base("get", "is", "set", new CXSerialiserHandlerSpgm())
		{
			// The cast throws if getHandler(null) returns some other handler type.
			CXSerialiserHandlerSpgm cxserialiserHandlerSpgm = (CXSerialiserHandlerSpgm)this.getHandler(null);
			cxserialiserHandlerSpgm.setSerialiser(this);
			// All five annotation types map to this one handler instance.
			this.getHandlerMap().addAnnotationHandler(ClassLiteral<X3Spgm>.Value, cxserialiserHandlerSpgm);
			this.getHandlerMap().addAnnotationHandler(ClassLiteral<X3Param>.Value, cxserialiserHandlerSpgm);
			this.getHandlerMap().addAnnotationHandler(ClassLiteral<X3ParamCollection>.Value, cxserialiserHandlerSpgm);
			this.getHandlerMap().addAnnotationHandler(ClassLiteral<X3ParamObject>.Value, cxserialiserHandlerSpgm);
			this.getHandlerMap().addAnnotationHandler(ClassLiteral<X3ParamClass>.Value, cxserialiserHandlerSpgm);
		}
	}
}
