/*
 * Tests that reach the com library's protocol internals through reflection and check how they read
 * raw bytes, schemas, reply elements and subprogram results. Each test builds its input by hand,
 * calls non-public constructors and methods found with the Inner flags, and asserts on the result.
 * The small annotated classes at the end are subprogram result shapes for the serialiser test.
 */
using System;
using System.Reflection;
using com.lornetro.trace;
using com.lornetro.tracecli;
using com.lornetro.util.xml;
using com.lornetro.x3.comm.client.lornetro;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.util;
using evtarix.x3.comm.protocol.@object;
using evtarix.x3.xml.serializer;
using evtarix.x3.xml.serializer.ann.spgm;
using Xunit;

namespace BeldeLix.Console.Tests
{
    /// <summary>
    /// The com library's protocol parts reading bytes and schemas.
    /// </summary>
    public class ComProtocolTests
    {
        /// <summary>
        /// Covers private, internal and static members; every reflection lookup below relies on it.
        /// </summary>
        private const BindingFlags Inner = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public ComProtocolTests()
        {
            // xUnit makes a new instance for each test, so the harness is set up before every
            // test.
            Harness.Init();
        }

        [Fact]
        public void PropertyExtendKeepsItsLastCharacterWhenTheNextItemStartsWithALineFeed()
        {
            // Takes the first non-public constructor, so these six arguments must match its
            // parameter list in order.
            var node = (CNodeExtendProperty)typeof(CNodeExtendProperty).GetConstructors(Inner)[0]
                .Invoke(new object[] { CTracerNull.getInstance(), false, 0, null, null, 150068 });
            // Four zero bytes, a 4, the four characters a=bc, then a line feed (10) right after
            // the c, and a final 0.
            byte[] stream = { 0, 0, 0, 0, 4, (byte)'a', (byte)'=', (byte)'b', (byte)'c', 10, 0 };
            // The overload is chosen by its exact (byte[], int, int, int) signature and loads the
            // whole stream from offset 0.
            typeof(CNodeExtendProperty).GetMethod("load", Inner, null, new[] { typeof(byte[]), typeof(int), typeof(int), typeof(int) }, null)
                .Invoke(node, new object[] { stream, 0, stream.Length, 150068 });
            var property = (CStructProperty)typeof(CNodeExtendProperty).GetMethod("getProperty", Inner).Invoke(node, null);
            // The value after the equals sign must keep its c even though a line feed follows it
            // at once.
            Assert.Equal("bc", property.getStrValue());
        }

        [Fact]
        public void ActionSegmentWhoseHeaderHasNotFullyArrivedAsksForMoreBytes()
        {
            // A null result, an empty infos table and the 2-byte length; the action id is still to come.
            byte[] partial = { 0, 0, 0, 0, 0 };
            var buffer = new CConnectionBuffer(CTracerNull.getInstance());
            buffer.writeBytes(partial);
            // With only five bytes, the factory must throw LENGTH_ERROR so the caller waits for
            // more bytes instead of reading past them.
            var ex = Assert.ThrowsAny<CCommException>(() => new CSegmentActionFactory(CTracerNull.getInstance()).newSegment(false, 150068, buffer, 0, 0));
            Assert.Equal(CCommException.LENGTH_ERROR, ex.getWhy());

            var build = typeof(CFactoryOfSegment).GetMethod("buildSegmentAction", Inner, null,
                new[] { typeof(ITracer), typeof(bool), typeof(int), typeof(byte[]), typeof(int), typeof(int) }, null);
            // Reflection wraps whatever the static builder throws in TargetInvocationException, so
            // the reason is read from the inner exception.
            var wrapped = Assert.Throws<TargetInvocationException>(() => build.Invoke(null, new object[] { CTracerNull.getInstance(), false, 150068, partial, 0, partial.Length }));
            Assert.Equal(CCommException.LENGTH_ERROR, ((CCommException)wrapped.InnerException).getWhy());
        }

        [Fact]
        public void DescriptionTraverserBuiltFromASchemaWithAnImportKeepsThatSchemaAsRoot()
        {
            var schema = CDomFacilities.getDocument("<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\">"
                + "<xs:import schemaLocation=\"other.xsd\"/></xs:schema>");
            var traverser = new CX3StructureTraverserDescr(new CListOfStructure(), schema, false);
            // Assert.Same compares references, so the traverser must keep the very document it was
            // given, not a copy.
            Assert.Same(schema, traverser.getRootDom());
        }

        [Fact]
        public void ExecutionReplyWithALetterErrorTypeIsReadWithThatLetter()
        {
            // The reply's error attributes as in the sample in CLornetroExecIstResult.initErr.
            var reply = CDomFacilities.getDocument("<execi errn=\"0\" errm=\"debuginfo\" errp=\"\" errl=\"54\" errt=\"E\"/>").getDocumentElement();
            var result = typeof(CLornetroExecIstResult).GetConstructors(Inner)[0]
                .Invoke(new object[] { CTracerNull.getInstance(), null, "", reply, 150068, 1081 });
            // Index 2 must hold the errl value (54) and index 4 the character code of the errt
            // letter E.
            var datas = (java.util.ArrayList)typeof(CLornetroExecIstResult).GetMethod("getAckResiDatas", Inner).Invoke(result, null);
            Assert.Equal(54, ((java.lang.Integer)datas.get(2)).intValue());
            Assert.Equal((int)'E', ((java.lang.Integer)datas.get(4)).intValue());
        }

        [Fact]
        public void SubprogramResultWhoseNestedListCannotBeFilledFailsInsteadOfDroppingTheValue()
        {
            var param = new CStructParam(CTracerNull.getInstance(), 1, 0, 47, "x", 150068);
            var parameters = new java.util.ArrayList();
            parameters.add(param);
            // Each of the three calls below must throw rather than return a result with the list
            // left empty.
            var serialiser = CXSerialiserSpgmDefault.newSerialize();
            Assert.ThrowsAny<Exception>(() => serialiser.unSerialize(parameters, new SpgmWithoutList()));
            Assert.ThrowsAny<Exception>(() => serialiser.unSerialize(parameters, new SpgmOfBareItems()));
            Assert.ThrowsAny<Exception>(() => serialiser.unSerializeSux(param, 1, new SpgmOfBareItems()));
        }

        [Fact]
        public void LocalTracerWithoutADelegateGivesTheLevelItLetsThrough()
        {
            // Built with only a name, the tracer's level must be ITracer.LEVEL_MAX.
            Assert.Equal(ITracer.LEVEL_MAX, new CTraceLocal("ComProtocolTests").getLevel());
        }

        // Version 1 subprogram results: parameter 0 a code, parameter 1 the first field of a list of items.
        private class SpgmResult
        {
            [X3Param("COD", 0, 1, "s")]
            public string getCode() => null;

            /// <summary>
            /// The setter carries the same X3Param values as the getter above.
            /// </summary>
            [X3Param("COD", 0, 1, "s")]
            public void setCode(string code) { }
        }

        /// <summary>
        /// An annotation in raw array form: a leading byte, the annotation's Java type descriptor,
        /// then name and value pairs (subProg SUB, traitement TRT, version 1).
        /// </summary>
        [X3Spgm(new object[] { (byte)64, "Lcom/sage/x3/xml/serializer/ann/spgm/X3Spgm;", "subProg", "SUB", "traitement", "TRT", "version", 1 })]
        private class SpgmWithoutList : SpgmResult
        {
            // Marks getItems as a collection at parameter 1; the Signature gives its element type
            // SpgmItem, but the getter returns null, so there is no list to fill.
            [X3ParamObject(new object[] { (byte)64, "Lcom/sage/x3/xml/serializer/ann/spgm/X3ParamObject;", "isCollection", true, "paramNum", 1 })]
            [IKVM.Attributes.Signature("()Ljava/util/List<LComProtocolTests$SpgmItem;>;")]
            public java.util.List getItems() => null;
        }

        [X3Spgm(new object[] { (byte)64, "Lcom/sage/x3/xml/serializer/ann/spgm/X3Spgm;", "subProg", "SUB", "traitement", "TRT", "version", 1 })]
        private class SpgmOfBareItems : SpgmResult
        {
            // The getter returns an empty list whose element type, SpgmBareItem, has no
            // constructor without arguments.
            [X3ParamObject(new object[] { (byte)64, "Lcom/sage/x3/xml/serializer/ann/spgm/X3ParamObject;", "isCollection", true, "paramNum", 1 })]
            [IKVM.Attributes.Signature("()Ljava/util/List<LComProtocolTests$SpgmBareItem;>;")]
            public java.util.List getItems() => new java.util.ArrayList();
        }

        private class SpgmItem
        {
            [X3Param("NAM", 0, 1, "s")]
            public string getName() => null;

            [X3Param("NAM", 0, 1, "s")]
            public void setName(string name) { }
        }

        // No constructor without arguments, so the serialiser cannot make one.
        private class SpgmBareItem : SpgmItem
        {
            /// <summary>
            /// The name argument is never used.
            /// </summary>
            public SpgmBareItem(string name) { }
        }
    }
}
