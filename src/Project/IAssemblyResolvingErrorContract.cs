/*
 * Abstract IAssemblyResolvingError implementation that pairs an assembly name with an error
 * description; both string getters throw NotImplementedException when read.
 */
using System;

namespace ObveVio.Project
{
	internal abstract class IAssemblyResolvingErrorContract : IAssemblyResolvingError
	{
		#region IAssemblyResolvingError (Members)

		public String AssemblyName
		{
			get { throw new NotImplementedException(); }
		}
		public String ErrorDescription
		{
			get { throw new NotImplementedException(); }
		}

		#endregion IAssemblyResolvingError (Members)
	}
}
