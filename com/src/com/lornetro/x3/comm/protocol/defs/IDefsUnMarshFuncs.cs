/*
 * Declares lookup by string id and registration of CDefUnMarshFunc definitions.
 */
namespace com.lornetro.x3.comm.protocol.defs {
	using IKVM.Attributes;

	public interface IDefsUnMarshFuncs {
		CDefUnMarshFunc findDefUnMarshFunc(string aId);

		void addDefUnMarsh(CDefUnMarshFunc cdumf);
	}

}
