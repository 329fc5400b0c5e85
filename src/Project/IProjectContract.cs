/*
 * Abstract class implementing IProject whose members expose a project's settings as separate
 * sub-objects: properties, code to analyze, report, two baselines, coverage, disabled warnings,
 * source-file rebasing and code queries. Every getter and GetProjectRef throws
 * NotImplementedException, and the class keeps no state apart from the event.
 */
using System;

using ObveVio.CodeModel;

namespace ObveVio.Project
{
    internal abstract class IProjectContract : IProject
    {
        #region Project properties

        public IProjectProperties Properties
        {
            get { throw new System.NotImplementedException(); }
        }

        #endregion

        public IProjectCodeToAnalyze CodeToAnalyze
        {
            get { throw new System.NotImplementedException(); }
        }

        public IProjectReport Report
        {
            get { throw new System.NotImplementedException(); }
        }

        #region BaselineDuringAnalysis

        /// <summary>
        /// The two baselines are exposed separately, one for analysis and one for the UI, and both
        /// have the type IProjectBaseline.
        /// </summary>
        public IProjectBaseline BaselineDuringAnalysis
        {
            get { throw new System.NotImplementedException(); }
        }

        #endregion

        #region BaselineInUI        

        public IProjectBaseline BaselineInUI
        {
            get { throw new System.NotImplementedException(); }
        }

        #endregion                

        #region Coverage

        public IProjectCoverage Coverage
        {
            get { throw new System.NotImplementedException(); }
        }

        #endregion

        #region DisabledWarnings

        public IProjectDisabledWarnings DisabledWarnings
        {
            get { throw new System.NotImplementedException(); }
        }

        #endregion

        #region SourceFilesRebasing

        public IProjectSourceFilesRebasing SourceFilesRebasing
        {
            get { throw new System.NotImplementedException(); }
        }

        #endregion
        
        #region AdvancedCodeQueries

        public IProjectCodeQueries CodeQueries
        {
            get { throw new System.NotImplementedException(); }
        }

        #endregion

        /// <summary>
        /// Takes the time the project was last touched and is declared to return an IProjectRef,
        /// but here it throws.
        /// </summary>
        public IProjectRef GetProjectRef(DateTime dateLastTouched)
        {
            throw new System.NotImplementedException();
        }

        #region Observers        

        /// <summary>
        /// This is a field-like event, so subscribers are called with the IProject and a
        /// ProjectSettings value.
        /// </summary>
        public event Action<IProject, ProjectSettings> SettingsChanged;

        #endregion
    }
}
