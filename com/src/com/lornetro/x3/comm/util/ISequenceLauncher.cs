/*
 * Declares storing a CCommReply, either by itself or together with an integer state.
 */
namespace com.lornetro.x3.comm.util {
	using IKVM.Attributes;

	public interface ISequenceLauncher {
		void storeSequenceReply(CCommReply aCommReply);

		void storeSequenceState(CCommReply aCommReply, int aState);
	}

}
