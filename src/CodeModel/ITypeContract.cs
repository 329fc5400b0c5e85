/*
 * Supplies an abstract base for the IType interface that is split in two. The dependency, nesting,
 * member, inheritance, metric and kind members from TypesUsed through IsType have concrete bodies
 * that throw NotImplementedException when read or called. Every member from Name onwards is
 * abstract and has to be supplied by a subclass. No fields are kept and no member calls another,
 * so instances carry no state and there is no required order of calls.
 */
namespace ObveVio.CodeModel
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The concrete members below are not virtual, so a subclass cannot override them. If a
    /// subclass hides one with new, calls made through IType still reach the body here unless that
    /// subclass also lists IType in its own base list.
    /// </summary>
    internal abstract class ITypeContract : IType
    {
        /// <summary>
        /// Each concrete property in this first block has only a getter and no backing field, so a
        /// subclass has no setter or field through which to supply a value.
        /// </summary>
        public IEnumerable<IType> TypesUsed
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public IEnumerable<IType> TypesUsingMe
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        /// <summary>
        /// This bool? and the many ushort?, uint? and float? members further down let an IType
        /// implementation return null instead of a value. No body in this class ever reaches a
        /// return, though.
        /// </summary>
        public Nullable<bool> ContainsMethodDependencyCycle
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public IEnumerable<IType> DirectNestedTypes
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public IEnumerable<IType> NestedTypes
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public IEnumerable<IMethod> Constructors
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public IEnumerable<IMethod> Methods
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public IEnumerable<IMethod> MethodsAndContructors
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public IEnumerable<IField> Fields
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public IEnumerable<IMember> Members
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public IMethod ClassConstructor
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public IEnumerable<IMethod> StaticMethods
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public IEnumerable<IField> StaticFields
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public IEnumerable<IMember> StaticMembers
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public IEnumerable<IMethod> InstanceMethods
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public IEnumerable<IMethod> InstanceMethodsAndContructors
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public IEnumerable<IField> InstanceFields
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public IEnumerable<IMember> InstanceMembers
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public IType BaseClass
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public IEnumerable<IType> BaseClasses
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        /// <summary>
        /// The throw comes before the argument is inspected, so a null baseClass produces
        /// NotImplementedException, not ArgumentNullException. Implement behaves the same way.
        /// </summary>
        public bool DeriveFrom(IType baseClass)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Unlike DeriveFrom, this returns a nullable count, so an implementation can answer with
        /// null rather than false.
        /// </summary>
        public Nullable<ushort> DepthOfDeriveFrom(IType baseClass)
        {
            throw new NotImplementedException();
        }
        public IEnumerable<IType> DirectDerivedTypes
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public IEnumerable<IType> DerivedTypes
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        /// <summary>
        /// The @ prefix lets the C# keyword interface be used as the parameter name. Callers that
        /// pass the argument by name write it as interface.
        /// </summary>
        public bool Implement(IType @interface)
        {
            throw new NotImplementedException();
        }
        public IEnumerable<IType> InterfacesImplemented
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public IEnumerable<IType> TypesThatImplementMe
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public Nullable<uint> CyclomaticComplexity
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public Nullable<uint> BCCyclomaticComplexity
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public Nullable<ushort> NbMethods
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public Nullable<ushort> NbFields
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public Nullable<ushort> SizeOfInst
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public Nullable<ushort> DepthOfInheritance
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public Nullable<ushort> NbChildren
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        /// <summary>
        /// This count is a plain ushort rather than a Nullable like the counts around it, so no
        /// IType implementation can report the absence of a value here.
        /// </summary>
        public ushort NbInterfacesImplemented
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public Nullable<uint> NbTypesUsed
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        /// <summary>
        /// Like NbInterfacesImplemented, this is non-nullable, whereas NbTypesUsed just above is
        /// uint?.
        /// </summary>
        public uint NbTypesUsingMe
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public Nullable<ushort> ABT
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public Nullable<float> Rank
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public Nullable<float> LCOM
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public Nullable<float> LCOMHS
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public bool IsGeneric
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public bool IsAbstract
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public bool IsClass
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public bool IsStructure
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public bool IsEnumeration
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public bool IsInterface
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public bool IsDelegate
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public bool IsExceptionClass
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public bool IsAnnotationClass
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public bool IsFinal
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public bool IsNested
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public bool IsSerializable
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public bool IsUsingBoxing
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public bool IsUsingUnboxing
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public bool IsUsingPointers
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public bool IsUsingPinning
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public bool HasFinalizer
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public bool IsImmutable
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public Visibility Visibility
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public Visibility OptimalVisibility
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public bool IsMethod
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public bool IsField
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public bool IsType
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        /// <summary>
        /// From here to the end every member is abstract, so a concrete subclass must override each
        /// one or it will not compile. This class places no range or null checks on what those
        /// overrides return.
        /// </summary>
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
        public abstract bool SourceFileDeclAvailable
        {
            get;
        }
        public abstract IEnumerable<ISourceFileLine> SourceDecls
        {
            get;
        }
        public abstract string FullName
        {
            get;
        }
        public abstract IType ParentType
        {
            get;
        }
        public abstract IPackage ParentPackage
        {
            get;
        }
        public abstract IProject ParentProject
        {
            get;
        }
        public abstract bool IsPubliclyVisible
        {
            get;
        }
        public abstract bool IsPublic
        {
            get;
        }
        public abstract bool IsPrivate
        {
            get;
        }
        public abstract bool IsInternal
        {
            get;
        }
        public abstract bool IsProtected
        {
            get;
        }
        public abstract bool IsProtectedAndInternal
        {
            get;
        }
        public abstract bool IsProtectedOrInternal
        {
            get;
        }
        public abstract bool IsStatic
        {
            get;
        }
        public abstract bool IsSpecialName
        {
            get;
        }
        public abstract bool IsGeneratedByCompiler
        {
            get;
        }
        public abstract bool IsObsolete
        {
            get;
        }
        public abstract bool ShouldBePublic
        {
            get;
        }
        public abstract bool CouldBeInternal
        {
            get;
        }
        public abstract bool CouldBeInternalProtected
        {
            get;
        }
        public abstract bool CouldBeProtected
        {
            get;
        }
        public abstract bool CouldBePrivate
        {
            get;
        }
        public abstract Nullable<uint> NbBCInstructions
        {
            get;
        }
        public abstract Nullable<uint> NbLinesOfCode
        {
            get;
        }
        public abstract Nullable<uint> NbLinesOfComment
        {
            get;
        }
        /// <summary>
        /// Both percentage properties are byte?, which holds values from 0 to 255. Nothing in this
        /// class narrows that range further.
        /// </summary>
        public abstract Nullable<byte> PercentageComment
        {
            get;
        }
        public abstract Nullable<byte> PercentageCoverage
        {
            get;
        }
        public abstract Nullable<uint> NbLinesOfCodeCovered
        {
            get;
        }
        public abstract Nullable<uint> NbLinesOfCodeNotCovered
        {
            get;
        }
        /// <summary>
        /// Each query below takes the element to test as its only argument. Null handling and the
        /// meaning of a match are left entirely to the overriding class.
        /// </summary>
        public abstract bool IsUsing(ICodeElement codeElementUsed);
        public abstract bool IsUsingProject(IProject assemblyUsed);
        public abstract bool IsUsingPackage(IPackage namespaceUsed);
        public abstract bool IsUsingType(IType typeUsed);
        public abstract bool IsUsingMethod(IMethod methodUsed);
        public abstract bool IsUsingField(IField fieldUsed);
        public abstract bool HasAnnotation(IType annotationClass);
        /// <summary>
        /// These IsUsedBy methods are the reverse-direction counterparts of the IsUsing group
        /// above. Being abstract, each one is implemented on its own, and this class does not tie
        /// the two directions together.
        /// </summary>
        public abstract bool IsUsedBy(ICodeElement codeElementUser);
        public abstract bool IsUsedByProject(IProject assemblyUser);
        public abstract bool IsUsedByPackage(IPackage namespaceUser);
        public abstract bool IsUsedByType(IType typeUser);
        public abstract bool IsUsedByMethod(IMethod methodUser);
        public abstract bool IsExcludedFromCoverage
        {
            get;
        }
        public abstract Nullable<ushort> Level
        {
            get;
        }
        /// <summary>
        /// UniqueID is a plain int with no check on uniqueness or range at this level.
        /// </summary>
        public abstract int UniqueID
        {
            get;
        }
        public abstract string SimpleName
        {
            get;
        }
    }
}
