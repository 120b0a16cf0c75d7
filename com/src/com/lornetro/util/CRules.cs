/*
 * Holds a list of CFindRule objects parsed from one string of words and decides whether a text
 * matches them. load tokenizes the words, treats "and", "or" and "nocase" as modifiers for the
 * next word, and creates one rule per remaining word. match asks each rule in turn for a score: a
 * negative score rejects the text at once, and otherwise the text matches when the scores add up
 * to more than zero. The describe methods write the rule count and each numbered rule, and the
 * tracer taken from the owning CFindRules logs loading and matching.
 */
using com.lornetro.tracecli;
using ikvm.lang;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.util;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
namespace com.lornetro.util
{
    [Implements(new string[]
    {
        "com.lornetro.util.IDescriber",
        "com.lornetro.tracecli.ITraceDescriber"
    }), Serializable, SourceFile("CFindRules.java"), Signature("Ljava/util/ArrayList<Lcom/lornetro/util/CFindRule;>;Lcom/lornetro/util/IDescriber;Lcom/lornetro/tracecli/ITraceDescriber;")]
    internal class CRules : ArrayList, IDescriber, ITraceDescriber
    {
        internal const string AND = "and";
        internal const string LIB_METHOD_L = "load";
        internal const string LIB_METHOD_M = "match";
        internal const string LIB_NB_W = "NbWords";
        internal const string LIB_RULE_NUM = "RuleNum";
        internal const string LIB_MATCH = "Matching";
        internal const string LIB_NBRULES = "nbRules";
        internal const string OR = "or";
        internal const string NOCASE = "nocase";
        private const long serialVersionUID = -5802489577120291172L;
        public static void ip() { }
        [Modifiers(Modifiers.Private)]
        private CFindRules pFindRules;
        [Modifiers(Modifiers.Private)]
        private ITracer pTracer;
        // The tracer must be set before load runs, because load hands it to the tokenizer and the
        // trace calls. aFindRules must not be null, since getTracer is called on it.
        [LineNumberTable(new byte[]
        {
            159, 108, 161, 67, 
            105, 104, 109, 107
        }), MethodImpl(MethodImplOptions.NoInlining)]
        internal CRules(CFindRules aFindRules, string aWords, bool aNocase)
        {
            this.pFindRules = aFindRules;
            this.pTracer = aFindRules.getTracer();
            this.load(aWords, aNocase);
        }
        // Writes nbRules, then for each rule a newline, its zero-based RuleNum and the rule's own
        // description; an empty list writes only the count.
        [LineNumberTable(new byte[]
        {
            159, 105, 162, 146, 
            104, 99, 133, 110, 
            106, 109, 105, 135
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual StringBuilder addDescrInSB(StringBuilder aSB)
        {
            CStringFacilities.addInStringDescr(aSB, "nbRules", size());
            int count = this.size();
            for (int i = 0; i < count; i++)
            {
                CFindRule cFindRule = (CFindRule)this.get(i);
                aSB.append('\n');
                CStringFacilities.addInStringDescr(aSB, "RuleNum", i);
                cFindRule.addDescrInSB(aSB);
            }
            return aSB;
        }
        // Same layout as addDescrInSB, written to a trace buffer instead of a string builder.
        [LineNumberTable(new byte[]
        {
            159, 99, 66, 147, 
            104, 99, 133, 110, 
            106, 110, 105, 135
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
        {
            aTB.appendDescr("nbRules", size());
            int num = this.size();
            for (int i = 0; i < num; i++)
            {
                CFindRule cFindRule = (CFindRule)this.get(i);
                aTB.append('\n');
                aTB.appendDescr("RuleNum", i);
                cFindRule.addDescrInTB(aTB);
            }
            return aTB;
        }
        // Scores are summed, but any negative score vetoes the match. Scores 0 and 2 give true, 0
        // and 0 give false, and 3 then -1 give false even though the sum would be positive. An
        // empty list never matches because the total stays 0. Rules after a negative score are
        // neither evaluated nor traced.
        [LineNumberTable(new byte[]
        {
            159, 82, 162, 99, 
            104, 99, 133, 110, 
            106, 127, 6, 102, 
            99, 102, 138
        }), MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual bool match(string aText)
        {
            int matchTotal = 0;
            int ruleCount = this.size();
            for (int i = 0; i < ruleCount; i++)
            {
                CFindRule cFindRule = (CFindRule)this.get(i);
                int matching = cFindRule.match(aText);
                CTracer.trace(this.pTracer, this, "match", "RuleNum", i, "Matching", Convert.ToString(matching));
                if (matching < 0)
                {
                    return false;
                }
                matchTotal += matching;
            }
            return matchTotal > 0;
        }
        // Keywords are compared ignoring case and apply only to the next plain word; both flags
        // reset after it. Example: "foo AND bar nocase baz" gives foo (not and-ed, case as aNoCase
        // says), bar (and-ed with foo) and baz (case-insensitive). "or" only clears a pending
        // "and", and keywords with no word after them add nothing. Rules are appended, so calling
        // load again extends the list.
        [LineNumberTable(new byte[]
        {
            159, 92, 97, 67, 
            109, 105, 104, 153, 
            100, 100, 100, 137, 
            144, 143, 137, 143, 
            134, 143, 198, 127, 
            8, 100, 132, 140
        }), MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void load(string aWords, bool aNoCase)
        {
            CArgsTokenizer cArgsTokenizer = new CArgsTokenizer(this.pTracer);
            CArgsList cArgsList = cArgsTokenizer.tokenize(aWords);
            int wordCount = cArgsList.size();
            CTracer.trace(this.pTracer, this, "load", "NbWords", wordCount);
            int andWithPrevious = 0;
            int noCase = 0;
            for (int i = 0; i < wordCount; i++)
            {
                string word = (string)cArgsList.get(i);
                if ("and".Equals(word, StringComparison.OrdinalIgnoreCase))
                {
                    andWithPrevious = 1;
                }
                else
                {
                    if ("or".Equals(word, StringComparison.OrdinalIgnoreCase))
                    {
                        andWithPrevious = 0;
                    }
                    else
                    {
                        if ("nocase".Equals(word, StringComparison.OrdinalIgnoreCase))
                        {
                            noCase = 1;
                        }
                        else
                        {
                            CFindRule.ho();
                            // The rule ignores case if the caller asked for it for all rules or if
                            // a nocase keyword came just before this word.
                            this.add(new CFindRule(this.pFindRules, word, andWithPrevious != 0, aNoCase || noCase != 0));
                            andWithPrevious = 0;
                            noCase = 0;
                        }
                    }
                }
            }
        }
        [LineNumberTable((ushort)193)]
        public virtual int getLengthOfDescr()
        {
            // Initial capacity for the builder in toStringDescr, not a limit; a longer description
            // grows the builder.
            return 256;
        }
        [LineNumberTable((ushort)265), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string toStringDescr()
        {
            return this.addDescrInSB(new StringBuilder(getLengthOfDescr())).toString();
        }
        [HideFromJava]
        static CRules() => ArrayList.__n3f1040d18b54b1c2cd1e4b5e();
        // Deserialization constructor that passes the stored state to the base list.
        [HideFromJava]
        protected CRules(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
