/*
 * Abstract class implementing ICodeBase that splits the interface in two: the code-base members
 * Name, Application, ThirdParty and CoverageDataAvailable get concrete getters that throw
 * NotImplementedException, while the container, view and node members are declared abstract and
 * left to a subclass. Reading any concrete getter throws instead of returning a value, so only the
 * abstract members can produce results, and only through a derived type.
 */
using System;
using System.Collections.Generic;

using ObveVio.Analysis;

namespace ObveVio.CodeModel
{
    internal abstract class ICodeBaseContract : ICodeBase
    {
        #region CodeBase

        /// <summary>
        /// This getter is not virtual, so a subclass cannot override it, and reading Name through
        /// this type always throws.
        /// </summary>
        public string Name
        {
            get { throw new NotImplementedException(); }
        }

        public ICodeBaseView Application
        {
            get { throw new NotImplementedException(); }
        }

        public ICodeBaseView ThirdParty
        {
            get { throw new NotImplementedException(); }
        }

        public bool CoverageDataAvailable
        {
            get { throw new NotImplementedException(); }
        }

        #endregion

        #region CodeContainer

        /// <summary>
        /// From here on every member is abstract, so a concrete subclass must implement each one
        /// before it can be instantiated.
        /// </summary>
        public abstract ICodeBase CodeBase { get; }

        public abstract bool Contains(ICodeElement codeElement);

        #endregion

        #region CodeBaseView

        public abstract ICodeBaseView CreateSubView(Predicate<ICodeElement> predicate);

        public abstract IEnumerable<IProject> Projects { get; }

        public abstract IEnumerable<IPackage> Packages { get; }

        public abstract IEnumerable<IType> Types { get; }

        public abstract IEnumerable<IMethod> Methods { get; }

        public abstract IEnumerable<IField> Fields { get; }

        /// <summary>
        /// <see cref="ICodeBaseView.NbBCInstructions"/>
        /// </summary>
        public abstract uint? NbBCInstructions { get; }

        /// <summary>
        /// <see cref="ICodeBaseView.NbLinesOfCode"/>
        /// </summary>
        public abstract uint? NbLinesOfCode { get; }

        public abstract uint? NbLinesOfComment { get; }
        /// <summary>
        /// <see cref="ICodeBaseView.PercentageComment"/>
        /// </summary>
        public abstract byte? PercentageComment { get; }

        /// <summary>
        /// This is a nullable byte, like PercentageComment, so it can hold null as well as any
        /// value from 0 to 255.
        /// </summary>
        public abstract byte? PercentageCoverage { get; }

        /// <summary>
        /// <see cref="ICodeBaseView.NbLinesOfCodeCovered"/>
        /// </summary>
        public abstract uint? NbLinesOfCodeCovered { get; }

        /// <summary>
        /// <see cref="ICodeBaseView.NbLinesOfCodeNotCovered"/>
        /// </summary>
        public abstract uint? NbLinesOfCodeNotCovered {get;}

        #endregion
        
        #region ICodeNode

        /// <summary>
        /// UniqueID comes from ICodeNode and is left abstract here, whereas ICodeNodeContract gives
        /// the same property a throwing getter.
        /// </summary>
        public abstract int UniqueID { get; }

        #endregion
    }
}
