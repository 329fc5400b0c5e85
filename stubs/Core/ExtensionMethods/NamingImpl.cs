// Stand-in for the product's engine: the regular expression and wildcard name matching, the
// helpers built on them, and the Match… helpers of CQLinq.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using NDepend.Core.CodeModel;
using ObveVio.CodeModel;
using ObveVio.Reserved.CQLinq;

namespace NDepend.Core.ExtensionMethods
{
    internal sealed class NamingImpl : ExtensionMethodsNaming.IExtensionMethodsNaming
    {
        /// <summary>
        /// Regular expressions match case-insensitively, anywhere in the name.
        /// </summary>
        public bool TryBuildRegexMatch(string regexString, out Predicate<string> predicate, out string failureReason)
        {
            predicate = null;
            if (regexString == null)
            {
                failureReason = "The regular expression is null.";
                return false;
            }
            try
            {
                var regex = new Regex(regexString, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
                predicate = name => name != null && regex.IsMatch(name);
                failureReason = null;
                return true;
            }
            catch (ArgumentException ex)
            {
                failureReason = "Invalid regular expression {" + regexString + "}: " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// '*' matches any run of characters, every other character itself; the whole name must
        /// match.
        /// </summary>
        public Predicate<string> BuildWildcardMatch(string wildcardPatternString)
        {
            if (wildcardPatternString == null)
                throw new ArgumentNullException(nameof(wildcardPatternString));
            var regex = new Regex("^" + Regex.Escape(wildcardPatternString).Replace("\\*", ".*") + "$", RegexOptions.Singleline);
            return name => name != null && regex.IsMatch(name);
        }

        internal static Predicate<string> RegexMatch(string regexString)
        {
            if (!new NamingImpl().TryBuildRegexMatch(regexString, out Predicate<string> predicate, out string failureReason))
                throw new ArgumentException(failureReason);
            return predicate;
        }
    }

    internal sealed class HelpersImpl : ExtensionMethodsHelpers.IExtensionMethodsHelpers
    {
        public ICompareContext CreateCompareContext(ICodeBase older, ICodeBase newer)
        {
            return new CompareContext((CodeBase)older, (CodeBase)newer);
        }

        /// <summary>
        /// The initial elements at step 0, then what func gives for the elements added last at
        /// step 1, and so on until func gives nothing new.
        /// </summary>
        public ICodeMetric<TCodeElement, ushort> FillIterative<TCodeElement>(IEnumerable<TCodeElement> initialSeq, Func<IEnumerable<TCodeElement>, IEnumerable<TCodeElement>> func)
            where TCodeElement : class, ICodeElement
        {
            var metric = new CodeMetric<TCodeElement, ushort>();
            List<TCodeElement> added = initialSeq.Distinct().ToList();
            for (ushort step = 0; added.Count > 0; step++)
            {
                foreach (TCodeElement element in added)
                    metric.Set(element, step);
                added = func(added).Where(e => !metric.DefinedFor(e)).Distinct().ToList();
            }
            return metric;
        }

        public Predicate<ICodeElement> ToNameLikePredicate(string regexString)
        {
            Predicate<string> match = NamingImpl.RegexMatch(regexString);
            return e => match(e.Name);
        }

        public Predicate<IMember> ToMemberFullNameLikePredicate(string regexString)
        {
            Predicate<string> match = NamingImpl.RegexMatch(regexString);
            return m => match(m.FullName);
        }

        public Predicate<ISimpleNamed> ToSimpleNameLikePredicate(string regexString)
        {
            Predicate<string> match = NamingImpl.RegexMatch(regexString);
            return e => match(e.SimpleName);
        }
    }

    /// <summary>
    /// Outside a query string, each Match… helper gives back the name it is given, once it has
    /// refused a name that holds a wildcard.
    /// </summary>
    internal sealed class CQLinqDependencyImpl : ExtensionMethodsCQLinqDependency.IExtensionMethodsCQLinqDependency
    {
        public string AllowNoMatch(string codeElementName) => codeElementName;
        public string MatchAssembly(string assemblyName) => NoWildcard(assemblyName);
        public string MatchPackage(string namespaceName) => NoWildcard(namespaceName);
        public string MatchType(string typeFullName) => NoWildcard(typeFullName);
        public string MatchMethod(string methodFullName) => NoWildcard(methodFullName);
        public string MatchField(string fieldFullName) => NoWildcard(fieldFullName);

        private static string NoWildcard(string name)
        {
            if (name != null && name.Contains('*'))
                throw new ArgumentException("The name {" + name + "} must not contain any wildcard.");
            return name;
        }
    }
}
