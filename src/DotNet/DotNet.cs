/*
 * Contracts for finding installed .NET and Silverlight framework versions and their assembly
 * directories. They also read assembly metadata from a file: version, strong naming, PDB presence,
 * target runtime, platform and referenced assemblies. All paths use the absolute path types of
 * ObveVio.Path.
 */
using System;
using System.Collections.Generic;

using ObveVio.Path;

namespace ObveVio.DotNet
{
   public interface IDotNetManager
   {
      bool IsInstalled( DotNetFrameworkVersion dotNetFrameworkVersion );
      DotNetFrameworkVersion MostRecentDotNetFrameworkVersionInstalled { get; }
      /// <summary>
      /// This property is nullable, unlike the .NET one, so it can report that no Silverlight
      /// version is found.
      /// </summary>
      DotNetFrameworkVersion? MostRecentSilverlightFrameworkVersionInstalled { get; }
      ICollection<IAbsoluteDirectoryPath> GetDotNetFrameworkAssembliesDirectories( DotNetFrameworkVersion dotNetFrameworkVersion );
      bool IsAssembly( IAbsoluteFilePath filePath );
      IAssemblyInfo GetAssemblyInfo( IAbsoluteFilePath filePath );
   }

   public interface IAssemblyInfo
   {
      string FileNameWithoutExtension { get; }
      IAbsoluteFilePath FilePath { get; }
      Version Version { get; }
      bool IsStrongNamed { get; }
      bool PDBAvailable { get; }
      Version TargetRuntime { get; }
      PlatformTarget PlatformTarget { get; }
      ICollection<IAssemblyReference> AssembliesReferences { get; }
   }

   public interface IAssemblyReference
   {
      string FileNameWithoutExtension { get; }
      /// <summary>
      /// A reference holds only a name and a version, not a path.
      /// </summary>
      Version Version { get; }
   }

   public enum DotNetFrameworkVersion
   {
      V2_0,
      V4_0,
   }

   public enum PlatformTarget
   {
      AnyCPU,
      x86,
      x64,
   }
}
