/*
 * Contracts for listing the assemblies of a Visual Studio solution or project, listing recently
 * used solutions per Visual Studio version, checking installs and letting the user pick solutions
 * or projects.
 */
using System.Collections.Generic;

using ObveVio.Path;

namespace ObveVio.DotNet.VisualStudio
{
   public interface IVisualStudioManager
   {
      ICollection<IAbsoluteFilePath> GetAssembliesFromVisualStudioSolutionOrProject( IAbsoluteFilePath visualStudioSolutionOrProjectFilePath );
      ICollection<IAbsoluteFilePath> GetMostRecentlyUsedVisualStudioSolutionOrProject( VisualStudioVersion visualStudioVersion );
      bool IsVisualStudioVersionIntalled( VisualStudioVersion visualStudioVersion );
      /// <summary>
      /// The bool result and the out collection of chosen paths come back together.
      /// </summary>
      bool ShowDialogSelectVisualStudioSolutionsOrProjects( out ICollection<IAbsoluteFilePath> visualStudioSolutionsOrProjectsFilePaths );
   }

   public enum VisualStudioVersion
   {
      V2008,
      V2010,
   }
}
