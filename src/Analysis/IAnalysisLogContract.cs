/*
 * Abstract internal implementation of IAnalysisLog whose Category and Description getters both
 * throw NotImplementedException; it holds no state and returns no values.
 */
namespace ObveVio.Analysis {

    internal abstract class IAnalysisLogContract : IAnalysisLog {

        #region IAnalysisLog Members

        public AnalysisLogCategory Category {
            get { throw new System.NotImplementedException(); }
        }

        public string Description {
            get { throw new System.NotImplementedException(); }
        }

        #endregion
    }
}
