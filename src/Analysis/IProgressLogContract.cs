/*
 * Abstract internal implementation of IProgressLog whose EstimatedPercentageDone and Description
 * getters both throw NotImplementedException, holding no state of its own.
 */
namespace ObveVio.Analysis {

    internal abstract class IProgressLogContract : IProgressLog {

        #region IProgressLog Members

        public byte EstimatedPercentageDone {
            get { throw new System.NotImplementedException(); }
        }

        public string Description {
            get { throw new System.NotImplementedException(); }
        }

        #endregion
    }
}
