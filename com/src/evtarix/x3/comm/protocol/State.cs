/*
 * Models one node of a state machine, holding a name, a state category, a segment kind, a segment
 * factory and the names of its successors. Successor names are stored as one semicolon-separated
 * string. They become State objects only on a getNext call, by looking each name up in the
 * CListOfState given to the constructor. The results are cached in a TreeMap keyed by state name,
 * and getNext then picks a successor by condition string, or the single successor when no
 * condition is given.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.util;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.protocol.defs;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using IKVM.Attributes;
using IKVM.Runtime;
using Enum = java.lang.Enum;
using ParameterizedType = java.lang.reflect.ParameterizedType;
using Type = java.lang.reflect.Type;
using List = java.util.List;
using Map = java.util.Map;
using TreeMap = java.util.TreeMap;
using Iterator = java.util.Iterator;
using StringBuilder = java.lang.StringBuilder;
using Object = java.lang.Object;

namespace evtarix.x3.comm.protocol{
	[Implements(new String[]
	{
		"evtarix.x3.comm.protocol.IState",
		"com.lornetro.util.IXDescriber"
	})]
	public class State:Object, IState, IXDescriber{
		// Successors are keyed by their getName() at resolution time. The map is empty until
		// getNext resolves nextName, and its keys are compared case-sensitively.
		[Signature("Ljava/util/Map<Ljava/lang/String;Lcom/sage/x3/comm/protocol/State;>;")]
		internal Map listNext;
		
		internal CListOfState listState;
		
		internal String name;
		
		internal String nextName;
		
		internal IState.SEGMENTKIND segmenkind;
		
		internal ISegmentFactory segmentFactory;
		
		internal IState.ESTATE state;
		
		[LineNumberTable(38)]
		public virtual string getName(){
			return name;
		}
		
		[LineNumberTable(new byte[]
			{
				159, 128, 162, 127, 8, 159, 7, 127, 4, 112, 
				22, 235, 69, 116, 246, 69
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual State getNext(String condition){
			// Resolution runs only while the map is empty, so once any successor is stored it is
			// not repeated.
			if (listNext != null && listNext.size() == 0 && nextName != null){
				if (nextName.Contains(";")){
					int i = 0;
					// Example: "READ;WRITE" gives two lookups and two entries; a repeated name
					// leaves one entry, because the later put replaces the earlier one under the
					// same key.
					String[] names = java.lang.String.instancehelper_split(nextName, ";");
					while (i < names.Length){
						String name = names[i];
						State state = listState.findState(name);
						listNext.put(state.getName(), state);
						i++;
					}
				}
				else{
					State successor = listState.findState(nextName);
					listNext.put(successor.getName(), successor);
				}
			}
			return getStateFromCondition(condition);
		}
		
		[LineNumberTable(49)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual State getNext(){
			return getNext(null);
		}
		
		[LineNumberTable(new byte[]
			{
				159, 136, 130, 105, 104, 104, 105, 105, 105, 108, 
				136
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public State(CListOfState alistState, String name, IState.ESTATE state, IState.SEGMENTKIND segKind, ISegmentFactory factorySegment, String next){
			this.state = state;
			this.name = name;
			segmenkind = segKind;
			segmentFactory = factorySegment;
			// If next is null, getNext has nothing to resolve here.
			nextName = next;
			// This empty map is what getNext treats as not yet resolved.
			listNext = new TreeMap();
			listState = alistState;
		}
		
		[LineNumberTable(78)]
		public virtual ISegmentFactory getSegmentFactory(){
			return segmentFactory;
		}
		
		[LineNumberTable(83)]
		public virtual IState.SEGMENTKIND getSegmentKind(){
			return segmenkind;
		}
		
		[LineNumberTable(88)]
		public virtual IState.ESTATE getState(){
			return state;
		}
		
		[LineNumberTable(121)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual String descrToString(){
			return descrToBuilder(new StringBuilder()).toString();
		}
		
		[LineNumberTable(new byte[]
			{
				159, 119, 98, 114, 99, 127, 7, 99, 99, 131
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private State getStateFromCondition(String condition){
			// With exactly one successor, the loop visits that single value. Example: nextName
			// "WRITE" makes getNext() return the WRITE state, while "READ;WRITE" makes it return
			// null.
			if (condition == null && listNext.size() == 1){
				State state = null;
				Iterator iterator = listNext.values().iterator();
				while (iterator.hasNext()){
					state = (State)iterator.next();
				}
				return state;
			}
			// A null condition cannot be looked up in a TreeMap, so it gives no successor.
			if (condition == null){
				return null;
			}
			// Matches the condition exactly against successor names; an unknown condition gives
			// null.
			return (State)listNext.get(condition);
		}
		
		[LineNumberTable(new byte[]
			{
				159, 111, 130, 124, 124, 127, 2, 127, 2, 159, 
				2
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual StringBuilder descrToBuilder(StringBuilder aSB){
			CXStringUtils.appendInSB(aSB, "name=[%s]", new object[]
			{
				name
			});
			CXStringUtils.appendInSB(aSB, "nextName=[%s]", new object[]
			{
				nextName
			});
			// toString is called directly on state and segmenkind, so both must be set before
			// describing.
			CXStringUtils.appendInSB(aSB, "state=[%s]", new object[]
			{
				state.toString()
			});
			CXStringUtils.appendInSB(aSB, "segmentKind=[%s]", new object[]
			{
				segmenkind.toString()
			});
			CXStringUtils.appendInSB(aSB, "segmentFactory=[%s]", new object[]
			{
				Object.instancehelper_toString(segmentFactory)
			});
			return aSB;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				159, 137, 162, 113
			})]
		public State(CListOfState alistState, String name, IState.ESTATE state, IState.SEGMENTKIND segKind, ISegmentFactory factorySegment):this(alistState, name, state, segKind, factorySegment, null){
		}
		
		[LineNumberTable(new byte[]
			{
				159, 116, 66, 104
			})]
		public virtual void setName(String name){
			// Entries already stored in other states' listNext maps keep their old key.
			this.name = name;
		}
		
		[LineNumberTable(new byte[]
			{
				159, 115, 66, 104
			})]
		public virtual void setSegmenkind(IState.SEGMENTKIND segmenkind){
			this.segmenkind = segmenkind;
		}
		
		[LineNumberTable(new byte[]
			{
				159, 114, 66, 104
			})]
		public virtual void setSegmentFactory(ISegmentFactory segmentFactory){
			this.segmentFactory = segmentFactory;
		}
		
		[LineNumberTable(new byte[]
			{
				159, 113, 66, 104
			})]
		public virtual void setState(IState.ESTATE state){
			this.state = state;
		}
	}
}
