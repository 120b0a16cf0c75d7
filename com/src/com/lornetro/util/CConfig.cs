/*
 * Holds configuration settings as string key/value pairs whose dotted keys, such as a.b.c, map to
 * nested XML elements under an x3web root. XML text, read from a file or passed as a string, goes
 * through CXmlParser to the nested CConfigSaxHandler. The handler keeps the path of open element
 * names in a CPropertieName and stores each innermost element's text under the dot-joined path;
 * any warning or error it collects makes the load throw. toXml runs the other way: it splits each
 * key at its dots and opens or closes only the tags that differ from the previous key. Other
 * methods copy all or some entries into a new CConfig, merge values from Properties, and render
 * entries as a URL query string or as text, masking password values in traces and in
 * toStringFormated; static fields read JVM system properties once, at class initialisation.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using com.lornetro.tracecli;
using com.lornetro.util.encoder;
using com.lornetro.util.xml;
using java.io;
using java.lang;
using java.net;
using java.util;

namespace com.lornetro.util
{
	/// <summary>
	/// Entries live in the inherited map and are reached through get, put and entrySet; pTracer,
	/// isPassword and PASSWORD_XXX also come from CConfigBase. The only added instance state is
	/// pHasX3WebFileXml and pXmlFile, which every public constructor resets and both copy methods
	/// carry over.
	/// </summary>
	[Implements(new string[] { "java.lang.Cloneable" })]
	[System.Serializable]
	public class CConfig : CConfigBase, Cloneable.__Interface
	{
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void hc()
		{
		}

		// Read from the lornetro.x3web.install.progroot system property when the class is
		// initialised; stays null when that property is absent.
		private static string INSTALL_PROGROOT;

		// Directory prefix that always ends with a separator, so the key file names in
		// getPathSYRASVR1Private and getPathSYRASVR1Public can be appended directly.
		private static string ECLISPSE_MODE_KEY_PATH;

		// True only when the install root is set and, lowercased, contains the simulator marker
		// tested in the static constructor.
		public static bool isModeSimulator;

		// True only when the use_SYRASVR1_key system property equals "true", ignoring case; an
		// absent property gives false.
		public static bool use_SYRASVR1_key;

		private const long serialVersionUID = 4120847746493329465L;

		// Name of the XML root element; the methods below use the same literal directly rather
		// than this constant.
		internal const string ROOT_TAG = "x3web";

		// Becomes true only after a file load whose parse raised no error; a parse of a plain
		// string never sets it.
		private bool pHasX3WebFileXml;

		// File of the last successful load, or null; getX3WebFileName and getXmlConfigFilePath
		// read it.
		private File pXmlFile;

		[LineNumberTable(new byte[] { 159, 39, 130, 111 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[System.Obsolete]
		[Deprecated(new object[] { (byte)64, "Ljava/lang/Deprecated;" })]
		public virtual void addlParamsFromXmlFile(File aXmlFile)
		{
			// Uses ISO-8859-1 as the default encoding for the file's bytes.
			addlParamsFromXmlFile(aXmlFile, "ISO-8859-1");
		}

		[LineNumberTable(new byte[]
			{
				159, 37, 162, 201, 136, 104, 191, 0,
				3, 98, 147
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addlParamsFromXmlFile(File aXmlFile, string aEncoding)
		{
			// The file and flag are recorded only after the parse succeeds, so a failed load keeps
			// the previous ones. Entries the handler stored before the failure stay in the map.
			try
			{
				string fileDataString = CFileFacilities.getFileDataString(aXmlFile, aEncoding);
				parseXmlConfigFlow(fileDataString);
				pXmlFile = aXmlFile;
				pHasX3WebFileXml = true;
			}
			catch (System.Exception ex)
			{
				// A failure that maps to a java.lang.Exception is traced and swallowed, so callers
				// learn of it only through hasX3WebFileXml. Any other throwable is rethrown as it
				// was.
				Exception mappedEx = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mappedEx == null)
					throw;
				pTracer.trace(this, ".addlParamsFromXmlFile", mappedEx);
			}
		}

		[Throws(new string[] { "java.lang.Exception" })]
		[LineNumberTable(new byte[]
			{
				158, 234, 130, 169, 147, 137, 105, 146
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void parseXmlConfigFlow(string aXmlFlow)
		{
			// The handler gets this twice, once as the outer object for tracing and once as the
			// map it fills.
			CConfig.CConfigSaxHandler cConfigSaxHandler = new CConfig.CConfigSaxHandler(this, this);
			CXmlParser cXmlParser = new CXmlParser(pTracer, cConfigSaxHandler);
			cXmlParser.parse(aXmlFlow);
			// Warnings and recoverable errors are collected without stopping the parse; any of
			// them, warnings included, makes the whole flow fail here with every message joined by
			// newlines.
			if (cConfigSaxHandler.hasError())
			{
				throw new Exception(cConfigSaxHandler.errorsToString());
			}
		}

		[LineNumberTable(new byte[]
			{
				159, 50, 162, 234, 54, 200, 232, 71
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CConfig(ITracer aTracer)
			: base(aTracer)
		{
			pHasX3WebFileXml = false;
			pXmlFile = null;
		}

		[LineNumberTable(new byte[]
			{
				159, 26, 98, 109, 141, 205, 108, 109,
				99, 131, 109, 109, 223, 9, 230, 61,
				99, 159, 17, 134
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual object clone(CConfig aConfig)
		{
			// The caller supplies the target so that clone() can pass in a fresh instance; the
			// file state is copied before the entries.
			aConfig.pHasX3WebFileXml = pHasX3WebFileXml;
			aConfig.pXmlFile = pXmlFile;
			Iterator iterator = entrySet().iterator();
			while (iterator.hasNext())
			{
				Map.Entry entry = (Map.Entry)iterator.next();
				string key = null;
				string value = null;
				// An entry that fails to copy, for example because its key or value is not a
				// string, is traced at level 0 and skipped. The copy then continues, so the clone
				// can hold fewer entries than the source.
				try
				{
					key = (string)entry.getKey();
					value = (string)entry.getValue();
					aConfig.put(String.newhelper(key), String.newhelper(value));
				}
				catch (System.Exception ex)
				{
					System.Exception mappedEx = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
					pTracer.trace(this, 0, String.instancehelper_concat(".clone\t", formatExceptionMessage(mappedEx, entry, value, key == null, value == null)));
				}
			}
			return aConfig;
		}

		[LineNumberTable(new byte[]
			{
				159, 5, 97, 71, 118, 100, 153, 146,
				100, 153, 146, 109
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string formatExceptionMessage(System.Exception e, object aKey, object aValue, bool noKey, bool noValue)
		{
			// The label at the start is the same for every caller; the calling method's name is
			// prepended by the caller itself.
			StringBuilder stringBuilder = new StringBuilder(256).append("toParamsString\t");
			// When a flag is set, the class name of that object is recorded instead of its text.
			if (noKey)
			{
				CStringFacilities.addInStringDescr(stringBuilder, "Class of key", Object.instancehelper_getClass(aKey).getName());
			}
			else
			{
				CStringFacilities.addInStringDescr(stringBuilder, "Key", Object.instancehelper_toString(aKey));
			}
			if (noValue)
			{
				CStringFacilities.addInStringDescr(stringBuilder, "Class of value", Object.instancehelper_getClass(aValue).getName());
			}
			else
			{
				CStringFacilities.addInStringDescr(stringBuilder, "Value", Object.instancehelper_toString(aValue));
			}
			CStringFacilities.addInStringDescr(stringBuilder, "ERROR", e);
			return stringBuilder.toString();
		}

		[LineNumberTable(620)]
		private string getLevelSubKey(string[] aCurrentKey, int aLevel)
		{
			// No bounds check; a level outside the array throws.
			return aCurrentKey[aLevel];
		}

		[LineNumberTable(new byte[]
			{
				159, 19, 162, 109, 173, 100, 99, 99,
				138, 101, 110, 148, 115, 110, 110, 120,
				120, 113, 255, 3, 71, 230, 59, 99,
				191, 17, 255, 13, 46, 234, 86
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Exception" })]
		protected internal virtual CConfig cloneASubSet(CConfig aConfig, string[] aKeySubSet)
		{
			// The file state is copied first, so even a partly filled subset reports the same
			// source file.
			aConfig.pHasX3WebFileXml = pHasX3WebFileXml;
			aConfig.pXmlFile = pXmlFile;
			int keyCount = aKeySubSet.Length;
			string key = null;
			string value = null;
			int i = 0;
			while (true)
			{
				if (i < keyCount)
				{
					key = aKeySubSet[i];
					CTraceBuffer cTraceBuffer;
					// Unlike clone, the first failing key stops the copy with an exception; keys
					// copied before it remain in aConfig.
					try
					{
						value = (string)get(key);
						aConfig.put(String.newhelper(key), String.newhelper(value));
						// At trace level 9 each copied pair is logged, with password values
						// replaced by PASSWORD_XXX.
						if (pTracer.traceLevelFilter(9))
						{
							cTraceBuffer = pTracer.popTraceBuffer();
							cTraceBuffer.appendMethodName("cloneASubSet");
							cTraceBuffer.appendDescr("Key", new string[] { key });
							cTraceBuffer.appendDescr("Value", new string[] { isPassword(key) ? PASSWORD_XXX : value });
							pTracer.trace(this, 9, cTraceBuffer);
							pTracer.pushTraceBuffer(cTraceBuffer);
						}
					}
					catch (System.Exception ex)
					{
						System.Exception mappedEx = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
						pTracer.trace(this, 0, String.instancehelper_concat(".cloneASubSet\t", formatExceptionMessage(mappedEx, key, value, key == null, value == null)));
						string message = new StringBuilder().append("Can't clone a part of this CConfig. ").append(Throwable.instancehelper_getMessage(mappedEx))
							.toString();
						throw new Exception(message);
					}
					i++;
					continue;
				}
				return aConfig;
			}
		}

		[LineNumberTable(new byte[]
			{
				158, 254, 130, 99, 104, 99, 101, 108,
				133, 135
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int getKeyNbLevel(string aKey)
		{
			// Counts the dots plus one: "a.b.c" gives 3, "abc" gives 1, "" gives 1 and "a." gives
			// 2.
			int levels = 1;
			int length = String.instancehelper_length(aKey);
			int i = 0;
			while (true)
			{
				if (i < length)
				{
					if (String.instancehelper_charAt(aKey, i) == '.')
					{
						levels++;
					}
					i++;
					continue;
				}
				return levels;
			}
		}

		[LineNumberTable(new byte[]
			{
				158, 218, 66, 140, 205, 108, 109, 99,
				132, 109, 110, 106, 138, 118, 255, 1,
				70, 230, 59, 131, 191, 17, 166
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string toParamsString(Properties aProp)
		{
			// Builds key=value pairs joined by '&', in the map's iteration order rather than the
			// order the entries were added.
			StringBuilder stringBuilder = new StringBuilder(256);
			Iterator iterator = ((Hashtable)aProp).entrySet().iterator();
			while (iterator.hasNext())
			{
				Map.Entry entry = (Map.Entry)iterator.next();
				string key = null;
				string value = null;
				try
				{
					key = (string)entry.getKey();
					value = (string)entry.getValue();
					if (stringBuilder.length() > 0)
					{
						stringBuilder.append('&');
					}
					// Only the value is URL-encoded, as UTF-8; the key is written as it is. For
					// example, key k with value "a b" gives k=a+b.
					stringBuilder.append(key).append('=')
						.append(URLEncoder.encode(value, "UTF-8"));
				}
				catch (System.Exception ex)
				{
					System.Exception mappedEx = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
					// Entries that fail are traced at level 0 and the loop goes on to the next
					// one.
					pTracer.trace(this, 0, String.instancehelper_concat(".toParamsString\t", formatExceptionMessage(mappedEx, entry, key == null, value == null)));
				}
			}
			return stringBuilder.toString();
		}

		[LineNumberTable(new byte[]
			{
				159, 8, 65, 70
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/Throwable;Ljava/util/Map$Entry<Ljava/lang/Object;Ljava/lang/Object;>;ZZ)Ljava/lang/String;")]
		private string formatExceptionMessage(System.Exception e, Map.Entry aEntry, bool noKey, bool noValue)
		{
			// Unpacks the entry so the five-argument overload can describe its key and value.
			return formatExceptionMessage(e, aEntry.getKey(), aEntry.getValue(), noKey, noValue);
		}

		[LineNumberTable(new byte[]
			{
				158, 228, 98, 105, 104, 99, 131, 100,
				101, 119, 109, 102, 133, 137
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string[] splitKey(string aKey)
		{
			// The array is sized from the dot count, so the loop stops right after the last part
			// is cut. For example, "a..b" gives ["a", "", "b"] and "" gives [""].
			int keyNbLevel = getKeyNbLevel(aKey);
			string[] array = new string[keyNbLevel];
			int partStart = 0;
			int part = 0;
			int pos = 0;
			while (true)
			{
				if (part < keyNbLevel)
				{
					// The test pos == length comes first, so charAt is never called past the end
					// and the final part is closed at the end of the string.
					if (pos == String.instancehelper_length(aKey) || String.instancehelper_charAt(aKey, pos) == '.')
					{
						array[part] = String.instancehelper_substring(aKey, partStart, pos);
						partStart = pos + 1;
						part++;
					}
					pos++;
					continue;
				}
				return array;
			}
		}

		[LineNumberTable(new byte[]
			{
				158, 250, 66, 106, 106, 105, 99, 101,
				110, 131, 167
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int getLastEqualLevel(string[] aLastKey, string[] aCurrentKey)
		{
			// A null array counts as having no parts, so the result is 0.
			int lastLength = ((aLastKey == null) ? 0 : aLastKey.Length);
			int currentLength = ((aCurrentKey == null) ? 0 : aCurrentKey.Length);
			int commonLength = Math.min(lastLength, currentLength);
			int level = 0;
			while (true)
			{
				if (level < commonLength)
				{
					// Counts leading equal parts: for ["a", "b", "c"] and ["a", "b", "d"] the
					// result is 2, and for ["a"] and ["b"] it is 0.
					if (!String.instancehelper_equals(aLastKey[level], aCurrentKey[level]))
					{
						break;
					}
					level++;
					continue;
				}
				return level;
			}
			return level;
		}

		[LineNumberTable(570)]
		private int getKeyLevel(string[] aKey)
		{
			// An empty array gives -1, which toXml relies on so that no tags are closed when no
			// key has been seen.
			return aKey.Length - 1;
		}

		[LineNumberTable(611)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string getlastSubKey(string[] aCurrentKey)
		{
			// An empty array makes the index -1 and throws.
			return getLevelSubKey(aCurrentKey, aCurrentKey.Length - 1);
		}

		[LineNumberTable(45)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getPathSYRASVR1Private()
		{
			// With root R and separator '/', the result is
			// R/TOOLS/ADXADMIN/CONFIG/SYRASVR1-PRIVATE-KEY.pem.
			return new StringBuilder().append(ECLISPSE_MODE_KEY_PATH).append("SYRASVR1-PRIVATE-KEY.pem").toString();
		}

		[LineNumberTable(49)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getPathSYRASVR1Public()
		{
			// Same directory as the private key; only the file name differs.
			return new StringBuilder().append(ECLISPSE_MODE_KEY_PATH).append("SYRASVR1-PUBLIC-KEY.pem").toString();
		}

		[LineNumberTable(new byte[]
			{
				159, 48, 162, 234, 46, 200, 232, 80,
				136, 112, 109, 104, 115, 112, 175
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CConfig(ITracer aTracer, File aXmlFile)
			: base(aTracer)
		{
			pHasX3WebFileXml = false;
			pXmlFile = null;
			// Load failures are swallowed inside addlParamsFromXmlFile, so this constructor does
			// not fail on a bad file; hasX3WebFileXml tells whether the load worked.
			addlParamsFromXmlFile(aXmlFile);
			// The entry count is traced only at level 9.
			if (!pTracer.traceLevelFilter(9))
			{
				return;
			}
			CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
			cTraceBuffer.appendConstructorName();
			cTraceBuffer.appendDescr(LABEL_CONFIG_SIZE, size());
			pTracer.trace(this, 9, cTraceBuffer);
			pTracer.pushTraceBuffer(cTraceBuffer);
		}

		[LineNumberTable(new byte[]
			{
				159, 43, 130, 235, 27, 200, 232, 98
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CConfig(ITracer aTracer, Properties aParams)
			: base(aTracer, aParams)
		{
			// The base class fills the map from aParams; no file is linked.
			pHasX3WebFileXml = false;
			pXmlFile = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				159, 41, 130, 235, 19, 200, 232, 106
			})]
		public CConfig(ITracer aTracer, string aParamString)
			: base(aTracer, aParamString)
		{
			// The base class parses aParamString; no file is linked.
			pHasX3WebFileXml = false;
			pXmlFile = null;
		}

		[LineNumberTable(new byte[] { 159, 32, 98, 186, 3, 98, 147 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addParamsFromXmlFlow(string aXmlFlow)
		{
			// Loads settings from XML text without recording a file, so hasX3WebFileXml and the
			// file getters are unchanged. Every failure is traced and swallowed.
			try
			{
				parseXmlConfigFlow(aXmlFlow);
			}
			catch (System.Exception ex)
			{
				System.Exception mappedEx = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				pTracer.trace(this, ".addParamsFromXmlFlow", mappedEx);
			}
		}

		[LineNumberTable(456)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object clone()
		{
			// The copy shares this instance's tracer.
			return clone(new CConfig(pTracer));
		}

		[LineNumberTable(new byte[] { 158, 242, 162, 105, 131 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getX3WebFileName()
		{
			// Returns only the last part of the path; getXmlConfigFilePath returns the whole path.
			// Both return null until a file load succeeds.
			if (pXmlFile == null)
			{
				return null;
			}
			return pXmlFile.getName();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 239, 98, 105, 131 })]
		public virtual string getXmlConfigFilePath()
		{
			if (pXmlFile == null)
			{
				return null;
			}
			return pXmlFile.toString();
		}

		[LineNumberTable(647)]
		public virtual bool hasX3WebFileXml()
		{
			return pHasX3WebFileXml;
		}

		[LineNumberTable(651)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Exception" })]
		public virtual CConfig newSubSet(string[] aKeySubSet)
		{
			// Throws on the first key that cannot be copied; see cloneASubSet.
			return cloneASubSet(new CConfig(pTracer), aKeySubSet);
		}

		[LineNumberTable(new byte[]
			{
				158, 231, 162, 124, 112, 99
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void putAllProperties(Properties aConfig)
		{
			// Copies every key and its value as they are, overwriting existing keys. Unlike
			// update, it adds new keys and never encrypts values.
			Iterator iterator = aConfig.keySet().iterator();
			while (iterator.hasNext())
			{
				object current = iterator.next();
				put(current, aConfig.get(current));
			}
		}

		[LineNumberTable(703)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string toParamsString()
		{
			// Runs the whole map through the private overload.
			return toParamsString((Properties)this);
		}

		[LineNumberTable(new byte[]
			{
				158, 210, 130, 104, 136, 105, 109, 106,
				178
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string toParamsString(string aParamstring)
		{
			// Keys already in the CQueryString built from aParamstring keep their value; the
			// config only adds keys that are missing there. For example, "a=1" merged with config
			// a=2, b=3 yields a=1 and b=3.
			CQueryString cQueryString = new CQueryString(aParamstring);
			Enumeration enumeration = keys();
			while (enumeration.hasMoreElements())
			{
				string key = (string)enumeration.nextElement();
				if (!((Hashtable)cQueryString).containsKey(key))
				{
					((Hashtable)cQueryString).put(key, get(key));
				}
			}
			return toParamsString(cQueryString);
		}

		[LineNumberTable(new byte[]
			{
				158, 206, 162, 108, 205, 105, 109, 109,
				105, 138, 142, 150
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string toStringFormated(string aFormat)
		{
			// Each entry is rendered by sprintf with the key then the value as arguments, with
			// passwords masked; any separator between entries must come from aFormat.
			StringBuilder stringBuilder = new StringBuilder(1024);
			Iterator iterator = entrySet().iterator();
			while (iterator.hasNext())
			{
				Map.Entry entry = (Map.Entry)iterator.next();
				string key = (string)entry.getKey();
				string value = (isPassword(key) ? PASSWORD_XXX : ((string)entry.getValue()));
				stringBuilder.append(CStringFacilities.sprintf(aFormat, key, value));
			}
			return stringBuilder.toString();
		}

		[LineNumberTable(new byte[]
			{
				158, 200, 130, 108, 173, 105, 109, 115,
				106, 115, 140
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string toStringStored()
		{
			// Writes one key=value line per entry with no masking or escaping, so password values
			// appear as stored.
			StringBuilder stringBuilder = new StringBuilder(1024);
			Iterator iterator = entrySet().iterator();
			while (iterator.hasNext())
			{
				Map.Entry entry = (Map.Entry)iterator.next();
				stringBuilder.append((string)entry.getKey());
				stringBuilder.append('=');
				stringBuilder.append((string)entry.getValue());
				stringBuilder.append('\n');
			}
			return stringBuilder.toString();
		}

		[LineNumberTable(new byte[]
			{
				158, 195, 66, 108, 155, 205, 104, 136,
				132, 108, 110, 100, 132, 99, 111, 111,
				106, 139, 115, 110, 110, 121, 112, 112,
				121, 113, 174, 138, 103, 103, 127, 1,
				137, 101, 108, 127, 0, 169, 125, 106,
				255, 25, 69, 230, 60, 131, 148, 166,
				106, 102, 103, 191, 9, 127, 3
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string toXml()
		{
			// Worked example: keys a.b=1 and a.c=2, visited in that order, give
			// <x3web><a><b>1</b><c>2</c></a></x3web>. Keys sharing a prefix but not visited one
			// after another cause the parent tags to be closed and opened again.
			StringBuilder stringBuilder = new StringBuilder(1024);
			stringBuilder.append('<').append("x3web").append('>');
			Iterator iterator = entrySet().iterator();
			string[] previousKey = new string[0];
			string[] currentKey = new string[0];
			int sharedLevel = 0;
			while (true)
			{
				if (iterator.hasNext())
				{
					Map.Entry entry = (Map.Entry)iterator.next();
					string key = null;
					string value = null;
					try
					{
						// The previous key's parts move to previousKey before currentKey takes the current
						// key, so the close and open loops compare the two. At the start both are
						// empty, so the shared level is 0.
						previousKey = currentKey;
						key = (string)entry.getKey();
						value = (string)entry.getValue();
						currentKey = splitKey(key);
						// The shared level is the number of leading parts the current key has in
						// common with the previous one; those parent tags stay open.
						sharedLevel = getLastEqualLevel(previousKey, currentKey);
						if (pTracer.traceLevelFilter(9))
						{
							CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
							cTraceBuffer.appendMethodName("toXml");
							cTraceBuffer.appendDescr("wKey", new string[] { key });
							cTraceBuffer.appendDescr("wKeyLevel", currentKey.Length);
							cTraceBuffer.appendDescr("wDeltaLevel", sharedLevel);
							cTraceBuffer.appendDescr("wValue", new string[] { isPassword(key) ? PASSWORD_XXX : value });
							pTracer.trace(this, 9, cTraceBuffer);
							pTracer.pushTraceBuffer(cTraceBuffer);
						}
						// For the empty previousKey the level is -1, so on the first entry nothing is
						// closed.
						int keyLevel = getKeyLevel(previousKey);
						// Closes the previous key's parent tags down to the shared level. For
						// previous a.b.c and current d, the level goes from 2 to 0, closing b and
						// then a; the leaf c was already closed when it was written.
						while (true)
						{
							if (keyLevel > sharedLevel)
							{
								keyLevel--;
								stringBuilder.append('<').append('/')
									.append(getLevelSubKey(previousKey, keyLevel))
									.append('>');
								continue;
							}
							keyLevel = sharedLevel;
							// Opens the current key's parent tags from the shared level up to, but
							// not including, its last part.
							while (true)
							{
								if (keyLevel < getKeyLevel(currentKey))
								{
									stringBuilder.append('<').append(getLevelSubKey(currentKey, keyLevel))
										.append('>');
									keyLevel++;
									continue;
								}
								break;
							}
							// The leaf value is appended with its markup characters escaped, so it
							// parses back into the same settings.
							stringBuilder.append('<').append(getlastSubKey(currentKey))
								.append('>');
							stringBuilder.append((value == null) ? null : CXmlFacilities.stringToXmlValue(value, false));
							stringBuilder.append('<').append('/')
								.append(getlastSubKey(currentKey))
								.append('>');
							break;
						}
					}
					catch (System.Exception ex)
					{
						// A failing entry is traced and skipped, and the loop continues with the
						// next one.
						System.Exception mappedEx = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
						pTracer.trace(this, "toXml", mappedEx);
					}
					continue;
				}
				// Closes every open parent tag of the last key written; when there were no
				// entries, currentKey is empty, the level is -1 and only the root tag is closed.
				int keyLevel2 = getKeyLevel(currentKey);
				while (true)
				{
					if (keyLevel2 > 0)
					{
						keyLevel2--;
						stringBuilder.append('<').append('/')
							.append(getLevelSubKey(currentKey, keyLevel2))
							.append('>');
						continue;
					}
					stringBuilder.append('<').append('/').append("x3web")
						.append('>');
					return stringBuilder.toString();
				}
			}
		}

		[LineNumberTable(new byte[]
			{
				158, 177, 66, 237, 69, 131, 108, 109,
				99, 100, 132, 109, 142, 109, 170, 106,
				170, 143, 112, 110, 110, 184, 113, 174,
				107, 135, 112, 110, 110, 150, 113, 255,
				3, 73, 230, 59, 131, 191, 17, 166
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int update(Properties aConfig)
		{
			// Changes only keys that already exist here; keys found only in aConfig are ignored.
			// The return value counts the keys whose value changed.
			Iterator iterator = aConfig.entrySet().iterator();
			int updatedCount = 0;
			while (iterator.hasNext())
			{
				Map.Entry entry = (Map.Entry)iterator.next();
				string key = null;
				string value = null;
				string storedValue = null;
				try
				{
					key = (string)entry.getKey();
					value = (string)entry.getValue();
					if (containsKey(key))
					{
						storedValue = getProperty(key);
						// When the stored value is marked as encrypted, the incoming value is
						// encrypted first, so the comparison and the stored result are both in
						// encrypted form.
						if (CCrypton.isCryptedPrefixedString(storedValue))
						{
							value = CCrypton.X3CryptPrefixedString(value);
						}
						// An equal value is neither written nor counted; at level 9 only a trace
						// is made.
						if (!String.instancehelper_equals(value, storedValue))
						{
							if (pTracer.traceLevelFilter(9))
							{
								CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
								cTraceBuffer.appendMethodName("update");
								cTraceBuffer.append(CStringFacilities.sprintf("paramètre [%s] contenant [%s] mis à jour avec [%s]", key, isPassword(key) ? PASSWORD_XXX : storedValue, isPassword(key) ? PASSWORD_XXX : value));
								pTracer.trace(this, 9, cTraceBuffer);
								pTracer.pushTraceBuffer(cTraceBuffer);
							}
							put(key, value);
							updatedCount++;
						}
						else if (pTracer.traceLevelFilter(9))
						{
							CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
							cTraceBuffer.appendMethodName("update");
							cTraceBuffer.append(CStringFacilities.sprintf("paramètre [%s] contenant [%s] ne change pas", key, isPassword(key) ? PASSWORD_XXX : storedValue));
							pTracer.trace(this, 9, cTraceBuffer);
							pTracer.pushTraceBuffer(cTraceBuffer);
						}
					}
				}
				catch (System.Exception ex)
				{
					System.Exception mappedEx = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
					pTracer.trace(this, 0, String.instancehelper_concat(".update\t", formatExceptionMessage(mappedEx, entry, key == null, value == null)));
				}
			}
			// Failed entries are traced at level 0 and not counted.
			return updatedCount;
		}

		[LineNumberTable(new byte[]
			{
				159, 135, 71, 112, 255, 65, 69, 255,
				1, 71, 107, 38
			})]
		static CConfig()
		{
			// When the property is not set, INSTALL_PROGROOT is null and the path starts with
			// "null". Simulator mode is then false.
			INSTALL_PROGROOT = java.lang.System.getProperty("lornetro.x3web.install.progroot");
			// Builds root + sep + TOOLS + sep + ADXADMIN + sep + CONFIG + sep.
			ECLISPSE_MODE_KEY_PATH = new StringBuilder().append(INSTALL_PROGROOT).append(File.separatorChar)
				.append("TOOLS")
				.append(File.separatorChar)
				.append("ADXADMIN")
				.append(File.separatorChar)
				.append("CONFIG")
				.append(File.separatorChar)
				.toString();
			// The match ignores case because the root is lowercased first.
			isModeSimulator = INSTALL_PROGROOT != null && String.instancehelper_indexOf(String.instancehelper_toLowerCase(INSTALL_PROGROOT), "evtarix.x3.srvweb.simulator") >= 0;
			// Calling equalsIgnoreCase on the literal lets an unset property yield false without a
			// null check.
			use_SYRASVR1_key = String.instancehelper_equalsIgnoreCase("true", java.lang.System.getProperty("use_SYRASVR1_key"));
		}

		[HideFromJava]
		protected CConfig(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		// SAX callback for CXmlParser that turns elements into dotted keys. Element names are
		// pushed on start and popped on end, and a value is stored only for an element that had no
		// child started inside it.
		internal class CConfigSaxHandler : Object, CXmlSaxHandler
		{
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private CConfig pConfig;

			/// <summary>
			/// Set by each startElement and cleared by each endElement. After a child closes, its
			/// parent's end sees false, so parents with children store nothing.
			/// </summary>
			private bool pIsExtremityNode;

			/// <summary>
			/// Stack of open element names below the root; its dot-joined form is the key to store.
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private CConfig.CPropertieName pPropertieName;

			/// <summary>
			/// Text of the most recently started element, as cleaned by memoContent.
			/// </summary>
			private string pValue;

			/// <summary>
			/// Messages from warning, error and fatalError, in the order they arrived.
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			[Signature("Ljava/util/Vector<Ljava/lang/String;>;")]
			private Vector pVectorError;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal CConfig outer;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 123, 130, 111 })]
			internal virtual void addError(string aError)
			{
				pVectorError.addElement(aError);
			}

			[LineNumberTable(new byte[]
				{
					159, 94, 161, 67, 114, 52
				})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private bool isValidValueCharacter(char aChar)
			{
				// A character counts as real content if it is a letter or digit, passes either
				// CStringFacilities test, or is a Unicode space character; a tab or line feed is
				// not a space character.
				return Character.isLetterOrDigit(aChar) || CStringFacilities.isCharPonctuation(aChar) || CStringFacilities.isCharSigne(aChar) || Character.isSpaceChar(aChar);
			}

			[LineNumberTable(new byte[]
				{
					159, 89, 162, 108, 131, 104, 103, 111,
					100, 227, 61, 231, 70, 100, 110, 110,
					117, 138, 173
				})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private void memoContent(string aContent)
			{
				// pValue is reset first, so content with no valid character, for example only line
				// breaks, stores an empty value.
				pValue = "";
				int hasValidChar = 0;
				int length = String.instancehelper_length(aContent);
				int i = 0;
				while (true)
				{
					if (i < length)
					{
						hasValidChar = (isValidValueCharacter(String.instancehelper_charAt(aContent, i)) ? 1 : 0);
						if (hasValidChar != 0)
						{
							break;
						}
						i++;
						continue;
					}
					break;
				}
				if (hasValidChar == 0)
				{
					return;
				}
				// The word none, in any case, stands for an empty value.
				if (String.instancehelper_equalsIgnoreCase(aContent, "none"))
				{
					pValue = "";
				}
				else if (String.instancehelper_length(aContent) == 1 && String.instancehelper_charAt(aContent, 0) == ' ')
				{
					// A lone space is kept as it is instead of being passed to the right-stripping
					// call.
					pValue = aContent;
				}
				else
				{
					pValue = CStringFacilities.stripRightWhiteAndControl(aContent);
				}
			}

			[LineNumberTable(new byte[]
				{
					159, 125, 130, 240, 53, 104, 114, 204,
					236, 70, 104
				})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal CConfigSaxHandler(CConfig aOuter, CConfig aConfig)
			{
				outer = aOuter;
				pIsExtremityNode = false;
				pPropertieName = new CConfig.CPropertieName(outer);
				pValue = "";
				pVectorError = new Vector();
				pConfig = aConfig;
			}

			[LineNumberTable(93)]
			public virtual void elementComment(string aContent)
			{
			}

			[LineNumberTable(106)]
			public virtual void elementData(string aContent)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
				{
					159, 112, 66, 206, 105, 254, 72, 109,
					200
				})]
			public virtual void endElement(string aName)
			{
				// The root end tag was never pushed, so nothing is popped for it.
				if (String.instancehelper_equalsIgnoreCase(aName, "x3web"))
				{
					return;
				}
				// Worked trace: for <a><b>v</b></a>, the end of b stores a.b=v, pops to [a] and
				// clears the flag, so the end of a stores nothing.
				if (pIsExtremityNode)
				{
					pConfig.put(pPropertieName.getName(), pValue);
				}
				pPropertieName.removeLast();
				pIsExtremityNode = false;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 105, 130, 152, 127, 9 })]
			public virtual void error(CXmlException ex)
			{
				// Recorded but not rethrown, so parsing continues; the recorded message still
				// makes parseXmlConfigFlow fail.
				outer.pTracer.trace(this, ".error", ex);
				addError(new StringBuilder().append("error:").append(ex.toString())
					.toString());
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
				{
					159, 103, 66, 103, 109, 105, 106, 138,
					149
				})]
			internal virtual string errorsToString()
			{
				// Joins the messages with newlines and gives "" when there are none.
				StringBuilder stringBuilder = new StringBuilder();
				Enumeration enumeration = pVectorError.elements();
				while (enumeration.hasMoreElements())
				{
					if (stringBuilder.length() > 0)
					{
						stringBuilder.append('\n');
					}
					stringBuilder.append((string)enumeration.nextElement());
				}
				return stringBuilder.toString();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 98, 98, 152, 127, 7 })]
			[Throws(new string[] { "com.lornetro.util.xml.CXmlException" })]
			public virtual void fatalError(CXmlException ex)
			{
				// Recorded and then rethrown, which stops the parse and propagates out of
				// parseXmlConfigFlow.
				outer.pTracer.trace(this, ".fatalError", ex);
				addError(new StringBuilder().append("fatalError:").append(ex.toString())
					.toString());
				throw ex;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(184)]
			internal virtual bool hasError()
			{
				return pVectorError.size() > 0;
			}

			[LineNumberTable(new byte[] { 159, 90, 66, 118 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void localAddLineObj(object aObject, int aLevel, string aLine)
			{
				// Forwards parser trace lines to the outer config's tracer.
				outer.pTracer.trace(aObject, aLevel, aLine);
			}

			[LineNumberTable(250)]
			public virtual void startDocument()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
				{
					159, 75, 98, 110, 110, 104, 138
				})]
			public virtual void startElement(string aName, CXmlAttributs attrs, string aContent)
			{
				// The root element, matched ignoring case, is skipped; every other element is
				// pushed and marked as a candidate leaf.
				if (!String.instancehelper_equalsIgnoreCase(aName, "x3web"))
				{
					pPropertieName.add(aName);
					pIsExtremityNode = true;
					memoContent(aContent);
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 71, 130, 152, 127, 9 })]
			public virtual void warning(CXmlException ex)
			{
				// Handled like error: a warning is recorded and also makes the load fail.
				outer.pTracer.trace(this, ".warning", ex);
				addError(new StringBuilder().append("warning:").append(ex.toString())
					.toString());
			}
		}

		// Ordered list of element names that getName joins into a dotted key; the handler uses it
		// as a stack through add and removeLast.
		[System.Serializable]
		[Signature("Ljava/util/LinkedList<Ljava/lang/Object;>;")]
		internal class CPropertieName : LinkedList
		{
			private const long serialVersionUID = 3617295635980892464L;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal CConfig outer;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 66, 162, 104, 105 })]
			internal CPropertieName(CConfig aOuter)
			{
				outer = aOuter;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
				{
					159, 59, 130, 105, 104, 103, 101, 138,
					239, 60, 231, 73
				})]
			internal virtual string getName()
			{
				// Joins the parts with dots: [a, b, c] gives "a.b.c" and an empty list gives "".
				StringBuilder stringBuilder = new StringBuilder(64);
				int count = size();
				int i = 0;
				while (true)
				{
					if (i < count)
					{
						if (i > 0)
						{
							stringBuilder.append('.');
						}
						stringBuilder.append(get(i));
						i++;
						continue;
					}
					return stringBuilder.toString();
				}
			}

			[LineNumberTable(324)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override bool add(object aObject)
			{
				// Only delegates to LinkedList.add, so each name is appended at the end.
				return base.add(aObject);
			}

			[HideFromJava]
			protected CPropertieName(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}
		}
	}
}
