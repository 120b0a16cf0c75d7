/*
 * Holds the server part of the trace configuration: the output directory, a file-name model, a
 * separator for multiple files and a memo trame file path, all filled by setters while the
 * configuration is parsed. getFileName joins the directory to a name expanded from the model. Each
 * '$'-delimited keyword in the model (FILEID, YEAR, MONTH, DAY, HOUR, MIN, SEC) is replaced by the
 * given file id or by a zero-padded field of the current time. getMergerId joins a file id and a
 * suffix with the configured separator.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.lornetro.trace;
using java.lang;
using java.util;

namespace com.lornetro.trace {

public class CTraceConfigServer
   : CTraceConfigElementSized
{
   /// <summary>
   /// All four settings stay null until their setter is called.
   /// </summary>
   private string pPath;
   private string pNameModel;
   private string pMultipleFileSeparator;
   private string pMemoTrameFilePath;

   [LineNumberTable(new byte[] {
      159, 133, 130, 104
   })]
   public virtual void setPath(string aPath)
   {
      this.pPath = aPath;
   }

   [LineNumberTable(new byte[] {
      159, 104, 162, 103, 110, 127, 3, 127, 
      3, 159, 3
   })]
   [MethodImpl(MethodImplOptions.NoInlining)]
   public override string ToString()
   {
      // Lists the base fields followed by path, model and memo trame file path, each in brackets;
      // the separator is not included.
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.append(base.ToString());
      stringBuilder.append("Path=[").append(this.pPath).append("],");
      stringBuilder.append("NameModel=[").append(this.pNameModel).append("],");
      stringBuilder.append("MemoTrameFilePath=[").append(this.pMemoTrameFilePath).append("],");
      return stringBuilder.ToString();
   }

   [LineNumberTable(new byte[] {
      159, 134, 66, 235, 55, 104, 136, 104, 
      232, 70
   })]
   [MethodImpl(MethodImplOptions.NoInlining)]
   public CTraceConfigServer(string aId, string aComment)
      : base(aId, aComment)
   {
      this.pPath = (string) null;
      this.pNameModel = (string) null;
      this.pMultipleFileSeparator = (string) null;
      this.pMemoTrameFilePath = (string) null;
   }

   [LineNumberTable(new byte[] {
      159, 127, 66, 104
   })]
   public virtual void setModel(string aNameModel)
   {
      this.pNameModel = aNameModel;
   }

   [LineNumberTable(new byte[] {
      159, 125, 130, 104
   })]
   public virtual void setSeparator(string aMultipleFileSeparator)
   {
      this.pMultipleFileSeparator = aMultipleFileSeparator;
   }

   [LineNumberTable(new byte[] {
      159, 130, 98, 104
   })]
   public virtual void setMemoTrameFilePath(string aMemoTrameFilePath)
   {
      this.pMemoTrameFilePath = aMemoTrameFilePath;
   }

   [LineNumberTable(new byte[] {
      159, 116, 98, 103, 103, 178, 105, 104, 
      109, 108, 101, 140, 171
   })]
   [MethodImpl(MethodImplOptions.NoInlining)]
   private string buildFileName(string aFileID)
   {
      // The time is read once per call, so every date and time field in a single name comes from
      // the same instant.
      Calendar instance = Calendar.getInstance();
      StringBuilder stringBuilder = new StringBuilder();
      // The model is split on '$' and the '$' characters are dropped. Each token equal to a
      // keyword is replaced, and any other token is copied as is. For example,
      // "TRACE_$FILEID$_$DAY$.log" with id "A" on day 7 gives "TRACE_A_07.log".
      StringTokenizer stringTokenizer = new StringTokenizer(this.pNameModel, "$");
      while (true)
      {
         if (!stringTokenizer.hasMoreTokens())
            break;
         string token = stringTokenizer.nextToken();
         if (token != null && token.Length > 0)
         {
            string data = this.getData(token, aFileID, instance);
            // null from getData means the token is not a keyword, so its text is kept literally.
            if (data != null)
               stringBuilder.append(data);
            else
               stringBuilder.append(token);
         }
      }

      return stringBuilder.ToString();
   }

   [LineNumberTable(75)]
   public virtual string getSeparator()
   {
      return this.pMultipleFileSeparator;
   }

   [LineNumberTable(new byte[] {
      159, 111, 162, 110, 99, 110, 114, 110, 
      114, 110, 114, 110, 115, 110, 115, 110, 
      147
   })]
   [MethodImpl(MethodImplOptions.NoInlining)]
   private string getData(string aToken, string aFileID, Calendar aCalendar)
   {
      // Each comparison is against the whole token and is case-sensitive; any other token yields
      // null.
      if (aToken.Equals("FILEID"))
         return aFileID;
      // Calendar months are zero-based, hence the +1.
      if (aToken.Equals("YEAR"))
         return this.formatNum(aCalendar.get(Calendar.YEAR), 4);
      if (aToken.Equals("MONTH"))
         return this.formatNum(aCalendar.get(Calendar.MONTH) + 1, 2);
      if (aToken.Equals("DAY"))
         return this.formatNum(aCalendar.get(Calendar.DAY_OF_MONTH), 2);
      if (aToken.Equals("HOUR"))
         return this.formatNum(aCalendar.get(Calendar.HOUR_OF_DAY), 2);
      if (aToken.Equals("MIN"))
         return this.formatNum(aCalendar.get(Calendar.MINUTE), 2);
      return aToken.Equals("SEC") ? this.formatNum(aCalendar.get(Calendar.SECOND), 2) : (string) null;
   }

   [LineNumberTable(new byte[] {
      159, 106, 162, 104, 127, 1, 121
   })]
   [MethodImpl(MethodImplOptions.NoInlining)]
   private string formatNum(int aValue, int aLong)
   {
      // Pads by putting ten zeros in front and then keeping the rightmost aLong characters. 7 at
      // width 2 becomes "00000000007" and then "07", while a value wider than aLong loses its
      // leading digits: 2024 at width 2 gives "24".
      string result = java.lang.String.valueOf(aValue);
      if (result.Length < aLong)
         result = new StringBuilder("0000000000").append(result).ToString();
      if (result.Length > aLong)
         result = result.Substring(result.Length - aLong);
      return result;
   }

   [LineNumberTable(43)]
   public virtual string getPath()
   {
      return this.pPath;
   }

   [LineNumberTable(54)]
   public virtual string getMemoTrameFilePath()
   {
      return this.pMemoTrameFilePath;
   }

   [LineNumberTable(65)]
   public virtual string getModel()
   {
      return this.pNameModel;
   }

   [LineNumberTable(new byte[] {
      159, 122, 66, 135, 142, 114, 191, 5, 
      111
   })]
   [MethodImpl(MethodImplOptions.NoInlining)]
   public virtual string getFileName(string aFileID)
   {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.append(this.pPath);
      // The first character of the "file.separator" system property is added only if pPath does
      // not already end with it. This requires a non-empty pPath, because an empty one fails on
      // index -1.
      int separator = java.lang.System.getProperty("file.separator")[0];
      if ((int) this.pPath[this.pPath.Length - 1] != separator)
         stringBuilder.append((char) separator);
      stringBuilder.append(this.buildFileName(aFileID));
      return stringBuilder.ToString();
   }

   [LineNumberTable(new byte[] {
      159, 119, 130, 100, 104, 110, 105, 137
   })]
   [MethodImpl(MethodImplOptions.NoInlining)]
   public virtual string getMergerId(string aFileID, string aSuffix)
   {
      // A null suffix returns the id unchanged; otherwise the result is id, separator, suffix, so
      // "A", "-" and "2" give "A-2".
      if (aSuffix != null)
      {
         StringBuilder stringBuilder = new StringBuilder(aFileID);
         stringBuilder.append(this.getSeparator());
         stringBuilder.append(aSuffix);
         aFileID = stringBuilder.ToString();
      }

      return aFileID;
   }
}

}
