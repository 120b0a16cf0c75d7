/*
 * Defines three fixed labelled kinds of file operation for CSequenceSadfsqFile: "FilePut",
 * "FileGet" and "FileInfos". The static constructor creates each instance once. Because the
 * constructor is private, no other instances can be made here, so kinds can be compared by
 * reference.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.x3.comm.util;
using com.lornetro.x3.comm.protocol;
using IKVM.Attributes;

#pragma warning disable 1634, 1691

namespace com.lornetro.x3.comm.client.sadfsq
{
  public abstract partial class CSequenceSadfsqFile
  {
  [SourceFile("CSequenceSadfsqFile.java")]
  internal class Kind : java.lang.Object
  {
    [Modifiers(Modifiers.Static | Modifiers.Final)]
    internal static Kind FILEPUT;
    [Modifiers(Modifiers.Static | Modifiers.Final)]
    internal static Kind FILEGET;
    [Modifiers(Modifiers.Static | Modifiers.Final)]
    internal static Kind FILEINFOS;
    internal string pLib;

    [LineNumberTable(new byte[] { 159, 134, 130, 105, 104 })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    private Kind(string aLib)
    {
      this.pLib = aLib;
    }

    [LineNumberTable(44)]
    public override string toString()
    {
      // Returns the stored label, so string formatting of a kind prints for example "FileGet".
      return pLib;
    }

    [LineNumberTable(new byte[] { 159, 137, 98, 112, 112 })]
    static Kind()
    {
      Kind.FILEPUT = new Kind("FilePut");
      Kind.FILEGET = new Kind("FileGet");
      Kind.FILEINFOS = new Kind("FileInfos");
    }
  }
}
}
