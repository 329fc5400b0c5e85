/*
 * Two abstract classes: one implements the generic ICodeNode<T>, and the other implements
 * ICodeElement. Every property getter in both classes throws NotImplementedException.
 */
namespace ObveVio.CodeModel
{
    /// <summary>
    /// The constraint T : ICodeNode&lt;T&gt; means the type argument must itself be a node of the
    /// same kind.
    /// </summary>
    internal abstract class ICodeNodeContract<T> : ICodeNode<T> where T : ICodeNode<T>
    {
        public int UniqueID
        {
            get { throw new System.NotImplementedException(); }
        }
    }

    internal abstract class CodeElementContract : ICodeElement
    {
        public string Name
        {
            get { throw new System.NotImplementedException(); }
        }

        public ICodeBase ParentCodeBase
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool IsThirdParty
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool SourceFileDeclAvailable
        {
            get { throw new System.NotImplementedException(); }
        }

        public System.Collections.Generic.IEnumerable<ISourceFileLine> SourceDecls
        {
            get { throw new System.NotImplementedException(); }
        }
    }
}
