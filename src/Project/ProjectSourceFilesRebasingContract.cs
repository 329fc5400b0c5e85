/*
 * Declares an abstract IProjectSourceFilesRebasing base whose FromPath and ToPath getters and
 * setters all throw NotImplementedException.
 */
using System;

namespace ObveVio.Project
{
	
	abstract class ProjectSourceFilesRebasingContract
	: IProjectSourceFilesRebasing
	{
	
		public Path.IAbsoluteDirectoryPath FromPath 
		{ 
			get => throw new NotImplementedException();
			set => throw new NotImplementedException();
		}
		public Path.IAbsoluteDirectoryPath ToPath
		{
			get => throw new NotImplementedException();
			set => throw new NotImplementedException();
		}
	}
	
}
