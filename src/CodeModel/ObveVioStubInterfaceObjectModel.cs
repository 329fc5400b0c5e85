/*
 * Provides four abstract base classes that each implement an object-model interface (IUser,
 * IMethod, ICodeMetric and IAnnotationTarget) by splitting its members into two kinds. Members
 * with a body throw NotImplementedException on every call, and the rest are declared abstract, so
 * a concrete subclass must supply them. The classes share no state and none calls into another.
 * The only body that does real work is the non-generic enumerator in ICodeMetricContract, which
 * forwards to the abstract generic one. Because the throwing members are public and non-virtual,
 * each class fixes which interface members a subclass can supply and which it cannot.
 */
using System;
using System.Collections.Generic;
using ObveVio.CodeQuery;
using ObveVio.Path;

namespace ObveVio.CodeModel
{
	/// <summary>
	/// Usage checks and the coverage and level properties throw, while the five ICodeElement
	/// members at the end are abstract, so a non-abstract subclass compiles only once it overrides
	/// those five.
	/// </summary>
	internal abstract class IUserContract : IUser
	{
		#region IUser Membres

		/// <summary>
		/// Ignores its argument and throws, so null and a real element both yield
		/// NotImplementedException; each IsUsing* check below behaves the same way. These methods
		/// are not virtual, so a subclass can only hide them with new, and calls made through an
		/// IUser reference still reach this body unless the subclass lists IUser again in its own
		/// base list.
		/// </summary>
		public bool IsUsing(ICodeElement codeElementUsed)
		{
			throw new NotImplementedException();
		}

		public bool IsUsingProject(IProject projectUsed)
		{
			throw new NotImplementedException();
		}

		public bool IsUsingPackage(IPackage packageUsed)
		{
			throw new NotImplementedException();
		}

		public bool IsUsingType(IType typeUsed)
		{
			throw new NotImplementedException();
		}

		public bool IsUsingMethod(IMethod methodUsed)
		{
			throw new NotImplementedException();
		}

		public bool IsUsingField(IField fieldUsed)
		{
			throw new NotImplementedException();
		}

		#endregion

		#region IUser Membres

		/// <summary>
		/// Reading either property below throws; neither has a setter or backing field, so the
		/// class holds no state.
		/// </summary>
		public bool IsExcludedFromCoverage
		{
			get { throw new NotImplementedException(); }
		}

		public ushort? Level
		{
			get { throw new NotImplementedException(); }
		}
		#endregion

		#region ICodeElement Membres

		public abstract string Name { get; }

		public abstract ICodeBase ParentCodeBase { get; }

		public abstract bool IsThirdParty { get; }

		public abstract bool SourceFileDeclAvailable { get; }

		public abstract IEnumerable<ISourceFileLine> SourceDecls { get; }

		#endregion
	}

	/// <summary>
	/// Here the IMethod queries and the IsMethod, IsField and IsType flags throw, and every member
	/// from the IAnnotationTarget region onward is abstract. For the IsUsing* checks this is the
	/// reverse of IUserContract, where the same checks throw.
	/// </summary>
	internal abstract class IMethodContract : IMethod
	{
		#region IMethod Membres

		public bool IsExtensionMethod
		{
			get { throw new NotImplementedException(); }
		}

		public bool AccessThis
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>
		/// The collection-returning getters throw before any enumerable exists, so the exception
		/// surfaces at the property read and not later during enumeration.
		/// </summary>
		public IEnumerable<IMethod> MethodsCalled
		{
			get { throw new NotImplementedException(); }
		}

		public IEnumerable<IMember> MembersUsed
		{
			get { throw new NotImplementedException(); }
		}

		public IEnumerable<IMethod> MethodsCallingMe
		{
			get { throw new NotImplementedException(); }
		}

		public IEnumerable<IField> FieldsUsed
		{
			get { throw new NotImplementedException(); }
		}

		public IEnumerable<IField> FieldsAssigned
		{
			get { throw new NotImplementedException(); }
		}

		public IEnumerable<IField> FieldsReadButNotAssigned
		{
			get { throw new NotImplementedException(); }
		}

		public IEnumerable<IMethod> OverridesDerived
		{
			get { throw new NotImplementedException(); }
		}

		public IEnumerable<IMethod> OverridesDirectDerived
		{
			get { throw new NotImplementedException(); }
		}

		public IEnumerable<IMethod> OverriddensBase
		{
			get { throw new NotImplementedException(); }
		}

		public IEnumerable<IMethod> Overloads
		{
			get { throw new NotImplementedException(); }
		}

		public IType ReturnType
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>
		/// AssignField and CreateA throw without inspecting their argument, so a null field or type
		/// is not distinguished from a real one.
		/// </summary>
		public bool AssignField(IField fieldAssigned)
		{
			throw new NotImplementedException();
		}

		public bool CreateA(IType typeCreated)
		{
			throw new NotImplementedException();
		}

		public bool IsConstructor
		{
			get { throw new NotImplementedException(); }
		}

		public bool IsClassConstructor
		{
			get { throw new NotImplementedException(); }
		}

		public bool IsPropertySetter
		{
			get { throw new NotImplementedException(); }
		}

		public bool IsPropertyGetter
		{
			get { throw new NotImplementedException(); }
		}

		public bool IsIndexerSetter
		{
			get { throw new NotImplementedException(); }
		}

		public bool IsIndexerGetter
		{
			get { throw new NotImplementedException(); }
		}

		public bool IsEventAdder
		{
			get { throw new NotImplementedException(); }
		}

		public bool IsEventRemover
		{
			get { throw new NotImplementedException(); }
		}

		public bool IsOperator
		{
			get { throw new NotImplementedException(); }
		}

		public bool IsEntryPoint
		{
			get { throw new NotImplementedException(); }
		}

		public bool IsFinalizer
		{
			get { throw new NotImplementedException(); }
		}

		public bool IsGeneric
		{
			get { throw new NotImplementedException(); }
		}

		public bool IsOverloaded
		{
			get { throw new NotImplementedException(); }
		}

		public bool IsVirtual
		{
			get { throw new NotImplementedException(); }
		}

		public bool IsFinal
		{
			get { throw new NotImplementedException(); }
		}

		public bool IsNewSlot
		{
			get { throw new NotImplementedException(); }
		}

		public bool IsPInvokeImpl
		{
			get { throw new NotImplementedException(); }
		}

		public bool IsExplicitInterfaceImpl
		{
			get { throw new NotImplementedException(); }
		}

		public bool IsAbstract
		{
			get { throw new NotImplementedException(); }
		}

		public bool IsUsingBoxing
		{
			get { throw new NotImplementedException(); }
		}

		public bool IsUsingUnboxing
		{
			get { throw new NotImplementedException(); }
		}

		public bool IsUsingPointers
		{
			get { throw new NotImplementedException(); }
		}

		public bool IsUsingPinning
		{
			get { throw new NotImplementedException(); }
		}

		public bool ChangesObjectState
		{
			get { throw new NotImplementedException(); }
		}

		public bool ChangesTypeState
		{
			get { throw new NotImplementedException(); }
		}

		public bool ReadsMutableTypeState
		{
			get { throw new NotImplementedException(); }
		}

		public bool ReadsMutableObjectState
		{
			get { throw new NotImplementedException(); }
		}

		public bool ReadsImmutableTypeState
		{
			get { throw new NotImplementedException(); }
		}

		public bool ReadsImmutableObjectState
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>
		/// Nullable return types such as ushort? and non-nullable ones such as NbParameters' ushort
		/// must match IMethod's declarations exactly, because an implicit interface implementation
		/// needs identical return types; either way the getter throws, so no value, null or
		/// otherwise, is returned.
		/// </summary>
		public ushort? CyclomaticComplexity
		{
			get { throw new NotImplementedException(); }
		}

		public ushort? BCCyclomaticComplexity
		{
			get { throw new NotImplementedException(); }
		}

		public ushort? BCNestingDepth
		{
			get { throw new NotImplementedException(); }
		}

		public ushort? NbOverloads
		{
			get { throw new NotImplementedException(); }
		}

		public ushort NbParameters
		{
			get { throw new NotImplementedException(); }
		}

		public ushort? NbVariables
		{
			get { throw new NotImplementedException(); }
		}

		public uint? NbMethodsCalled
		{
			get { throw new NotImplementedException(); }
		}

		public uint NbMethodsCallingMe
		{
			get { throw new NotImplementedException(); }
		}

		public float? Rank
		{
			get { throw new NotImplementedException(); }
		}

		public byte? PercentageBranchCoverage
		{
			get { throw new NotImplementedException(); }
		}

		public Visibility Visibility
		{
			get { throw new NotImplementedException(); }
		}

		public Visibility OptimalVisibility
		{
			get { throw new NotImplementedException(); }
		}
		#endregion

		#region IMember Membres

		/// <summary>
		/// Unlike the IMember members further down, which are abstract, these three kind flags
		/// throw, so a subclass cannot answer them by overriding.
		/// </summary>
		public bool IsMethod
		{
			get { throw new NotImplementedException(); }
		}

		public bool IsField
		{
			get { throw new NotImplementedException(); }
		}

		public bool IsType
		{
			get { throw new NotImplementedException(); }
		}

		#endregion

		#region IAnnotationTarget Membres

		/// <summary>
		/// Kept abstract rather than throwing, so the annotation check is the subclass's own,
		/// unlike IAnnotationTargetContract where it throws.
		/// </summary>
		public abstract bool HasAnnotation(IType annotationClass);

		#endregion

		#region ICodeContainer Membres

		/// <summary>
		/// From here to the end of the class every member is abstract, so a concrete subclass must
		/// override them all, including the IsUsing* checks, IsExcludedFromCoverage and Level.
		/// </summary>
		public abstract uint? NbBCInstructions { get; }

		public abstract uint? NbLinesOfCode { get; }

		public abstract uint? NbLinesOfComment { get; }

		public abstract byte? PercentageComment { get; }

		public abstract byte? PercentageCoverage { get; }

		public abstract uint? NbLinesOfCodeCovered { get; }

		public abstract uint? NbLinesOfCodeNotCovered { get; }

		#endregion

		#region IUsed Membres

		public abstract bool IsUsedBy(ICodeElement codeElementUser);

		public abstract bool IsUsedByProject(IProject projectUser);

		public abstract bool IsUsedByPackage(IPackage namespaceUser);

		public abstract bool IsUsedByType(IType typeUser);

		public abstract bool IsUsedByMethod(IMethod methodUser);

		#endregion

		#region IUser Membres

		public abstract bool IsUsing(ICodeElement codeElementUsed);

		public abstract bool IsUsingProject(IProject projectUsed);

		public abstract bool IsUsingPackage(IPackage namespaceUsed);

		public abstract bool IsUsingType(IType typeUsed);

		public abstract bool IsUsingMethod(IMethod methodUsed);

		public abstract bool IsUsingField(IField fieldUsed);

		#endregion

		#region IUser Membres

		public abstract bool IsExcludedFromCoverage { get; }

		public abstract ushort? Level { get; }

		#endregion

		#region IMember Membres

		public abstract string FullName { get; }

		public abstract IType ParentType { get; }

		public abstract IPackage ParentPackage { get; }

		public abstract IProject ParentProject { get; }

		public abstract bool IsPubliclyVisible { get; }

		public abstract bool IsPublic { get; }

		public abstract bool IsPrivate { get; }

		public abstract bool IsInternal { get; }

		public abstract bool IsProtected { get; }

		public abstract bool IsProtectedAndInternal { get; }

		public abstract bool IsProtectedOrInternal { get; }

		public abstract bool IsStatic { get; }

		public abstract bool IsSpecialName { get; }

		public abstract bool IsGeneratedByCompiler { get; }

		public abstract bool IsObsolete { get; }

		public abstract bool ShouldBePublic { get; }

		public abstract bool CouldBeInternal { get; }

		public abstract bool CouldBeInternalProtected { get; }

		public abstract bool CouldBeProtected { get; }

		public abstract bool CouldBePrivate { get; }

		#endregion

		#region ISimpleNamed Membres

		public abstract int UniqueID { get; }

		public abstract string SimpleName { get; }

		#endregion

		#region ICodeElement Membres

		/// <summary>
		/// Repeated here because IMethodContract does not derive from IUserContract or
		/// IAnnotationTargetContract; each class in this file that covers ICodeElement declares
		/// these five members itself.
		/// </summary>
		public abstract string Name { get; }

		public abstract ICodeBase ParentCodeBase { get; }

		public abstract bool IsThirdParty { get; }

		public abstract bool SourceFileDeclAvailable { get; }

		public abstract IEnumerable<ISourceFileLine> SourceDecls { get; }

		#endregion
	}

	/// <summary>
	/// The struct constraint on TNumeric is what makes TNumeric? mean Nullable&lt;TNumeric&gt; in
	/// the indexer, ValueOf, MinValue and MaxValue; removing it would change those signatures.
	/// Every metric query throws, and only the typed enumeration is left to the subclass.
	/// </summary>
	internal abstract class ICodeMetricContract<TCodeElement, TNumeric> : ICodeMetric<TCodeElement, TNumeric>
		where TCodeElement : class, ICodeElement
		where TNumeric : struct
	{
		#region ICodeMetric<TCodeElement,TNumeric> Membres

		public int DefinitionDomainCount
		{
			get { throw new NotImplementedException(); }
		}

		public IEnumerable<TCodeElement> DefinitionDomain
		{
			get { throw new NotImplementedException(); }
		}

		public bool DefinedFor(TCodeElement codeElement)
		{
			throw new NotImplementedException();
		}

		public TNumeric? this[TCodeElement codeElement]
		{
			get { throw new NotImplementedException(); }
		}

		public TNumeric? ValueOf(TCodeElement codeElement)
		{
			throw new NotImplementedException();
		}

		public IEnumerable<TCodeElement> ElementsWithValue(TNumeric value)
		{
			throw new NotImplementedException();
		}

		public IEnumerable<TNumeric> Values
		{
			get { throw new NotImplementedException(); }
		}

		public TNumeric? MinValue
		{
			get { throw new NotImplementedException(); }
		}

		public TNumeric? MaxValue
		{
			get { throw new NotImplementedException(); }
		}
		#endregion

		#region IEnumerable<ICodeMetricValue<TCodeElement,TNumeric>> Membres

		/// <summary>
		/// The one abstract member: a subclass supplies the sequence of metric values, and the
		/// non-generic enumerator below reuses it.
		/// </summary>
		public abstract IEnumerator<ICodeMetricValue<TCodeElement, TNumeric>> GetEnumerator();
		#endregion

		#region IEnumerable Membres

		/// <summary>
		/// Forwards to the generic GetEnumerator, so a foreach over this object typed as the
		/// non-generic IEnumerable walks the same values as the typed one; it is the only body in
		/// the file that does not throw.
		/// </summary>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		#endregion
	}

	/// <summary>
	/// A concrete subclass only has to provide the five ICodeElement members; HasAnnotation always
	/// throws and, being non-virtual, cannot be overridden.
	/// </summary>
	internal abstract class IAnnotationTargetContract : IAnnotationTarget
	{
		#region IAnnotationTarget Membres

		public bool HasAnnotation(IType annotationClass)
		{
			throw new NotImplementedException();
		}

		#endregion

		#region ICodeElement Membres

		public abstract string Name { get; }

		public abstract ICodeBase ParentCodeBase { get; }

		public abstract bool IsThirdParty { get; }

		public abstract bool SourceFileDeclAvailable { get; }

		public abstract IEnumerable<ISourceFileLine> SourceDecls { get; }

		#endregion
	}
}
