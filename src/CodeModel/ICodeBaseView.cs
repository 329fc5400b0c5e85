using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

namespace ObveVio.CodeModel
{
	/// <summary>
	/// Read-only view of a code base.
	/// </summary>
	public interface ICodeBaseView
	{
		ICodeBase CodeBase { get; }

		/// <returns>
		/// True if the view contains the specified element, false otherwise.
		/// </returns>
		Boolean Contains( ICodeElement codeElement );

		/// <summary>
		/// Creates a new code base view from this code base view.
		/// </summary>
		/// <param name="predicate">
		/// Element included in the sub-view is element coordinated to desired element on
		/// the code base in parameter of this method.
		/// </param>
		ICodeBaseView CreateSubView( Predicate<ICodeElement> predicate );

		/// <summary>
		/// Each collection is an IEnumerable, with no count or index. Walking one twice may repeat
		/// any work behind it.
		/// </summary>
		IEnumerable<IProject> Projects { get; }

		IEnumerable<IPackage> Packages { get; }

		IEnumerable<IType> Types { get; }

		IEnumerable<IMethod> Methods { get; }

		IEnumerable<IField> Fields { get; }
	}
}
