/*
 * Defines the contract for one protocol state: its state category, its segment kind and its
 * segment factory. Two Java-style enums live inside it. SEGMENTKIND lists ten segment kinds and
 * ESTATE lists five state categories. Each constant registers itself in a shared name map as it is
 * built, so getKind and getState can turn a name back into a constant. SEGMENTKIND also carries a
 * mutable complete size and hands factory lookup to FactoryUtils, while the nested __Enum types
 * mirror the constants in ordinal order.
 */
using System;
using System.Runtime.CompilerServices;

using com.lornetro.x3.comm.protocol;

using IKVM.Attributes;
using ikvm.@internal;
using IKVM.Runtime;

using Runtime = java.lang.Runtime;

using Charset = java.nio.charset.Charset;
using StandardCharsets = java.nio.charset.StandardCharsets;
using java.util;
using Enum = java.lang.Enum;

namespace evtarix.x3.comm.protocol{
	public interface IState{
		/// <summary>
		/// Filled by the enum constructors as each constant is built; getKind reads from this
		/// table.
		/// </summary>
		[Signature("Ljava/util/Map<Ljava/lang/String;Lcom/sage/x3/comm/protocol/IState$SEGMENTKIND;>;")]
		public static readonly Map mapkind = new HashMap();
		
		/// <summary>
		/// Same rule as mapkind: ESTATE constructors register each state here and getState reads
		/// from this table.
		/// </summary>
		[Signature("Ljava/util/Map<Ljava/lang/String;Lcom/sage/x3/comm/protocol/IState$ESTATE;>;")]
		public static readonly Map mapState = new HashMap();
		
		ISegmentFactory getSegmentFactory();
		
		SEGMENTKIND getSegmentKind();
		
		ESTATE getState();
		
		/// <summary>
		/// Ten segment kinds are built once in the static constructor from a constant name, an
		/// ordinal and a registry name. For every constant here, the constant name and registry
		/// name are the same string.
		/// </summary>
		[Serializable]
		[InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		[Signature("Ljava/lang/Enum<Lcom/sage/x3/comm/protocol/IState$SEGMENTKIND;>;")]
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
		public sealed class SEGMENTKIND:Enum{
			/// <summary>
			/// These backing fields for the public FLOW to SEGFUSION properties are set only by the
			/// static constructor.
			/// </summary>
			[Modifiers(Modifiers.Static|Modifiers.Final|Modifiers.Public|Modifiers.Enum)]
			internal static SEGMENTKIND flowKind;
			[Modifiers(Modifiers.Static|Modifiers.Final|Modifiers.Public|Modifiers.Enum)]
			internal static SEGMENTKIND launchKind;
			[Modifiers(Modifiers.Static|Modifiers.Final|Modifiers.Public|Modifiers.Enum)]
			internal static SEGMENTKIND lineKind;
			[Modifiers(Modifiers.Static|Modifiers.Final|Modifiers.Public|Modifiers.Enum)]
			internal static SEGMENTKIND segActionKind;
			[Modifiers(Modifiers.Static|Modifiers.Final|Modifiers.Public|Modifiers.Enum)]
			internal static SEGMENTKIND segBinKind;
			[Modifiers(Modifiers.Static|Modifiers.Final|Modifiers.Public|Modifiers.Enum)]
			internal static SEGMENTKIND segNodeKind;
			[Modifiers(Modifiers.Static|Modifiers.Final|Modifiers.Public|Modifiers.Enum)]
			internal static SEGMENTKIND segReplyByteKind;
			[Modifiers(Modifiers.Static|Modifiers.Final|Modifiers.Public|Modifiers.Enum)]
			internal static SEGMENTKIND segReplyPropKind;
			[Modifiers(Modifiers.Static|Modifiers.Final|Modifiers.Public|Modifiers.Enum)]
			internal static SEGMENTKIND segReplyShortKind;
			[Modifiers(Modifiers.Static|Modifiers.Final|Modifiers.Public|Modifiers.Enum)]
			internal static SEGMENTKIND segFusionKind;
			
			/// <summary>
			/// A value of -1 means no complete size was given; only segBinKind is built with one,
			/// 4. Constants are shared singletons, so setCompleteSize changes the value for every
			/// user of that kind.
			/// </summary>
			private int completeSize = -1;
			
			/// <summary>
			/// Holds the constants in ordinal order; values() hands out copies of it.
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Static | Modifiers.Synthetic)]
			private static SEGMENTKIND[] enumValues;
			[LineNumberTable(new byte[]
				{
					159, 131, 98, 43, 136, 104, 142
				})]
			[Signature("(Ljava/lang/String;)V")]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private SEGMENTKIND(string aName, int aOrdinal, String name):base(aName, aOrdinal){
				// Repeats the field initializer's -1. The four-argument constructor runs this one
				// first and then overwrites the value.
				this.completeSize = -1;
				// Registers the constant under its registry name. A second constant with the same
				// name would replace the first, so names must stay unique for getKind to find each
				// one.
				if (mapkind != null){
					mapkind.put(name, this);
				}
				GC.KeepAlive(this);
			}
			
			[LineNumberTable(new byte[]
				{
					159, 129, 66, 108, 137
				})]
			[Signature("(Ljava/lang/String;I)V")]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private SEGMENTKIND(string aName, int aOrdinal, String name, int completeSize):this(aName, aOrdinal, name){
				// Runs after the three-argument constructor has registered this object, so the map
				// entry already points at it and sees the new size.
				this.completeSize = completeSize;
				GC.KeepAlive(this);
			}
			
			[LineNumberTable(42)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static SEGMENTKIND getKind(string aName){
				// Exact, case-sensitive HashMap lookup: an unknown name gives null, whereas
				// valueOf throws for an unknown name.
				return (SEGMENTKIND)mapkind.get(aName);
			}
			
			[LineNumberTable(63)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public CSegmentFactory getFactory(){
				// FactoryUtils has a branch for each of the ten constants and builds all factories
				// on first use.
				return FactoryUtils.getFactory(this);
			}
			
			[LineNumberTable(59)]
			public int getCompleteSize(){
				return this.completeSize;
			}
			
			[LineNumberTable(27)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static SEGMENTKIND[] values(){
				// A fresh array is returned on each call, so a caller's edits leave the internal
				// order intact.
				return (SEGMENTKIND[])enumValues.Clone();
			}
			
			[LineNumberTable(27)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static SEGMENTKIND valueOf(string name){
				return (SEGMENTKIND)Enum.valueOf(ClassLiteral<SEGMENTKIND>.Value, name);
			}
			
			[LineNumberTable(new byte[]
				{
					159, 126, 162, 104
				})]
			public void setCompleteSize(int completeSize){
				this.completeSize = completeSize;
			}
			
			[LineNumberTable(new byte[]
				{
					159, 135, 66, 118, 118, 118, 118, 119, 118, 118, 
					118, 118, 247, 54
				})]
			static SEGMENTKIND(){
				// This order fixes ordinals 0 to 9 and the order of values(). Each construction
				// also fills mapkind, so getKind works once this static constructor has run.
				flowKind = new SEGMENTKIND("FLOW", 0, "FLOW");
				launchKind = new SEGMENTKIND("LAUNCH", 1, "LAUNCH");
				lineKind = new SEGMENTKIND("LINE", 2, "LINE");
				segActionKind = new SEGMENTKIND("SEGACTION", 3, "SEGACTION");
				// This is the only kind given an explicit complete size, 4, so getCompleteSize
				// returns -1 for the other nine.
				segBinKind = new SEGMENTKIND("SEGBIN", 4, "SEGBIN", 4);
				segNodeKind = new SEGMENTKIND("SEGNODE", 5, "SEGNODE");
				segReplyByteKind = new SEGMENTKIND("SEGREPLYBYTE", 6, "SEGREPLYBYTE");
				segReplyPropKind = new SEGMENTKIND("SEGREPLYPROP", 7, "SEGREPLYPROP");
				segReplyShortKind = new SEGMENTKIND("SEGREPLYSHORT", 8, "SEGREPLYSHORT");
				segFusionKind = new SEGMENTKIND("SEGFUSION", 9, "SEGFUSION");
				enumValues = new SEGMENTKIND[10]{
					flowKind,
					launchKind,
					lineKind,
					segActionKind,
					segBinKind,
					segNodeKind,
					segReplyByteKind,
					segReplyPropKind,
					segReplyShortKind,
					segFusionKind
				};
			}
			
			/// <summary>
			/// Each property returns the field set in the static constructor, so repeated reads
			/// give the same instance.
			/// </summary>
			[Modifiers(Modifiers.Final|Modifiers.Public|Modifiers.Static|Modifiers.Enum)]
			public static SEGMENTKIND FLOW
			{
				[HideFromJava]
				get{
					return flowKind;
				}
			}
			
			[Modifiers(Modifiers.Final|Modifiers.Public|Modifiers.Static|Modifiers.Enum)]
			public static SEGMENTKIND LAUNCH
			{
				[HideFromJava]
				get{
					return launchKind;
				}
			}
			
			[Modifiers(Modifiers.Final|Modifiers.Public|Modifiers.Static|Modifiers.Enum)]
			public static SEGMENTKIND LINE
			{
				[HideFromJava]
				get{
					return lineKind;
				}
			}
			
			[Modifiers(Modifiers.Final|Modifiers.Public|Modifiers.Static|Modifiers.Enum)]
			public static SEGMENTKIND SEGACTION
			{
				[HideFromJava]
				get{
					return segActionKind;
				}
			}
			
			[Modifiers(Modifiers.Final|Modifiers.Public|Modifiers.Static|Modifiers.Enum)]
			public static SEGMENTKIND SEGBIN
			{
				[HideFromJava]
				get{
					return segBinKind;
				}
			}
			
			[Modifiers(Modifiers.Final|Modifiers.Public|Modifiers.Static|Modifiers.Enum)]
			public static SEGMENTKIND SEGNODE
			{
				[HideFromJava]
				get{
					return segNodeKind;
				}
			}
			
			[Modifiers(Modifiers.Final|Modifiers.Public|Modifiers.Static|Modifiers.Enum)]
			public static SEGMENTKIND SEGREPLYBYTE
			{
				[HideFromJava]
				get{
					return segReplyByteKind;
				}
			}
			
			[Modifiers(Modifiers.Final|Modifiers.Public|Modifiers.Static|Modifiers.Enum)]
			public static SEGMENTKIND SEGREPLYPROP
			{
				[HideFromJava]
				get{
					return segReplyPropKind;
				}
			}
			
			[Modifiers(Modifiers.Final|Modifiers.Public|Modifiers.Static|Modifiers.Enum)]
			public static SEGMENTKIND SEGREPLYSHORT
			{
				[HideFromJava]
				get{
					return segReplyShortKind;
				}
			}
			
			[Modifiers(Modifiers.Final|Modifiers.Public|Modifiers.Static|Modifiers.Enum)]
			public static SEGMENTKIND SEGFUSION
			{
				[HideFromJava]
				get{
					return segFusionKind;
				}
			}
			
			[Serializable]
			[HideFromJava]
			public enum __Enum{
				FLOW,
				LAUNCH,
				LINE,
				SEGACTION,
				SEGBIN,
				SEGNODE,
				SEGREPLYBYTE,
				SEGREPLYPROP,
				SEGREPLYSHORT,
				SEGFUSION,
			}
		}
		
		/// <summary>
		/// Five state categories built the same way as SEGMENTKIND and registered in mapState, with
		/// no extra per-constant data.
		/// </summary>
		[Serializable]
		[InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		[Signature("Ljava/lang/Enum<Lcom/sage/x3/comm/protocol/IState$ESTATE;>;")]
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
		public sealed class ESTATE:Enum{
			[Modifiers(Modifiers.Static|Modifiers.Final|Modifiers.Public|Modifiers.Enum)]
			internal static ESTATE closeState;
			[Modifiers(Modifiers.Static|Modifiers.Final|Modifiers.Public|Modifiers.Enum)]
			internal static ESTATE fatalState;
			[Modifiers(Modifiers.Static|Modifiers.Final|Modifiers.Public|Modifiers.Enum)]
			internal static ESTATE readState;
			[Modifiers(Modifiers.Static|Modifiers.Final|Modifiers.Public|Modifiers.Enum)]
			internal static ESTATE waitState;
			[Modifiers(Modifiers.Static|Modifiers.Final|Modifiers.Public|Modifiers.Enum)]
			internal static ESTATE writeState;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Static | Modifiers.Synthetic)]
			private static ESTATE[] enumValues;
			[LineNumberTable(new byte[]
				{
					159, 137, 66, 107, 104, 142
				})]
			[Signature("(Ljava/lang/String;)V")]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private ESTATE(string aName, int aOrdinal, String name):base(aName, aOrdinal){
				// As with mapkind, a duplicate registry name would leave only the later constant
				// reachable through getState.
				if (mapState != null){
					mapState.put(name, this);
				}
				GC.KeepAlive(this);
			}
			
			[LineNumberTable(18)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static ESTATE getState(string aName)
			{
				// Exact, case-sensitive lookup: "READ" gives readState, while "read" gives null.
				return (ESTATE)mapState.get(aName);
			}
			
			[LineNumberTable(10)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static ESTATE[] values()
			{
				return (ESTATE[])enumValues.Clone();
			}
			
			[LineNumberTable(10)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static ESTATE valueOf(string name)
			{
				return (ESTATE)Enum.valueOf(ClassLiteral<ESTATE>.Value, name);
			}
			
			[LineNumberTable(new byte[]
				{
					159, 140, 162, 118, 118, 118, 118, 246, 59
				})]
			static ESTATE(){
				// This order gives ordinals 0 to 4, which values() and __Enum repeat.
				closeState = new ESTATE("CLOSE", 0, "CLOSE");
				fatalState = new ESTATE("FATAL", 1, "FATAL");
				readState = new ESTATE("READ", 2, "READ");
				waitState = new ESTATE("WAIT", 3, "WAIT");
				writeState = new ESTATE("WRITE", 4, "WRITE");
				enumValues = new ESTATE[5]{
					closeState,
					fatalState,
					readState,
					waitState,
					writeState
				};
			}
			
			[Modifiers(Modifiers.Final|Modifiers.Public|Modifiers.Static|Modifiers.Enum)]
			public static ESTATE CLOSE
			{
				[HideFromJava]
				get{
					return closeState;
				}
			}
			
			[Modifiers(Modifiers.Final|Modifiers.Public|Modifiers.Static|Modifiers.Enum)]
			public static ESTATE FATAL
			{
				[HideFromJava]
				get{
					return fatalState;
				}
			}
			
			[Modifiers(Modifiers.Final|Modifiers.Public|Modifiers.Static|Modifiers.Enum)]
			public static ESTATE READ
			{
				[HideFromJava]
				get{
					return readState;
				}
			}
			
			[Modifiers(Modifiers.Final|Modifiers.Public|Modifiers.Static|Modifiers.Enum)]
			public static ESTATE WAIT
			{
				[HideFromJava]
				get{
					return waitState;
				}
			}
			
			[Modifiers(Modifiers.Final|Modifiers.Public|Modifiers.Static|Modifiers.Enum)]
			public static ESTATE WRITE
			{
				[HideFromJava]
				get{
					return writeState;
				}
			}
			
			[Serializable]
			[HideFromJava]
			public enum __Enum{
				CLOSE,
				FATAL,
				READ,
				WAIT,
				WRITE,
			}
		}
		
		[HideFromJava]
		public static class __Fields{
			public static readonly Map mapkind;
			public static readonly Map mapState;
			static __Fields(){
				mapkind = IState.mapkind;
				mapState = IState.mapState;
			}
		}
	}
}
