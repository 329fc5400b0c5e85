/*
 * Abstract ISourceFileLine implementation whose SourceFile getter and unsigned Line getter both
 * throw NotImplementedException when read.
 */
using System;

namespace ObveVio.CodeModel
{
	internal abstract class ISourceFileLineContract : ISourceFileLine
	{
		#region ISourceFileLine (Members)

		public ISourceFile SourceFile
		{
			get { throw new NotImplementedException(); }
		}

		public UInt32 Line
		{
			get { throw new NotImplementedException(); }
		}
		
		#endregion ISourceFileLine (Members)
	}
}
