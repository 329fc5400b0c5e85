namespace ObveVio.CodeModel
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;

    /// <summary>
    /// Stands in for IUsed so IUsed itself can carry no implementation; the abstract properties
    /// leave values to subclasses, and every IsUsedBy query throws rather than answer.
    /// </summary>
    internal abstract class IUsedContract : IUsed
    {
        #region IUsed members

        /// <summary>
        /// See base class.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// See base class.
        /// </summary>
        public abstract ICodeBase ParentCodeBase { get; }

        /// <summary>
        /// See base class.
        /// </summary>
        public abstract bool IsThirdParty { get; }

        /// <summary>
        /// See base class.
        /// </summary>
        public abstract bool SourceFileDeclAvailable { get; }

        /// <summary>
        /// See base class.
        /// </summary>
        public abstract IEnumerable<ISourceFileLine> SourceDecls { get; }

        /// <summary>
        /// See base class.
        /// </summary>
        public bool IsUsedBy(ICodeElement codeElementUser)
        {
            // Throws on every argument, null included, so no caller can learn a usage relation
            // from this class.
            throw new NotImplementedException();
        }


        /// <summary>
        /// See base class.
        /// </summary>
        public bool IsUsedByProject(IProject assemblyUser)
        {
            // The parameter is named for an assembly but typed IProject; the name is kept as is.
            throw new NotImplementedException();
        }

        /// <summary>
        /// See base class.
        /// </summary>
        public bool IsUsedByPackage(IPackage namespaceUser)
        {
            // The parameter is named for a namespace but typed IPackage; the name is kept as is.
            throw new NotImplementedException();
        }

        /// <summary>
        /// See base class.
        /// </summary>
        public bool IsUsedByType(IType typeUser)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// See base class.
        /// </summary>
        public bool IsUsedByMethod(IMethod methodUser)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
