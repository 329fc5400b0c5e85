/*
 * Implements ISimpleNamed as an internal abstract class. Name, ParentCodeBase, IsThirdParty,
 * SourceFileDeclAvailable and SourceDecls are abstract for subclasses to supply, while SimpleName
 * has a body that throws NotImplementedException on every read.
 */
using System;
using System.Collections.Generic;

namespace ObveVio.CodeModel
{
    internal abstract class ISimpleNamedContract :ISimpleNamed
    {
        #region ISimpleNamed Members
        public abstract String Name
        {
            get;
        }

        public String SimpleName
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        #endregion

        #region ICodeElement Members

        public abstract ICodeBase ParentCodeBase
        {
            get;
        }

        public abstract bool IsThirdParty
        {
            get;
        }

        public abstract bool SourceFileDeclAvailable
        {
            get;
        }

        public abstract IEnumerable<ISourceFileLine> SourceDecls
        {
            get;
        }
        #endregion
    }
}
