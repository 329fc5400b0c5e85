/*
 * Offers comparison extension methods on code nodes, containers, elements, members and parents
 * that never compute a result. Each passes its own name to one helper and throws the
 * NotImplementedException that the helper returns. The exception message points the caller to the
 * ICompareContext method with the same name.
 */
using System;
using System.Text;
using ObveVio.CodeModel;

namespace ObveVio.Reserved.CQLinq
{
	// Since compare methods are reserved for CQLinq editor only,
	// provide compare methods that throw a NotImplementedException and tell the user
	// to use ICompareContext instead.
	public static class ExtensionMethodsCQLinqCompare
	{
		/// <summary>
		/// Builds the exception but does not throw it. Each caller throws it, so the stack trace
		/// starts at the public extension method, and each non-void method compiles with a throw as
		/// its only statement. For "WasAdded" the second line reads "Use the method
		/// ICompareContext.WasAdded() instead of the extension method
		/// ExtensionMethodsCompare.WasAdded".
		/// </summary>
		private static NotImplementedException DiffActionNotImplementedUseICompareContext(string diffActionName)
		{
			StringBuilder msg = new StringBuilder();
			// The \r\n splits the message into two lines: first the namespace warning, then the
			// replacement method.
			msg.Append("Don\'t use the namespace ObveVio.Reserved.CQLinq reserved exclusively for usage in CQLinq editor and for CQLinq string queries.\r\n");
			msg.Append("Use the method ICompareContext." + diffActionName + "() instead of the extension method ExtensionMethodsCompare." + diffActionName);
			return new NotImplementedException(msg.ToString());
		}
		/// <summary>
		/// The self-referencing constraint lets NewerVersion and OlderVersion return the node's own
		/// type. The codeNode argument is never read, so even a null receiver gets
		/// NotImplementedException.
		/// </summary>
		public static T NewerVersion<T>(this ICodeNode<T> codeNode) where T : ICodeNode<T>
		{
			throw DiffActionNotImplementedUseICompareContext("NewerVersion");
		}
		public static T OlderVersion<T>(this ICodeNode<T> codeNode) where T : ICodeNode<T>
		{
			throw DiffActionNotImplementedUseICompareContext("OlderVersion");
		}
		public static bool IsInNewerBuild<T>(this ICodeNode<T> codeNode) where T : ICodeNode<T>
		{
			throw DiffActionNotImplementedUseICompareContext("IsInNewerBuild");
		}
		public static bool IsInOlderBuild<T>(this ICodeNode<T> codeNode) where T : ICodeNode<T>
		{
			throw DiffActionNotImplementedUseICompareContext("IsInOlderBuild");
		}
		public static bool IsPresentInBothBuilds<T>(this ICodeNode<T> codeNode) where T : ICodeNode<T>
		{
			throw DiffActionNotImplementedUseICompareContext("IsPresentInBothBuilds");
		}
		public static bool WasChanged<T>(this ICodeNode<T> codeNode) where T : ICodeNode<T>
		{
			throw DiffActionNotImplementedUseICompareContext("WasChanged");
		}
		public static bool CodeWasChanged(this ICodeContainer codeContainer)
		{
			throw DiffActionNotImplementedUseICompareContext("CodeWasChanged");
		}
		public static bool CommentsWereChanged(this ICodeContainer codeContainer)
		{
			throw DiffActionNotImplementedUseICompareContext("CommentsWereChanged");
		}
		/// <summary>
		/// Each string literal passed below must equal its method's name, because the message uses
		/// it to name the ICompareContext method to call.
		/// </summary>
		public static bool WasAdded(this ICodeElement codeElement)
		{
			throw DiffActionNotImplementedUseICompareContext("WasAdded");
		}
		public static bool WasRemoved(this ICodeElement codeElement)
		{
			throw DiffActionNotImplementedUseICompareContext("WasRemoved");
		}
		public static bool IsUsedRecently(this ICodeElement codeElement)
		{
			throw DiffActionNotImplementedUseICompareContext("IsUsedRecently");
		}
		public static bool IsNotUsedAnymore(this ICodeElement codeElement)
		{
			throw DiffActionNotImplementedUseICompareContext("IsNotUsedAnymore");
		}
		public static bool VisibilityWasChanged(this IMember member)
		{
			throw DiffActionNotImplementedUseICompareContext("VisibilityWasChanged");
		}
		public static bool BecameObsolete(this IMember member)
		{
			throw DiffActionNotImplementedUseICompareContext("BecameObsolete");
		}
		public static bool IsUsedDifferently(this ICodeElementParent codeElementParent)
		{
			throw DiffActionNotImplementedUseICompareContext("IsUsedDifferently");
		}

	}
}
