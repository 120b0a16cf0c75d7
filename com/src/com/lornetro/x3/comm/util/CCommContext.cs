using System;
using com.lornetro.tracecli;
using com.lornetro.util;
using IKVM.Attributes;
using StringBuilder = java.lang.StringBuilder;

namespace com.lornetro.x3.comm.util
{
	/// <summary> Interpret all data upon LORNETRO clients.
	/// 
	/// </summary>
	[Implements(new[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public class CCommContext : java.lang.Object, IDescriber, ITraceDescriber
	{
		/// <seealso cref="getOSUserId()">
		/// 
		/// </seealso>
		[LineNumberTable(new byte[] { 159, 78, 66, 104 })]
		public virtual void  setOSUserId(string aOSUserId)
		{
			pOSUserId = aOSUserId;
		}

		/// <seealso cref="getPassword()">
		/// 
		/// </seealso>
		[LineNumberTable(new byte[] { 159, 76, 130, 113, 136, 104 })]
		public virtual void setPassword(string aPassword)
		{
			// A null password or the literal "none" in any letter case is stored as an empty
			// string, so getPassword never returns null once this setter has run; other text,
			// including blanks, is kept as given.
			if (aPassword == null || string.Equals(aPassword, "none", StringComparison.OrdinalIgnoreCase))
			{
				aPassword = "";
			}
			pPassword = aPassword;
		}

		/// <seealso cref="getLanguage()">
		/// 
		/// </seealso>
		[LineNumberTable(new byte[] { 159, 84, 98, 104 })]
		public virtual void setLanguage(string aLanguage)
		{
			pLanguage = aLanguage;
		}

		/// <summary> Add all informations, including this, in a string buffer.
		/// 
		/// </summary>
		/// <param name="aSB">the string buffer.
		/// 
		/// </param>
		/// <returns> the addition.
		/// </returns>
		/// <since> SafeX3 4.10
		/// </since>
		[LineNumberTable(new byte[] { 159, 120, 130, 114, 100, 137, 114, 100, 233, 69, 113, 100, 137, 114, 100, 137, 114, 100, 137, 114, 100, 233, 69, 113 })]
		public virtual StringBuilder addDescrInSB(StringBuilder aSB, string aSeparator)
		{
			// Fields are written in a fixed order: language, userid, password, serverhostname,
			// serverport, osuserid, ospassword. A separator goes between items only, never after
			// the last, and a null separator joins the items with nothing between them.
			CStringFacilities.addInStringDescr(aSB, "language", pLanguage);
			if (aSeparator != null)
			{
				aSB.append(aSeparator);
			}

			CStringFacilities.addInStringDescr(aSB, "userid", pUserId);
			if (aSeparator != null)
			{
				aSB.append(aSeparator);
			}

			// Both passwords always go out as "***" whatever their value, so a description can be
			// logged or shown without revealing either secret.
			CStringFacilities.addInStringDescr(aSB, "password", "***");
			if (aSeparator != null)
			{
				aSB.append(aSeparator);
			}

			CStringFacilities.addInStringDescr(aSB, "serverhostname", pServerHostname);
			if (aSeparator != null)
			{
				aSB.append(aSeparator);
			}

			CStringFacilities.addInStringDescr(aSB, "serverport", pServerPort);
			if (aSeparator != null)
			{
				aSB.append(aSeparator);
			}

			CStringFacilities.addInStringDescr(aSB, "osuserid", pOSUserId);
			if (aSeparator != null)
			{
				aSB.append(aSeparator);
			}

			// No separator follows this last item, so a caller adding more text after it must
			// supply its own.
			CStringFacilities.addInStringDescr(aSB, "ospassword", "***");
			return aSB;
		}

		/// <seealso cref="getServerPort()">
		/// 
		/// </seealso>
		[LineNumberTable(new byte[] { 159, 70, 98, 104 })]
		public virtual void setServerPort(int aServerPort)
		{
			pServerPort = aServerPort;
		}

		/// <seealso cref="addDescrInSB(StringBuilder)">
		/// 
		/// </seealso>
		/// <since> SafeX3 4.10
		/// </since>
		[LineNumberTable(new byte[] { 159, 124, 98, 233, 34, 200, 200, 200, 200, 200, 200, 232, 71 })]
		public CCommContext()
		{
			// Every text field starts null and the port starts at -1, meaning no port set yet; the
			// getters return these until the matching setter runs.
			pLanguage = null;
			pOSPassword = null;
			pOSUserId = null;
			pPassword = null;
			pServerHostname = null;
			pServerPort = - 1;
			pUserId = null;
		}

		/// <seealso cref="getOSPassword()">
		/// 
		/// </seealso>
		/// <seealso cref="SHOWN_PASSWORD">
		/// 
		/// </seealso>
		[LineNumberTable(new byte[] { 159, 82, 162, 113, 136, 104 })]
		public virtual void setOSPassword(string aOSPassword)
		{
			// Same rule as setPassword: null or "none" in any case becomes an empty string, so the
			// OS password read back is never null after this call.
			if (aOSPassword == null || string.Equals(aOSPassword, "none", StringComparison.OrdinalIgnoreCase))
			{
				aOSPassword = "";
			}
			pOSPassword = aOSPassword;
		}

		/// <summary> Add all informations, including this, in a traced buffer.
		/// <p>
		/// Calling <see cref="CTraceBuffer.addEndOfDescription()"/>  is charge of the caller.
		/// </summary>
		/// <param name="aTB">the traced buffer.
		/// 
		/// </param>
		/// <returns> the added traced buffer.
		/// </returns>
		/// <seealso cref="SHOWN_PASSWORD">
		/// 
		/// </seealso>
		/// <since> SafeX3 4.10
		/// </since>
		[LineNumberTable(new byte[] { 159, 109, 162, 124, 220, 123, 124, 115, 220, 123 })]
		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			// Same field order as addDescrInSB, with both passwords masked as "***"; the port goes
			// through the int overload of appendDescr, so -1 and -999 show as plain numbers.
			aTB.appendDescr("language", new string[]{pLanguage});
			aTB.appendDescr("userid", new string[]{pUserId});
			aTB.appendDescr("password", new string[]{"***"});
			aTB.appendDescr("serverhostname", new string[]{pServerHostname});
			aTB.appendDescr("serverport", pServerPort);
			aTB.appendDescr("osuserid", new string[]{pOSUserId});
			aTB.appendDescr("ospassword", new string[]{"***"});
			return aTB;
		}

		/// <seealso cref="getServerHostname()">
		/// 
		/// </seealso>
		[LineNumberTable(new byte[] { 159, 73, 162, 104 })]
		public virtual void setServerHostname(string aServerHostname)
		{
			pServerHostname = aServerHostname;
		}

		/// <seealso cref="getUserId()">
		/// 
		/// </seealso>
		[LineNumberTable(new byte[] { 159, 65, 130, 104 })]
		public virtual void setUserId(string aUserId)
		{
			pUserId = aUserId;
		}

		// The argument is ignored and nothing is stored, so getUserId and the description do not
		// change when this is called.
		[LineNumberTable((ushort)225)]
		public virtual void setEmail(string aLanguage)
		{
		}

		/// <summary> Get the OS password of LORNETRO application/utility client/server.</summary>
		/// <returns> the OS password.
		/// 
		/// </returns>
		/// <seealso cref="TAG_OSPASSWORD">
		/// 
		/// </seealso>
		[LineNumberTable((ushort)176)]
		public virtual string getOSPassword()
		{
			return pOSPassword;
		}

		/// <summary> Get the Hostname of LORNETRO application/utility server.</summary>
		/// <returns> the Hostname of LORNETRO application/utility server.
		/// 
		/// </returns>
		/// <seealso cref="TAG_SERVERHOSTNAME">
		/// 
		/// </seealso>
		[LineNumberTable((ushort)203)]
		public virtual string getServerHostname()
		{
			return pServerHostname;
		}

		/// <summary> Get the OS user id of LORNETRO application/utility client/server.</summary>
		/// <returns> the OS user id.
		/// 
		/// </returns>
		/// <seealso cref="TAG_OSUSERID">
		/// 
		/// </seealso>
		[LineNumberTable((ushort)185)]
		public virtual string getOSUserId()
		{
			return pOSUserId;
		}

		/// <summary> Get the language of LORNETRO application/utility client.</summary>
		/// <returns> the language.
		/// 
		/// </returns>
		/// <seealso cref="TAG_LANGUAGE">
		/// 
		/// </seealso>
		[LineNumberTable((ushort)157)]
		public virtual string getLanguage()
		{
			return pLanguage;
		}

		/// <summary> Get the password of LORNETRO application/utility client.</summary>
		/// <returns> the password.
		/// 
		/// </returns>
		/// <seealso cref="SHOWN_PASSWORD">
		/// 
		/// </seealso>
		/// <seealso cref="TAG_PASSWORD">
		/// 
		/// </seealso>
		[LineNumberTable((ushort)194)]
		public virtual string getPassword()
		{
			return pPassword;
		}

		/// <summary> Get port of LORNETRO application/utility server.</summary>
		/// <returns> the port of LORNETRO application/utility server.
		/// 
		/// </returns>
		/// <seealso cref="TAG_SERVERPORT">
		/// 
		/// </seealso>
		[LineNumberTable((ushort)212)]
		public virtual int getServerPort()
		{
			return pServerPort;
		}

		/// <summary> Get the user id of LORNETRO application/utility client.</summary>
		/// <returns> the user id.
		/// 
		/// </returns>
		/// <seealso cref="TAG_USERID">
		/// 
		/// </seealso>
		[LineNumberTable((ushort)221)]
		public virtual string getUserId()
		{
			return pUserId;
		}

		/// <seealso cref="setServerPort(int)">
		/// 
		/// </seealso>
		[LineNumberTable(new byte[] { 159, 67, 66, 191, 5, 3, 98, 140 })]
		public virtual void setServerPort(string aServerPort)
		{
			try
			{
				// Integer.parseInt throws on null, on text that is not a decimal int and on values
				// beyond the int range; leading or trailing blanks also fail, so " 1800" is
				// rejected.
				setServerPort(java.lang.Integer.parseInt(aServerPort));
			}
			catch (java.lang.Exception)
			{
				// A port that cannot be parsed is stored as -999, which differs from the -1 set by
				// the constructor, so callers can tell a bad port text from a port never set.
				setServerPort(-999);
			}
		}

		/// <summary> Get the length of string obtained by <see cref="StringBuilder"/>.
		/// 
		/// </summary>
		/// <returns> the length.
		/// </returns>
		/// <seealso cref="addDescrInSB(StringBuilder)">
		/// 
		/// </seealso>
		/// <seealso cref="toStringDescr()">
		/// 
		/// </seealso>
		/// <since> SafeX3 4.10
		/// </since>
		[LineNumberTable((ushort)167)]
		public virtual int getLengthOfDescr()
		{
			// A fixed starting capacity for the builder, not a limit: the StringBuilder grows when
			// a long host name or user id needs more room.
			return 256;
		}

		/// <summary> Add all informations, including this, in a string buffer.
		/// <p>
		/// In this string buffer, new line character is not present at the end only.
		/// 
		/// </summary>
		/// <param name="aSB">the string buffer.
		/// 
		/// </param>
		/// <returns> the addition.
		/// </returns>
		[LineNumberTable((ushort)81)]
		public virtual StringBuilder addDescrInSB(StringBuilder aSB)
		{
			return addDescrInSB(aSB, null);
		}

		/// <summary> Get the description as a string.</summary>
		/// <returns> the description.
		/// </returns>
		/// <seealso cref="addDescrInSB(StringBuilder)">
		/// 
		/// </seealso>
		[LineNumberTable((ushort)322)]
		public virtual string toStringDescr()
		{
			// No separator is passed here, so the items come out joined with nothing between them.
			return addDescrInSB(new StringBuilder(getLengthOfDescr())).toString();
		}

		/// <summary> Get the description as a string, with a separator between items.</summary>
		/// <param name="aSeparator">the separator.
		/// 
		/// </param>
		/// <returns> the description.
		/// </returns>
		/// <seealso cref="addDescrInSB(StringBuilder, string)">
		/// 
		/// </seealso>
		[LineNumberTable((ushort)330)]
		public virtual string toStringDescr(string aSeparator)
		{
			return addDescrInSB(new StringBuilder(getLengthOfDescr()), aSeparator).toString();
		}

		// Mask used in place of both passwords in every description; the literal "***" is repeated
		// inline in the describe methods rather than read from this constant.
		protected internal const string SHOWN_PASSWORD = "***";

		public const string TAG_LANGUAGE = "language";

		public const string TAG_OSPASSWORD = "ospassword";

		public const string TAG_OSUSERID = "osuserid";

		public const string TAG_PASSWORD = "password";

		// No field of this class is stored or described under this tag.
		public const string TAG_RUNTIMETRACEOPTION = "runtimeTraceOption";

		public const string TAG_SERVERHOSTNAME = "serverhostname";

		public const string TAG_SERVERPORT = "serverport";

		public const string TAG_USERID = "userid";

		private string pLanguage;

		private string pOSPassword;

		private string pOSUserId;

		private string pPassword;

		private string pServerHostname;

		// Holds -1 until set, or -999 after a failed parse of a port text; any other int is kept
		// as given, with no range check.
		private int pServerPort;

		private string pUserId;
	}
}
