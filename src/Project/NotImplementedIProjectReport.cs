/*
 * Supplies abstract bases for a project's report, properties and baseline settings, in which every
 * getter and setter throws NotImplementedException. Nothing is stored, so assigning a value fails
 * the same way that reading one does, and a subclass compiles without any overrides.
 */
using System;
using ObveVio.Path;

namespace ObveVio.Project
{
	internal abstract class IProjectReportContract : IProjectReport
	{
		public IAbsoluteFilePath ReportFilePath
		{
			get { throw new NotImplementedException(); }

		}

		/// <summary>
		/// Setters throw too, so an assignment such as ReportFormat = x raises
		/// NotImplementedException before any value is kept.
		/// </summary>
		public ReportFormat ReportFormat
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		public ReportSections ReportSectionsEnabled
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		public IFilePath ReportXslPath
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		public ReportOptionsFlags ReportOptionsFlags
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}
	}

	internal abstract class IProjectPropertiesContract : IProjectProperties
	{
		public string Name
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		public IDirectoryPath OutputDir
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		public IAbsoluteFilePath FilePath
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		public PathMode PathMode
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }

		}

		/// <summary>
		/// Unlike the other properties in this class, TemporaryProjectMode has only a getter, so it
		/// cannot be assigned through this type.
		/// </summary>
		public TemporaryProjectMode TemporaryProjectMode
		{
			get { throw new NotImplementedException(); }
		}

		public bool KeepXmlFiles
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}
	}

	internal abstract class IProjectBaselineContract : IProjectBaseline
	{
		public bool KeepHistoric
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		public BaselineProjectMode ProjectMode
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		public BaselineAnalysisResultMode AnalysisResultMode
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		/// <summary>
		/// As a byte the day count is bounded to 0–255 by its type alone; both accessors throw, so
		/// no further range check happens here.
		/// </summary>
		public byte AnalysisResultCreatedNDaysAgo
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		public IFilePath OtherProjectFilePath
		{
			get { throw new NotImplementedException(); } 
			set { throw new NotImplementedException(); }
		}

		public IFilePath ParticularAnalysisResultFilePath
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		/// <summary>
		/// Throws instead of building a description, so any caller that asks for the baseline
		/// settings text gets NotImplementedException.
		/// </summary>
		public string GetBaselineSettingsDescription()
		{
			throw new NotImplementedException();
		}
	}
}
