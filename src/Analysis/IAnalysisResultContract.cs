namespace ObveVio.Analysis
{
    using System;
    using System.Diagnostics.Contracts;
    using ObveVio.CodeModel;
    using ObveVio.CodeQuery;

    /// <summary>
    /// AnalysisResult's contract class.
    /// </summary>
    internal abstract class IAnalysisResultContract : IAnalysisResult
    {
        #region IAnalysisResult Members

        /// <summary>
        /// See base class.
        /// </summary>
        public IAnalysisResultRef AnalysisResultRef { get { throw new NotImplementedException(); } }

        /// <summary>
        /// See base class.
        /// </summary>
        public ICodeBase CodeBase { get { throw new NotImplementedException(); } }

        /// <summary>
        /// See base class.
        /// </summary>
        public IGroupOfGroups QueriesExtractedFromCode { get { throw new NotImplementedException(); } }

        #endregion
    }
}
