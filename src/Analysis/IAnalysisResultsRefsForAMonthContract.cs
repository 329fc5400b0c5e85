/*
 * Abstract class implementing IAnalysisResultsRefsForAMonth whose two getters, MonthDate and
 * AnalysisResultRefs, each throw NotImplementedException when read.
 */
using System;
using System.Collections.Generic;

namespace ObveVio.Analysis
{
    internal abstract class IAnalysisResultsRefsForAMonthContract : IAnalysisResultsRefsForAMonth
    {
        public DateTime MonthDate 
        {
            get { throw new NotImplementedException(); }
        }

        public ICollection<IAnalysisResultRef> AnalysisResultRefs
        {
            get { throw new NotImplementedException(); }
        }
    }
}
