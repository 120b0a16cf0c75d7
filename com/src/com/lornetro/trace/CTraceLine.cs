/*
 * Holds one trace line as public fields: channel name, level, time, delta time, colour, line count
 * and text. The constructor splits the raw text into an optional object name and the message. Text
 * that starts with character code 168 and contains "^^" gives the object as the part between them
 * and the message as the part after. getFormatedObject pads or cuts the object name to a fixed
 * 22-character column.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.lornetro.trace;
using com.lornetro.util;
using java.lang;

namespace com.lornetro.trace {

public class CTraceLine
   : java.lang.Object
{
   public const int ADD = 1;
   public const int CLEAR = 3;
   public const string EMPTY = "";
   public const int SET = 2;
   public string pCanalName;
   public int pColor;
   public long pDeltaTime;
   public int pLevel;
   public int pMvt;
   public int pNbLine;
   public string pObjet;
   public string pString;
   public long pTime;

   [LineNumberTable(new byte[] {
      159, 123, 130, 143, 109, 133, 111, 108, 
      176, 105, 104
   })]
   [MethodImpl(MethodImplOptions.NoInlining)]
   private void extractObj(string aString)
   {
      // Example: the marker character followed by "Conn^^opened" gives pObjet "Conn" and pString
      // "opened". Without the marker or without "^^", pObjet stays null and the whole string
      // becomes the message.
      if (aString.Length > 0 && (int) aString[0] == 168)
      {
         int separatorPos = aString.IndexOf("^^", StringComparison.Ordinal);
         if (separatorPos > -1)
         {
            this.pObjet = aString.Substring(1, separatorPos - 1);
            // When "^^" ends the string, the object is still taken but pString stays null here, so
            // the fallback below stores the whole raw string as the message.
            if (separatorPos + 2 < aString.Length)
               this.pString = aString.Substring(separatorPos + 2);
         }
      }

      if (this.pString != null)
         return;
      this.pString = aString;
   }

   [LineNumberTable(new byte[] {
      159, 130, 162, 233, 48, 136, 232, 79, 
      104, 104, 105, 105, 105, 136, 107
   })]
   [MethodImpl(MethodImplOptions.NoInlining)]
   public CTraceLine(string aCanalName, int aLevel, long aTime, long aDeltaTime, string aString, int aColor, int aNbLine)
      : base()
   {
      // pString must be null before extractObj runs, because extractObj relies on null to decide
      // whether to fall back to the raw string.
      this.pObjet = (string) null;
      this.pString = (string) null;
      this.pLevel = aLevel;
      this.pTime = aTime;
      this.pDeltaTime = aDeltaTime;
      this.pColor = aColor;
      this.pNbLine = aNbLine;
      this.pCanalName = aCanalName;
      this.extractObj(aString);
   }

   [LineNumberTable(134)]
   internal virtual bool hasObject()
   {
      return this.pObjet != null;
   }

   [LineNumberTable(new byte[] {
      159, 117, 66, 136, 133, 140, 133, 191, 
      4
   })]
   [MethodImpl(MethodImplOptions.NoInlining)]
   private string formatObject(string aObject, int aMaxLen)
   {
      // Fits the name to exactly aMaxLen characters: "Conn" at 22 becomes "Conn" plus 18 spaces,
      // and a 30-character name keeps only its first 22.
      int length = aObject.Length;
      if (length > aMaxLen)
         return aObject.Substring(0, aMaxLen);
      if (length < aMaxLen)
         return new StringBuilder().append(aObject).append(CStringFacilities.buildStringFromChar(' ', aMaxLen - length)).ToString();
      return aObject;
   }

   /// <summary>
   /// Shorthand for level 1, a delta time of 0 and a line count of 0.
   /// </summary>
   [LineNumberTable(new byte[] {
      159, 125, 130, 114
   })]
   [MethodImpl(MethodImplOptions.NoInlining)]
   public CTraceLine(string aCanalName, long aTime, string aString, int aColor)
      : this(aCanalName, 1, aTime, 0L, aString, aColor, 0)
   {
   }

   [LineNumberTable(new byte[] {
      159, 112, 98, 105, 146
   })]
   [MethodImpl(MethodImplOptions.NoInlining)]
   internal virtual string getFormatedObject()
   {
      // Lines without an object return "" rather than a blank 22-character column.
      if (this.hasObject())
         return this.formatObject(this.pObjet, 22);
      return "";
   }
}

}
