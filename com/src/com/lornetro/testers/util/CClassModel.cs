/*
 * Holds an id and a tracer, and describes itself by its id label, either into a StringBuilder or
 * into a CTraceBuffer.
 */
using com.lornetro.util;
using com.lornetro.tracecli;
using java.lang;

namespace com.lornetro.testers.util
{
public class CClassModel : IDescriber, ITraceDescriber
   {
   //{Properties
   private const string LABEL_ID          = "Id";
   
   internal string   pId     = null;
   internal ITracer  pTracer = null;
   //}Properties
   
   public virtual int getLengthOfDescr()     //{
      {
      // Capacity estimate for toStringDescr: 16 with no id, otherwise 16 plus the id length, so id
      // "abc" gives 19.
      return (pId == null) ? 16 : 16 + pId.Length;
      }
   public virtual StringBuilder addDescrInSB(StringBuilder aSB)     //{
      {
      CStringFacilities.addInStringDescr(aSB, LABEL_ID, pId);
      return aSB;
      }
   public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)     //{
      {
      aTB.appendDescr(LABEL_ID, new string[] { pId });
      return aTB;
      }
   
   internal CClassModel(ITracer aTracer, string aId)     //{
      {
      pTracer  = aTracer;
      pId      = aId;
      }
      internal virtual string getId() {return pId;}
      /// <summary>
      /// Sizes the builder with getLengthOfDescr so a subclass override of either method stays
      /// consistent.
      /// </summary>
      public virtual string toStringDescr()                 {return addDescrInSB(new StringBuilder(getLengthOfDescr())).toString();}
   }
}
