/*
 * Loads protocol state machines from bundled definitions and caches one per client kind and
 * protocol number. getListOfState builds the cache key, and on a miss the private constructor
 * calls load. load reads the resource named after the client kind from the class loader of
 * CProtocolDefLoader and parses it as XML. It then turns every segment element into a State held
 * by name, and marks one of them as the start state. The protocol number is part of the cache key
 * but not of the resource path, so two numbers for the same kind give separate lists loaded from
 * the same file.
 */
namespace evtarix.x3.comm.protocol
{
	public class CListOfState : global::java.lang.Object
	{
		/// <summary>
		/// Cache key is kind, "+", protocol number. For example "ILornetroClient" with protocol 12
		/// gives "ILornetroClient+12".
		/// </summary>
		[global::IKVM.Attributes.SignatureAttribute("Ljava/util/Map<Ljava/lang/String;Lcom/sage/x3/comm/protocol/CListOfState;>;")]
		private static global::java.util.Map sMapOfListState;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private string commClientkind;

		/// <summary>
		/// States by name, sorted since it is a TreeMap; findState looks names up here and a State
		/// is given this list when it is built.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		[global::IKVM.Attributes.SignatureAttribute("Ljava/util/Map<Ljava/lang/String;Lcom/sage/x3/comm/protocol/State;>;")]
		private global::java.util.Map listState;

		/// <summary>
		/// Set by load from the last segment element that has a start child, or by setStartState;
		/// it stays null when no such element is read.
		/// </summary>
		private global::evtarix.x3.comm.protocol.State startState;

		[global::System.Runtime.CompilerServices.SpecialName]
		private static global::ikvm.@internal.CallerID callerId;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 134, 162, 104, 171, 127, 3, 114, 132, 105, 142 })]
		public static global::evtarix.x3.comm.protocol.CListOfState getListOfState(int protocolNum, string aCommClient)
		{
			if (global::evtarix.x3.comm.protocol.CListOfState.sMapOfListState == null)
			{
				// The cache map is created on first use.
				global::evtarix.x3.comm.protocol.CListOfState.sMapOfListState = new global::java.util.TreeMap();
			}
			// The key joins kind and protocol number, so the same kind under another number gets
			// its own list.
			string name = new global::java.lang.StringBuilder().append(aCommClient).append("+").append(protocolNum).toString();
			global::evtarix.x3.comm.protocol.CListOfState listOfState = (global::evtarix.x3.comm.protocol.CListOfState)global::evtarix.x3.comm.protocol.CListOfState.sMapOfListState.get(name);
			if (listOfState == null)
			{
				// A miss loads the definition at once, inside the constructor, and the new list
				// stays in the map for the rest of the run.
				listOfState = new global::evtarix.x3.comm.protocol.CListOfState(protocolNum, aCommClient);
				global::evtarix.x3.comm.protocol.CListOfState.sMapOfListState.put(name, listOfState);
			}
			return listOfState;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.SignatureAttribute("(ILjava/lang/Class<*>;)Lcom/sage/x3/comm/protocol/CListOfState;")]
		[global::IKVM.Attributes.LineNumberTableAttribute(31)]
		public static global::evtarix.x3.comm.protocol.CListOfState getListOfState(int protocolNum, global::java.lang.Class aCommClient)
		{
			// Only the simple class name is used, so classes with the same simple name in
			// different packages share one list.
			return getListOfState(protocolNum, aCommClient.getSimpleName());
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 122, 98, 113, 127, 12, 135, 104, 104, 104, 104, 101, 105, 101, 205, 111, 106, 111, 114, 108, 109, 170, 100, 100, 100, 132, 132, 100, 111, 107, 112, 133, 111, 107, 112, 165, 111, 107, 112, 101, 170, 111, 107, 112, 165, 111, 107, 112, 101, 202, 152, 101, 137, 241, 13, 255, 18, 125, 227, 58, 131, 200, 227, 61, 131, 168 })]
		public virtual void load()
		{
			try
			{
				// The resource is looked up through the class loader that loaded
				// CProtocolDefLoader, not the caller's.
				global::java.lang.ClassLoader classLoader = global::ikvm.@internal.ClassLiteral<global::com.lornetro.x3.comm.protocol.defs2.CProtocolDefLoader>.Value.getClassLoader(global::evtarix.x3.comm.protocol.CListOfState.getCallerId());
				global::java.io.InputStream resourceAsStream = classLoader.getResourceAsStream(new global::java.lang.StringBuilder().append("com/lornetro/x3/comm/protocol/defs2/prop/automate/").append(commClientkind).append(".properties").toString());
				global::java.io.InputStreamReader inputStreamReader = new global::java.io.InputStreamReader(resourceAsStream);
				global::java.io.BufferedReader bufferedReader = new global::java.io.BufferedReader((global::java.io.Reader)inputStreamReader);
				global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
				string line = "";
				while (line != null)
				{
					// Lines are joined without their line breaks, so the XML is parsed as one
					// unbroken string.
					line = bufferedReader.readLine();
					if (line != null)
					{
						stringBuilder.append(line);
					}
				}
				global::org.w3c.dom.Document document = global::com.lornetro.util.xml.CDomFacilities.getDocument(stringBuilder.toString());
				global::org.w3c.dom.Element documentElement = document.getDocumentElement();
				// getElementsByTagName matches segment elements at any depth below the root, in
				// document order.
				global::org.w3c.dom.NodeList nodeList = documentElement.getElementsByTagName("segment");
				for (int i = 0; i < nodeList.getLength(); i++)
				{
					global::org.w3c.dom.Node node = nodeList.item(i);
					if (node is global::org.w3c.dom.Element)
					{
						global::org.w3c.dom.Element element = (global::org.w3c.dom.Element)node;
						string name = null;
						string next = null;
						global::evtarix.x3.comm.protocol.IState.ESTATE state = null;
						string startDecl = null;
						global::evtarix.x3.comm.protocol.IState.SEGMENTKIND segKind = null;
						string value = null;
						// Each child field takes the text of the first matching descendant; a
						// missing one leaves that field null.
						global::org.w3c.dom.NodeList elementsByTagName = element.getElementsByTagName("name");
						if (elementsByTagName.getLength() >= 1)
						{
							value = elementsByTagName.item(0).getTextContent();
							name = value;
						}
						elementsByTagName = element.getElementsByTagName("next");
						if (elementsByTagName.getLength() >= 1)
						{
							value = elementsByTagName.item(0).getTextContent();
							next = value;
						}
						elementsByTagName = element.getElementsByTagName("state");
						if (elementsByTagName.getLength() >= 1)
						{
							value = elementsByTagName.item(0).getTextContent();
							if (value != null)
							{
								state = global::evtarix.x3.comm.protocol.IState.ESTATE.getState(value);
							}
						}
						// Only the presence of a start element counts, not its text; when several
						// segments have one, the last one read becomes the start state.
						elementsByTagName = element.getElementsByTagName("start");
						if (elementsByTagName.getLength() >= 1)
						{
							value = elementsByTagName.item(0).getTextContent();
							startDecl = value;
						}
						elementsByTagName = element.getElementsByTagName("segKind");
						if (elementsByTagName.getLength() >= 1)
						{
							value = elementsByTagName.item(0).getTextContent();
							if (value != null)
							{
								segKind = global::evtarix.x3.comm.protocol.IState.SEGMENTKIND.getKind(value);
							}
						}
						// The state's segment factory comes from its segKind, so every segment
						// element needs a segKind.
						global::evtarix.x3.comm.protocol.State stateOfState = new global::evtarix.x3.comm.protocol.State(this, name, state, segKind, (global::com.lornetro.x3.comm.protocol.ISegmentFactory)segKind.getFactory(), next);
						if (startDecl != null)
						{
							startState = stateOfState;
						}
						// A later segment with the same name replaces the earlier one in the map.
						listState.put(name, stateOfState);
					}
				}
			}
			catch (global::com.lornetro.util.xml.CDomException ex)
			{
				// Parse errors are printed and swallowed, leaving whatever states were added
				// before the failure, and possibly no start state.
				global::java.lang.Throwable.instancehelper_printStackTrace(ex);
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception exception = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				// An exception that does not map to java.lang.Exception is rethrown unchanged; the
				// others are printed and swallowed like parse errors.
				if (exception == null)
				{
					throw;
				}
				global::java.lang.Throwable.instancehelper_printStackTrace(exception);
			}
		}

		[global::IKVM.Attributes.LineNumberTableAttribute((ushort)68)]
		public virtual global::evtarix.x3.comm.protocol.State findState(string name)
		{
			// Returns null for a name that no segment element declared.
			return (global::evtarix.x3.comm.protocol.State)listState.get(name);
		}

		[global::IKVM.Attributes.LineNumberTableAttribute((ushort)72)]
		public virtual global::evtarix.x3.comm.protocol.State getStartState()
		{
			return startState;
		}

		/// <summary>
		/// The protocol number is accepted but not used in loading; only the kind picks the
		/// resource.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 127, 98, 105, 108, 104, 105 })]
		private CListOfState(int protocolNum, string aCommClientkind)
		{
			listState = new global::java.util.TreeMap();
			commClientkind = aCommClientkind;
			// Loading runs during construction, so the list is filled in before getListOfState
			// returns it.
			load();
		}

		[global::IKVM.Attributes.LineNumberTableAttribute((ushort)101)]
		public virtual void setStartState(global::evtarix.x3.comm.protocol.State startState)
		{
			this.startState = startState;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static global::ikvm.@internal.CallerID getCallerId()
		{
			// Creates one shared instance on first use; load passes it to getClassLoader.
			if (global::evtarix.x3.comm.protocol.CListOfState.callerId == null)
			{
				global::evtarix.x3.comm.protocol.CListOfState.callerId = new global::evtarix.x3.comm.protocol.CListOfState.CallerIdImpl();
			}
			return global::evtarix.x3.comm.protocol.CListOfState.callerId;
		}

		private sealed class CallerIdImpl : global::ikvm.@internal.CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
