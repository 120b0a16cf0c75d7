/*
 * Holds an HTTP authentication scheme name with a user and a password, and describes them for
 * diagnostics with the password masked. newAuthentication maps a scheme string to a concrete
 * subclass: CXHttpAuthentBasic for "Basic" in any letter case, and null for any other or null
 * scheme. Subclasses supply getEncodedAuthorization and the typed clone, and the object-returning
 * clone form forwards to the typed one.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.lornetro.util.rsrc
{
	[Implements(new string[] { "java.lang.Cloneable" })]
	public abstract class CXHttpAuthentication : CXDescrUtil, Cloneable.__Interface
	{
		private string pAuthentication;

		private string pUser;

		private string pPassword;

		// A null user or password becomes "", so objects built here return non-null from getUser
		// and getPwd. The scheme is kept as given, even when it is null.
		[LineNumberTable(new byte[] { 159, 138, 98, 233, 57, 104, 104, 232, 70, 104, 114, 114 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXHttpAuthentication(string aAuthentication, string aUser, string aPassword)
		{
			this.pAuthentication = null;
			this.pUser = null;
			this.pPassword = null;
			this.pAuthentication = aAuthentication;
			this.pUser = ((aUser != null) ? aUser : "");
			this.pPassword = ((aPassword != null) ? aPassword : "");
		}

		// Copies all three fields from aAuthent. A null source leaves every field null, including
		// user and password, unlike the public constructor.
		[LineNumberTable(new byte[] { 159, 136, 98, 233, 49, 104, 104, 232, 78, 100, 109, 109, 141 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal CXHttpAuthentication(CXHttpAuthentication aAuthent)
		{
			this.pAuthentication = null;
			this.pUser = null;
			this.pPassword = null;
			if (aAuthent != null)
			{
				this.pAuthentication = aAuthent.pAuthentication;
				this.pUser = aAuthent.pUser;
				this.pPassword = aAuthent.pPassword;
			}
		}

		// Valid only with a non-null, non-empty scheme name; the user and password are not
		// checked.
		[LineNumberTable(38)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isValid()
		{
			return (this.pAuthentication != null && this.pAuthentication.Length != 0) || false;
		}

		// Needs a valid scheme and a non-empty user, while the password may be empty.
		[LineNumberTable(46)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasAuthentication()
		{
			return (this.isValid() && this.pUser != null && this.pUser.Length != 0) || false;
		}

		[LineNumberTable(51)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getAuthentication()
		{
			return this.pAuthentication;
		}

		[LineNumberTable(56)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getUser()
		{
			return this.pUser;
		}

		[LineNumberTable(61)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getPwd()
		{
			return this.pPassword;
		}

		// A non-empty password is shown as "****". A null or empty one is written as it is, so the
		// description still shows whether a password was set.
		[LineNumberTable(new byte[]
		{
			159, 125, 98, 105, 115, 115, 115
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override java.lang.StringBuilder descrToBuilder(java.lang.StringBuilder aSB)
		{
			java.lang.StringBuilder stringBuilder = base.descrToBuilder(aSB);
			CXDescrUtil.descrAddProp(stringBuilder, "Authentication", this.pAuthentication);
			CXDescrUtil.descrAddProp(stringBuilder, "AuthUser", this.pUser);
			CXDescrUtil.descrAddProp(stringBuilder, "AuthPwd", (this.pPassword != null && this.pPassword.Length != 0) ? "****" : this.pPassword);
			return stringBuilder;
		}

		// The match ignores case, so "basic" and "BASIC" also give a CXHttpAuthentBasic.
		[LineNumberTable(new byte[] { 159, 122, 66, 99, 100, 150 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CXHttpAuthentication newAuthentication(string aType, string aUser, string aPwd)
		{
			CXHttpAuthentBasic result = null;
			if (aType != null && java.lang.String.instancehelper_equalsIgnoreCase(aType, "Basic"))
			{
				result = new CXHttpAuthentBasic(aUser, aPwd);
			}
			return result;
		}

		public abstract string getEncodedAuthorization();

		// Object-returning form of clone() that forwards to the subclass's typed clone.
		[IKVM.Attributes.ThrowsAttribute(new string[] { "java.lang.CloneNotSupportedException" })]
		[IKVM.Attributes.ModifiersAttribute(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(7)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object __n5a29863c39811c002e3c2751()
		{
			return this.clone();
		}

		public abstract CXHttpAuthentication clone();

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal static void oj()
		{
		}

		[HideFromJava]
		static CXHttpAuthentication()
		{
			CXDescrUtil.iv();
		}

		// Wraps this instance in a Cloneable value so it can be passed where that type is
		// expected.
		[HideFromJava]
		public static implicit operator Cloneable(CXHttpAuthentication authentication)
		{
			Cloneable result;
			result.__n419d09ce27d40ccf8a2fb2a7 = authentication;
			return result;
		}
	}
}
