/*
 * Abstract mirror of the project reference interface; a subclass supplies name, file path,
 * last-touched date, temporary mode and Load.
 */
using System;
using ObveVio.Path;

namespace ObveVio.Project
{
	internal abstract class IProjectRefContract : IProjectRef
	{
		public abstract string ProjectName { get; }
		public abstract IAbsoluteFilePath ProjectFilePath { get; }
		public abstract DateTime DateLastTouched { get; }
		public abstract TemporaryProjectMode TemporaryProjectMode { get; }
		public abstract IProject Load();
	}
}
