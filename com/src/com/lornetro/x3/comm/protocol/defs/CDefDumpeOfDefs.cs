/*
 * Builds one XML text listing every definition node and returns it. dumpAllNodes makes sure the
 * node definitions are loaded, writes the root element and starts dumpNodes at level 1. dumpNodes
 * walks the per-level extension tables depth first and assembles each node id one byte per level.
 * dumpNode writes each leaf. A running node counter is passed through every call and returned, so
 * each leaf gets a sequence number and the final total can be traced.
 */
namespace com.lornetro.x3.comm.protocol.defs
{
    using System.Runtime.CompilerServices;
    using global::com.lornetro.tracecli;
    using global::com.lornetro.util;
    using global::ikvm.@internal;
    using java.lang;
    using global::System;
    
    #line 1
    /// <summary>
    /// Marked obsolete and deprecated. All of its work is done by static methods, so an instance
    /// carries no state.
    /// </summary>
    [global::System.Obsolete]
    [global::java.lang.DeprecatedAttribute(new object[] { (byte)64, "Ljava/lang/Deprecated;" })]
    public class CDefDumpeOfDefs : global::java.lang.Object
    {
        #region Metody

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 138, 98, 104, 232, 
            77, 140, 109, 155, 99, 131, 149, 191, 3, 139, 105, 
            110, 111, 112, 201 })]
        public static string dumpAllNodes(com.lornetro.tracecli.ITracer aTracer)
        {

            #line 28
            // If the definitions are not loaded, a CDefsNodes is built with the tracer and then
            // dropped. Only the side effects of its constructor matter before findNode is used
            // later.
            bool bLoaded = com.lornetro.x3.comm.protocol.defs.CDefsNodes.isLoaded();

            #line 29
            if (!bLoaded)
            {

                #line 30
                com.lornetro.x3.comm.protocol.defs.CDefsNodes bLoader = new com.lornetro.x3.comm.protocol.defs.CDefsNodes(aTracer);
            }

            #line 33
            // Initial capacity in characters, not a limit. The builder grows if the dump is
            // longer.
            int bSizeBuffer = 51200;

            #line 34
            java.lang.StringBuilder bSB = new java.lang.StringBuilder(bSizeBuffer);

            #line 35
            bSB.append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\" ?> ");

            #line 37
            bSB.append('<').append("defnodes").append('>');

            #line 39
            int bLevelNode = 1;

            #line 40
            int bNumNodeStart = 0;

            #line 41
            // The level 1 walk starts from entry [1][1] of LIST_EXT_OF_LEVEL, with a partial id of
            // 0 and a counter of 0. The value returned is the number of leaves written.
            int bNumNode = dumpNodes(aTracer, bSB, bLevelNode, bNumNodeStart, 0, com.lornetro.x3.comm.protocol.defs.CDefNode.LIST_EXT_OF_LEVEL[bLevelNode][1]);

            #line 42
            bSB.append('<').append('/').append("defnodes").append('>');

            #line 44
            // Level 9 tracing reports the leaf count. The trace buffer is borrowed with pop and
            // handed back with push.
            if (aTracer.traceLevelFilter(9))
            {

                #line 45
                com.lornetro.tracecli.CTraceBuffer bTraceBuffer = aTracer.popTraceBuffer();

                #line 46
                bTraceBuffer.appendMethodName("dumpAllNodes");

                #line 47
                bTraceBuffer.appendDescr("NbDumpedNode", bNumNode);

                #line 48
                aTracer.trace(ikvm.@internal.ClassLiteral<com.lornetro.x3.comm.protocol.defs.CDefNode>.Value, 9, bTraceBuffer);

                #line 49
                aTracer.pushTraceBuffer(bTraceBuffer);
            }

            #line 51
            return bSB.toString();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 112, 98, 106, 109, 106, 109, 106, 106, 105, 
            106, 202, 101, 99, 168, 230, 87, 169, 110, 102, 125, 227, 
            71, 152, 174, 170, 127, 3 })]
        private static int dumpNodes(com.lornetro.tracecli.ITracer aTracer, java.lang.StringBuilder aSB, int aLevel, int aNumNode, int aPartialNodeId, int[] aList)
        {

            #line 57
            // Each call wraps its entries in a deflevelnode element whose id attribute is the
            // level number, so nested levels produce nested elements.
            aSB.append('<');

            #line 59
            aSB.append("deflevelnode");
            aSB.append(' ');
            aSB.append("id");
            aSB.append('=');
            aSB.append('"');
            aSB.append(aLevel);
            aSB.append('"');
            aSB.append('>');

            #line 62
            int nb = aList.Length;

            #line 63
            for (int i = 0; i < nb; i++)
            {

                #line 64
                int bN = aList[i];

                #line 65
                bool bExtended = com.lornetro.x3.comm.protocol.defs.CDefNode.isNodeExtended(bN);

                #line 66
                // An extended entry names a sub-table, not a node. Its low byte is appended to the
                // partial id, and the walk continues one level deeper in the table chosen by
                // extractIndex.
                if (bExtended)
                {

                    #line 67
                    int bSubPartialNodeId = (aPartialNodeId << 8) + (bN & 255);

                    #line 69
                    int bSubLevel = aLevel + 1;

                    #line 70
                    aNumNode = dumpNodes(aTracer, aSB, bSubLevel, aNumNode, bSubPartialNodeId, com.lornetro.x3.comm.protocol.defs.CDefNode.LIST_EXT_OF_LEVEL[bSubLevel][com.lornetro.x3.comm.protocol.defs.CDefNode.extractIndex(bN)]);
                }

                else
                {

                    #line 73
                    // The + binds before the shift, so the partial id plus the low byte is
                    // left-aligned into three bytes. For example, a level 1 low byte of 0x05 gives
                    // 0x050000. At level 2, partial 0x05 and byte 0x0A give 0x050A00. At level 3
                    // there is no shift.
                    int bNodeId = (aPartialNodeId << 8) + (bN & 255) << 8 * (3 - aLevel);

                    #line 74
                    // The counter comes back incremented, and it is threaded into the next entry
                    // so numbering stays sequential across all levels.
                    aNumNode = dumpNode(aTracer, aSB, aLevel, aNumNode, bNodeId);
                }
            }

            #line 76
            aSB.append('<').append('/').append("deflevelnode").append('>');

            #line 78
            return aNumNode;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 125, 130, 230, 79, 157, 106, 100, 174, 106, 
            109, 106, 112, 106, 111, 106, 109, 106, 106, 109, 170 })]
        private static int dumpNode(com.lornetro.tracecli.ITracer aTracer, java.lang.StringBuilder aSB, int aLevel, int aNumNode, int aNodeId)
        {

            #line 81
            // Incremented before writing, so the numbering starts at 1. The comment written next
            // carries this number.
            aNumNode++;

            #line 82
            aSB.append("<!-- ").append(aNumNode).append(" -->");

            #line 84
            com.lornetro.x3.comm.protocol.defs.CDefNode bNode = com.lornetro.x3.comm.protocol.defs.CDefsNodes.findNode(aTracer, aNodeId);

            #line 86
            // A found node writes its own XML. A missing id still produces a defnode element, so
            // the output lists every id the tables reference.
            if (bNode != null)
            {

                #line 88
                bNode.addXmlViewInBuffer(aSB);
            }

            else
            {

                #line 92
                aSB.append('<');

                #line 93
                java.lang.StringBuilder bStringBuilder = aSB.append("defnode");

                #line 94
                bStringBuilder.append('>');

                #line 95
                // The id is written as a padded number of width 8, followed by a decoded
                // description and the text "not found".
                string bNumNode = com.lornetro.util.CStringFacilities.padNumString(aNodeId, 8);

                #line 96
                aSB.append(bNumNode);

                #line 97
                aSB.append(' ');

                #line 98
                string bInfo = com.lornetro.x3.comm.protocol.defs.CDefNode.decodedNodeIdInInfoString(aNodeId);

                #line 99
                aSB.append(bInfo);

                #line 100
                aSB.append(' ');

                #line 101
                aSB.append("not found");

                #line 102
                aSB.append('<');

                #line 103
                java.lang.StringBuilder bStringBuilder1 = aSB.append('/');

                #line 104
                bStringBuilder1.append("defnode");

                #line 105
                aSB.append('>');
            }

            #line 107
            return aNumNode;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(8)]
        public CDefDumpeOfDefs()
        {
        }
        #endregion Metody
    }
}
