using System;
using System.IO;

namespace ObveVio.Path
{
	internal abstract class IDriveContract : IDrive
	{
		#region IDrive (Members)

		/// <summary>
		/// The letter name of the drive.
		/// Can be the lower or upper case character. Not case sensitive.
		/// </summary>
		public Char Letter
		{
			// Since case does not matter, compare letters case-insensitively, so 'c' and 'C' name
			// one drive.
			get { throw new NotImplementedException(); }
		}

		public System.IO.DriveInfo DriveInfo
		{
			get { throw new NotImplementedException(); }
		}

		public bool NotEquals ( object obj ) {
			throw new System.NotImplementedException();
		}
		#endregion IDrive (Members)
	}
}
