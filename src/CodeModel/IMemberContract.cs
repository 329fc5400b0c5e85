/*
 * Abstract class implementing IMember in two layers. The member-specific properties, from FullName
 * and the visibility values to the Is and Could flags, have concrete getters that each throw
 * NotImplementedException, while the members in the To Own region are abstract. The abstract
 * members cover the code-element data (name, parent code base, third-party flag, source
 * declarations) and the usage queries, so a concrete subclass must implement them. The concrete
 * getters are not virtual, so reading one through this type always throws, whatever the subclass.
 */
using System.Collections.Generic;

namespace ObveVio.CodeModel
{
    internal abstract class IMemberContract : IMember
    {
        public string FullName
        {
            get { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// Visibility and OptimalVisibility share the Visibility type, but both throw here, so the
        /// two cannot be compared through this class.
        /// </summary>
        public Visibility Visibility
        {
            get { throw new System.NotImplementedException(); }
        }

        public Visibility OptimalVisibility
        {
            get { throw new System.NotImplementedException(); }
        }

        public IType ParentType
        {
            get { throw new System.NotImplementedException(); }
        }

        public IPackage ParentPackage
        {
            get { throw new System.NotImplementedException(); }
        }

        public IProject ParentProject
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool IsPubliclyVisible
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool IsMethod
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool IsField
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool IsType
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool IsPublic
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool IsPrivate
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool IsInternal
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool IsProtected
        {
            get { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// IsProtectedAndInternal and IsProtectedOrInternal are separate flags, matching the two
        /// combined accessibilities that mix protected with internal.
        /// </summary>
        public bool IsProtectedAndInternal
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool IsProtectedOrInternal
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool IsStatic
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool IsSpecialName
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool IsGeneratedByCompiler
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool IsObsolete
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool ShouldBePublic
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool CouldBeInternal
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool CouldBeInternalProtected
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool CouldBeProtected
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool CouldBePrivate
        {
            get { throw new System.NotImplementedException(); }
        }

        #region To Own

        /// <summary>
        /// Name is abstract here, whereas CodeElementContract declares the same Name with a
        /// throwing getter.
        /// </summary>
        public abstract string Name { get; }

        public abstract ICodeBase ParentCodeBase { get; }

        public abstract bool IsThirdParty { get; }

        public abstract bool SourceFileDeclAvailable { get; }

        public abstract IEnumerable<ISourceFileLine> SourceDecls { get; }

        public abstract bool HasAnnotation(IType annotationClass);

        /// <summary>
        /// IsUsedBy takes any code element as the user, and the four methods that follow narrow the
        /// user to a project, package, type or method.
        /// </summary>
        public abstract bool IsUsedBy(ICodeElement codeElementUser);

        public abstract bool IsUsedByProject(IProject assemblyUser);

        public abstract bool IsUsedByPackage(IPackage namespaceUser);

        public abstract bool IsUsedByType(IType typeUser);

        public abstract bool IsUsedByMethod(IMethod methodUser);

        #endregion
    }
}
