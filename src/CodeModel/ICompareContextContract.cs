namespace ObveVio.CodeModel
{
    using System;
    using System.Diagnostics.Contracts;

    /// <summary>
    /// CompareContext's contract class.
    /// </summary>
    internal abstract class ICompareContextContract : ICompareContext
    {
        #region ICompareContext Members
        
        /// <summary>
        /// See base class.
        /// </summary>
        public ICodeBase NewerCodeBase { get { throw new NotImplementedException(); } }

        /// <summary>
        /// See base class.
        /// </summary>
        public ICodeBase OlderCodeBase { get { throw new NotImplementedException(); } }

        /// <summary>
        /// See base class.
        /// </summary>
        public T NewerVersion<T>(ICodeNode<T> codeNode) where T : class, ICodeNode<T>
        {
            // Requires T to be a reference type, unlike the IsIn and WasChanged queries below, so
            // a missing newer node could come back as null; here it throws for any input instead.
            throw new NotImplementedException();
        }

        /// <summary>
        /// See base class.
        /// </summary>
        public T OlderVersion<T>(ICodeNode<T> codeNode) where T : class, ICodeNode<T>
        {
            // Carries the same class constraint as NewerVersion, so the two can only be swapped
            // for reference-type nodes.
            throw new NotImplementedException();
        }

        /// <summary>
        /// See base class.
        /// </summary>
        public bool IsInNewerBuild<T>(ICodeNode<T> codeNode) where T : ICodeNode<T>
        {
            // Accepts value-type T as well, since the answer is a bool and needs no null; throws
            // for every node.
            throw new NotImplementedException();
        }

        /// <summary>
        /// See base class.
        /// </summary>
        public bool IsInOlderBuild<T>(ICodeNode<T> codeNode) where T : ICodeNode<T>
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// See base class.
        /// </summary>
        public bool IsPresentInBothBuilds<T>(ICodeNode<T> codeNode) where T : ICodeNode<T>
        {
            // Asks about both builds at once, so a node's presence can't be inferred here from
            // IsInNewerBuild and IsInOlderBuild either, as both throw.
            throw new NotImplementedException();
        }

        /// <summary>
        /// See base class.
        /// </summary>
        public bool WasChanged<T>(ICodeNode<T> codeNode) where T : ICodeNode<T>
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// See base class.
        /// </summary>
        public bool WasAdded(ICodeElement codeElement)
        {
            // Takes any ICodeElement rather than a typed ICodeNode, so no matching node from the
            // other build is looked up; throws for every element.
            throw new NotImplementedException();
        }

        /// <summary>
        /// See base class.
        /// </summary>
        public bool WasRemoved(ICodeElement codeElement)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// See base class.
        /// </summary>
        public bool IsUsedRecently(ICodeElement codeElement)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// See base class.
        /// </summary>
        public bool IsNotUsedAnymore(ICodeElement codeElement)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// See base class.
        /// </summary>
        public bool CodeWasChanged(ICodeContainer codeContainer)
        {
            // Code and comment changes are split across two calls on ICodeContainer, and both
            // throw regardless of input.
            throw new NotImplementedException();
        }

        /// <summary>
        /// See base class.
        /// </summary>
        public bool CommentsWereChanged(ICodeContainer codeContainer)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// See base class.
        /// </summary>
        public bool VisibilityWasChanged(IMember member)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// See base class.
        /// </summary>
        public bool BecameObsolete(IMember member)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// See base class.
        /// </summary>
        public bool IsUsedDifferently(ICodeElementParent codeElementParent)
        {
            // Takes an ICodeElementParent, narrower than the ICodeElement taken by IsUsedRecently
            // and IsNotUsedAnymore; throws for every parent.
            throw new NotImplementedException();
        }
        #endregion
    }
}
