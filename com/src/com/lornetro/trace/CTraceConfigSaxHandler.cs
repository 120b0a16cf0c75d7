/*
 * Builds a CTraceConfig from parser callbacks on a trace configuration XML document. An opening
 * TS:SERVER, TS:FILE or TS:CHANEL tag creates a new element in pElement. The child tags that
 * follow pass their text content to setters on that element, and the matching closing tag hands
 * the finished element to the CTraceConfig. TS:CLIENT sets a client name that is kept and attached
 * to each later TS:FILEID. Parser warnings and errors are collected as formatted strings that
 * callers read through isExistError and errorsToString; a fatal error is also rethrown.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.lornetro.trace;
using com.lornetro.tracecli;
using com.lornetro.util.xml;
using java.lang;
using java.util;

namespace com.lornetro.trace {

public class CTraceConfigSaxHandler
   : java.lang.Object
   , CXmlSaxHandler
   , com.lornetro.util.xml.CXmlSaxHandler
{
   /// <summary>
   /// Tag names are matched exactly and case-sensitively against aTagName; the "ID", "COMMENT" and
   /// "UN" values are attribute names read from the opening tag, not tags.
   /// </summary>
   private const string TAG_SERVER = "TS:SERVER";
   private const string TAG_SERVER_ID = "ID";
   private const string TAG_SERVER_COMMENT = "COMMENT";
   private const string TAG_SAVED = "TS:SAVED";
   private const string TAG_PATH = "TS:PATH";
   private const string TAG_MODEL = "TS:MODEL";
   private const string TAG_SIZE = "TS:SIZE";
   private const string TAG_SIZE_UN = "UN";
   private const string TAG_SEPARATOR = "TS:SEPARATOR";
   private const string TAG_MEMOTRAMEFILE = "TS:MEMOTRAMEFILE";
   private const string TAG_FILE = "TS:FILE";
   private const string TAG_FILE_ID = "ID";
   private const string TAG_FILE_COMMENT = "COMMENT";
   private const string TAG_MULTIPLE = "TS:MULTIPLE";
   private const string TAG_ROLLED = "TS:ROLLED";
   private const string TAG_CHANEL = "TS:CHANEL";
   private const string TAG_CHANEL_ID = "ID";
   private const string TAG_CHANEL_COMMENT = "COMMENT";
   private const string TAG_HIDDEN = "TS:HIDDEN";
   private const string TAG_FILEID = "TS:FILEID";
   private const string TAG_FILTERLEVEL = "TS:FILTERLEVEL";
   private const string TAG_VIEWOBJ = "TS:VIEWOBJ";
   private const string TAG_VIEWLEVEL = "TS:VIEWLEVEL";
   private const string TAG_VIEWDELTATIME = "TS:VIEWDELTATIME";
   private const string TAG_MEMOTRAME = "TS:MEMOTRAME";
   private const string TAG_CLIENT = "TS:CLIENT";
   private const string TAG_CLIENT_ID = "ID";
   private ITracer pTracer;
   private CTraceConfig pTraceConfig;
   /// <summary>
   /// Formatted parser messages in arrival order, filled by warning, error, fatalError and
   /// addError.
   /// </summary>
   private Vector pVectorError;
   /// <summary>
   /// The element under construction; each opening TS:SERVER, TS:FILE or TS:CHANEL tag replaces it,
   /// and it is what endElement commits.
   /// </summary>
   private CTraceConfigElement pElement;
   /// <summary>
   /// Set only by TS:CLIENT and never reset, so it carries over to every later TS:FILEID, across
   /// chanels, until the next TS:CLIENT.
   /// </summary>
   private string pClientName;

   [LineNumberTable(new byte[] {
      159, 120, 162, 105, 104, 104, 108
   })]
   [MethodImpl(MethodImplOptions.NoInlining)]
   public CTraceConfigSaxHandler(ITracer aTracer, CTraceConfig aTraceConfig)
      : base()
   {
      this.pTracer = aTracer;
      this.pTraceConfig = aTraceConfig;
      this.pVectorError = new Vector();
   }

   [LineNumberTable(104)]
   [MethodImpl(MethodImplOptions.NoInlining)]
   public virtual bool isExistError()
   {
      // True as soon as one message is recorded, whether it is a warning or was added directly
      // through addError.
      return this.pVectorError.size() > 0;
   }

   [LineNumberTable(new byte[] {
      159, 114, 130, 103, 109, 105, 115, 149
   })]
   [MethodImpl(MethodImplOptions.NoInlining)]
   public virtual string errorsToString()
   {
      // Joins the messages with '\n' between entries, so there is no trailing newline; an empty
      // list gives "".
      StringBuilder stringBuilder = new StringBuilder();
      Enumeration enumeration = this.pVectorError.elements();
      while (true)
      {
         if (!enumeration.hasMoreElements())
            break;
         if (stringBuilder.length() > 0)
            stringBuilder.append('\n');
         stringBuilder.append((string) enumeration.nextElement());
      }

      return stringBuilder.ToString();
   }

   [LineNumberTable(new byte[] {
      159, 77, 162, 135, 115, 109, 104, 100, 
      106, 101, 107, 137, 120, 120, 152
   })]
   [MethodImpl(MethodImplOptions.NoInlining)]
   private string getInfoString(string aKind, CXmlException aEx)
   {
      // Produces, for example, "Kind=Error,File=trace.xml,Line=12,Col=5,Mess=..."; a system id
      // "file:/cfg/trace.xml" is cut after its last '/' to "trace.xml", and a null id leaves
      // "File=" empty.
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.append("Kind=").append(aKind);
      stringBuilder.append(",File=");
      string systemId = aEx.getSystemId();
      if (systemId != null)
      {
         int slashIndex = systemId.LastIndexOf('/');
         if (slashIndex != -1)
            systemId = systemId.Substring(slashIndex + 1);
         stringBuilder.append(systemId);
      }

      stringBuilder.append(",Line=").append(aEx.getLineNumber());
      stringBuilder.append(",Col=").append(aEx.getColumnNumber());
      stringBuilder.append(",Mess=").append(aEx.getMessage());
      return stringBuilder.ToString();
   }

   [LineNumberTable(new byte[] {
      159, 115, 98, 111
   })]
   [MethodImpl(MethodImplOptions.NoInlining)]
   public virtual void addError(string aError)
   {
      // Public, so callers can add their own messages, which then count for isExistError and
      // appear in errorsToString.
      this.pVectorError.addElement((object) aError);
   }

   [LineNumberTable(new byte[] {
      159, 118, 162, 113
   })]
   [MethodImpl(MethodImplOptions.NoInlining)]
   public virtual void localAddLineObj(object aObject, int aLevel, string aLine)
   {
      this.pTracer.trace(aObject, aLevel, aLine);
   }

   [LineNumberTable(new byte[] {
      159, 109, 98, 181
   })]
   [MethodImpl(MethodImplOptions.NoInlining)]
   public virtual void startDocument()
   {
      this.pTracer.trace(this, 1, "startDocument: begin ");
   }

   [LineNumberTable(new byte[] {
      159, 105, 162, 110, 127, 8, 110, 114, 
      110, 113, 119, 110, 113, 119, 110, 113, 
      127, 3, 110, 113, 119, 110, 113, 183, 
      110, 127, 8, 110, 113, 119, 110, 113, 
      183, 110, 127, 8, 110, 113, 119, 110, 
      119, 110, 113, 125, 110, 113, 119, 110, 
      113, 119, 110, 113, 116, 110, 110, 116, 
      110, 110, 212
   })]
   [MethodImpl(MethodImplOptions.NoInlining)]
   public virtual void startElement(string aTagName, CXmlAttributs aAttributs, string aContent)
   {
      // Each tag either starts a new element or sets one property of the current element. A
      // type-specific tag is silently skipped when the current element is of another kind, so
      // TS:PATH inside a TS:FILE has no effect, and unknown tags fall through untouched.
      if (aTagName.Equals(TAG_SERVER))
      {
         this.pElement = new CTraceConfigServer(aAttributs.getValue(TAG_SERVER_ID), aAttributs.getValue(TAG_SERVER_COMMENT));
      }
      else
      {
         // TS:SAVED applies to whatever element is current, regardless of its kind.
         if (aTagName.Equals(TAG_SAVED))
            this.pElement.setSaved(aContent);
         else if (aTagName.Equals(TAG_PATH))
         {
            if (this.pElement is CTraceConfigServer)
               ((CTraceConfigServer) this.pElement).setPath(aContent);
         }
         else if (aTagName.Equals(TAG_MODEL))
         {
            if (this.pElement is CTraceConfigServer)
               ((CTraceConfigServer) this.pElement).setModel(aContent);
         }
         else if (aTagName.Equals(TAG_SIZE))
         {
            // Accepted for any sized element; the unit is taken from the "UN" attribute of the
            // same tag.
            if (this.pElement is CTraceConfigElementSized)
               ((CTraceConfigElementSized) this.pElement).setSize(aContent, aAttributs.getValue(TAG_SIZE_UN));
         }
         else if (aTagName.Equals(TAG_SEPARATOR))
         {
            if (this.pElement is CTraceConfigServer)
               ((CTraceConfigServer) this.pElement).setSeparator(aContent);
         }
         else if (aTagName.Equals(TAG_MEMOTRAMEFILE))
         {
            if (this.pElement is CTraceConfigServer)
               ((CTraceConfigServer) this.pElement).setMemoTrameFilePath(aContent);
         }
         else if (aTagName.Equals(TAG_FILE))
            this.pElement = new CTraceConfigFile(aAttributs.getValue(TAG_FILE_ID), aAttributs.getValue(TAG_FILE_COMMENT));
         else if (aTagName.Equals(TAG_MULTIPLE))
         {
            if (this.pElement is CTraceConfigFile)
               ((CTraceConfigFile) this.pElement).setMultiple(aContent);
         }
         else if (aTagName.Equals(TAG_ROLLED))
         {
            if (this.pElement is CTraceConfigFile)
               ((CTraceConfigFile) this.pElement).setRolled(aContent);
         }
         else if (aTagName.Equals(TAG_CHANEL))
            this.pElement = new CTraceConfigChanel(aAttributs.getValue(TAG_CHANEL_ID), aAttributs.getValue(TAG_CHANEL_COMMENT));
         else if (aTagName.Equals(TAG_HIDDEN))
         {
            if (this.pElement is CTraceConfigChanel)
               ((CTraceConfigChanel) this.pElement).setHidden(aContent);
         }
         else if (aTagName.Equals(TAG_CLIENT))
            this.pClientName = aAttributs.getValue(TAG_CLIENT_ID);
         else if (aTagName.Equals(TAG_FILEID))
         {
            // The file id is stored against the last client name seen, which is null when no
            // TS:CLIENT has appeared yet.
            if (this.pElement is CTraceConfigChanel)
               ((CTraceConfigChanel) this.pElement).setFileId(this.pClientName, aContent);
         }
         else if (aTagName.Equals(TAG_FILTERLEVEL))
         {
            if (this.pElement is CTraceConfigChanel)
               ((CTraceConfigChanel) this.pElement).setLevel(aContent);
         }
         else if (aTagName.Equals(TAG_VIEWOBJ))
         {
            if (this.pElement is CTraceConfigChanel)
               ((CTraceConfigChanel) this.pElement).setViewObj(aContent);
         }
         else if (aTagName.Equals(TAG_VIEWLEVEL))
         {
            if (this.pElement is CTraceConfigChanel)
               ((CTraceConfigChanel) this.pElement).setViewLevel(aContent);
         }
         else if (aTagName.Equals(TAG_VIEWDELTATIME))
         {
            if (this.pElement is CTraceConfigChanel)
               ((CTraceConfigChanel) this.pElement).setViewDeltaTime(aContent);
         }
         else if (aTagName.Equals(TAG_MEMOTRAME))
         {
            if (this.pElement is CTraceConfigChanel)
               ((CTraceConfigChanel) this.pElement).setMemoTrame(aContent);
         }
      }
   }

   [LineNumberTable(new byte[] {
      159, 87, 130, 110, 153, 110, 153, 110, 
      249, 69
   })]
   [MethodImpl(MethodImplOptions.NoInlining)]
   // Text and comments between the tags are not part of the trace configuration.
   public virtual void elementData(string aContent)
   {
   }

   public virtual void elementComment(string aContent)
   {
   }

   /// <summary>
   /// Only the three container tags commit anything. The server is set, replacing any earlier one,
   /// while files and chanels are added. Each cast requires that no other container tag has opened
   /// since the matching start tag; otherwise it throws InvalidCastException.
   /// </summary>
   public virtual void endElement(string aTagName)
   {
      if (aTagName.Equals(TAG_SERVER))
         this.pTraceConfig.setTraceConfigServer((CTraceConfigServer) this.pElement);
      else if (aTagName.Equals(TAG_FILE))
         this.pTraceConfig.addTraceConfigFile((CTraceConfigFile) this.pElement);
      else if (aTagName.Equals(TAG_CHANEL))
         this.pTraceConfig.addTraceConfigChanel((CTraceConfigChanel) this.pElement);
   }

   [LineNumberTable(new byte[] {
      159, 81, 98, 117
   })]
   [MethodImpl(MethodImplOptions.NoInlining)]
   public virtual void warning(CXmlException ex)
   {
      // Warnings and errors are only recorded, and the handler lets parsing go on.
      this.addError(this.getInfoString("Warning", ex));
   }

   [LineNumberTable(new byte[] {
      159, 80, 162, 117
   })]
   [MethodImpl(MethodImplOptions.NoInlining)]
   public virtual void error(CXmlException ex)
   {
      this.addError(this.getInfoString("Error", ex));
   }

   [LineNumberTable(new byte[] {
      159, 78, 98, 115
   })]
   [MethodImpl(MethodImplOptions.NoInlining)]
   [Throws(new string[] {
      "com.lornetro.trace.CXmlException"
   })]
   public virtual void fatalError(CXmlException ex)
   {
      // The message is recorded before the rethrow, so it is still in errorsToString after the
      // exception ends the parse.
      this.addError(this.getInfoString("Fatal_Error", ex));
      throw ex;
   }
}

}
