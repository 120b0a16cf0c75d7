/*
 * Parses a raw command-line array into a table of key and value arguments during construction,
 * then answers lookups against that table. The constructor stores the array and calls parseArgs,
 * which walks it with getArg and stores each pair through setValueArg under the lowercased key
 * with its dash removed. getValueArg, getIntValueArg and hasArg read the table, while getArgs,
 * getArg and getNbArgs still expose the raw array. Subclasses supply getLogLevelArg.
 */
namespace evtarix.x3.apptool.utils
{
	using global::java.lang;
	using global::java.util;
	using global::IKVM.Attributes;
	using global::System.Runtime.CompilerServices;

	public abstract class CXLaunchArgs : CXObject
	{
		/// <summary>
		/// Holds the raw array as given to the constructor, kept for index access and error
		/// messages.
		/// </summary>
		private string[] pArgs;

		[Signature("Ljava/util/Hashtable<Ljava/lang/String;Lcom/sage/x3/apptool/utils/CXLaunchArg;>;")]
		private Hashtable pLauncherArgs;

		private const string KEYPREF = "-";

		[ThrowsAttribute(new string[] { "java.lang.Exception" })]
		public abstract string getLogLevelArg();

		[LineNumberTable(104)]
		public virtual int getNbArgs()
		{
			return pArgs.Length;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 108, 162, 104, 99,
			99, 131, 104, 100, 105,
			113, 127, 1, 176, 105,
			110, 115, 133, 111, 163,
			138, 100, 149
		})]
		[ThrowsAttribute(new string[] { "java.lang.Exception" })]
		private void parseArgs()
		{
			// Works as a two-state scan. A null key means a key is expected next; otherwise a key
			// is waiting for its value.
			int nbArgs = getNbArgs();
			int i = 0;
			string key = null;
			string value = null;
			while (i < nbArgs)
			{
				if (key == null)
				{
					key = getArg(i);
					// A key is checked only at the start and after a completed pair. A stray word,
					// such as x in -a 1 x, fails here with CANT_LOAD_ARG and the quoted argument
					// list.
					if (!String.instancehelper_startsWith(key, "-"))
					{
						throw new CXException(CXException.CANT_LOAD_ARG, String.format("A key of Arg must start with a '-' character. Key=[%s]. Args=[%s]", new object[]
						{
							key,
							getArgsInStr()
						}));
					}
				}
				else
				{
					value = getArg(i);
					// A value that starts with a dash is taken as the next key, so the waiting key
					// is stored with EMPTY. For -a x -b -c: a gets x, b gets EMPTY when -c
					// arrives, and c is stored after the loop.
					if (String.instancehelper_startsWith(value, "-"))
					{
						setValueArg(String.instancehelper_substring(key, 1), EMPTY);
						key = value;
					}
					else
					{
						setValueArg(String.instancehelper_substring(key, 1), value);
						key = null;
					}
				}
				i++;
			}
			// A final key with no value still counts as present and is stored with EMPTY.
			if (key != null)
			{
				setValueArg(String.instancehelper_substring(key, 1), EMPTY);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 131, 162, 146, 105,
			109, 106, 105, 159, 19
		})]
		public virtual StringBuilder dumpArgsInSB(StringBuilder aSB, string aFormat, string aSeparator)
		{
			Iterator iterator = pLauncherArgs.entrySet().iterator();
			while (iterator.hasNext())
			{
				global::java.util.Map.Entry entry = (global::java.util.Map.Entry)iterator.next();
				// The separator goes before each item whenever the builder is non-empty, including
				// text the caller put there before the call. Items follow the Hashtable's
				// iteration order, not the command-line order, and each is formatted with the
				// lowercased key, then the value.
				if (aSB.length() > 0)
				{
					aSB.append(aSeparator);
				}
				aSB.append(String.format(aFormat, new object[]
				{
					entry.getKey(),
					((CXLaunchArg)entry.getValue()).getValue()
				}));
			}
			return aSB;
		}

		[LineNumberTable(64)]
		public virtual string getArg(int aIdx)
		{
			return pArgs[aIdx];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 114, 162, 115, 100,
			131
		})]
		public virtual string getValueArg(string aId)
		{
			// The id is looked up as given while stored keys are lowercased, so only lowercase ids
			// match.
			CXLaunchArg launchArg = (CXLaunchArg)pLauncherArgs.get(aId);
			if (launchArg == null)
			{
				return null;
			}
			return launchArg.getValue();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] { "java.lang.Exception" })]
		[LineNumberTable(new byte[]
		{
			159, 95, 66, 118
		})]
		protected internal virtual void throwUnkownArg(string aARgId)
		{
			throw new CXException(CXException.CANT_FIND_ARG, String.format("Unknom application argument [%s]", new object[]
			{
				aARgId
			}));
		}

		[LineNumberTable(133)]
		public virtual bool hasArgs()
		{
			return pArgs != null && pArgs.Length > 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 123, 130, 103, 104,
			99, 101, 101, 106, 106,
			111, 106, 135
		})]
		private string getArgsInStr()
		{
			StringBuilder stringBuilder = new StringBuilder();
			int nbArgs = getNbArgs();
			int i = 0;
			while (i < nbArgs)
			{
				if (i > 0)
				{
					// Produces each argument in double quotes, separated by spaces, such as "-a"
					// "x", for error messages.
					stringBuilder.append(' ');
				}
				stringBuilder.append('"');
				stringBuilder.append(getArg(i));
				stringBuilder.append('"');
				i++;
			}
			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 99, 98, 122
		})]
		public virtual void setValueArg(string aKey, string aValue)
		{
			// The table key is lowercased, but the CXLaunchArg keeps the key in its original case.
			pLauncherArgs.put(String.instancehelper_toLowerCase(aKey), new CXLaunchArg(aKey, aValue));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] { "java.lang.Exception" })]
		[LineNumberTable(new byte[]
		{
			159, 137, 98, 233, 58,
			236, 71, 104, 127, 1,
			105
		})]
		public CXLaunchArgs(string[] aArgs)
		{
			// The table must exist before parseArgs fills it. A malformed argument list makes the
			// constructor itself throw.
			pLauncherArgs = new Hashtable();
			pArgs = aArgs;
			logInfo("new Args size=[%d]", new object[]
			{
				Integer.valueOf(getNbArgs())
			});
			parseArgs();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(28)]
		internal virtual bool containsKey(string aId)
		{
			return pLauncherArgs.containsKey(aId);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(37)]
		public virtual string dumpArgs(string aFormat, string aSeparator)
		{
			return dumpArgsInSB(new StringBuilder(), aFormat, aSeparator).toString();
		}

		[LineNumberTable(71)]
		public virtual string[] getArgs()
		{
			return pArgs;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] { "java.lang.Exception" })]
		[LineNumberTable(new byte[]
		{
			159, 118, 98, 105, 100,
			104
		})]
		public virtual int getIntValueArg(string aId)
		{
			string valueArg = getValueArg(aId);
			if (valueArg == null)
			{
				// throwUnkownArg always throws CANT_FIND_ARG, so parseInt is reached only when a
				// value exists. parseInt throws NumberFormatException on non-numeric text.
				throwUnkownArg(aId);
			}
			return Integer.parseInt(valueArg);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(126)]
		public virtual bool hasArg(string aId)
		{
			// Returns false whenever the raw array is empty, before the table is consulted.
			return hasArgs() && pLauncherArgs.containsKey(aId);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(180)]
		public virtual int size()
		{
			return pLauncherArgs.size();
		}
	}
}
