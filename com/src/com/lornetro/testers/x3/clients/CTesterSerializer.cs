/*
 * An empty class with a no-op constructor and a main method that does nothing.
 */
namespace com.lornetro.testers.x3.clients {
	using System.Runtime.CompilerServices;

	using IKVM.Attributes;

	public class CTesterSerializer : java.lang.Object {
		[LineNumberTable(3), MethodImpl(MethodImplOptions.NoInlining)]
		public CTesterSerializer() {
		}

		[LineNumberTable(7)]
		public static void main(string[] args) {
		}
	}
}
