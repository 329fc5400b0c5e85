/*
 * Implements IProject as an internal abstract class that splits its members into two groups. Name,
 * ParentCodeBase, IsThirdParty, the source declaration members, the line and coverage counts,
 * NbBCInstructions, HasAnnotation, every IsUsedBy and IsUsing query, IsExcludedFromCoverage, Level
 * and UniqueID are abstract, so a concrete subclass must supply them. FilePath, the four child
 * collections, the package dependency members, the type, method, field and package counts and the
 * five float metrics have bodies that throw NotImplementedException when read. There are no
 * fields, so members share no state and need no call order.
 */
using System;
using System.Collections.Generic;
using ObveVio.Path;

namespace ObveVio.CodeModel
{
    internal abstract class IProjectContract:IProject
    {
        #region IProject Members


        public abstract string Name
        {
            get;
        }
        public abstract ICodeBase ParentCodeBase
        {
            get;
        }
        public abstract bool IsThirdParty
        {
            get;
        }
        /// <summary>
        /// FilePath is not abstract: reading it on any subclass throws, and because it is not
        /// virtual a subclass cannot override it.
        /// </summary>
        public IAbsoluteFilePath FilePath
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public abstract bool SourceFileDeclAvailable
        {
            get;
        }
        public abstract IEnumerable<ISourceFileLine> SourceDecls
        {
            get;
        }
        /// <summary>
        /// ChildPackages, ChildTypes, ChildMethods and ChildFields all throw on read, so
        /// enumerating the project's contents through these members fails.
        /// </summary>
        public IEnumerable<IPackage> ChildPackages
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public IEnumerable<IType> ChildTypes
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public IEnumerable<IMethod> ChildMethods
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public IEnumerable<IField> ChildFields
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public abstract bool HasAnnotation(IType annotationClass);
        public bool? ContainsPackageDependencyCycle
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        /// <summary>
        /// The counts from here to NbLinesOfCodeNotCovered are abstract and nullable, so a subclass
        /// may return null instead of a number.
        /// </summary>
        public abstract uint? NbBCInstructions
        {
            get;
        }
        public abstract uint? NbLinesOfCode
        {
            get;
        }
        public abstract uint? NbLinesOfComment
        {
            get;
        }
        /// <summary>
        /// PercentageComment and PercentageCoverage use byte?, whose range of 0 to 255 holds any
        /// percentage from 0 to 100.
        /// </summary>
        public abstract byte? PercentageComment
        {
            get;
        }
        public abstract byte? PercentageCoverage
        {
            get;
        }
        public abstract uint? NbLinesOfCodeCovered
        {
            get;
        }
        public abstract uint? NbLinesOfCodeNotCovered
        {
            get;
        }
        public IEnumerable<IProject> PackagesUsed
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public IEnumerable<IProject> PackagesUsingMe
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        /// <summary>
        /// NbPackages is a ushort?, which caps a count at 65535, while NbMethods, NbFields and
        /// NbTypes are uint?; all four throw here.
        /// </summary>
        public uint? NbMethods
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public uint? NbFields
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public uint? NbTypes
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public ushort? NbPackages
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        /// <summary>
        /// The five float? metrics, from Abstractness to RelationalCohesion, all throw
        /// NotImplementedException on read.
        /// </summary>
        public float? Abstractness
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public float? Instability
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public float? DistFromMainSeq
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public float? NormDistFromMainSeq
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public float? RelationalCohesion
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public uint? NbTypesUsingMe
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public uint? NbTypesUsed
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        /// <summary>
        /// The IsUsedBy and IsUsing families are abstract. Each takes one code element of the named
        /// kind and returns a plain bool, so a subclass must choose its own answer for a null
        /// argument.
        /// </summary>
        public abstract bool IsUsedBy(ICodeElement codeElementUser);
        public abstract bool IsUsedByProject(IProject projectUser);
        public abstract bool IsUsedByPackage(IPackage packageUser);
        public abstract bool IsUsedByType(IType typeUser);
        public abstract bool IsUsedByMethod(IMethod methodUser);
        public abstract bool IsUsing(ICodeElement codeElementUsed);
        public abstract bool IsUsingProject(IProject projectUsed);
        public abstract bool IsUsingPackage(IPackage packageUsed);
        public abstract bool IsUsingType(IType typeUsed);
        public abstract bool IsUsingMethod(IMethod methodUsed);
        public abstract bool IsUsingField(IField fieldUsed);
        public abstract bool IsExcludedFromCoverage
        {
            get;
        }
        /// <summary>
        /// Level is nullable, while UniqueID is a plain int, so every subclass must return an
        /// identifier value.
        /// </summary>
        public abstract ushort? Level
        {
            get;
        }
        public abstract int UniqueID
        {
            get;
        }

        #endregion
    }
}
