/*
 * Forwards formatted trace lines to an ITraceViewer, which also supplies the filter level and the
 * view switches. With no viewer every switch is off and the filter level is 0. Lines whose level
 * is above the filter level are dropped.
 */
using System;

namespace com.lornetro.trace
{
	
	public class CTraceMergerView:CTraceMerger
	{
		public CTraceMergerView(ITraceViewer aTraceViewer):base("VIEW")
		{
			pTraceViewer = null;
			pTraceViewer = aTraceViewer;
		}
		
		private ITraceViewer pTraceViewer;
		
		protected internal override int getFilterLevel()
		{
			
			if (pTraceViewer != null)
			{
				return pTraceViewer.getFilterLevel();
			}
			return 0;
		}
		protected internal override void  flushLine(CTraceLine aLine)
		{
			
			// A viewer filter level of 3 lets levels 0 to 3 through and drops 4 and above.
			if ((pTraceViewer != null) && (aLine.pLevel <= getFilterLevel()))
			{
				pTraceViewer.addLineColor(buildText(aLine), aLine.pColor, aLine.pNbLine);
			}
		}
		protected internal override void  flushText(CTraceLine aLine)
		{
			
			// With no viewer the filter level is 0 and setText lines have level 1, so this test
			// fails before the viewer is used.
			if (aLine.pLevel <= getFilterLevel())
			{
				pTraceViewer.setTextColor(buildText(aLine), aLine.pColor);
			}
		}
		protected internal override bool getViewObj()
		{
			
			if (pTraceViewer != null)
			{
				return pTraceViewer.getViewObj();
			}
			return false;
		}
		protected internal override bool getViewLevel()
		{
			
			if (pTraceViewer != null)
			{
				return pTraceViewer.getViewLevel();
			}
			return false;
		}
		protected internal override bool getViewName()
		{
			
			if (pTraceViewer != null)
			{
				return pTraceViewer.getViewName();
			}
			return false;
		}
		protected internal override bool getViewDelta()
		{
			
			if (pTraceViewer != null)
			{
				return pTraceViewer.getViewDelta();
			}
			return false;
		}
		override public String ToString()
		{
			
			System.Text.StringBuilder buf = new System.Text.StringBuilder();
			buf.Append(base.ToString());
			
			if (pTraceViewer != null)
			{
				buf.Append("TraceViewer=[").Append(pTraceViewer.ToString()).Append("],");
			}
			
			return buf.ToString();
		}
	}
}
