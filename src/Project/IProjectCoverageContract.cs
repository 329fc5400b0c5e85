/*
 * Abstract class implementing IProjectCoverage: adding, removing and listing coverage file paths,
 * a CoverageFileMergeMode indexer keyed by file, the UncoverableAttribute setting and a text
 * description. Every accessor and method throws NotImplementedException.
 */
using System.Collections.Generic;
using ObveVio.Path;

namespace ObveVio.Project
{
    internal abstract class IProjectCoverageContract : IProjectCoverage
    {
        #region Coverage Files

        /// <summary>
        /// AddCoverageFile and RemoveCoverageFile both take an IFilePath and return a bool rather
        /// than void.
        /// </summary>
        public bool AddCoverageFile(IFilePath coverageFilePath)
        {
            throw new System.NotImplementedException();
        }

        public bool RemoveCoverageFile(IFilePath coverageFilePath)
        {
            throw new System.NotImplementedException();
        }

        public ICollection<IFilePath> CoverageFiles
        {
            get { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// This indexer is keyed by coverage file path and has both a getter and a setter, so a
        /// merge mode can be read or assigned for each file.
        /// </summary>
        public CoverageFileMergeMode this[IFilePath coverageFilePath]
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        #endregion

        #region UncoverableAttribute        

        public string UncoverableAttribute
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        #endregion

        public string GetCoverageDescription()
        {
            throw new System.NotImplementedException();
        }
    }
}
