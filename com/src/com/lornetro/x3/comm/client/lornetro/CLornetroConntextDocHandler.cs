/*
 * Fills the CLornetroContext passed to the constructor from the callbacks of an XML parser, such
 * as the one that CLornetroContext(string) creates. Only startElement does any work. It matches
 * the element name against the context's tag constants and two literal names, then passes the
 * element text to the matching setter; for the VIP element it passes the host and port attributes
 * instead. The other callbacks are empty, so comments, trailing data, end tags, errors and
 * warnings leave the context untouched.
 */
namespace com.lornetro.x3.comm.client.lornetro
{
	using System;
	using CXmlAttributs = com.lornetro.util.xml.CXmlAttributs;
	using CXmlException = com.lornetro.util.xml.CXmlException;
	using CXmlSaxHandler = com.lornetro.util.xml.CXmlSaxHandler;
	using String = java.lang.String;

	/// <summary>
	/// This SAX handler copies recognised elements of a context XML description into the
	/// CLornetroContext it was built with, and its other callbacks do nothing.
	/// </summary>
	internal class CLornetroConntextDocHandler : CXmlSaxHandler
	{
		/// <summary>
		/// The context being filled. Every recognised element writes into it, so a repeated element
		/// overwrites the value set by an earlier one.
		/// </summary>
		internal CLornetroContext pLornetroContext;

		internal CLornetroConntextDocHandler(CLornetroContext aLornetroConnect) : base()
		{
			pLornetroContext = aLornetroConnect;
		}

		/// <summary>
		/// *********************************************
		/// *  CParserDocListener methods  
		/// *********************************************
		/// </summary>
		public virtual void elementComment(string aContent)
		{
		}

		public virtual void elementData(string aContent)
		{
		}

		public virtual void endElement(string aName)
		{
		}

		/// <summary>
		/// Empty, like warning and fatalError: a parser problem is not recorded here and does not
		/// alter the context.
		/// </summary>
		public virtual void error(CXmlException ex)
		{
		}

		public virtual void fatalError(CXmlException ex)
		{
		}

		public virtual void localAddLineObj(object aObject, int aLevel, string aLine)
		{
		}

		public virtual void startDocument()
		{
		}

		/// <summary>
		/// Names are compared with case-sensitive equals, and the first matching branch wins; an
		/// unrecognised name is ignored. The value used is aContent, the text handed over with the
		/// start tag.
		/// </summary>
		public virtual void startElement(string aName, CXmlAttributs attrs, string aContent)
		{
			if (String.instancehelper_equals(aName, CLornetroContext.TAG_X3FOLDER))
			{
				pLornetroContext.setX3Folder(aContent);
			}
			else if (String.instancehelper_equals(aName, CLornetroContext.TAG_X3DATE))
			{
				pLornetroContext.setX3Date(aContent);
			}
			else if (String.instancehelper_equals(aName, CLornetroContext.TAG_X3USERID))
			{
				pLornetroContext.setX3UserId(aContent);
			}
			else if (String.instancehelper_equals(aName, CLornetroContext.TAG_X3PASSWORD))
			{
				pLornetroContext.setX3Password(aContent);
			}
			else if (String.instancehelper_equals(aName, CLornetroContext.TAG_X3LANGUAGE))
			{
				pLornetroContext.setX3Language(aContent);
			}
			else if (String.instancehelper_equals(aName, CLornetroContext.TAG_ADONIXSERVERHOSTNAME))
			{
				pLornetroContext.setX3ServerHostname(aContent);
			}
			else if (String.instancehelper_equals(aName, CLornetroContext.TAG_ADONIXSERVERPORT))
			{
				// A missing or non-numeric port does not fail here: setX3ServerPort stores -999
				// instead.
				pLornetroContext.setX3ServerPort(aContent);
			}
			else if (String.instancehelper_equals(aName, "osuserid"))
			{
				pLornetroContext.setOSUserId(aContent);
			}
			else if (String.instancehelper_equals(aName, "ospassword"))
			{
				pLornetroContext.setOSPassword(aContent);
			}
			else if (String.instancehelper_equals(aName, CLornetroContext.TAG_VIPDEFINITION))
			{
				// Unlike the other elements, this one reads the host and port attributes and marks
				// the context as using a VIP. A port that is not an integer makes
				// setVipInforations throw a RuntimeException.
				pLornetroContext.setVipInforations(attrs.getProperty(CLornetroContext.ATTR_VIPHOST), attrs.getProperty(CLornetroContext.ATTR_VIPPORT));
			}
			else if (String.instancehelper_equals(aName, "runtimeTraceOption"))
			{
				pLornetroContext.setX3RuntimeTraceOptions(aContent);
			}
		}

		public virtual void warning(CXmlException ex)
		{
		}
	}

}
