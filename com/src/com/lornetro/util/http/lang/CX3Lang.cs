/*
 * Pairs an X3 language code with an ISO-style locale string. The constructor turns underscores in
 * the locale into hyphens, so "fr_FR" is stored as "fr-FR".
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.lornetro.util.http.lang
{
	public class CX3Lang : object, IX3Lang
	{
		[LineNumberTable(new byte[]
		{
			159,
			141,
			162,
			105,
			100,
			119,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3Lang(string langX3format, string langIsoFormat)
		{
			// A null locale leaves lang null.
			if (langIsoFormat != null)
			{
				this.lang = langIsoFormat.Replace("_", "-");
			}
			this.langX3fomat = langX3format;
		}

		[LineNumberTable(15)]
		public virtual string getLangX3()
		{
			return this.langX3fomat;
		}

		[LineNumberTable(20)]
		public virtual string getLang()
		{
			return this.lang;
		}

		[LineNumberTable(new byte[]
		{
			159,
			136,
			66,
			104
		})]
		public virtual void setLangX3(string langX3fomat)
		{
			this.langX3fomat = langX3fomat;
		}

		[LineNumberTable(new byte[]
		{
			159,
			135,
			66,
			104
		})]
		public virtual void setLang(string lang)
		{
			// The setter stores the value as given, with no underscore-to-hyphen conversion.
			this.lang = lang;
		}

		private string langX3fomat;

		private string lang;
	}
}
