namespace ObveVio.Project {
    /// <summary>
    /// Exception thrown when an error occur during the update of the user project
    /// </summary>
    public sealed class ProjectException : System.ApplicationException {

        /// <summary>
        /// Creates a new instance of <see cref="ProjectException"/> with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public ProjectException(string message)
            : base(message) {
        }
    }
}
