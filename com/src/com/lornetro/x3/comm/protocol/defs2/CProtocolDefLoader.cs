/*
 * Builds protocol definitions from Java resource bundles. For a given CProtocolDef it picks a
 * bundle by protocol number and kind, reads its name_node property as a semicolon-separated list
 * of entry keys, and turns each key into a node, action or unmarshal-function definition by
 * reading properties prefixed with that key. Each public load method collects its entries into a
 * container, stores it on the CProtocolDef and returns it, turning any Java exception into a
 * CCommException. Repeated items such as extensions, arguments and results are read by counting an
 * index up from 0 until a key is absent.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.x3.comm.protocol.defs2
{
	/// <summary>
	/// Holds no per-call state; its only fields are the shared instance and the caller id, both
	/// static, so one instance can serve any number of protocol definitions.
	/// </summary>
	public class CProtocolDefLoader : global::java.lang.Object
	{
		/// <summary>
		/// Selects which bundle to load. Each constant carries the text that ends the bundle name
		/// built by buildNamePropForDefs, so DEFACTION, for example, leads to a name ending in
		/// protocol_defActions.
		/// </summary>
		[Serializable]
		[InnerClass(null, Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		[Signature("Ljava/lang/Enum<Lcom/lornetro/x3/comm/protocol/defs2/CProtocolDefLoader$ENodeKind;>;")]
		[Modifiers(Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
		internal sealed class ENodeKind : global::java.lang.Enum
		{
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static global::com.lornetro.x3.comm.protocol.defs2.CProtocolDefLoader.ENodeKind DEFNODE;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static global::com.lornetro.x3.comm.protocol.defs2.CProtocolDefLoader.ENodeKind DEFACTION;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static global::com.lornetro.x3.comm.protocol.defs2.CProtocolDefLoader.ENodeKind DEFUNC;

			/// <summary>
			/// Bundle-name part returned by toString. It is separate from the Java constant name
			/// that the constructor passes to the base class.
			/// </summary>
			internal global::System.String name;

			/// <summary>
			/// Table in declaration order behind values(). It is never handed out directly.
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			private static global::com.lornetro.x3.comm.protocol.defs2.CProtocolDefLoader.ENodeKind[] allValues;

			/// <summary>
			/// aEnumName and aOrdinal go to java.lang.Enum for name(), ordinal() and valueOf, while
			/// name keeps the separate bundle-name part.
			/// </summary>
			[Signature("(Ljava/lang/String;)V")]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(120)]
			private ENodeKind(global::System.String aEnumName, int aOrdinal, global::System.String name) : base(aEnumName, aOrdinal)
			{
				global::com.lornetro.x3.comm.protocol.defs2.CProtocolDefLoader.ENodeKind eNodeKind = this;
				this.name = null;
				this.name = name;
				GC.KeepAlive(this);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(87)]
			public static global::com.lornetro.x3.comm.protocol.defs2.CProtocolDefLoader.ENodeKind[] values()
			{
				// Returns a copy, so callers cannot reorder or overwrite the shared table.
				return allValues.Clone() as global::com.lornetro.x3.comm.protocol.defs2.CProtocolDefLoader.ENodeKind[];
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(87)]
			public static global::com.lornetro.x3.comm.protocol.defs2.CProtocolDefLoader.ENodeKind valueOf(global::System.String name)
			{
				// Matches the Java constant name such as "DEFNODE", not the bundle part
				// "defNodes". An unknown name raises the standard enum lookup exception.
				return (global::com.lornetro.x3.comm.protocol.defs2.CProtocolDefLoader.ENodeKind)global::java.lang.Enum.valueOf((global::java.lang.Class)global::ikvm.@internal.ClassLiteral<global::com.lornetro.x3.comm.protocol.defs2.CProtocolDefLoader.ENodeKind>.Value, name);
			}

			[LineNumberTable(96)]
			public override global::System.String toString()
			{
				// Used directly when building bundle names, so changing this value changes which
				// bundle is looked up.
				return name;
			}

			[LineNumberTable(new byte[]
			{
				159, 120, 66, 63,
				33
			})]
			static ENodeKind()
			{
				// The ordinals 0, 1 and 2 follow declaration order and match the order of
				// allValues below.
				DEFNODE = new global::com.lornetro.x3.comm.protocol.defs2.CProtocolDefLoader.ENodeKind("DEFNODE", 0, "defNodes");
				DEFACTION = new global::com.lornetro.x3.comm.protocol.defs2.CProtocolDefLoader.ENodeKind("DEFACTION", 1, "defActions");
				DEFUNC = new global::com.lornetro.x3.comm.protocol.defs2.CProtocolDefLoader.ENodeKind("DEFUNC", 2, "defUnMarshFuncs");
				allValues = new global::com.lornetro.x3.comm.protocol.defs2.CProtocolDefLoader.ENodeKind[]
				{
					DEFNODE,
					DEFACTION,
					DEFUNC
				};
			}
		}

		/// <summary>
		/// Caller identity passed to IKVM's caller-sensitive ResourceBundle.getBundle overloads, so
		/// each lookup is made on this class's behalf.
		/// </summary>
		private sealed class LoaderCallerID : global::ikvm.@internal.CallerID
		{
			internal LoaderCallerID()
			{
			}
		}

		/// <summary>
		/// Property-name suffixes. For a list entry key K, the node loader reads K_HexId, K_id,
		/// K_level, K_kind, K_wFuncId and K_wFunc.
		/// </summary>
		private const global::System.String ID_HEX_NODE = "_HexId";

		private const global::System.String ID_NODE = "_id";

		private const global::System.String LEVEL = "_level";

		private const global::System.String KIND = "_kind";

		private const global::System.String WFUNC = "_wFunc";

		private const global::System.String FUNC_ID = "_wFuncId";

		/// <summary>
		/// Read together with _wFuncId, as K_funcInfo, when building an unmarshal function.
		/// </summary>
		private const global::System.String FUNC_INFO = "_funcInfo";

		/// <summary>
		/// The public suffixes below are followed by "_" and a zero-based index. For a node whose
		/// _id value is 7, this gives keys such as 7_extd_type_0 and 7_extd_type_desc_0.
		/// </summary>
		public const global::System.String EXTD_TYPE = "_extd_type";

		public const global::System.String EXTD_TYPE_D = "_extd_type_desc";

		public const global::System.String ARG_ID = "_arg_id";

		public const global::System.String ARG_TYPE = "_arg_type";

		public const global::System.String ARG_D = "_arg_desc";

		public const global::System.String RESULT_TYPE = "_result_type";

		public const global::System.String RESULT_D = "_result_desc";

		/// <summary>
		/// Property in every bundle whose value lists the entry keys to load, separated by
		/// semicolons.
		/// </summary>
		private const global::System.String default_prop = "name_node";

		private const global::System.String PREFIX_PROP = "protocol_";

		private const global::System.String SEPARATOR = ";";

		/// <summary>
		/// Created lazily by getProtocolDefLoader and shared from then on.
		/// </summary>
		private static global::com.lornetro.x3.comm.protocol.defs2.CProtocolDefLoader sProtocoleLoader;

		private static global::ikvm.@internal.CallerID callerID;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 116, 66, 104,
			139
		})]
		public static global::com.lornetro.x3.comm.protocol.defs2.CProtocolDefLoader getProtocolDefLoader()
		{
			// The first call creates the shared loader, and later calls return that same instance.
			if (sProtocoleLoader == null)
			{
				sProtocoleLoader = new global::com.lornetro.x3.comm.protocol.defs2.CProtocolDefLoader();
			}
			return sProtocoleLoader;
		}

		[LineNumberTable(new byte[]
		{
			159, 102, 162, 159,
			8, 109, 135, 109,
			105, 105, 110, 144,
			163, 104, 159, 3,
			99, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		public virtual global::com.lornetro.x3.comm.protocol.defs.IDefsUnMarshFuncs loadDefsUnMarshFuncProp(global::com.lornetro.x3.comm.protocol.defs2.CProtocolDef aProtocolDef)
		{
			// Loads the unmarshal-function bundle for this protocol number and registers every
			// listed function on a new CXDefsUnMarshFuncs.
			try
			{
				// Unlike the node and action loaders, this call passes Locale.getDefault()
				// explicitly. If name_node is absent, getString on the next line throws, and the
				// catch below handles it.
				global::java.util.ResourceBundle bundle = global::java.util.ResourceBundle.getBundle(buildNamePropForDefs(aProtocolDef.getNumProtocolDefs().intValue(), global::com.lornetro.x3.comm.protocol.defs2.CProtocolDefLoader.ENodeKind.DEFUNC), global::java.util.Locale.getDefault(), getCallerID());
				global::System.String propValue = bundle.getString(default_prop);
				global::com.lornetro.x3.comm.protocol.defs2.CXDefsUnMarshFuncs cXDefsUnMarshFuncs = new global::com.lornetro.x3.comm.protocol.defs2.CXDefsUnMarshFuncs();
				// StringTokenizer skips empty pieces, so "a;;b;" yields only a and b.
				global::java.util.StringTokenizer stringTokenizer = new global::java.util.StringTokenizer(propValue, ";");
				while (true)
				{
					if (!stringTokenizer.hasMoreTokens())
					{
						break;
					}
					global::System.String funcKey = stringTokenizer.nextToken();
					// Each key goes to the private overload, which reads K_wFuncId, K_funcInfo and
					// the indexed argument and result keys.
					if (funcKey != null && global::java.lang.String.instancehelper_length(funcKey) != 0)
					{
						((global::com.lornetro.x3.comm.protocol.defs.IDefsUnMarshFuncs)cXDefsUnMarshFuncs).addDefUnMarsh(loadDefsUnMarshFuncProp(funcKey, bundle));
					}
				}
				// The set is stored on the definition as well as returned. If any entry fails, the
				// exception skips this line and nothing is stored.
				aProtocolDef.setDefsUnMarshFunc(cXDefsUnMarshFuncs);
				return cXDefsUnMarshFuncs;
			}
			catch (global::System.Exception ex)
			{
				// MapException converts the .NET exception to its Java form. A null result means
				// it is not a java.lang.Exception, and in that case the original is rethrown
				// unchanged.
				global::java.lang.Exception e = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				global::java.lang.Exception except = e;
				// Only this loader prints the stack trace before wrapping. The cause is kept
				// inside the CCommException.
				global::java.lang.Throwable.instancehelper_printStackTrace((global::System.Exception)except);
				throw new global::com.lornetro.x3.comm.util.CCommException(global::com.lornetro.x3.comm.util.CCommException.CANT_READ_FILE, (global::System.Exception)e, (global::System.String)"can't load propertie file for makedefs for defsNodes");
			}
		}

		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 108, 98, 159,
			3, 103, 141, 109,
			105, 137, 113, 99,
			104, 127, 3, 99
		})]
		public virtual global::com.lornetro.x3.comm.protocol.defs.IDefsNodes loadDefsNodesProp(global::com.lornetro.x3.comm.protocol.defs2.CProtocolDef aProtocolDef)
		{
			// Same bundle-to-container flow for node definitions, using the DEFNODE bundle. Each
			// node's _wFuncId is resolved through aProtocolDef.findUnMarshFunc, so the functions
			// that definition can find at this point shape the nodes that are built.
			try
			{
				global::java.util.ResourceBundle aProp = global::java.util.ResourceBundle.getBundle(buildNamePropForDefs(aProtocolDef.getNumProtocolDefs().intValue(), global::com.lornetro.x3.comm.protocol.defs2.CProtocolDefLoader.ENodeKind.DEFNODE), getCallerID());
				global::com.lornetro.x3.comm.protocol.defs2.CXDefsNodes cXDefsNodes = new global::com.lornetro.x3.comm.protocol.defs2.CXDefsNodes();
				global::System.String propValue = aProp.getString(default_prop);
				global::java.util.StringTokenizer stringTokenizer = new global::java.util.StringTokenizer(propValue, ";");
				while (stringTokenizer.hasMoreTokens())
				{
					// No empty-key check here. An entry key with no matching K_HexId or other
					// required property makes getString throw, which aborts the whole load.
					global::System.String aKey = stringTokenizer.nextToken();
					((global::com.lornetro.x3.comm.protocol.defs.IDefsNodes)cXDefsNodes).addNodeDefinition(loadDefsNodeProp(aProtocolDef, aKey, aProp));
				}
				// Set only when every entry has loaded. On failure the definition keeps whatever
				// node set it had before.
				aProtocolDef.setDefsNodes(cXDefsNodes);
				return cXDefsNodes;
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception e = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				// Any Java exception, a missing property included, becomes CANT_READ_FILE with the
				// original exception as its cause.
				throw new global::com.lornetro.x3.comm.util.CCommException(global::com.lornetro.x3.comm.util.CCommException.CANT_READ_FILE, (global::System.Exception)e, (global::System.String)"can't load propertie file for makedefs for defsNodes");
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 94, 162, 159,
			3, 141, 109, 103,
			105, 105, 113, 99,
			104, 159, 3, 99
		})]
		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::com.lornetro.x3.comm.protocol.defs.IDefsActions loadDefsActionsProp(global::com.lornetro.x3.comm.protocol.defs2.CProtocolDef aProtocolDef)
		{
			// Action counterpart of loadDefsNodesProp. It reads the DEFACTION bundle, adds one
			// CDefAction per listed key, and then stores the set on the definition, which also
			// happens only if every entry loads.
			try
			{
				global::java.util.ResourceBundle aProp = global::java.util.ResourceBundle.getBundle(buildNamePropForDefs(aProtocolDef.getNumProtocolDefs().intValue(), global::com.lornetro.x3.comm.protocol.defs2.CProtocolDefLoader.ENodeKind.DEFACTION), getCallerID());
				global::System.String propValue = aProp.getString(default_prop);
				global::java.util.StringTokenizer stringTokenizer = new global::java.util.StringTokenizer(propValue, ";");
				global::com.lornetro.x3.comm.protocol.defs2.CXDefsActions cXDefsActions = new global::com.lornetro.x3.comm.protocol.defs2.CXDefsActions();
				while (stringTokenizer.hasMoreTokens())
				{
					global::System.String aKey = stringTokenizer.nextToken();
					((global::com.lornetro.x3.comm.protocol.defs.IDefsActions)cXDefsActions).addActionDefinition(loadDefsActionProp(aProtocolDef, aKey, aProp));
				}
				aProtocolDef.setDefsActions(cXDefsActions);
				return cXDefsActions;
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception e = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				throw new global::com.lornetro.x3.comm.util.CCommException(global::com.lornetro.x3.comm.util.CCommException.CANT_READ_FILE, (global::System.Exception)e, (global::System.String)"can't load propertie file for makedefs for defsNodes");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(24)]
		public CProtocolDefLoader()
		{
		}

		/// <summary>
		/// Builds a fully qualified bundle base name from this class's package, a protocol suffix
		/// and the kind. Every number above 150066 shares the suffix "150067", and every lower
		/// number, 0 and negatives included, shares the literal "15006x". For example, 150070 with
		/// DEFUNC gives &lt;package&gt;.prop.150067_protocol_defUnMarshFuncs, and 150010 with
		/// DEFNODE gives &lt;package&gt;.prop.15006x_protocol_defNodes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 113, 130, 99,
			105, 137, 172, 127,
			48
		})]
		private global::System.String buildNamePropForDefs(int aProtocoleDefsNumInt, global::com.lornetro.x3.comm.protocol.defs2.CProtocolDefLoader.ENodeKind aKind)
		{
			global::System.String protocolSuffix = null;
			protocolSuffix = ((aProtocoleDefsNumInt > 150066) ? global::java.lang.Integer.toString(150067) : "15006x");
			// The package name is dotted, so ResourceBundle looks the result up as a bundle inside
			// that package's prop subpackage.
			return new global::java.lang.StringBuilder().append(global::ikvm.@internal.ClassLiteral<global::com.lornetro.x3.comm.protocol.defs2.CProtocolDefLoader>.Value.getPackage().getName()).append(".prop.")
				.append(protocolSuffix)
				.append("_")
				.append("protocol_")
				.append(aKind.toString())
				.toString();
		}

		/// <summary>
		/// Builds one CDefNode from the key's six properties and then attaches its extensions. All
		/// six properties must exist, because getString throws on any missing one.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 87, 98, 127,
			3, 127, 3, 127,
			3, 127, 3, 127,
			10, 159, 4, 176,
			100, 100, 100, 164,
			127, 27, 104, 127,
			21, 127, 27, 105,
			172, 136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private global::com.lornetro.x3.comm.protocol.defs.CDefNode loadDefsNodeProp(global::com.lornetro.x3.comm.protocol.defs2.CProtocolDef aProtocolDef, global::System.String aKey, global::java.util.ResourceBundle aProp)
		{
			global::System.String hexId = aProp.getString(new global::java.lang.StringBuilder().append(aKey).append("_HexId").toString());
			global::System.String libId = aProp.getString(new global::java.lang.StringBuilder().append(aKey).append("_id").toString());
			global::System.String level = aProp.getString(new global::java.lang.StringBuilder().append(aKey).append("_level").toString());
			global::System.String kind = aProp.getString(new global::java.lang.StringBuilder().append(aKey).append("_kind").toString());
			// The function is found from the K_wFuncId value through the protocol definition. What
			// comes back for an unknown id is up to findUnMarshFunc.
			global::com.lornetro.x3.comm.protocol.defs.CDefUnMarshFunc cDefUnMarshFunc = aProtocolDef.findUnMarshFunc(aProp.getString(new global::java.lang.StringBuilder().append(aKey).append("_wFuncId").toString()));
			global::System.String wFunc = aProp.getString(new global::java.lang.StringBuilder().append(aKey).append("_wFunc").toString());
			global::com.lornetro.x3.comm.protocol.defs.CDefNode cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode(hexId, libId, level, kind, cDefUnMarshFunc, wFunc);
			// Extension keys are prefixed by libId, the value of K_id, not by the list key K
			// itself.
			int extendIdx = 0;
			global::System.String extendType = null;
			global::System.String extendInfo = null;
			int noMoreExtend;
			do
			{
				// Counting stops at the first absent index. With libId 7 and keys 7_extd_type_0,
				// 7_extd_type_1 and 7_extd_type_3 present, only indexes 0 and 1 are read.
				noMoreExtend = ((!aProp.containsKey(new global::java.lang.StringBuilder().append(libId).append("_extd_type").append("_").append(extendIdx)
					.toString())) ? 1 : 0);
				if (noMoreExtend == 0)
				{
					extendType = aProp.getString(new global::java.lang.StringBuilder().append(libId).append("_extd_type").append("_").append(extendIdx)
						.toString());
					global::java.util.ResourceBundle resourceBundle = aProp;
					global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder().append(libId).append("_extd_type_desc").append("_");
					int currentIdx = extendIdx;
					extendIdx++;
					// The index is read into currentIdx before it is incremented, so the type and the
					// description share the same suffix n. A type without a matching
					// "_extd_type_desc_n" key makes getString throw, which aborts the whole load.
					extendInfo = resourceBundle.getString(stringBuilder.append(currentIdx).toString());
					if (extendType != null && extendInfo != null)
					{
						cDefNode.addDefinitionExtend(extendType, extendInfo);
					}
				}
			}
			while (noMoreExtend == 0);
			return cDefNode;
		}

		/// <summary>
		/// Builds one CDefUnMarshFunc from K_wFuncId and K_funcInfo, then reads the indexed
		/// arguments and results stored under the list key K.
		/// </summary>
		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 70, 162, 127,
			3, 191, 3, 99,
			99, 100, 100, 106,
			132, 127, 26, 104,
			127, 20, 127, 19,
			159, 24, 104, 173,
			136, 99, 100, 132,
			99, 132, 127, 26,
			104, 127, 20, 159,
			24, 104, 172, 136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private global::com.lornetro.x3.comm.protocol.defs.CDefUnMarshFunc loadDefsUnMarshFuncProp(global::System.String aKey, global::java.util.ResourceBundle aProp)
		{
			global::System.String funcId = aProp.getString(new global::java.lang.StringBuilder().append(aKey).append("_wFuncId").toString());
			global::System.String funcInfo = aProp.getString(new global::java.lang.StringBuilder().append(aKey).append("_funcInfo").toString());
			int argIdx = 0;
			global::System.String argType = null;
			global::System.String argId = null;
			global::System.String argInfo = null;
			global::com.lornetro.x3.comm.protocol.defs.CDefUnMarshFunc cDefUnMarshFunc = new global::com.lornetro.x3.comm.protocol.defs.CDefUnMarshFunc(funcId, funcInfo);
			int noMoreArg;
			do
			{
				// Arguments run K_arg_id_0, K_arg_id_1 and so on until one is missing. Each
				// present index also needs K_arg_type_n and K_arg_desc_n, or getString throws.
				noMoreArg = ((!aProp.containsKey(new global::java.lang.StringBuilder().append(aKey).append("_arg_id").append("_").append(argIdx)
					.toString())) ? 1 : 0);
				if (noMoreArg == 0)
				{
					argId = aProp.getString(new global::java.lang.StringBuilder().append(aKey).append("_arg_id").append("_").append(argIdx)
						.toString());
					argType = aProp.getString(new global::java.lang.StringBuilder().append(aKey).append("_arg_type").append("_").append(argIdx)
						.toString());
					global::java.util.ResourceBundle resourceBundle = aProp;
					global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder().append(aKey).append("_arg_desc").append("_");
					int currentIdx = argIdx;
					argIdx++;
					argInfo = resourceBundle.getString(stringBuilder.append(currentIdx).toString());
					if (argType != null && argInfo != null)
					{
						// The argument order here is type, description, then id.
						cDefUnMarshFunc.addDefinitionArg(argType, argInfo, argId);
					}
				}
			}
			while (noMoreArg == 0);
			// Reset before the second scan, so results also count from index 0.
			argType = null;
			argId = null;
			argInfo = null;
			argIdx = 0;
			do
			{
				// Results are scanned the same way over K_result_type_n. Each present index
				// requires K_result_desc_n, so a missing description still aborts the load.
				noMoreArg = ((!aProp.containsKey(new global::java.lang.StringBuilder().append(aKey).append("_result_type").append("_").append(argIdx)
					.toString())) ? 1 : 0);
				if (noMoreArg == 0)
				{
					argId = aProp.getString(new global::java.lang.StringBuilder().append(aKey).append("_result_type").append("_").append(argIdx)
						.toString());
					global::java.util.ResourceBundle resourceBundle = aProp;
					global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder().append(aKey).append("_result_desc").append("_");
					int currentIdx = argIdx;
					argIdx++;
					argInfo = resourceBundle.getString(stringBuilder.append(currentIdx).toString());
				}
			}
			while (noMoreArg == 0);
			return cDefUnMarshFunc;
		}

		/// <summary>
		/// Builds one CDefAction from K_id, K_kind and K_wFuncId, then attaches its extensions.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 78, 162, 127,
			9, 127, 3, 159,
			9, 138, 100, 100,
			100, 164, 127, 27,
			104, 127, 21, 127,
			27, 105, 171, 136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private global::com.lornetro.x3.comm.protocol.defs.CDefAction loadDefsActionProp(global::com.lornetro.x3.comm.protocol.defs2.CProtocolDef aProtocolDef, global::System.String aKey, global::java.util.ResourceBundle aProp)
		{
			// K_id is converted with CXStringUtils.strToInt, with -1 passed as the second
			// argument. The resulting integer, not the original text, prefixes the extension keys
			// below.
			int actionId = global::com.lornetro.util.CXStringUtils.strToInt(aProp.getString(new global::java.lang.StringBuilder().append(aKey).append("_id").toString()), -1);
			global::System.String kind = aProp.getString(new global::java.lang.StringBuilder().append(aKey).append("_kind").toString());
			global::com.lornetro.x3.comm.protocol.defs.CDefUnMarshFunc cDefUnMarshFunc = aProtocolDef.findUnMarshFunc(aProp.getString(new global::java.lang.StringBuilder().append(aKey).append("_wFuncId").toString()));
			global::com.lornetro.x3.comm.protocol.defs.CDefAction cDefAction = new global::com.lornetro.x3.comm.protocol.defs.CDefAction(actionId, kind, cDefUnMarshFunc);
			int extendIdx = 0;
			global::System.String extendType = null;
			global::System.String extendInfo = null;
			int noMoreExtend;
			do
			{
				// Extension keys are the integer id in decimal followed by _extd_type_n, such as
				// 12_extd_type_0 for id 12. As with nodes, counting stops at the first missing
				// index.
				noMoreExtend = ((!aProp.containsKey(new global::java.lang.StringBuilder().append(actionId).append("_extd_type").append("_").append(extendIdx)
					.toString())) ? 1 : 0);
				if (noMoreExtend == 0)
				{
					extendType = aProp.getString(new global::java.lang.StringBuilder().append(actionId).append("_extd_type").append("_").append(extendIdx)
						.toString());
					global::java.util.ResourceBundle resourceBundle = aProp;
					global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder().append(actionId).append("_extd_type_desc").append("_");
					int currentIdx = extendIdx;
					extendIdx++;
					extendInfo = resourceBundle.getString(stringBuilder.append(currentIdx).toString());
					if (extendType != null && extendInfo != null)
					{
						cDefAction.addDefinitionExtend(extendType, extendInfo);
					}
				}
			}
			while (noMoreExtend == 0);
			return cDefAction;
		}

		/// <summary>
		/// Creates the caller identity on first use and reuses it for every bundle lookup in this
		/// class.
		/// </summary>
		internal static global::ikvm.@internal.CallerID getCallerID()
		{
			if (callerID == null)
			{
				callerID = new global::com.lornetro.x3.comm.protocol.defs2.CProtocolDefLoader.LoaderCallerID();
			}
			return callerID;
		}
	}
}
