using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using System.Collections.Generic;
using System.Text;
using ikvm.lang;

namespace com.lornetro.util {
/// <summary>
/// Parses command-line arguments into its own Properties table, where each accepted option name
/// (lowercased, without its leading dash) maps to its value or to an empty string; info options
/// such as help or version are detected first and short-circuit normal parsing.
/// </summary>
[Serializable]
public class CXMainArgs : java.util.Properties {
	public const string ARGS_DEBUG = "debug";

	public const string ARGS_DVLP = "dvlp";

	public const string ARGS_HELP = "h";

	public const string ARGS_LANG = "l";

	public const string ARGS_USAGE = "u";

	public const string ARGS_VERS = "v";

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void jj() { }

	private const long serialVersionUID = 3835152857057080889L;

	[Signature("Ljava/util/ArrayList<Ljava/lang/String;>;")]
	private java.util.ArrayList pAllArgs;

	/// <summary>
	/// The first info option found in the input, lowercased without its dash; null means none was
	/// given.
	/// </summary>
	private string pInfoArg;

	[Signature("Ljava/util/ArrayList<Ljava/lang/String;>;")]
	private java.util.ArrayList pInfoArgList;

	private string[] pInputArgs;

	[Signature("Ljava/util/ArrayList<Ljava/lang/String;>;")]
	private java.util.ArrayList pRequiredArgs;

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[] {159, 128, 130, 135, 102, 144, 135, 169})]
	public static bool strListFind(string[] aLst, string aStr) {
		if (aLst != null && (object) aStr != null) {
			int number = aLst.Length - 1;
			while (number >= 0 && !java.lang.String.instancehelper_equalsIgnoreCase(aStr, aLst[number])) {
				number += -1;
			}
			return number >= 0;
		}
		return false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[] {159, 111, 162, 233, 31, 172, 232, 78, 172, 168, 236, 75})]
	public CXMainArgs() {
		this.pAllArgs = new java.util.ArrayList();
		this.pInfoArg = null;
		this.pInfoArgList = new java.util.ArrayList();
		this.pInputArgs = null;
		this.pRequiredArgs = new java.util.ArrayList();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[Throws(new string[] {"java.lang.Exception"})]
	[LineNumberTable(new byte[] {159, 97, 98, 141, 109, 110, 142, 136, 113, 104, 113, 105})]
	public virtual void loadArgs(string[] aInputArgs, string[] aInfoArgs, string[] aNotRequiredArgs, string[] aRequiredArgs) {
		appendToList(pInfoArgList, aInfoArgs);
		appendToList(pAllArgs, aNotRequiredArgs);
		appendToList(pAllArgs, aRequiredArgs);
		appendToList(pRequiredArgs, aRequiredArgs);
		pInputArgs = aInputArgs;
		if (aInputArgs != null && aInputArgs.Length > 0 && !setInfoCmd(aInputArgs)) {
			initArgList(aInputArgs);
		}
		if (!isInfoArg() && !checkRequiredArgs()) {
			requiredArgException();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[Signature("(Ljava/util/ArrayList<Ljava/lang/String;>;[Ljava/lang/String;)V")]
	[LineNumberTable(new byte[] {159, 132, 130, 132, 104, 43, 167})]
	internal static void appendToList(java.util.ArrayList aLst, string[] atab) {
		if (atab != null) {
			for (int i = 0;i < atab.Length; i++) {
				aLst.add(atab[i]);
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[] {159, 4, 98, 112, 108, 16, 167})]
	protected internal virtual bool setInfoCmd(string[] args) {
		for (int i = 0;i < args.Length; i++) {
			if (pInfoArg != null) break;
			if (isKeyInfo(args[i])) {
				pInfoArg = keyValue(args[i]);
			}
		}
		return pInfoArg != null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[Throws(new string[] {"java.lang.Exception"})]
	[LineNumberTable(new byte[] {159, 50, 66, 101, 139, 101, 138, 105, 100, 109, 106, 133, 138, 164, 105, 105, 133, 105, 232, 43, 234, 87, 100, 111})]
	protected internal virtual void initArgList(string[] args) {
		string token = null;
		string pendingKey = null;
		for (int i = 0; i < args.Length; i++) {
			token = args[i];
			if (isKey(token)) {
				token = keyValue(token);
				if (pendingKey != null) {
					putKey(pendingKey, "");
				}
				if (isKeyInfo(token)) {
					pendingKey = null;
				} else {
					pendingKey = java.lang.String.instancehelper_toLowerCase(token);
				}
			} else if (pendingKey != null) {
				token = valueOfValue(token);
				putKey(pendingKey, token);
				pendingKey = null;
			} else if (java.lang.String.instancehelper_length(token) != 0) {
				noArgException(token);
			}
		}
		// A key at the end of the input has no value token, so it is stored as a flag with an
		// empty value.
		if (pendingKey != null) {
			putKey(pendingKey, "");
		}
	}

	[LineNumberTable(406)]
	public virtual bool isInfoArg() {
		return pInfoArg != null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[Throws(new string[] {"java.lang.Exception"})]
	[LineNumberTable(203)]
	protected internal virtual bool checkRequiredArgs() {
		return containsAllKeys(pRequiredArgs);
	}

	[Throws(new string[] {"java.lang.Exception"})]
	[LineNumberTable(541)]
	protected internal virtual void requiredArgException() {
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[Signature("(Ljava/util/ArrayList<Ljava/lang/String;>;)Z")]
	[LineNumberTable(new byte[] {159, 89, 130, 132, 106, 148, 135, 166})]
	protected internal virtual bool containsAllKeys(java.util.ArrayList aKeys) {
		if (aKeys != null) {
			int number = aKeys.size() - 1;
			while (number >= 0 && containsKey(aKeys.get(number))) {
				number += -1;
			}
			return number < 0;
		}
		return false;
	}

	[LineNumberTable(347)]
	protected internal virtual string getVers(string aCodeLang) {
		return "";
	}

	[LineNumberTable(251)]
	protected internal virtual string getHelp(string aCodeLang) {
		return "";
	}

	[LineNumberTable(336)]
	protected internal virtual string getUsage(string aCodeLang) {
		return "";
	}

	[LineNumberTable(357)]
	public virtual bool hasInputArgs() {
		return pInputArgs != null && pInputArgs.Length > 0;
	}

	[Throws(new string[] {"java.lang.Exception"})]
	[LineNumberTable(313)]
	protected internal virtual void getpropertyException(string aKey) {
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(417)]
	protected internal virtual bool isKey(string aStr) {
		// A lone "-" is treated as a value rather than a key, because at least one character must
		// follow the dash.
		return aStr != null && java.lang.String.instancehelper_length(aStr) > 1 && java.lang.String.instancehelper_charAt(aStr, 0) == '-';
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(477)]
	protected internal virtual string keyValue(string aStr) {
		// Drops the first character and lowercases the rest, so "-Lang" becomes "lang".
		return java.lang.String.instancehelper_toLowerCase(java.lang.String.instancehelper_substring(aStr, 1, java.lang.String.instancehelper_length(aStr)));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[Throws(new string[] {"java.lang.Exception"})]
	[LineNumberTable(new byte[] {159, 12, 98, 138, 236, 70, 138})]
	protected internal virtual void putKey(string aKey, string aValue) {
		// An unrecognized name is passed to unknowArgException and not stored.
		if (isMyArgument(aKey)) {
			put(aKey, (object) aValue);
		} else {
			unknowArgException(aKey);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(428)]
	protected internal virtual bool isKeyInfo(string aStr) {
		return isKey(aStr) && pInfoArgList.contains(keyValue(aStr));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[] {159, 21, 162, 141, 126, 178})]
	protected internal virtual string valueOfValue(string aStr) {
		// Quotes are stripped only when the string is longer than two characters, so "\"ab\""
		// becomes ab while "\"\"" is kept unchanged.
		if (aStr != null && java.lang.String.instancehelper_length(aStr) > 2 && java.lang.String.instancehelper_charAt(aStr, 0) == '"' && java.lang.String.instancehelper_charAt(aStr, java.lang.String.instancehelper_length(aStr) - 1) == '"') {
			aStr = java.lang.String.instancehelper_substring(aStr, 1, java.lang.String.instancehelper_length(aStr) - 1);
		}
		return aStr;
	}

	[Throws(new string[] {"java.lang.Exception"})]
	[LineNumberTable(505)]
	protected internal virtual void noArgException(string aValue) {
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(466)]
	protected internal virtual bool isMyArgument(string aKey) {
		return pAllArgs.contains(java.lang.String.instancehelper_toLowerCase(aKey));
	}

	[Throws(new string[] {"java.lang.Exception"})]
	[LineNumberTable(597)]
	protected internal virtual void unknowArgException(string aKey) {
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[] {159, 0, 98, 103, 140, 106, 112, 106, 120, 106, 101, 139, 106, 233, 56, 234, 75})]
	public virtual string toString(int aMarginEx) {
		java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
		if (hasInputArgs()) {
			string margin = CXStringUtils.strFromChar(' ', aMarginEx);
			for (int i = 0; i < pInputArgs.Length; i++) {
				string arg = pInputArgs[i];
				// The length test prevents charAt from failing on an empty argument.
				if (i == 0 || (java.lang.String.instancehelper_length(arg) > 0 && java.lang.String.instancehelper_charAt(arg, 0) == '-')) {
					stringBuilder.append('\n');
					if (aMarginEx > 0) {
						stringBuilder.append(margin);
					}
				} else {
					stringBuilder.append(' ');
				}
				stringBuilder.append(arg);
			}
		}
		return stringBuilder.toString();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[] {159, 122, 66, 135, 102, 144, 135, 166})]
	public static bool strListFind(string[] aLst, string[] aToFind) {
		if (aLst != null && aToFind != null) {
			int number = aToFind.Length - 1;
			while (number >= 0 && strListFind(aLst, aToFind[number])) {
				number += -1;
			}
			return number < 0;
		}
		return false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[Throws(new string[] {"java.lang.Exception"})]
	[LineNumberTable(new byte[] {159, 107, 66, 105, 109})]
	public CXMainArgs(string[] aInputArgs) : this() {
		loadArgs(aInputArgs, null, null, null);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[Throws(new string[] {"java.lang.Exception"})]
	[LineNumberTable(new byte[] {159, 102, 66, 105, 110})]
	public CXMainArgs(string[] aInputArgs, string[] aInfoArgs, string[] aNotRequiredArgs, string[] aRequiredArgs) : this() {
		loadArgs(aInputArgs, aInfoArgs, aNotRequiredArgs, aRequiredArgs);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[] {159, 83, 98, 159, 14, 130})]
	public virtual java.lang.Integer getArgInt(string aArg) {
		try {
			return new java.lang.Integer(getProperty(aArg));
		} catch (System.Exception e) {
			global::java.lang.Exception ex = ByteCodeHelper.MapException<global::java.lang.Exception>(e, ByteCodeHelper.MapFlags.None);
			if (ex != null) {
				return null;
			}
			throw;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[] {159, 77, 130, 137, 115, 107, 115, 107, 115, 139, 167})]
	public virtual string getInfoText(string aCodeLang) {
		// The comparisons are case-sensitive, which works because pInfoArg is already lowercased;
		// a match also requires v, h or u to have been declared as info options in loadArgs, and
		// any other info option yields empty text.
		if (isInfoArg()) {
			if (java.lang.String.instancehelper_equals(pInfoArg, (object) "v")) {
				return getVers(aCodeLang);
			}
			if (java.lang.String.instancehelper_equals(pInfoArg, (object) "h")) {
				return getHelp(aCodeLang);
			}
			if (java.lang.String.instancehelper_equals(pInfoArg, (object) "u")) {
				return getUsage(aCodeLang);
			}
			return "";
		}
		return "";
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
	[LineNumberTable(new byte[] {159, 71, 66, 103, 137, 141, 16, 231, 69})]
	public virtual java.util.List getInputArgs() {
		// Builds a new list on each call, so changes to it do not alter the stored input array.
		java.util.ArrayList arrayList = new java.util.ArrayList();
		if (hasInputArgs()) {
			for (int i = 0; i < pInputArgs.Length; i++) {
				arrayList.add(pInputArgs[i]);
			}
		}
		return (java.util.List) arrayList;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[Throws(new string[] {"java.lang.Exception"})]
	[LineNumberTable(301)]
	public virtual string getLang() {
		return getProperty("l");
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[Throws(new string[] {"java.lang.Exception"})]
	[LineNumberTable(new byte[] {159, 62, 130, 105, 100, 104})]
	public virtual string getPropertyFail(string aKey) {
		// The hook runs when the key is missing, but if it returns normally the result is still
		// null.
		string value = getProperty(aKey);
		if (value == null) {
			getpropertyException(aKey);
		}
		return value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(439)]
	protected internal virtual bool isKeyLang(string aKey) {
		// Matches "-l" or "-L" only as a whole token, since keyValue removes the dash before the
		// comparison.
		return isKey(aKey) && java.lang.String.instancehelper_equalsIgnoreCase(keyValue(aKey), "l");
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(447)]
	public virtual bool isModeDebug() {
		// A flag such as "-debug" is stored with an empty value, which is non-null, so it counts
		// as present.
		return getProperty(ARGS_DEBUG) != null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(455)]
	public virtual bool isModeDvlp() {
		return getProperty(ARGS_DVLP) != null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(565)]
	public override string toString() {
		return toString(0);
	}

	[HideFromJava]
	protected CXMainArgs(SerializationInfo info, StreamingContext context) : base(info, context) {
	}
}
}
