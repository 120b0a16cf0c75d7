/*
 * Maps each segment kind to one shared segment-factory instance. The ten factories sit in static
 * fields and are built together on the first getFactory call, all with the same tracer from
 * CTracerNull, so later calls for a kind return the same object. IState.SEGMENTKIND.getFactory
 * delegates here, so enum constants and direct callers share these instances.
 */
using System;
using System.Runtime.CompilerServices;

using com.lornetro.x3.comm.protocol;
using com.lornetro.tracecli;

using IKVM.Attributes;

using Runtime = java.lang.Runtime;
using Object = java.lang.Object;

namespace evtarix.x3.comm.protocol{
	
	
	public class FactoryUtils:Object{
		/// <summary>
		/// Ten static factory slots, one per SEGMENTKIND constant. They stay null until initFactory
		/// runs, and only initFactory assigns them.
		/// </summary>
		private static CSegmentActionFactory action;
		
		private static CSegmentBinaryFactory bin;
		
		private static CSegmentFlowFactory flow;
		
		private static CSegmentLaunchFactory launch;
		
		private static CSegmentLineFactory line;
		
		private static CSegmentNodeFactory node;
		
		private static CSegmentReplyBinByteFactory replybyte;
		
		private static CSegmentFusionFactory fusion;
		
		private static CSegmentReplyPropertiesFactory replyProp;
		
		private static CSegmentReplyBinShortFactory replyShort;
		
		[LineNumberTable(new byte[] {
			159, 127, 98, 107, 103, 108, 108, 108, 108, 108, 108, 108,
			108, 108, 172
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void  initFactory(){
			// Only node is tested because all ten are assigned in one block, so a non-null node
			// means the whole set exists.
			if (node == null){
				// This single tracer instance is shared by all ten factories.
				ITracer tracer = CTracerNull.getInstance();
				node = new CSegmentNodeFactory(tracer);
				bin = new CSegmentBinaryFactory(tracer);
				action = new CSegmentActionFactory(tracer);
				launch = new CSegmentLaunchFactory(tracer);
				line = new CSegmentLineFactory(tracer);
				replybyte = new CSegmentReplyBinByteFactory(tracer);
				replyShort = new CSegmentReplyBinShortFactory(tracer);
				replyProp = new CSegmentReplyPropertiesFactory(tracer);
				flow = new CSegmentFlowFactory(tracer);
				fusion = new CSegmentFusionFactory(tracer);
			}
		}
		
		[LineNumberTable(18)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FactoryUtils(){
		}
		
		[LineNumberTable(new byte[] {
			159, 134, 130, 99, 102, 105, 108, 105, 108, 105, 108, 105, 
			108, 105, 108, 105, 105, 105, 105, 105, 105, 105, 105, 105, 
			135
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CSegmentFactory getFactory(IState.SEGMENTKIND akind){
			// Stays null if akind matches no branch, including a null akind, so an unhandled kind
			// gives null rather than an exception.
			CSegmentFactory cSegmentFactory = null;
			initFactory();
			// Kinds are compared by reference, which works because each SEGMENTKIND constant is a
			// single shared instance.
			if (akind == IState.SEGMENTKIND.segActionKind){
				cSegmentFactory = action;
			}
			else if (akind == IState.SEGMENTKIND.segBinKind){
					cSegmentFactory = bin;
				}
				else if (akind == IState.SEGMENTKIND.launchKind){
						cSegmentFactory = launch;
					}
					else if (akind == IState.SEGMENTKIND.segReplyByteKind){
							cSegmentFactory = replybyte;
						}
						else if (akind == IState.SEGMENTKIND.lineKind){
								cSegmentFactory = line;
							}
							else if (akind == IState.SEGMENTKIND.segReplyShortKind){
									cSegmentFactory = replyShort;
								}
								else if (akind == IState.SEGMENTKIND.segReplyPropKind){
										cSegmentFactory = replyProp;
									}
									else if (akind == IState.SEGMENTKIND.segFusionKind){
											cSegmentFactory = fusion;
										}
										else if (akind == IState.SEGMENTKIND.segNodeKind){
												cSegmentFactory = node;
											}
											else if (akind == IState.SEGMENTKIND.flowKind){
													cSegmentFactory = flow;
												}
			return cSegmentFactory;
		}
	}
}
