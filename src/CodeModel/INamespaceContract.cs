/*
 * Declares an abstract class that implements the namespace interfaces but leaves every member
 * abstract, so it adds no behavior of its own, and a concrete subclass must supply each property
 * and method. Members fall into package-specific ones (children, parents, packages used,
 * visibility, counts) and ones shared by any code element (name, source declarations, metrics,
 * usage tests).
 */
using System.Collections.Generic;

namespace ObveVio.CodeModel
{
	internal abstract class INamespaceContract : IPackage, ICodeElementParent, ICodeContainer, IUsed, IUser, ICodeNode<IPackage>, ISimpleNamed, ICodeElement
	{
		public abstract IProject ParentProject { get; }
		public abstract IEnumerable<IType> ChildTypes { get; }
		public abstract IEnumerable<IMethod> ChildMethods { get; }
		public abstract IEnumerable<IField> ChildFields { get; }
		public abstract IEnumerable<IPackage> ChildPackages { get; }
		public abstract IEnumerable<IPackage> DirectChildNamespaces { get; }
		public abstract IEnumerable<IPackage> ParentPackages { get; }
		public abstract IPackage ParentPackage { get; }
		/// <summary>
		/// Nullable bool, so an implementation can report the answer as unknown (null) instead of
		/// forcing true or false.
		/// </summary>
		public abstract bool? ContainsTypeDependencyCycle { get; }
		public abstract IEnumerable<IPackage> PackagesUsed { get; }
		public abstract IEnumerable<IPackage> PackagesUsingMe { get; }
		public abstract bool IsPublic { get; }
		public abstract bool IsInternal { get; }
		public abstract bool CouldBeInternal { get; }
		/// <summary>
		/// These counts are nullable uint, allowing no value, but NbPackagesUsingMe is a plain uint
		/// and so always needs a number.
		/// </summary>
		public abstract uint? NbMethods { get; }
		public abstract uint? NbFields { get; }
		public abstract uint? NbTypes { get; }
		public abstract uint? NbPackagesUsed { get; }
		public abstract uint NbPackagesUsingMe { get; }

		public abstract string Name { get; }
		public abstract ICodeBase ParentCodeBase { get; }
		public abstract bool IsThirdParty { get; }
		public abstract bool SourceFileDeclAvailable { get; }
		public abstract IEnumerable<ISourceFileLine> SourceDecls { get; }
		public abstract uint? NbBCInstructions { get; }
		public abstract uint? NbLinesOfCode { get; }
		public abstract uint? NbLinesOfComment { get; }
		public abstract byte? PercentageComment { get; }
		public abstract byte? PercentageCoverage { get; }
		public abstract uint? NbLinesOfCodeCovered { get; }
		public abstract uint? NbLinesOfCodeNotCovered { get; }
		/// <summary>
		/// Each usage family pairs a general ICodeElement check with narrower per-kind checks;
		/// IsUsing has a field variant, IsUsedBy does not.
		/// </summary>
		public abstract bool IsUsedBy(ICodeElement codeElementUser);
		public abstract bool IsUsedByProject(IProject assemblyUser);
		public abstract bool IsUsedByPackage(IPackage namespaceUser);
		public abstract bool IsUsedByType(IType typeUser);
		public abstract bool IsUsedByMethod(IMethod methodUser);
		public abstract bool IsUsing(ICodeElement codeElementUsed);
		public abstract bool IsUsingProject(IProject assemblyUsed);
		public abstract bool IsUsingPackage(IPackage namespaceUsed);
		public abstract bool IsUsingType(IType typeUsed);
		public abstract bool IsUsingMethod(IMethod methodUsed);
		public abstract bool IsUsingField(IField fieldUsed);
		public abstract bool IsExcludedFromCoverage { get; }
		public abstract ushort? Level { get; }
		public abstract int UniqueID { get; }
		public abstract string SimpleName { get; }
	}
}
