/*
 * Gives IAnalysisResultRef an internal abstract implementation in which every member, the four
 * Load overloads and the five read-only properties, throws NotImplementedException when called.
 * Nothing is stored, so members share no state and need no call order. The bodies are not virtual,
 * so a subclass inherits them as they are and cannot override them.
 */
using System;
using ObveVio.CodeQuery;
using ObveVio.Project;
using ObveVio.Path;

namespace ObveVio.Analysis
{
    internal abstract class IAnalysisResultRefContract : IAnalysisResultRef
    {

        #region IAnalysisResultRef Members

        public IAnalysisResult Load()
        {
            throw new NotImplementedException();
        }

        public IAnalysisResult Load(IController controller)
        {
            throw new NotImplementedException();
        }

        public IAnalysisResult Load(Action<IProgressLog> progressLogHandler)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Takes both a controller and a progress-log callback, but neither is read before the
        /// exception is thrown.
        /// </summary>
        public IAnalysisResult Load(IController controller, Action<IProgressLog> progressLogHandler)
        {
            throw new NotImplementedException();
        }

        public IProject Project
        {
            get
            {
                throw new NotImplementedException();
            }
        }

       
        public DateTime Date
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public IAbsoluteFilePath AnalysisResultFilePath
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public IAbsoluteFilePath ReportFilePath
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool IsHistoric
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        #endregion
    }
}
