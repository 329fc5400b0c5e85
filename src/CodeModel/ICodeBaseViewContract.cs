using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

namespace ObveVio.CodeModel
{
	/// <summary>
	/// Read-only view of a code base.
	/// </summary>
	[SuppressMessage( "Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix" )]
	internal abstract class ICodeBaseViewContract : ICodeBaseView
	{
		#region ICodeBaseView (Members)

		/// <summary>
		/// Every member of this abstract class is concrete and throws NotImplementedException. None
		/// is virtual, so a subclass changes them only by re-implementing ICodeBaseView.
		/// </summary>
		public ICodeBase CodeBase
		{
			get { throw new NotImplementedException(); }
		}

		/// <returns>
		/// True if the view contains the specified element, false otherwise.
		/// </returns>
		public Boolean Contains( ICodeElement codeElement )
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Creates a new code base view from this code base view.
		/// </summary>
		/// <param name="predicate">
		/// Element included in the sub-view is element coordinated to desired element on
		/// the code base in parameter of this method.
		/// </param>
		public ICodeBaseView CreateSubView( Predicate<ICodeElement> predicate )
		{
			throw new NotImplementedException();
		}

		public IEnumerable<IProject> Projects
		{
			get { throw new NotImplementedException(); }
		}

		public IEnumerable<IPackage> Packages
		{
			get { throw new NotImplementedException(); }
		}

		public IEnumerable<IType> Types
		{
			get { throw new NotImplementedException(); }
		}

		public IEnumerable<IMethod> Methods
		{
			get { throw new NotImplementedException(); }
		}

		public IEnumerable<IField> Fields
		{
			get { throw new NotImplementedException(); }
		}
		
		#endregion ICodeBaseView (Members)
	}
}
