/*
 * Declares the analysis project model. A project exposes one object per kind of setting, a manager
 * loads, saves, creates and lists projects, and a project reference stands for a recently used
 * project that can be loaded again. The ProjectSettings enum names each setting for change
 * notifications. Paths use the types of ObveVio.Path, and code queries are held as an
 * IGroupOfGroups from ObveVio.CodeQuery.
 */
using System;
using System.Collections.Generic;

using ObveVio.CodeQuery;
using ObveVio.Path;

#region project

namespace ObveVio.Project
{
   /// <summary>
   /// An analysis project: its settings, one object per kind of setting.
   /// </summary>
   public interface IProject
   {
      IProjectProperties Properties { get; }
      IProjectCodeToAnalyze CodeToAnalyze { get; }
      IProjectReport Report { get; }
      /// <summary>
      /// Two separate properties of the same interface, so the analysis baseline and the UI
      /// baseline each carry their own settings.
      /// </summary>
      IProjectBaseline BaselineDuringAnalysis { get; }
      IProjectBaseline BaselineInUI { get; }
      IProjectCoverage Coverage { get; }
      IProjectDisabledWarnings DisabledWarnings { get; }
      IProjectSourceFilesRebasing SourceFilesRebasing { get; }
      IProjectCodeQueries CodeQueries { get; }

      /// <summary>
      /// The caller supplies the last-touched date that the reference will carry.
      /// </summary>
      IProjectRef GetProjectRef( DateTime dateLastTouched );

      /// <summary>
      /// Raised with the project and the setting that changed.
      /// </summary>
      event Action<IProject, ProjectSettings> SettingsChanged;
   }

   public interface IProjectManager
   {
      IProject LoadProject( IAbsoluteFilePath projectFilePath );
      void SaveProject( IProject project );
      ICollection<IProjectRef> GetMostRecentlyUsedProjects();
      /// <summary>
      /// The out string gives the reason when the switch to the other path mode is refused.
      /// </summary>
      bool CanSwitchToPathMode( IProject project, PathMode pathMode, out string reasonCantSwitch );
      IProject CreateBlankProject( IAbsoluteFilePath projectFilePath, string projectName );
      IProject CreateTemporaryProject( ICollection<IAbsoluteFilePath> applicationAssemblies, TemporaryProjectMode temporaryProjectMode );

      bool ShowDialogSelectAssemblies( out ICollection<IAbsoluteFilePath> applicationAssemblies );
      /// <summary>
      /// This overload takes the current selection and returns the new one through out; the bool is
      /// the dialog outcome.
      /// </summary>
      bool ShowDialogSelectAssemblies( ICollection<IAbsoluteFilePath> applicationAssembliesIn, out ICollection<IAbsoluteFilePath> applicationAssembliesOut );
      bool ShowDialogChooseAnExistingProject( out IProject project );
   }

   public interface IProjectRef
   {
      string ProjectName { get; }
      IAbsoluteFilePath ProjectFilePath { get; }
      DateTime DateLastTouched { get; }
      TemporaryProjectMode TemporaryProjectMode { get; }
      IProject Load();
   }

   public enum TemporaryProjectMode
   {
      NotTemporary,
      Temporary,
   }

   /// <summary>
   /// One value per setting of IProject, as SettingsChanged reports it.
   /// </summary>
   public enum ProjectSettings
   {
      Properties,
      CodeToAnalyze,
      Report,
      BaselineDuringAnalysis,
      BaselineInUI,
      Coverage,
      DisabledWarnings,
      SourceFilesRebasing,
      CodeQueries,
   }
}

#endregion

#region settings

namespace ObveVio.Project
{
   public interface IProjectSetting
   {
   }

   public interface IProjectProperties : IProjectSetting
   {
      string Name { get; set; }
      /// <summary>
      /// OutputDir is an IDirectoryPath, so it may be relative or absolute, in line with PathMode.
      /// </summary>
      IDirectoryPath OutputDir { get; set; }
      IAbsoluteFilePath FilePath { get; set; }
      PathMode PathMode { get; set; }
      /// <summary>
      /// TemporaryProjectMode has no setter, unlike the other properties here.
      /// </summary>
      TemporaryProjectMode TemporaryProjectMode { get; }
      bool KeepXmlFiles { get; set; }
   }

   /// <summary>
   /// Assemblies are listed by name, found in the directories.
   /// </summary>
   public interface IProjectCodeToAnalyze : IProjectSetting
   {
      ICollection<string> ApplicationAssembliesNames { get; }
      ICollection<string> ThirdPartyAssembliesNames { get; }
      /// <summary>
      /// Directories may hold relative paths, while DirectoriesAbsolute is typed absolute.
      /// </summary>
      ICollection<IDirectoryPath> Directories { get; }
      ICollection<IAbsoluteDirectoryPath> DirectoriesAbsolute { get; }

      void SetApplicationAssemblies( ICollection<IAbsoluteFilePath> assembliesPath );
      /// <summary>
      /// Paths and errors come back separately for application and third-party assemblies, through
      /// four out parameters.
      /// </summary>
      bool Resolve( out ICollection<IAbsoluteFilePath> applicationAssemblies, out ICollection<IAbsoluteFilePath> thirdPartyAssemblies,
                    out ICollection<IAssemblyResolvingError> applicationAssembliesError, out ICollection<IAssemblyResolvingError> thirdPartyAssembliesError );
   }

   public interface IAssemblyResolvingError
   {
      string AssemblyName { get; }
      string ErrorDescription { get; }
   }

   public interface IProjectReport : IProjectSetting
   {
      IAbsoluteFilePath ReportFilePath { get; }
      ReportFormat ReportFormat { get; set; }
      /// <summary>
      /// ReportSections is a flags enum: All is Metrics | CodeQueries, value 3, and None is 0.
      /// </summary>
      ReportSections ReportSectionsEnabled { get; set; }
      IFilePath ReportXslPath { get; set; }
      ReportOptionsFlags ReportOptionsFlags { get; set; }
   }

   public enum ReportFormat
   {
      Html,
   }

   [Flags]
   public enum ReportSections
   {
      None = 0,
      Metrics = 1,
      CodeQueries = 2,
      All = Metrics | CodeQueries,
   }

   [Flags]
   public enum ReportOptionsFlags
   {
      /// <summary>
      /// None is the only member, so the flags value can only be 0.
      /// </summary>
      None = 0,
   }

   public interface IProjectBaseline : IProjectSetting
   {
      bool KeepHistoric { get; set; }
      BaselineProjectMode ProjectMode { get; set; }
      BaselineAnalysisResultMode AnalysisResultMode { get; set; }
      /// <summary>
      /// A byte holds at most 255 days.
      /// </summary>
      byte AnalysisResultCreatedNDaysAgo { get; set; }
      IFilePath OtherProjectFilePath { get; set; }
      IFilePath ParticularAnalysisResultFilePath { get; set; }
      string GetBaselineSettingsDescription();
   }

   public enum BaselineProjectMode
   {
      ThisProject,
      OtherProject,
   }

   public enum BaselineAnalysisResultMode
   {
      MostRecent,
      CreatedNDaysAgo,
      ParticularAnalysisResult,
   }

   public interface IProjectCoverage : IProjectSetting
   {
      bool AddCoverageFile( IFilePath coverageFilePath );
      bool RemoveCoverageFile( IFilePath coverageFilePath );
      ICollection<IFilePath> CoverageFiles { get; }
      /// <summary>
      /// The indexer gets or sets the merge mode of one coverage file.
      /// </summary>
      CoverageFileMergeMode this[IFilePath coverageFilePath] { get; set; }
      string UncoverableAttribute { get; set; }
      string GetCoverageDescription();
   }

   /// <summary>
   /// How a coverage file merges with the files before it: a line is covered when any file
   /// covers it (Or), or when every file does (And).
   /// </summary>
   public enum CoverageFileMergeMode
   {
      /// <summary>
      /// Or has value 0, so a default CoverageFileMergeMode is Or.
      /// </summary>
      Or,
      And,
   }

   public interface IProjectSourceFilesRebasing : IProjectSetting
   {
      IAbsoluteDirectoryPath FromPath { get; set; }
      IAbsoluteDirectoryPath ToPath { get; set; }
   }

   public interface IProjectCodeQueries : IProjectSetting
   {
      /// <summary>
      /// The whole query set is replaced through the setter; SetDefaultCodeQueries offers a default
      /// set instead.
      /// </summary>
      IGroupOfGroups CodeQueriesSet { get; set; }
      void SetDefaultCodeQueries();
   }
}

#endregion
