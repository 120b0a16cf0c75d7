/*
 * An exception for trace operations that carries a numeric reason code, with whyToString naming
 * this class's three codes and leaving every other code to the base class.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using com.lornetro.trace;
using java.lang;

namespace com.lornetro.trace {

[Serializable]
public class CTraceException
   : CException
{
   private const long serialVersionUID = 3256725087058344244L;
   /// <summary>
   /// Reason codes accepted by the constructors and mapped back to their names by whyToString.
   /// </summary>
   public const int PARAMS_WRONG = 1;
   public const int CANT_LAUNCH = 11;
   public const int COMMAND_ERROR = 12;

   [LineNumberTable(new byte[] {
      159, 136, 98, 138
   })]
   [MethodImpl(MethodImplOptions.NoInlining)]
   public CTraceException(int aWhy)
      : base(aWhy)
   {
   }

   [LineNumberTable(new byte[] {
      159, 135, 162, 107
   })]
   [MethodImpl(MethodImplOptions.NoInlining)]
   public CTraceException(int aWhy, string s)
      : base(aWhy, s)
   {
   }

   [LineNumberTable(new byte[] {
      159, 133, 66, 124, 103, 103, 103
   })]
   [MethodImpl(MethodImplOptions.NoInlining)]
   public override string whyToString(int aWhy)
   {
      // nameof yields the constant's own name, so 11 returns "CANT_LAUNCH"; codes not listed here
      // fall back to the base mapping.
      switch (aWhy)
      {
         case 1:
            return nameof (PARAMS_WRONG);
         case 11:
            return nameof (CANT_LAUNCH);
         case 12:
            return nameof (COMMAND_ERROR);
         default:
            return base.whyToString(aWhy);
      }
   }

   /// <summary>
   /// Constructor used by .NET serialization to rebuild the exception from serialized data.
   /// </summary>
   [HideFromJava]
   protected CTraceException(SerializationInfo a, StreamingContext b)
      : base(a, b)
   {
   }
}

}
