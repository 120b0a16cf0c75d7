/*
 * Declares lookup by integer id and registration of CDefNode definitions.
 */
namespace com.lornetro.x3.comm.protocol.defs {
	using IKVM.Attributes;

	public interface IDefsNodes {
		CDefNode findNodes(int aId);

		void addNodeDefinition(CDefNode cdn);
	}

}
