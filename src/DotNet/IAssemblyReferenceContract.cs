/*
 * Abstract IAssemblyReference implementation whose FileNameWithoutExtension string getter and
 * System.Version getter both throw NotImplementedException when read.
 */
using System;

namespace ObveVio.DotNet
{
	internal abstract class IAssemblyReferenceContract : IAssemblyReference
	{
		#region IAssemblyReference (Members)
		
		public String FileNameWithoutExtension
		{
			get { throw new NotImplementedException(); }
		}

		public Version Version
		{
			get { throw new NotImplementedException(); }
		}
		
		#endregion IAssemblyReference (Members)
	}
}
