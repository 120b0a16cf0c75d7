/*
 * Keeps the history of tries made for a pool request, together with a count for each reason
 * returned by getWhy. addTry appends a try to the list and raises the count for its reason.
 * getCountRetry, getLastTry and toString read the list, and getMostPresentErr reads the counts.
 */
namespace com.lornetro.x3.comm.client.lornetro.pool
{
    using java.lang;
    using java.util;
    using SignatureAttribute = IKVM.Attributes.SignatureAttribute;
    using LineNumberTableAttribute = IKVM.Attributes.LineNumberTableAttribute;

    public class CPoolRequestTries : java.lang.Object
    {
        [Signature("Ljava/util/List<Lcom/lornetro/x3/comm/client/lornetro/pool/CPoolRequestTry;>;")]
        private List pListTry;

        /// <summary>
        /// Maps each reason to the number of tries that gave it; addTry keeps it in step with
        /// pListTry.
        /// </summary>
        [Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/Integer;>;")]
        private Map pErrCount;

        [LineNumberTable(new byte[]
			{
				159, 139, 98, 233, 69, 236, 69
			})]
        public CPoolRequestTries()
        {
            pListTry = new ArrayList();
            pErrCount = new HashMap();
        }

        [Signature("()Ljava/util/List<Lcom/lornetro/x3/comm/client/lornetro/pool/CPoolRequestTry;>;")]
        [LineNumberTable(45)]
        public virtual List getListTry()
        {
            return pListTry;
        }

        [LineNumberTable(new byte[]
			{
				159, 135, 130, 142, 116, 155, 191, 22
			})]
        public virtual void addTry(CPoolRequestTry aTry)
        {
            pListTry.add(aTry);
            // Example: adding tries with reasons "a", "a" and "b" leaves the counts at a=2 and
            // b=1.
            if (pErrCount.get(aTry.getWhy()) == null)
            {
                pErrCount.put(aTry.getWhy(), Integer.valueOf(1));
            }
            else
            {
                pErrCount.put(aTry.getWhy(), Integer.valueOf(((Integer)pErrCount.get(aTry.getWhy())).intValue() + 1));
            }
        }

        [LineNumberTable(new byte[]
			{
				159, 121, 130, 103, 99, 127, 2, 127, 28, 99
			})]
        public override string toString()
        {
            string wStack = "";
            int wStep = 1;
            for (Iterator iterator = pListTry.iterator(); iterator.hasNext();)
            {
                CPoolRequestTry wCPoolRequestTry = (CPoolRequestTry)iterator.next();
                int oldIdx = wStep;
                wStep++;
                // Each entry is prepended, so the newest try comes first: tries A then B give "\n2
                // B\n1 A".
                wStack = new StringBuilder().append("\n").append(oldIdx).append(" ").append(wCPoolRequestTry.toString()).append(wStack).toString();
            }
            return wStack;
        }

        [LineNumberTable(53)]
        public virtual int getCountRetry()
        {
            return pListTry.size();
        }

        [LineNumberTable(57)]
        public virtual CPoolRequestTry getLastTry()
        {
            List list = pListTry;
            // Needs at least one try; with an empty list the index is -1 and List.get throws.
            return (CPoolRequestTry)list.get(list.size() - 1);
        }

        [LineNumberTable(new byte[]
			{
				159, 126, 162, 124, 99, 99, 127, 7, 122, 120,
				131, 99, 131
			})]
        public virtual string getMostPresentErr()
        {
            if (pErrCount != null && !pErrCount.isEmpty())
            {
                string wErrMostValue = null;
                int wErrCounter = 0;
                for (Iterator iterator = pErrCount.keySet().iterator(); iterator.hasNext();)
                {
                    string wStrkey = (string)iterator.next();
                    // The strict comparison keeps the first key reached on a tie, and HashMap
                    // iteration order is unspecified, so a tie can return either reason.
                    if (((Integer)pErrCount.get(wStrkey)).intValue() > wErrCounter)
                    {
                        wErrCounter = ((Integer)pErrCount.get(wStrkey)).intValue();
                        wErrMostValue = wStrkey;
                    }
                }
                return wErrMostValue;
            }
            // Empty counts give null.
            return null;
        }
    }
}
