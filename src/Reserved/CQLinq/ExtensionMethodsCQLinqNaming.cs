using ObveVio.CodeModel;

namespace ObveVio.Reserved.CQLinq
{
    /// <summary>
    /// Represents contains extension methods for naming.
    /// </summary>
    public static class ExtensionMethodsCQLinqNaming
    {
        #region NameLike

        /// <summary>
        /// The three messages share the same first sentence and differ only in the replacement
        /// helper named on the second line. "\r\n" puts that hint on its own line.
        /// </summary>
        internal const string NAME_LIKE_ERROR_DESC = 
            "Don't use the namespace ObveVio.Reserved.CQLinq reserved exclusively for usage in CQLinq editor and for CQLinq string queries." 
            + "\r\nUse the extension method ExtensionMethodsHelpers.ToNameLikePredicate(...) instead of calling ExtensionMethodsCQLinqNaming.NameLike(...)";

        internal const string SIMPLE_NAME_LIKE_ERROR_DESC =
            "Don't use the namespace ObveVio.Reserved.CQLinq reserved exclusively for usage in CQLinq editor and for CQLinq string queries."
            + "\r\nUse the extension method ExtensionMethodsHelpers.ToSimpleNameLikePredicate(...) instead of calling ExtensionMethodsCQLinqNaming.SimpleNameLike(...)";

        internal const string FULL_NAME_LIKE_ERROR_DESC =
            "Don't use the namespace ObveVio.Reserved.CQLinq reserved exclusively for usage in CQLinq editor and for CQLinq string queries."
            + "\r\nUse the extension method ExtensionMethodsHelpers.ToMemberFullNameLikePredicate(...) instead of calling ExtensionMethodsCQLinqNaming.FullNameLike(...)";

        /// <summary>
        /// Determines if the name of this <paramref name="codeElement"/> matches the regex <paramref name="regexString"/>.
        /// Matching is case-insensitive.
        /// </summary>
        /// <param name="codeElement">The <see cref="ICodeElement"/> for which the name must be checked.</param>
        /// <param name="regexString">The regular expression by which the name of <paramref name="codeElement"/> must match.</param>
        /// <returns><c>true</c> if <paramref name="codeElement"/> name matches <paramref name="regexString"/>; otherwise, <c>false</c>.</returns>
        public static bool NameLike(this ICodeElement codeElement, string regexString)
        {
            // This always throws, whatever the arguments, null included. The message names
            // ExtensionMethodsHelpers.ToNameLikePredicate as the method to use instead.
            throw new System.NotImplementedException(NAME_LIKE_ERROR_DESC);
        }

        /// <summary>
        /// Determines if the simple name of this <paramref name="codeElement"/> matches the regex <paramref name="regexString"/>.
        /// Matching is case-insensitive.
        /// </summary>
        /// <param name="codeElement">The <see cref="ICodeElement"/> for which the simple name must be checked.</param>
        /// <param name="regexString">The regular expression by which the name of <paramref name="codeElement"/> must match.</param>
        /// <returns><c>true</c> if <paramref name="codeElement"/> simple name matches <paramref name="regexString"/>; otherwise, <c>false</c>.</returns>
        public static bool SimpleNameLike(this ISimpleNamed codeElement, string regexString)
        {
            // Same pattern as NameLike, but this extends ISimpleNamed rather than ICodeElement,
            // and the message names ToSimpleNameLikePredicate.
            throw new System.NotImplementedException(SIMPLE_NAME_LIKE_ERROR_DESC);
        }
        
        /// <summary>
        /// Determines if the full name of this <paramref name="member"/> matches the regex <paramref name="regexString"/>.
        /// Matching is case-insensitive.
        /// </summary>
        /// <param name="member">The member for which the full name must be checked.</param>
        /// <param name="regexString">The regular expression by which the name of <paramref name="member"/> must match.</param>
        /// <returns><c>true</c> if <paramref name="member"/> full name matches <paramref name="regexString"/>; otherwise, <c>false</c>.</returns>
        public static bool FullNameLike(this IMember member, string regexString)
        {
            // Same pattern again, extending IMember, with the message naming
            // ToMemberFullNameLikePredicate. Keep each message in step with the helper it names, since
            // the message is the only guidance a caller gets.
            throw new System.NotImplementedException(FULL_NAME_LIKE_ERROR_DESC);
        }
        #endregion
    }
}
