/*
 * Declares lookup by integer id and registration of CDefAction definitions.
 */
namespace com.lornetro.x3.comm.protocol.defs {
	using IKVM.Attributes;

	public interface IDefsActions {
		CDefAction findAction(int aActionId);

		void addActionDefinition(CDefAction cda);
	}

}
