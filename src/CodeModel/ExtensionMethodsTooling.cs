using ObveVio.ReservedLowLevel;

namespace ObveVio.CodeModel
{
	/// <summary>
	/// Public entry points that open source in an editor or diff view; the work itself is done by
	/// the object held in s_ExtensionMethodsDelegatedImpl.
	/// </summary>
	public static class ExtensionMethodsTooling
	{
		/// <summary>
		/// Contract the hosting tool implements so this public API can open files without depending
		/// on the tool.
		/// </summary>
		internal interface IExtensionMethodsTooling
		{
			bool TryOpenSource(ICodeElement codeElement, out string failureReason);
			bool TryCompareSourceWith(ISourceFileLine sourceFileLine, ISourceFileLine sourceFileLineOther, out string failureReason);
		}
		
		/// <summary>
		/// Set from outside this class; every public method here calls through it, so it must be
		/// assigned before any of them run or they throw a NullReferenceException.
		/// </summary>
		internal static IExtensionMethodsTooling s_ExtensionMethodsDelegatedImpl;
		
		///<summary>Opens the source line where a <see cref="ICodeElement"/> is declared.</summary>
		///<value><see langword="true"/> if the source associated with <paramref name="codeElement"/> could be open</value>
		///<param name="codeElement">codeElement to extract the <see cref="ISourceFileLine"/> associated with.</param>
		public static bool TryOpenSource(this ICodeElement codeElement)
		{
			// Initialization happens here even though the overload it calls initializes again, so
			// this call must stay idempotent.
			APIInitializer.EnsureAPIInitialized();
			
			// The reason is thrown away; callers that need it use the overload with the out
			// parameter.
			string failureReason;
			return TryOpenSource(codeElement, out failureReason);
		}

		///<summary>Opens the source line where a <see cref="ICodeElement"/> is declared.</summary>
		///<value><see langword="true"/> if the source associated with <paramref name="codeElement"/> could be open</value>
		///<param name="codeElement">codeElement to extract the <see cref="ISourceFileLine"/> associated with.</param>
		///<param name="failureReason"> if <see langword="false"/>, the reason why <paramref name="codeElement"/> couldn't be open, 
		///<see langword="null"/> reference otherwise</param>
		public static bool TryOpenSource(this ICodeElement codeElement, out string failureReason)
		{
			// Must run before the static field is read, since initialization is what makes the
			// delegated implementation usable.
			APIInitializer.EnsureAPIInitialized();
			
			return s_ExtensionMethodsDelegatedImpl.TryOpenSource(codeElement, out failureReason);
		}

		///<summary>Opens a comparison view between the source files of two source lines.</summary>
		///<param name="sourceFileLine">Fetch the source file associated with this source line and compare it with 
		/// <paramref name="sourceFileLineOther"/>'s file if it could be open.</param>
		///<param name="sourceFileLineOther">Fetch the source file associated with this source line and compare it with 
		/// <paramref name="sourceFileLine"/>'s file if it could be open.</param>
		///<value><see langword="true"/> if the comparison could be open</value>
		public static bool TryCompareSourceWith(this ISourceFileLine sourceFileLine, ISourceFileLine sourceFileLineOther)
		{
			APIInitializer.EnsureAPIInitialized();
			
			string failureReason;
			// Both lines are passed on in the same order, so which file is shown as the first side
			// of the comparison stays the same.
			return TryCompareSourceWith(sourceFileLine, sourceFileLineOther, out failureReason);
		}

		///<summary>Opens a comparison view between the source files of two source lines.</summary>
		///<param name="sourceFileLine">Fetch the source file associated with this source line and compare it with 
		/// <paramref name="sourceFileLineOther"/>'s file if it could be open.</param>
		///<param name="sourceFileLineOther">Fetch the source file associated with this source line and compare it with 
		/// <paramref name="sourceFileLine"/>'s file if it could be open.</param>
		///<value><see langword="true"/> if the comparison could be open</value>
		///<param name="failureReason"> if <see langword="false"/>, the reason why source file associated with 
		///<paramref name="sourceFileLine"/> and <paramref name="sourceFileLineOther"/> couldn't be open, <see langword="null"/> reference otherwise</param>
		public static bool TryCompareSourceWith(this ISourceFileLine sourceFileLine, ISourceFileLine sourceFileLineOther, out string failureReason)
		{
			APIInitializer.EnsureAPIInitialized();
			
			return s_ExtensionMethodsDelegatedImpl.TryCompareSourceWith(sourceFileLine, sourceFileLineOther, out failureReason);
		}
	}
}
