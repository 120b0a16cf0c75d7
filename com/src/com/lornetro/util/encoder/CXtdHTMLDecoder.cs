/*
 * Decodes HTML character references in a string and collapses whitespace runs, using static
 * methods only. decode walks the input once, copying each character and, at every '&', looking
 * ahead for a named, decimal or hexadecimal reference ending in ';'. Named references are resolved
 * through charTable, which the static constructor fills once before any method runs. When a
 * reference cannot be decoded, the '&' is copied as written and scanning resumes at the next
 * character. compact is independent of decode and shares only the character-class helpers.
 */
using java.lang;
using java.util;
namespace com.lornetro.util.encoder
{
	public class CXtdHTMLDecoder : java.lang.Object
	{
		/// <summary>
		/// Maps a reference name, without the leading '&amp;' and trailing ';', to its boxed
		/// Character. It is written only by the static constructor; decode only reads it. Keys are
		/// case-sensitive strings, and a put with a repeated key would silently replace the earlier
		/// value.
		/// </summary>
		private static readonly HashMap charTable = new HashMap();

		/// <summary>
		/// Fills charTable with the standard named references plus "apos". Each target is a single
		/// UTF-16 code unit, so decode can append it with one char.
		/// </summary>
		static CXtdHTMLDecoder()
		{
			charTable.put("quot", new Character('"'));
			charTable.put("amp", new Character('&'));
			charTable.put("apos", new Character('\''));
			charTable.put("lt", new Character('<'));
			charTable.put("gt", new Character('>'));
			// Maps to U+00A0, not to an ordinary space. isWhitespace does not include U+00A0, so
			// compact leaves decoded non-breaking spaces untouched.
			charTable.put("nbsp", new Character('\u00A0'));
			charTable.put("iexcl", new Character('¡'));
			charTable.put("cent", new Character('¢'));
			charTable.put("pound", new Character('£'));
			charTable.put("curren", new Character('¤'));
			charTable.put("yen", new Character('¥'));
			charTable.put("brvbar", new Character('¦'));
			charTable.put("sect", new Character('§'));
			charTable.put("uml", new Character('¨'));
			charTable.put("copy", new Character('©'));
			charTable.put("ordf", new Character('ª'));
			charTable.put("laquo", new Character('«'));
			charTable.put("not", new Character('¬'));
			// The soft hyphen and the invisible characters below are written as escapes because
			// they would not show in the source.
			charTable.put("shy", new Character('\u00ad'));
			charTable.put("reg", new Character('®'));
			charTable.put("macr", new Character('¯'));
			charTable.put("deg", new Character('°'));
			charTable.put("plusmn", new Character('±'));
			charTable.put("sup2", new Character('²'));
			charTable.put("sup3", new Character('³'));
			charTable.put("acute", new Character('´'));
			charTable.put("micro", new Character('µ'));
			charTable.put("para", new Character('¶'));
			charTable.put("middot", new Character('·'));
			charTable.put("cedil", new Character('¸'));
			charTable.put("sup1", new Character('¹'));
			charTable.put("ordm", new Character('º'));
			charTable.put("raquo", new Character('»'));
			charTable.put("frac14", new Character('¼'));
			charTable.put("frac12", new Character('½'));
			charTable.put("frac34", new Character('¾'));
			charTable.put("iquest", new Character('¿'));
			charTable.put("Agrave", new Character('À'));
			charTable.put("Aacute", new Character('Á'));
			charTable.put("Acirc", new Character('Â'));
			charTable.put("Atilde", new Character('Ã'));
			charTable.put("Auml", new Character('Ä'));
			charTable.put("Aring", new Character('Å'));
			charTable.put("AElig", new Character('Æ'));
			charTable.put("Ccedil", new Character('Ç'));
			charTable.put("Egrave", new Character('È'));
			charTable.put("Eacute", new Character('É'));
			charTable.put("Ecirc", new Character('Ê'));
			charTable.put("Euml", new Character('Ë'));
			charTable.put("Igrave", new Character('Ì'));
			charTable.put("Iacute", new Character('Í'));
			charTable.put("Icirc", new Character('Î'));
			charTable.put("Iuml", new Character('Ï'));
			charTable.put("ETH", new Character('Ð'));
			charTable.put("Ntilde", new Character('Ñ'));
			charTable.put("Ograve", new Character('Ò'));
			charTable.put("Oacute", new Character('Ó'));
			charTable.put("Ocirc", new Character('Ô'));
			charTable.put("Otilde", new Character('Õ'));
			charTable.put("Ouml", new Character('Ö'));
			charTable.put("times", new Character('×'));
			charTable.put("Oslash", new Character('Ø'));
			charTable.put("Ugrave", new Character('Ù'));
			charTable.put("Uacute", new Character('Ú'));
			charTable.put("Ucirc", new Character('Û'));
			charTable.put("Uuml", new Character('Ü'));
			charTable.put("Yacute", new Character('Ý'));
			charTable.put("THORN", new Character('Þ'));
			charTable.put("szlig", new Character('ß'));
			charTable.put("agrave", new Character('à'));
			charTable.put("aacute", new Character('á'));
			charTable.put("acirc", new Character('â'));
			charTable.put("atilde", new Character('ã'));
			charTable.put("auml", new Character('ä'));
			charTable.put("aring", new Character('å'));
			charTable.put("aelig", new Character('æ'));
			charTable.put("ccedil", new Character('ç'));
			charTable.put("egrave", new Character('è'));
			charTable.put("eacute", new Character('é'));
			charTable.put("ecirc", new Character('ê'));
			charTable.put("euml", new Character('ë'));
			charTable.put("igrave", new Character('ì'));
			charTable.put("iacute", new Character('í'));
			charTable.put("icirc", new Character('î'));
			charTable.put("iuml", new Character('ï'));
			charTable.put("eth", new Character('ð'));
			charTable.put("ntilde", new Character('ñ'));
			charTable.put("ograve", new Character('ò'));
			charTable.put("oacute", new Character('ó'));
			charTable.put("ocirc", new Character('ô'));
			charTable.put("otilde", new Character('õ'));
			charTable.put("ouml", new Character('ö'));
			charTable.put("divide", new Character('÷'));
			charTable.put("oslash", new Character('ø'));
			charTable.put("ugrave", new Character('ù'));
			charTable.put("uacute", new Character('ú'));
			charTable.put("ucirc", new Character('û'));
			charTable.put("uuml", new Character('ü'));
			charTable.put("yacute", new Character('ý'));
			charTable.put("thorn", new Character('þ'));
			charTable.put("yuml", new Character('ÿ'));
			charTable.put("OElig", new Character('Œ'));
			charTable.put("oelig", new Character('œ'));
			charTable.put("Scaron", new Character('Š'));
			charTable.put("scaron", new Character('š'));
			charTable.put("Yuml", new Character('Ÿ'));
			charTable.put("fnof", new Character('ƒ'));
			charTable.put("circ", new Character('ˆ'));
			charTable.put("tilde", new Character('˜'));
			charTable.put("Alpha", new Character('Α'));
			charTable.put("Beta", new Character('Β'));
			charTable.put("Gamma", new Character('Γ'));
			charTable.put("Delta", new Character('Δ'));
			charTable.put("Epsilon", new Character('Ε'));
			charTable.put("Zeta", new Character('Ζ'));
			charTable.put("Eta", new Character('Η'));
			charTable.put("Theta", new Character('Θ'));
			charTable.put("Iota", new Character('Ι'));
			charTable.put("Kappa", new Character('Κ'));
			charTable.put("Lambda", new Character('Λ'));
			charTable.put("Mu", new Character('Μ'));
			charTable.put("Nu", new Character('Ν'));
			charTable.put("Xi", new Character('Ξ'));
			charTable.put("Omicron", new Character('Ο'));
			charTable.put("Pi", new Character('Π'));
			charTable.put("Rho", new Character('Ρ'));
			charTable.put("Sigma", new Character('Σ'));
			charTable.put("Tau", new Character('Τ'));
			charTable.put("Upsilon", new Character('Υ'));
			charTable.put("Phi", new Character('Φ'));
			charTable.put("Chi", new Character('Χ'));
			charTable.put("Psi", new Character('Ψ'));
			charTable.put("Omega", new Character('Ω'));
			charTable.put("alpha", new Character('α'));
			charTable.put("beta", new Character('β'));
			charTable.put("gamma", new Character('γ'));
			charTable.put("delta", new Character('δ'));
			charTable.put("epsilon", new Character('ε'));
			charTable.put("zeta", new Character('ζ'));
			charTable.put("eta", new Character('η'));
			charTable.put("theta", new Character('θ'));
			charTable.put("iota", new Character('ι'));
			charTable.put("kappa", new Character('κ'));
			charTable.put("lambda", new Character('λ'));
			charTable.put("mu", new Character('μ'));
			charTable.put("nu", new Character('ν'));
			charTable.put("xi", new Character('ξ'));
			charTable.put("omicron", new Character('ο'));
			charTable.put("pi", new Character('π'));
			charTable.put("rho", new Character('ρ'));
			charTable.put("sigmaf", new Character('ς'));
			charTable.put("sigma", new Character('σ'));
			charTable.put("tau", new Character('τ'));
			charTable.put("upsilon", new Character('υ'));
			charTable.put("phi", new Character('φ'));
			charTable.put("chi", new Character('χ'));
			charTable.put("psi", new Character('ψ'));
			charTable.put("omega", new Character('ω'));
			charTable.put("thetasym", new Character('ϑ'));
			charTable.put("upsih", new Character('ϒ'));
			charTable.put("piv", new Character('ϖ'));
			// None of these space and joiner code points is in isWhitespace, so compact keeps them
			// as they are.
			charTable.put("ensp", new Character('\u2002'));
			charTable.put("emsp", new Character('\u2003'));
			charTable.put("thinsp", new Character('\u2009'));
			charTable.put("zwnj", new Character('\u200c'));
			charTable.put("zwj", new Character('\u200d'));
			charTable.put("lrm", new Character('\u200e'));
			charTable.put("rlm", new Character('\u200f'));
			charTable.put("ndash", new Character('–'));
			charTable.put("mdash", new Character('—'));
			charTable.put("lsquo", new Character('‘'));
			charTable.put("rsquo", new Character('’'));
			charTable.put("sbquo", new Character('‚'));
			charTable.put("ldquo", new Character('“'));
			charTable.put("rdquo", new Character('”'));
			charTable.put("bdquo", new Character('„'));
			charTable.put("dagger", new Character('†'));
			charTable.put("Dagger", new Character('‡'));
			charTable.put("bull", new Character('•'));
			charTable.put("hellip", new Character('…'));
			charTable.put("permil", new Character('‰'));
			charTable.put("prime", new Character('′'));
			charTable.put("Prime", new Character('″'));
			charTable.put("lsaquo", new Character('‹'));
			charTable.put("rsaquo", new Character('›'));
			charTable.put("oline", new Character('‾'));
			charTable.put("frasl", new Character('⁄'));
			charTable.put("euro", new Character('€'));
			charTable.put("image", new Character('ℑ'));
			charTable.put("weierp", new Character('℘'));
			charTable.put("real", new Character('ℜ'));
			charTable.put("trade", new Character('™'));
			charTable.put("alefsym", new Character('ℵ'));
			charTable.put("larr", new Character('←'));
			charTable.put("uarr", new Character('↑'));
			charTable.put("rarr", new Character('→'));
			charTable.put("darr", new Character('↓'));
			charTable.put("harr", new Character('↔'));
			charTable.put("crarr", new Character('↵'));
			charTable.put("lArr", new Character('⇐'));
			charTable.put("uArr", new Character('⇑'));
			charTable.put("rArr", new Character('⇒'));
			charTable.put("dArr", new Character('⇓'));
			charTable.put("hArr", new Character('⇔'));
			charTable.put("forall", new Character('∀'));
			charTable.put("part", new Character('∂'));
			charTable.put("exist", new Character('∃'));
			charTable.put("empty", new Character('∅'));
			charTable.put("nabla", new Character('∇'));
			charTable.put("isin", new Character('∈'));
			charTable.put("notin", new Character('∉'));
			charTable.put("ni", new Character('∋'));
			charTable.put("prod", new Character('∏'));
			charTable.put("sum", new Character('∑'));
			charTable.put("minus", new Character('−'));
			charTable.put("lowast", new Character('∗'));
			charTable.put("radic", new Character('√'));
			charTable.put("prop", new Character('∝'));
			charTable.put("infin", new Character('∞'));
			charTable.put("ang", new Character('∠'));
			charTable.put("and", new Character('∧'));
			charTable.put("or", new Character('∨'));
			charTable.put("cap", new Character('∩'));
			charTable.put("cup", new Character('∪'));
			charTable.put("int", new Character('∫'));
			charTable.put("there4", new Character('∴'));
			charTable.put("sim", new Character('∼'));
			charTable.put("cong", new Character('≅'));
			charTable.put("asymp", new Character('≈'));
			charTable.put("ne", new Character('≠'));
			charTable.put("equiv", new Character('≡'));
			charTable.put("le", new Character('≤'));
			charTable.put("ge", new Character('≥'));
			charTable.put("sub", new Character('⊂'));
			charTable.put("sup", new Character('⊃'));
			charTable.put("nsub", new Character('⊄'));
			charTable.put("sube", new Character('⊆'));
			charTable.put("supe", new Character('⊇'));
			charTable.put("oplus", new Character('⊕'));
			charTable.put("otimes", new Character('⊗'));
			charTable.put("perp", new Character('⊥'));
			charTable.put("sdot", new Character('⋅'));
			charTable.put("lceil", new Character('⌈'));
			charTable.put("rceil", new Character('⌉'));
			charTable.put("lfloor", new Character('⌊'));
			charTable.put("rfloor", new Character('⌋'));
			charTable.put("lang", new Character('〈'));
			charTable.put("rang", new Character('〉'));
			charTable.put("loz", new Character('◊'));
			charTable.put("spades", new Character('♠'));
			charTable.put("clubs", new Character('♣'));
			charTable.put("hearts", new Character('♥'));
			charTable.put("diams", new Character('♦'));
		}

		/// <summary>
		/// Accepts ASCII 0-9, a-f and A-F only, so fullwidth or other Unicode digits end a hex run.
		/// </summary>
		private static bool isHexDigit(char c)
		{
			return isHexLetter(c) || isDigit(c);
		}

		private static bool isDigit(char c)
		{
			return c >= '0' && c <= '9';
		}

		/// <summary>
		/// ASCII only: an accented letter in a name stops the name scan, and that reference then
		/// stays literal.
		/// </summary>
		private static bool isLetter(char c)
		{
			return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z');
		}

		private static bool isLetterOrDigit(char c)
		{
			return isLetter(c) || isDigit(c);
		}

		private static bool isHexLetter(char c)
		{
			return (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F');
		}

		/// <summary>
		/// Used by compact; includes the zero-width space U+200B but not vertical tab or U+00A0.
		/// </summary>
		public static bool isWhitespace(char ch)
		{
			return ch == ' ' || ch == '\r' || ch == '\n' || ch == '\t' || ch == '\f' || ch == '\u200B';
		}

		/// <summary>
		/// Every member is static, so an instance carries no state.
		/// </summary>
		public CXtdHTMLDecoder()
		{
		}

		/// <summary>
		/// Returns s with each decodable reference replaced. An empty string returns empty, and a
		/// null s throws on s.Length. A reference is decoded only when it ends in ';' and resolves
		/// to a value from 0 to 65535. Otherwise its text is copied unchanged.
		/// </summary>
		public static string decode(string s)
		{
			int length = s.Length;
			// The output can never be longer than the input, because each decoded reference
			// replaces two or more characters with one.
			StringBuffer buffer = new StringBuffer(length);
			int pos = 0;
			while (pos < length)
			{
				// ch is an int so that it can take the parsed reference value before being cast
				// back to char on append.
				int ch = s[pos++];
				if (ch == '&')
				{
					// end scans ahead on its own, while pos stays just past the '&' until a
					// reference succeeds. On failure only the '&' is appended, and the loop
					// re-reads the following characters normally. For example, "&&amp;" yields
					// "&&": the first '&' fails and the second decodes.
					int end = pos;
					if (end < length)
					{
						int next = s[end++];
						if (next == '#')
						{
							if (end < length)
							{
								next = s[end++];
								// The hex branch needs at least one hex digit after the 'x', so
								// "&#x;" is copied as written.
								if (next == 'x' || next == 'X')
								{
									if (end < length)
									{
										next = s[end++];
										if (isHexDigit((char)next))
										{
											do
											{
												// -1 marks end of input. When the loop stops, end is
												// one past the first non-hex character, which must
												// be the ';'.
												next = end < length ? s[end++] : -1;
											}
											while (next != -1 && isHexDigit((char)next));
											if (next == ';')
											{
												// Substring from pos + 2 skips the '#' and the 'x'
												// or 'X', and end - 1 drops the ';', so for "&#x41;"
												// the digits are "41", which parses to 65 and yields
												// 'A'.
												string digits = s.Substring(pos + 2, end - 1 - (pos + 2));
												try
												{
													int value = Integer.parseInt(digits, 16);
													// Values above 65535 would need a surrogate pair, so
													// "&#x1F600;" stays literal rather than being
													// truncated into one char.
													if (value >= 0 && value < 65536)
													{
														ch = value;
														// Moving pos to end skips the whole reference,
														// including its ';', so none of its characters is
														// copied.
														pos = end;
													}
												}
												catch (NumberFormatException)
												{
												}
											}
										}
									}
								}
								else if (isDigit((char)next))
								{
									// Reached only when a decimal digit follows "&#". The run then
									// extends over every following decimal digit.
									do
									{
										next = end < length ? s[end++] : -1;
									}
									while (next != -1 && isDigit((char)next));
									if (next == ';')
									{
										// Substring from pos + 1 skips only the '#'; for "&#169;"
										// the digits are "169", giving '©'. The run is unbounded,
										// so a very long run overflows int and parseInt throws,
										// which is caught below.
										string digits = s.Substring(pos + 1, end - 1 - (pos + 1));
										try
										{
											int value = Integer.parseInt(digits);
											if (value >= 0 && value < 65536)
											{
												ch = value;
												pos = end;
											}
										}
										catch (NumberFormatException)
										{
										}
									}
								}
							}
						}
						else if (isLetter((char)next))
						{
							// A name starts with a letter and may continue with digits, which
							// covers keys such as "sup2" and "frac14".
							do
							{
								next = end < length ? s[end++] : -1;
							}
							while (next != -1 && isLetterOrDigit((char)next));
							// A reference with no terminating ';' (for example "&amp" at the end
							// of the text or "&amp x") is never decoded, even when the name is
							// known.
							if (next == ';')
							{
								// Lookup is case-sensitive: "Agrave" and "agrave" are separate
								// keys, and "&AMP;" is not found, so it stays as written.
								string name = s.Substring(pos, end - 1 - pos);
								// An unknown name gets null back from the map, and the reference
								// is left as written.
								Character character = (Character)charTable.get(name);
								if (character != null)
								{
									ch = character.charValue();
									pos = end;
								}
							}
						}
					}
				}
				// Every value stored in ch is at most 65535, either a code unit read from s or a
				// range-checked or table value, so the cast loses nothing.
				buffer.append((char)ch);
			}
			return buffer.toString();
		}

		/// <summary>
		/// Replaces each run of isWhitespace characters with one space. Leading and trailing runs
		/// are kept as a single space, not trimmed. For example, "a \r\n\tb" becomes "a b", and
		/// "\n" alone becomes " ".
		/// </summary>
		public static string compact(string s)
		{
			int length = s.Length;
			StringBuffer buffer = new StringBuffer(length);
			int pos = 0;
			while (pos < length)
			{
				int ch = s[pos++];
				if (isWhitespace((char)ch))
				{
					// Consumes the rest of the run so that only one space is appended for it.
					while (pos < length && isWhitespace(s[pos]))
					{
						pos++;
					}
					// A lone tab or newline is also rewritten as a space, not only runs longer
					// than one character.
					ch = ' ';
				}
				buffer.append((char)ch);
			}
			return buffer.toString();
		}
	}
}
