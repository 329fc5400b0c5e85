namespace ObveVio.Analysis {
    /// <summary>
    /// Exception thrown when an error occur during the analysis of the user application
    /// </summary>
    public sealed class AnalysisException : System.ApplicationException {

        /// <summary>
        /// Creates a new instance of <see cref="AnalysisException"/> with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public AnalysisException(string message)
            : base(message) {
        }

        /// <summary>
        ///Creates a new instance of System.Exception which takes another exception as a parameter 
        ///so that it can wrap the original exception with more details.
        /// </summary>
        /// <param name="innerException"></param>
        public AnalysisException(System.Exception innerException)
            : base(innerException == null ? "" : innerException.Message, innerException) {
        }
    }
}
