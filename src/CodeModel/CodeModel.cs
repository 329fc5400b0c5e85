/*
 * Declares a code model of get-only interfaces in which a code base holds projects, packages,
 * types, methods and fields. Each element is reachable from its parents and children and is linked
 * to others through use, inheritance, override and field-access relations. Shared interfaces carry
 * the common parts: ICodeElement for names and source locations, ICodeContainer for size and
 * coverage counts, IUsed and IUser for dependency tests, and IMember for visibility. Six
 * interfaces also extend ICodeNode of themselves, which is what ICompareContext needs to map an
 * element between an older and a newer code base.
 */
using System;
using System.Collections.Generic;

using ObveVio.Helpers;
using ObveVio.ReservedLowLevel;

#region root

namespace ObveVio.CodeModel
{
   /// <summary>
   /// Exposes one file path both as a typed IAbsoluteFilePath and as string parts: directory, name,
   /// name without extension and extension.
   /// </summary>
   public interface ISourceFile
   {
      ObveVio.Path.IAbsoluteFilePath FilePath { get; }
      string FilePathString { get; }
      string DirectoryPath { get; }
      string FileName { get; }
      string FileNameWithoutExtension { get; }
      string FileNameExtension { get; }
   }

   /// <summary>
   /// Pairs a file with a line, and Line is unsigned, so it cannot be negative.
   /// </summary>
   public interface ISourceFileLine
   {
      ISourceFile SourceFile { get; }
      uint Line { get; }
   }
}

#endregion

#region icodebase

namespace ObveVio.CodeModel
{
   /// <summary>
   /// The self-referencing constraint makes T the implementing interface itself, so
   /// ICompareContext's generic methods can take an IType and return an IType without casts.
   /// </summary>
   public interface ICodeNode<T> where T : ICodeNode<T>
   {
      int UniqueID { get; }
   }
}

namespace ObveVio.CodeModel
{
   /// <summary>
   /// The base of every model element; IsThirdParty is the flag that ExceptThirdParty filters on.
   /// </summary>
   public interface ICodeElement
   {
      string Name { get; }
      ICodeBase ParentCodeBase { get; }
      bool IsThirdParty { get; }
      /// <summary>
      /// SourceDecls is a sequence, so one element may report several declaration locations, and
      /// SourceFileDeclAvailable is a separate flag.
      /// </summary>
      bool SourceFileDeclAvailable { get; }

      IEnumerable<ISourceFileLine> SourceDecls { get; }
   }
  

   /// <summary>
   /// Every metric here is nullable, so a consumer must handle a missing value instead of reading
   /// zero; percentages are bytes and counts are unsigned.
   /// </summary>
   public interface ICodeContainer
   {
      uint? NbBCInstructions { get; }
      uint? NbLinesOfCode { get; } 
      uint? NbLinesOfComment { get; }
      byte? PercentageComment { get; }

      byte? PercentageCoverage { get; }
      uint? NbLinesOfCodeCovered { get; }
      uint? NbLinesOfCodeNotCovered { get; }
   }
   public interface ISimpleNamed : ICodeElement
   {
      string SimpleName { get; }
   }
   /// <summary>
   /// TNumeric is constrained to struct so that ICodeMetric can use TNumeric? for its lookups and
   /// for its minimum and maximum.
   /// </summary>
   public interface ICodeMetricValue<TCodeElement, TNumeric> where TCodeElement : class, ICodeElement
                                                              where TNumeric : struct
   {
      TCodeElement CodeElement { get; }
      TNumeric Value { get; }
   }
   /// <summary>
   /// A metric is both a set of element/value pairs to enumerate and a lookup. The indexer has the
   /// same signature as ValueOf, and ElementsWithValue goes from a value back to elements.
   /// FillIterative in the extension helpers returns one with ushort values.
   /// </summary>
   public interface ICodeMetric<TCodeElement, TNumeric> : IEnumerable<ICodeMetricValue<TCodeElement, TNumeric>>
                                                        where TCodeElement : class, ICodeElement
                                                        where TNumeric : struct
   {
      int DefinitionDomainCount { get; }
      IEnumerable<TCodeElement> DefinitionDomain { get; }

      bool DefinedFor( TCodeElement codeElement );
      TNumeric? ValueOf( TCodeElement codeElement );
      TNumeric? this[TCodeElement codeElement] { get; }

      IEnumerable<TCodeElement> ElementsWithValue( TNumeric value );

      IEnumerable<TNumeric> Values { get; }
      TNumeric? MinValue { get; }
      TNumeric? MaxValue { get; }
   }
}

#endregion

#region usage

namespace ObveVio.CodeModel
{
   /// <summary>
   /// An element that holds other elements (a project, a package).
   /// </summary>
   public interface ICodeElementParent : ICodeElement
   {
   }

   /// <summary>
   /// An element that other elements can use.
   /// </summary>
   public interface IUsed : ICodeElement
   {
      /// <summary>
      /// IUsed and IUser mirror each other: one asks who uses this element and the other asks what
      /// it uses. Each has a general ICodeElement test plus one per element kind, and only IUser
      /// adds a field test.
      /// </summary>
      bool IsUsedBy( ICodeElement codeElementUser );
      bool IsUsedByProject( IProject projectUser );
      bool IsUsedByPackage( IPackage packageUser );
      bool IsUsedByType( IType typeUser );
      bool IsUsedByMethod( IMethod methodUser );
   }

   /// <summary>
   /// An element that can use other elements.
   /// </summary>
   public interface IUser : ICodeElement
   {
      bool IsUsing( ICodeElement codeElementUsed );
      bool IsUsingProject( IProject projectUsed );
      bool IsUsingPackage( IPackage packageUsed );
      bool IsUsingType( IType typeUsed );
      bool IsUsingMethod( IMethod methodUsed );
      bool IsUsingField( IField fieldUsed );

      bool IsExcludedFromCoverage { get; }
      ushort? Level { get; }
   }

   /// <summary>
   /// Each value matches one of IMember's six flags, from IsPublic to IsProtectedOrInternal, and
   /// IMember uses this enum for both Visibility and OptimalVisibility.
   /// </summary>
   public enum Visibility
   {
      Public,
      Private,
      Internal,
      Protected,
      ProtectedAndInternal,
      ProtectedOrInternal,
   }

   public enum SourceFileLanguage
   {
      Unknown,
      CSharp,
   }
}

#endregion

#region coderedflags + attribute

namespace ObveVio.CodeModel
{
   /// <summary>
   /// The annotation is passed as an IType, not as a name.
   /// </summary>
   public interface IAnnotationTarget : ICodeElement
   {   
      bool HasAnnotation( IType annotationClass );
   }
}

#endregion

#region icompareable

namespace ObveVio.CodeModel
{
   /// <summary>
   /// In the shown code this comes from CreateCompareContextWithOlder. The generic methods accept
   /// only the six ICodeNode kinds, WasAdded, WasRemoved and the usage tests take any ICodeElement,
   /// and the remaining change tests narrow to ICodeContainer, IMember or ICodeElementParent.
   /// </summary>
   public interface ICompareContext
   {
      ICodeBase NewerCodeBase { get; }
      ICodeBase OlderCodeBase { get; }

      /// <summary>
      /// NewerVersion and OlderVersion add a class constraint that the Is and WasChanged methods
      /// lack, so their T is always a reference type.
      /// </summary>
      T NewerVersion<T>( ICodeNode<T> codeNode ) where T : class, ICodeNode<T>;
      T OlderVersion<T>( ICodeNode<T> codeNode ) where T : class, ICodeNode<T>;

      bool IsInNewerBuild<T>( ICodeNode<T> codeNode) where T : ICodeNode<T>;
      bool IsInOlderBuild<T>( ICodeNode<T> codeNode) where T : ICodeNode<T>;
      bool IsPresentInBothBuilds<T>( ICodeNode<T> codeNode) where T : ICodeNode<T>;

      bool WasChanged<T>( ICodeNode<T> codeNode ) where T : ICodeNode<T>;

      bool WasAdded( ICodeElement codeElement );
      bool WasRemoved( ICodeElement codeElement );

      bool IsUsedRecently( ICodeElement codeElement );
      bool IsNotUsedAnymore( ICodeElement codeElement );

      bool CodeWasChanged( ICodeContainer codeContainer );
      bool CommentsWereChanged( ICodeContainer codeContainer );
      bool VisibilityWasChanged( IMember member );
      bool BecameObsolete( IMember member );

      bool IsUsedDifferently( ICodeElementParent codeElementParent );
   }
}

#endregion

#region icodebase

namespace ObveVio.CodeModel
{
   /// <summary>
   /// A code base is itself an ICodeBaseView and also exposes two more views, Application and
   /// ThirdParty; it extends ICodeNode of itself, so a compare context can map it as well.
   /// </summary>
   public interface ICodeBase : ICodeBaseView, ICodeContainer, ICodeNode<ICodeBase>
   {
      string Name { get; }

      ICodeBaseView Application { get; }
      ICodeBaseView ThirdParty { get; }

      bool CoverageDataAvailable { get; }
   }
}

#endregion

#region ipackage

namespace ObveVio.CodeModel
{
   /// <summary>
   /// FilePath here is the typed path from the ObveVio.Path namespace.
   /// </summary>
   public interface IProject : ICodeElementParent, ICodeContainer, IUsed, IUser, IAnnotationTarget, ICodeElement, 
                               ICodeNode<IProject>
   {
      Path.IAbsoluteFilePath FilePath { get; }

      /// <summary>
      /// The Child collections list the packages, types, methods and fields under this project, and
      /// IPackage repeats the same shape.
      /// </summary>
      IEnumerable<IPackage> ChildPackages { get; }
      IEnumerable<IType> ChildTypes { get; }
      IEnumerable<IMethod> ChildMethods { get; }
      IEnumerable<IField> ChildFields { get; }

      /// <summary>
      /// A nullable bool, so besides true and false a null answer is possible.
      /// </summary>
      bool? ContainsPackageDependencyCycle { get; }

      IEnumerable<IProject> PackagesUsed { get; }
      IEnumerable<IProject> PackagesUsingMe { get; }

      //metrics
      uint? NbMethods { get; }
      uint? NbFields { get; }
      uint? NbTypes { get; }
      ushort? NbPackages { get; }

      //robert martin metrics
      float? Abstractness { get; }
      float? Instability { get; }
      float? DistFromMainSeq { get; }
      float? NormDistFromMainSeq { get; }

      //cohesion levels
      float? RelationalCohesion { get; }

      uint? NbTypesUsingMe { get; }
      uint? NbTypesUsed { get; }
   }

   /// <summary>
   /// NbPackagesUsingMe is the only non-nullable count here. ParentPackage gives a single parent
   /// while ParentPackages is a sequence, and ChildPackages sits beside DirectChildNamespaces.
   /// </summary>
   public interface IPackage : ICodeElementParent, ICodeContainer, IUsed, IUser, ICodeNode<IPackage>,
                               ISimpleNamed, ICodeElement
   {
      uint? NbMethods { get; }
      uint? NbFields { get; }
      uint? NbTypes { get; }
      uint? NbPackagesUsed { get; }
      uint NbPackagesUsingMe { get; }

      bool IsPublic { get; }
      bool IsInternal { get; }
      bool CouldBeInternal { get; }

      IProject ParentProject { get; }

      IEnumerable<IType> ChildTypes { get; }
      IEnumerable<IMethod> ChildMethods { get; }
      IEnumerable<IField> ChildFields { get; }

      IEnumerable<IPackage> ChildPackages { get; }
      IEnumerable<IPackage> DirectChildNamespaces { get; }

      IEnumerable<IPackage> ParentPackages { get; }
      IPackage ParentPackage { get; }

      bool? ContainsTypeDependencyCycle { get; }

      IEnumerable<IPackage> PackagesUsed { get; }
      IEnumerable<IPackage> PackagesUsingMe { get; }
   }
}

#endregion

#region imember

namespace ObveVio.CodeModel
{
   /// <summary>
   /// IType, IMethod and IField all extend this interface. IsMethod, IsField and IsType tell which
   /// kind a member is, and ParentType, ParentPackage and ParentProject locate it.
   /// </summary>
   public interface IMember : IAnnotationTarget, IUsed, ICodeElement
   {
      bool IsPublic { get; }
      bool IsPrivate { get; }
      bool IsInternal { get; }
      bool IsProtected { get; }
      bool IsProtectedAndInternal { get; }
      bool IsProtectedOrInternal { get; }   

      bool IsStatic { get; }
      bool IsSpecialName { get; }
      bool IsGeneratedByCompiler { get; }
      bool IsObsolete { get; }

      /// <summary>
      /// These Should and Could flags sit beside OptimalVisibility, which uses the same Visibility
      /// enum as the declared Visibility.
      /// </summary>
      bool ShouldBePublic { get; }
      bool CouldBeInternal { get; }
      bool CouldBeInternalProtected { get; }
      bool CouldBeProtected { get; }
      bool CouldBePrivate { get; }

      string FullName { get; }
      Visibility Visibility { get; }
      Visibility OptimalVisibility { get; }

      IType ParentType { get; }
      IPackage ParentPackage { get; }
      IProject ParentProject { get; }

      bool IsPubliclyVisible { get; }

      bool IsMethod { get; }
      bool IsField { get; }
      bool IsType { get; }
   }
}

#endregion

#region itype

namespace ObveVio.CodeModel
{
   /// <summary>
   /// A type is also a member, so a nested type has a ParentType. Member lists come three ways
   /// (all, static and instance), and constructors are listed either apart from methods or together
   /// with them.
   /// </summary>
   public interface IType : ISimpleNamed, ICodeContainer, IMember, IAnnotationTarget, IUsed,
                            IUser, ICodeElement, ICodeNode<IType>
   {
      IEnumerable<IType> TypesUsed { get; }
      IEnumerable<IType> TypesUsingMe { get; }
      bool? ContainsMethodDependencyCycle { get; }

      IEnumerable<IType> DirectNestedTypes { get; }
      IEnumerable<IType> NestedTypes { get; }

      IEnumerable<IMethod> Constructors { get; }
      IEnumerable<IMethod> Methods { get; }
      IEnumerable<IMethod> MethodsAndContructors { get; }
      IEnumerable<IField> Fields { get; }
      IEnumerable<IMember> Members { get; }
      IMethod ClassConstructor { get; }
      IEnumerable<IMethod> StaticMethods { get; }
      IEnumerable<IField> StaticFields { get; }
      IEnumerable<IMember> StaticMembers { get; }
      IEnumerable<IMethod> InstanceMethods { get; }
      IEnumerable<IMethod> InstanceMethodsAndContructors { get; }
      IEnumerable<IField> InstanceFields { get; }
      IEnumerable<IMember> InstanceMembers { get; }

      /// <summary>
      /// BaseClass gives one class while BaseClasses gives a sequence, and DepthOfDeriveFrom is
      /// nullable beside the bool DeriveFrom.
      /// </summary>
      IType BaseClass { get; }
      IEnumerable<IType> BaseClasses { get; }
      bool DeriveFrom( IType baseClass );
      ushort? DepthOfDeriveFrom( IType baseClass );
      IEnumerable<IType> DirectDerivedTypes { get; }
      IEnumerable<IType> DerivedTypes { get; }

      /// <summary>
      /// The @ prefix is needed because interface is a C# keyword.
      /// </summary>
      bool Implement( IType @interface );
      IEnumerable<IType> InterfacesImplemented { get; }
      IEnumerable<IType> TypesThatImplementMe { get; }

      //metrics
      uint? CyclomaticComplexity { get; }
      uint? BCCyclomaticComplexity { get; }
      ushort? NbMethods { get; }
      ushort? NbFields { get; }
      ushort? SizeOfInst { get; }
      ushort? DepthOfInheritance { get; }
      ushort? NbChildren { get; }
      /// <summary>
      /// NbInterfacesImplemented and NbTypesUsingMe are never null, unlike the other counts here.
      /// </summary>
      ushort NbInterfacesImplemented { get; }
      uint? NbTypesUsed { get; }
      uint NbTypesUsingMe { get; }
      ushort? ABT { get; }
      float? Rank { get; }
      float? LCOM { get; }
      float? LCOMHS { get; }

      bool IsGeneric { get; }
      bool IsAbstract { get; }
      bool IsClass { get; }
      bool IsStructure { get; }
      bool IsEnumeration { get; }
      bool IsInterface { get; }
      bool IsDelegate { get; }
      bool IsExceptionClass { get; }
      bool IsAnnotationClass { get; }
      bool IsFinal { get; }
      bool IsNested { get; }
      bool IsSerializable { get; }
      bool IsUsingBoxing { get; }
      bool IsUsingUnboxing { get; }
      bool IsUsingPointers { get; }
      bool IsUsingPinning { get; }
      bool HasFinalizer { get; }
      bool IsImmutable { get; }
   }
}

#endregion

#region imethod

namespace ObveVio.CodeModel
{
   /// <summary>
   /// Field access is split into used, assigned, and read but not assigned, matching IField's
   /// MethodsUsingMe, MethodsAssigningMe and MethodsReadingMeButNotAssigningMe.
   /// </summary>
   public interface IMethod : ISimpleNamed, ICodeContainer, IMember, IAnnotationTarget, IUsed,
                              IUser, ICodeElement, ICodeNode<IMethod>
   {
      IEnumerable<IMethod> MethodsCalled { get; }
      IEnumerable<IMember> MembersUsed { get; }
      IEnumerable<IMethod> MethodsCallingMe { get; }

      IEnumerable<IField> FieldsUsed { get; }
      IEnumerable<IField> FieldsAssigned { get; }
      IEnumerable<IField> FieldsReadButNotAssigned { get; }
      
      /// <summary>
      /// OverridesDerived and OverridesDirectDerived point down the hierarchy, while
      /// OverriddensBase points up.
      /// </summary>
      IEnumerable<IMethod> OverridesDerived { get; }
      IEnumerable<IMethod> OverridesDirectDerived { get; }
      IEnumerable<IMethod> OverriddensBase { get; }

      IEnumerable<IMethod> Overloads { get; }

      IType ReturnType { get; }

      bool AssignField( IField fieldAssigned );
      bool CreateA( IType typeCreated );

      bool IsConstructor { get; }
      bool IsClassConstructor { get; }
      bool IsPropertySetter { get; }
      bool IsPropertyGetter { get; }
      bool IsEntryPoint { get; }
      bool IsGeneric { get; }
      bool IsOverloaded { get; }
      bool IsAbstract { get; }

      bool ChangesObjectState { get; }
      bool ChangesTypeState { get; }
      bool ReadsMutableTypeState { get; }
      bool ReadsMutableObjectState { get; }
      bool ReadsImmutableTypeState { get; }
      bool ReadsImmutableObjectState { get; }

      //metrics
      ushort? CyclomaticComplexity { get; }
      ushort? BCCyclomaticComplexity { get; }
      ushort? BCNestingDepth { get; }

      ushort? NbOverloads { get; }
      /// <summary>
      /// NbParameters and NbMethodsCallingMe are non-nullable, unlike the other counts here.
      /// </summary>
      ushort NbParameters { get; }
      ushort? NbVariables { get; } 
      uint? NbMethodsCalled { get; }
      uint NbMethodsCallingMe { get; }

      float? Rank { get; }

      //coverage
      byte? PercentageBranchCoverage { get; }
   }
}

#endregion

#region ifield

namespace ObveVio.CodeModel
{
   /// <summary>
   /// NbMethodsUsingMe is non-nullable, and FieldType links the field back to the IType model.
   /// </summary>
   public interface IField : IMember, IAnnotationTarget, IUsed, ICodeElement, ICodeNode<IField>
   {
      IEnumerable<IMethod> MethodsUsingMe { get; }
      IEnumerable<IMethod> MethodsAssigningMe { get; }
      IEnumerable<IMethod> MethodsReadingMeButNotAssigningMe { get; }

      IType FieldType { get; }

      ushort? SizeOfInst { get; }

      uint NbMethodsUsingMe { get; }

      bool IsEnumValue { get; }
      bool IsLiteral { get; }
      bool IsInitOnly { get; }
      bool IsImmutable { get; }
   }
}

#endregion
