/*
 * Defines the contract that a protocol client meets on top of the common comm client: it exposes
 * the client's config, context and resources, answers two session flags, takes segment nodes and
 * the current request, and can be marked as no longer connected to the server. The nested
 * ETypeClient works like a Java enum with exactly three shared instances. Its static constructor
 * creates them in ordinal order and stores them in the array that values() copies.
 */
using System;

namespace evtarix.x3.comm.protocol.client
{
	public interface ILornetroClient : com.lornetro.x3.comm.util.ICommClient
	{
		com.lornetro.x3.comm.client.lornetro.CLornetroConfig getLornetroConfig();
		
		com.lornetro.x3.comm.client.lornetro.CLornetroContext getLornetroContext();
		
		com.lornetro.x3.comm.client.lornetro.CLornetroResources getLornetroResources();
		
		bool isInteractiveSession();
		
		bool isTypeInAckCallDefs();
		
		bool listenNodeND_CLT(com.lornetro.x3.comm.protocol.CSegmentNode csn);
		
		void setCurrentRequest(com.lornetro.x3.comm.util.CCommRequestSeg ccrs);
		
		void setServerNotConnected();
		
		[Serializable]
		public sealed class ETypeClient : java.lang.Enum
		{
			internal static evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient juliet;
			
			internal static evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient kilo;
			
			internal static evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient kiloV7;
			
			/// <summary>
			/// Holds the three instances in ordinal order; values() hands out a clone, so a caller
			/// that edits the returned array cannot reorder or replace the shared one.
			/// </summary>
			private static evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient[] allValues;
			
			/// <summary>
			/// The empty body is enough: this class has an explicit static constructor, so the
			/// first call to any static member runs it and creates the three instances.
			/// </summary>
			public static void ensureInitialized()
			{
			}
			
			/// <summary>
			/// Lookup goes through java.lang.Enum.valueOf on the exact constant name, e.g. "KILO"
			/// gives kilo, while a name that matches no constant is rejected there.
			/// </summary>
			public static evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient valueOf(string name)
			{
				return (evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient) java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral < evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient > . Value, name);
			}
			
			/// <summary>
			/// Private, so the static constructor is the only place instances are made and
			/// reference comparison is enough to tell constants apart.
			/// </summary>
			private ETypeClient(string aName, int aOrdinal)
			: base(aName, aOrdinal)
			{
				global::System.GC.KeepAlive(this);
			}
			
			public static evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient[] values()
			{
				return (evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient[]) allValues.Clone();
			}
			
			static ETypeClient()
			{
				// Names and ordinals here must match __Enum below (JULIET 0, KILO 1, KILOV7 2),
				// since valueOf matches on these names.
				juliet = new evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient("JULIET", 0);
				kilo = new evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient("KILO", 1);
				kiloV7 = new evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient("KILOV7", 2);
				allValues = new evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient[]{juliet, kilo, kiloV7};
			}
			
			public static ETypeClient JULIET
			{
				[global::IKVM.Attributes.HideFromJava]
				get => juliet;
			}
			
			public static ETypeClient KILO
			{
				[global::IKVM.Attributes.HideFromJava]
				get => kilo;
			}
			
			public static ETypeClient KILOV7
			{
				[global::IKVM.Attributes.HideFromJava]
				get => kiloV7;
			}

			// Names under which the generated callers reach the constants: JULIET (qg) is the
			// client on a direct node connection (classic, print server and file clients), KILO
			// (qh) the client driven by an automate; KILOV7 is its V7 variant.
			internal static ETypeClient qg => juliet;
			internal static ETypeClient qh => kilo;
			internal static ETypeClient QH => kilo;
			/// <summary>
			/// None of these aliases creates an instance: CLASSIC, X3IMP and sadfsq return juliet
			/// like qg, AUTOMATE and QH return kilo like qh, and SECURED_KEY returns kiloV7, so any
			/// two aliases of one constant are the same reference.
			/// </summary>
			internal static ETypeClient CLASSIC => juliet;
			internal static ETypeClient X3IMP => juliet;
			internal static ETypeClient sadfsq => juliet;
			internal static ETypeClient AUTOMATE => kilo;
			internal static ETypeClient SECURED_KEY => kiloV7;
			
			/// <summary>
			/// Its member values equal the ordinals given in the static constructor, so an ordinal
			/// can be cast straight to it.
			/// </summary>
			[Serializable]
			[global::IKVM.Attributes.HideFromJava]
			public enum __Enum
			{
				JULIET = 0,
				KILO = 1,
				KILOV7 = 2,
			}
		}
	}
}
