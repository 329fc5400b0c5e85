/*
 * Filters sequences of code elements, members and simple-named items by the Name, FullName or
 * SimpleName property. Each property supports exact match, membership in a name set, exclusion
 * from that set, a regular expression and wildcard patterns. Each public method first calls
 * APIInitializer.EnsureAPIInitialized, then walks the input once and copies the matches into a
 * list that it returns as an array, so filtering happens eagerly. The set-membership filters
 * switch from a linear scan to a HashSet built by FillHashSet once the number of extra names
 * reaches a threshold. Regex and wildcard predicates are built by the static
 * s_ExtensionMethodsDelegatedImpl, which must be assigned before those filters run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ObveVio.ReservedLowLevel;

namespace ObveVio.CodeModel
{
    /// <summary>
    /// Holds three families of seven filters, one family per name property: equality, In, NotIn,
    /// Like, WildcardMatch, WildcardMatchIn and WildcardMatchNotIn. It also holds the nested
    /// factory interface and the field through which regex and wildcard matching are supplied.
    /// </summary>
    public static class ExtensionMethodsNaming
    {

        /// <summary>
        /// Keeps elements whose Name equals name using string ==, which compares ordinally and is
        /// case-sensitive. A null name keeps only elements whose Name is null. The result keeps the
        /// order in which seq yields its elements.
        /// </summary>
        public static IEnumerable<TCodeElement> WithName<TCodeElement>(
            this IEnumerable<TCodeElement> seq, string name
        )
        where TCodeElement : class, ICodeElement
        {
            // Runs before seq is enumerated, so it is reached even when seq is empty.
            APIInitializer.EnsureAPIInitialized();

            List<TCodeElement> results = new List<TCodeElement>();
            foreach (TCodeElement codeElement in seq)
            {
                if (codeElement.Name == name)
                {
                    results.Add(codeElement);
                }
            }
            // Because the matches are copied into an array, the caller gets a snapshot: later
            // changes to the source collection do not change the returned sequence.
            return results.ToArray();
        }
        /// <summary>
        /// Keeps elements whose Name equals name0 or any entry of names, in source order. Each
        /// element is added at most once, even if its name is listed twice. With no extra names it
        /// keeps the same elements as WithName. For example, ("A", "B", "C") keeps the elements
        /// named A, B or C.
        /// </summary>
        public static IEnumerable<TCodeElement> WithNameIn<TCodeElement>(
            this IEnumerable<TCodeElement> seq, string name0, params string[] names
        )
        where TCodeElement : class, ICodeElement
        {
            APIInitializer.EnsureAPIInitialized();

            List<TCodeElement> results = new List<TCodeElement>();

            // With six or more extra names, each element costs one hash probe instead of up to
            // seven comparisons. With fewer names, the linear scan avoids building the set. For
            // example, three extra names take the else branch and six take this one.
            if (names.Length >= 6)
            {
                // FillHashSet does not add null entries of names, but it adds name0 even when
                // name0 is null.
                HashSet<string> nameHashSet = FillHashSet(name0, names);

                foreach (TCodeElement codeElement in seq)
                {
                    if (nameHashSet.Contains(codeElement.Name))
                    {
                        results.Add(codeElement);
                    }
                }
            }
            else
            {
                // The length is cached in a local so the inner loop bound does not re-read the
                // array.
                int namesLength = names.Length;
                foreach (TCodeElement codeElement in seq)
                {
                    string codeElementName = codeElement.Name;
                    // name0 is tested first. The !isFound condition stops the loop at the first
                    // hit. Trace for Name "C" with name0 "A" and names {"B","C"}: "A" fails, i=0
                    // compares "B" and fails, i=1 compares "C" and sets isFound, and the loop
                    // ends.
                    bool isFound = codeElementName == name0;

                    for (int i = 0; !isFound && i < namesLength; ++i)
                    {
                        if (codeElementName == names[i])
                        {
                            isFound = true;
                        }
                    }

                    if (isFound)
                    {
                        results.Add(codeElement);
                    }
                }
            }
            return results.ToArray();
        }
        /// <summary>
        /// The complement of WithNameIn: it keeps elements whose Name matches neither name0 nor any
        /// entry of names, and preserves source order.
        /// </summary>
        public static IEnumerable<TCodeElement> WithNameNotIn<TCodeElement>(
            this IEnumerable<TCodeElement> seq, string name0, params string[] names
        )
        where TCodeElement : class, ICodeElement
        {
            APIInitializer.EnsureAPIInitialized();

            List<TCodeElement> results = new List<TCodeElement>();

            // Here the hash path starts at five extra names. For non-null names both paths keep
            // the same elements; only the cost per element differs.
            if (names.Length >= 5)
            {
                HashSet<string> nameHashSet = FillHashSet(name0, names);

                foreach (TCodeElement codeElement in seq)
                {
                    if (nameHashSet.Contains(codeElement.Name) == false)
                    {
                        results.Add(codeElement);
                    }
                }
            }
            else
            {
                // The linear path compares each element against at most names.Length + 1 strings.
                int namesLength = names.Length;
                foreach (TCodeElement codeElement in seq)
                {
                    string codeElementName = codeElement.Name;
                    // An element is kept only after name0 and every entry of names have failed to
                    // match it.
                    bool isFound = codeElementName == name0;

                    for (int i = 0; !isFound && i < namesLength; ++i)
                    {
                        if (codeElementName == names[i])
                        {
                            isFound = true;
                        }
                    }

                    if (!isFound)
                    {
                        results.Add(codeElement);
                    }
                }
            }
            return results.ToArray();
        }
        /// <summary>
        /// Keeps elements whose Name satisfies the regular-expression predicate that the delegated
        /// implementation builds from regexString. The predicate is built before iteration, so a
        /// pattern that cannot be built throws ArgumentException even for an empty seq.
        /// </summary>
        public static IEnumerable<TCodeElement> WithNameLike<TCodeElement>(
            this IEnumerable<TCodeElement> seq, string regexString
        )
        where TCodeElement : class, ICodeElement
        {
            APIInitializer.EnsureAPIInitialized();

            List<TCodeElement> results = new List<TCodeElement>();
            // TryBuildRegexMatch reports failure through its return value and a reason string
            // rather than by throwing. That reason is prefixed with the method name to form the
            // exception message.
            if (!s_ExtensionMethodsDelegatedImpl.TryBuildRegexMatch(regexString, out var regexMatch, out string failureReason))
            {
                throw new ArgumentException("WithNameLike() " + failureReason );
            }

            foreach (TCodeElement codeElement in seq)
            {
                if (regexMatch(codeElement.Name))
                {
                    results.Add(codeElement);
                }
            }
            return results.ToArray();
        }
        /// <summary>
        /// Keeps elements whose Name the single predicate built from nameWildcardPattern accepts.
        /// The pattern syntax belongs to the delegated BuildWildcardMatch.
        /// </summary>
        public static IEnumerable<TCodeElement> WithNameWildcardMatch<TCodeElement>(
            this IEnumerable<TCodeElement> seq, string nameWildcardPattern
        )
        where TCodeElement : class, ICodeElement
        {
            APIInitializer.EnsureAPIInitialized();

            List<TCodeElement> results = new List<TCodeElement>();
            // The predicate is built once and reused for every element rather than rebuilt per
            // name.
            var wildcardMatch = s_ExtensionMethodsDelegatedImpl.BuildWildcardMatch(nameWildcardPattern);
            foreach (TCodeElement codeElement in seq)
            {
                if (wildcardMatch(codeElement.Name))
                {
                    results.Add(codeElement);
                }
            }
            return results.ToArray();
        }
        /// <summary>
        /// Keeps elements whose Name matches at least one of the wildcard patterns. All predicates
        /// are built before seq is read, so a null among the extra patterns throws
        /// ArgumentNullException without enumerating anything. nameWildcardPattern0 is handed to
        /// BuildWildcardMatch without that null check.
        /// </summary>
        public static IEnumerable<TCodeElement> WithNameWildcardMatchIn<TCodeElement>(
            this IEnumerable<TCodeElement> seq, string nameWildcardPattern0, params string[] nameWildcardPatterns
        )
        where TCodeElement : class, ICodeElement
        {
            APIInitializer.EnsureAPIInitialized();

            List<TCodeElement> results = new List<TCodeElement>();
            IList<Predicate<string>> wildcardMatches = new List<Predicate<string>>
            {
                s_ExtensionMethodsDelegatedImpl.BuildWildcardMatch(nameWildcardPattern0),
            };
            foreach (string nameWildcardPattern in nameWildcardPatterns)
            {
                if (nameWildcardPattern == null)
                {
                    throw new ArgumentNullException(NAME_WILDCARD_PATTERNS_MUST_NOT_CONTAINS_A_NULL_STRING);
                }
                wildcardMatches.Add(s_ExtensionMethodsDelegatedImpl.BuildWildcardMatch(nameWildcardPattern));
            }
            // The list is replaced by an array holding the same predicates, and the loop below
            // indexes that array through IList.
            wildcardMatches = wildcardMatches.ToArray();
            {
                int wildcardMatchesCount = wildcardMatches.Count;

                foreach (TCodeElement codeElement in seq)
                {
                    string codeElementName = codeElement.Name;

                    // Patterns are tried in the order given, and break stops at the first
                    // acceptance, so an element is added once. For example, if predicates 0 and 2
                    // both accept a name, predicate 0 adds the element and predicate 2 is never
                    // called.
                    for (int i = 0; i < wildcardMatchesCount; ++i)
                    {
                        if (wildcardMatches[i](codeElementName))
                        {
                            results.Add(codeElement);
                            break;
                        }
                    }
                }
            }
            return results.ToArray();
        }
        /// <summary>
        /// Keeps elements whose Name matches none of the wildcard patterns. It uses the same
        /// up-front predicate building and null check as WithNameWildcardMatchIn.
        /// </summary>
        public static IEnumerable<TCodeElement> WithNameWildcardMatchNotIn<TCodeElement>(
            this IEnumerable<TCodeElement> seq, string nameWildcardPattern0, params string[] nameWildcardPatterns
        )
        where TCodeElement : class, ICodeElement
        {
            APIInitializer.EnsureAPIInitialized();

            List<TCodeElement> results = new List<TCodeElement>();
            IList<Predicate<string>> wildcardMatches = new List<Predicate<string>>
            {
                s_ExtensionMethodsDelegatedImpl.BuildWildcardMatch(nameWildcardPattern0),
            };
            foreach (string nameWildcardPattern in nameWildcardPatterns)
            {
                if (nameWildcardPattern == null)
                {
                    throw new ArgumentNullException(NAME_WILDCARD_PATTERNS_MUST_NOT_CONTAINS_A_NULL_STRING);
                }
                wildcardMatches.Add(s_ExtensionMethodsDelegatedImpl.BuildWildcardMatch(nameWildcardPattern));
            }
            wildcardMatches = wildcardMatches.ToArray();
            {
                int wildcardMatchesCount = wildcardMatches.Count;
                foreach (TCodeElement codeElement in seq)
                {
                    string codeElementName = codeElement.Name;

                    // Set by the first accepting predicate. The element survives only if every
                    // predicate rejects its name.
                    bool isInNameWildcardPatterns = false;
                    for (int i = 0; i < wildcardMatchesCount; ++i)
                    {
                        if (wildcardMatches[i](codeElementName))
                        {
                            isInNameWildcardPatterns = true;
                            break;
                        }
                    }
                    if (!isInNameWildcardPatterns)
                    {
                        results.Add(codeElement);
                    }
                }
            }
            return results.ToArray();
        }

        /// <summary>
        /// The same exact-match filter as WithName, applied to IMember.FullName with ordinal,
        /// case-sensitive comparison.
        /// </summary>
        public static IEnumerable<TMember> WithFullName<TMember>(
            this IEnumerable<TMember> seq, string fullName
        )
        where TMember : class, IMember
        {
            APIInitializer.EnsureAPIInitialized();

            List<TMember> results = new List<TMember>();
            foreach (TMember member in seq)
            {
                if (member.FullName == fullName)
                {
                    results.Add(member);
                }
            }
            return results.ToArray();
        }
        /// <summary>
        /// Keeps members whose FullName equals fullName0 or any entry of fullNames, in source
        /// order.
        /// </summary>
        public static IEnumerable<TMember> WithFullNameIn<TMember>(
            this IEnumerable<TMember> seq, string fullName0, params string[] fullNames
        )
        where TMember : class, IMember
        {
            APIInitializer.EnsureAPIInitialized();

            List<TMember> results = new List<TMember>();
            // The set is used from five extra full names upward. For example, four extras scan
            // linearly, comparing each member against at most five strings, while five or more
            // build a set once and probe it per member.
            if (fullNames.Length >= 5)
            {
                HashSet<string> nameHashSet = FillHashSet(fullName0, fullNames);
                        
                foreach (TMember member in seq)
                {
                    if (nameHashSet.Contains(member.FullName))
                    {
                        results.Add(member);
                    }
                }
            }
            else
            {
                int namesLength = fullNames.Length;
                foreach (TMember member in seq)
                {
                    string memberFullName = member.FullName;
                    // fullName0 is checked first, and the loop runs only while no match has been
                    // found.
                    bool isFound = memberFullName == fullName0;

                    for (int i = 0; !isFound && i < namesLength; ++i)
                    {
                        if (memberFullName == fullNames[i])
                        {
                            isFound = true;
                        }
                    }

                    if (isFound)
                    {
                        results.Add(member);
                    }
                }
            }
            return results.ToArray();
        }
        /// <summary>
        /// Keeps members whose FullName is neither fullName0 nor any entry of fullNames. Like
        /// WithFullNameIn, it switches to a HashSet at five extra names.
        /// </summary>
        public static IEnumerable<TMember> WithFullNameNotIn<TMember>(
                this IEnumerable<TMember> seq, string fullName0, params string[] fullNames
        )
        where TMember : class, IMember
        {
            APIInitializer.EnsureAPIInitialized();

            List<TMember> results = new List<TMember>();
            if (fullNames.Length >= 5)
            {
                HashSet<string> nameHashSet = FillHashSet(fullName0, fullNames);
                foreach (TMember member in seq)
                {
                    if (nameHashSet.Contains(member.FullName) == false)
                    {
                        results.Add(member);
                    }
                }
            }
            else
            {
                int namesLength = fullNames.Length;
                foreach (TMember member in seq)
                {
                    string memberFullName = member.FullName;
                    // A member is kept only when this flag is still false after every name has
                    // been compared.
                    bool isFound = memberFullName == fullName0;

                    for (int i = 0; !isFound && i < namesLength; ++i)
                    {
                        if (memberFullName == fullNames[i])
                        {
                            isFound = true;
                        }
                    }

                    if (!isFound)
                    {
                        results.Add(member);
                    }
                }
            }
            return results.ToArray();
        }
        /// <summary>
        /// The regex filter over FullName. A pattern that cannot be built raises ArgumentException,
        /// prefixed with WithFullNameLike(), before any member is read.
        /// </summary>
        public static IEnumerable<TMember> WithFullNameLike<TMember>(
            this IEnumerable<TMember> seq, string regexString
        )
        where TMember : class, IMember
        {
            APIInitializer.EnsureAPIInitialized();

            List<TMember> results = new List<TMember>();
            if (!s_ExtensionMethodsDelegatedImpl.TryBuildRegexMatch(regexString, out var regexMatch, out string failureReason))
            {
                throw new ArgumentException("WithFullNameLike() " + failureReason);
            }
            foreach (TMember member in seq)
            {
                if (regexMatch(member.FullName))
                {
                    results.Add(member);
                }
            }
            return results.ToArray();
        }
        /// <summary>
        /// Keeps members whose FullName the single wildcard predicate accepts. The predicate is
        /// built once, before enumeration.
        /// </summary>
        public static IEnumerable<TMember> WithFullNameWildcardMatch<TMember>(
            this IEnumerable<TMember> seq, string fullNameWildcardPattern
        )
        where TMember : class, IMember
        {
            APIInitializer.EnsureAPIInitialized();

            List<TMember> results = new List<TMember>();
            var wildcardMatch = s_ExtensionMethodsDelegatedImpl.BuildWildcardMatch(fullNameWildcardPattern);
            foreach (TMember member in seq)
            {
                if (wildcardMatch(member.FullName))
                {
                    results.Add(member);
                }
            }
            return results.ToArray();
        }
        /// <summary>
        /// Keeps members whose FullName matches at least one wildcard pattern. All predicates are
        /// built, and nulls among the extra patterns rejected, before seq is enumerated.
        /// </summary>
        public static IEnumerable<TMember> WithFullNameWildcardMatchIn<TMember>(
            this IEnumerable<TMember> seq, string fullNameWildcardPattern0, params string[] fullNameWildcardPatterns
        )
        where TMember : class, IMember
        {
            APIInitializer.EnsureAPIInitialized();

            List<TMember> results = new List<TMember>();
            IList<Predicate<string>> wildcardMatches = new List<Predicate<string>>
            {
                s_ExtensionMethodsDelegatedImpl.BuildWildcardMatch(fullNameWildcardPattern0),
            };
            foreach (string fullNameWildcardPattern in fullNameWildcardPatterns)
            {
                if (fullNameWildcardPattern == null)
                {
                    throw new ArgumentNullException(NAME_WILDCARD_PATTERNS_MUST_NOT_CONTAINS_A_NULL_STRING);
                }
                wildcardMatches.Add(s_ExtensionMethodsDelegatedImpl.BuildWildcardMatch(fullNameWildcardPattern));
            }
            wildcardMatches = wildcardMatches.ToArray();
            {
                int wildcardMatchesCount = wildcardMatches.Count;

                foreach (TMember member in seq)
                {
                    string memberFullName = member.FullName;

                    // The first accepting predicate adds the member and breaks, so each member
                    // appears at most once in the result.
                    for (int i = 0; i < wildcardMatchesCount; ++i)
                    {
                        if (wildcardMatches[i](memberFullName))
                        {
                            results.Add(member);
                            break;
                        }
                    }
                }
            }
            return results.ToArray();
        }
        /// <summary>
        /// Keeps members whose FullName no wildcard pattern accepts.
        /// </summary>
        public static IEnumerable<TMember> WithFullNameWildcardMatchNotIn<TMember>(
            this IEnumerable<TMember> seq, string fullNameWildcardPattern0, params string[] fullNameWildcardPatterns
        )
        where TMember : class, IMember
        {
            APIInitializer.EnsureAPIInitialized();

            List<TMember> results = new List<TMember>();
            IList<Predicate<string>> wildcardMatches = new List<Predicate<string>>
            {
                s_ExtensionMethodsDelegatedImpl.BuildWildcardMatch(fullNameWildcardPattern0),
            };
            foreach (string fullNameWildcardPattern in fullNameWildcardPatterns)
            {
                if (fullNameWildcardPattern == null)
                {
                    throw new ArgumentNullException(NAME_WILDCARD_PATTERNS_MUST_NOT_CONTAINS_A_NULL_STRING);
                }
                wildcardMatches.Add(s_ExtensionMethodsDelegatedImpl.BuildWildcardMatch(fullNameWildcardPattern));
            }
            wildcardMatches = wildcardMatches.ToArray();
            {
                int wildcardMatchesCount = wildcardMatches.Count;

                foreach (TMember member in seq)
                {
                    string memberFullName = member.FullName;

                    bool isInFullNameWildcardPatterns = false;
                    // Flipped by the first predicate that accepts the full name. Later predicates
                    // are skipped.
                    for (int i = 0; i < wildcardMatchesCount; ++i)
                    {
                        if (wildcardMatches[i](memberFullName))
                        {
                            isInFullNameWildcardPatterns = true;
                            break;
                        }
                    }
                    if (!isInFullNameWildcardPatterns)
                    {
                        results.Add(member);
                    }
                }
            }
            return results.ToArray();
        }

        /// <summary>
        /// Exact, case-sensitive match on ISimpleNamed.SimpleName, mirroring WithName.
        /// </summary>
        public static IEnumerable<TSimpleNamed> WithSimpleName<TSimpleNamed>(
            this IEnumerable<TSimpleNamed> seq, string simpleName
        )
        where TSimpleNamed : class, ISimpleNamed
        {
            APIInitializer.EnsureAPIInitialized();

            List<TSimpleNamed> results = new List<TSimpleNamed>();
            foreach (TSimpleNamed simpleNamed in seq)
            {
                if (simpleNamed.SimpleName == simpleName)
                {
                    results.Add(simpleNamed);
                }
            }
            return results.ToArray();
        }
        /// <summary>
        /// Keeps items whose SimpleName equals simpleName0 or any entry of simpleNames. It uses a
        /// HashSet once there are five or more extra names.
        /// </summary>
        public static IEnumerable<TSimpleNamed> WithSimpleNameIn<TSimpleNamed>(
            this IEnumerable<TSimpleNamed> seq, string simpleName0, params string[] simpleNames
        )
        where TSimpleNamed : class, ISimpleNamed
        {
            APIInitializer.EnsureAPIInitialized();

            List<TSimpleNamed> results = new List<TSimpleNamed>();
            if (simpleNames.Length >= 5)
            {
                HashSet<string> nameHashSet = FillHashSet(simpleName0, simpleNames);
                foreach (TSimpleNamed simpleNamed in seq)
                {
                    if (nameHashSet.Contains(simpleNamed.SimpleName))
                    {
                        results.Add(simpleNamed);
                    }
                }
            }
            else
            {
                int namesLength = simpleNames.Length;
                foreach (TSimpleNamed simpleNamed in seq)
                {
                    string simpleNamedSimpleName = simpleNamed.SimpleName;
                    // simpleName0 is compared first, and the loop stops as soon as isFound becomes
                    // true.
                    bool isFound = simpleNamedSimpleName == simpleName0;

                    for (int i = 0; !isFound && i < namesLength; ++i)
                    {
                        if (simpleNamedSimpleName == simpleNames[i])
                        {
                            isFound = true;
                        }
                    }

                    if (isFound)
                    {
                        results.Add(simpleNamed);
                    }
                }
            }
            return results.ToArray();
        }
        /// <summary>
        /// Keeps items whose SimpleName equals neither simpleName0 nor any entry of simpleNames. It
        /// uses the same five-name threshold for the HashSet path.
        /// </summary>
        public static IEnumerable<TSimpleNamed> WithSimpleNameNotIn<TSimpleNamed>(
            this IEnumerable<TSimpleNamed> seq, string simpleName0, params string[] simpleNames
        )
        where TSimpleNamed : class, ISimpleNamed
        {
            APIInitializer.EnsureAPIInitialized();

            List<TSimpleNamed> results = new List<TSimpleNamed>();
            if (simpleNames.Length >= 5)
            {
                HashSet<string> nameHashSet = FillHashSet(simpleName0, simpleNames);
                foreach (TSimpleNamed simpleNamed in seq)
                {
                    if (nameHashSet.Contains(simpleNamed.SimpleName) == false)
                    {
                        results.Add(simpleNamed);
                    }
                }
            }
            else
            {
                int namesLength = simpleNames.Length;
                foreach (TSimpleNamed simpleNamed in seq)
                {
                    string simpleNamedSimpleName = simpleNamed.SimpleName;
                    bool isFound = simpleNamedSimpleName == simpleName0;

                    for (int i = 0; !isFound && i < namesLength; ++i)
                    {
                        if (simpleNamedSimpleName == simpleNames[i])
                        {
                            isFound = true;
                        }
                    }

                    if (!isFound)
                    {
                        results.Add(simpleNamed);
                    }
                }
            }
            return results.ToArray();
        }
        /// <summary>
        /// The regex filter over SimpleName. An unbuildable pattern raises ArgumentException,
        /// prefixed with WithSimpleNameLike(), before iteration.
        /// </summary>
        public static IEnumerable<TSimpleNamed> WithSimpleNameLike<TSimpleNamed>(
            this IEnumerable<TSimpleNamed> seq, string regexString
        )
        where TSimpleNamed : class, ISimpleNamed
        {
            APIInitializer.EnsureAPIInitialized();
            
            List<TSimpleNamed> results = new List<TSimpleNamed>();
            if (!s_ExtensionMethodsDelegatedImpl.TryBuildRegexMatch(regexString, out var regexMatch, out string failureReason))
            {
                throw new ArgumentException("WithSimpleNameLike() " + failureReason);
            }
            foreach (TSimpleNamed simpleNamed in seq)
            {
                if (regexMatch(simpleNamed.SimpleName))
                {
                    results.Add(simpleNamed);
                }
            }
            return results.ToArray();
        }
        /// <summary>
        /// Keeps items whose SimpleName the single wildcard predicate accepts.
        /// </summary>
        public static IEnumerable<TSimpleNamed> WithSimpleNameWildcardMatch<TSimpleNamed>(
            this IEnumerable<TSimpleNamed> seq, string simpleNameWildcardPattern
        )
        where TSimpleNamed : class, ISimpleNamed
        {
            APIInitializer.EnsureAPIInitialized();

            List<TSimpleNamed> results = new List<TSimpleNamed>();
            var wildcardMatch = s_ExtensionMethodsDelegatedImpl.BuildWildcardMatch(simpleNameWildcardPattern);
            foreach (TSimpleNamed simpleNamed in seq)
            {
                if (wildcardMatch(simpleNamed.SimpleName))
                {
                    results.Add(simpleNamed);
                }
            }
            return results.ToArray();
        }
        /// <summary>
        /// Keeps items whose SimpleName matches at least one wildcard pattern. Predicates are built
        /// and null extras rejected before enumeration.
        /// </summary>
        public static IEnumerable<TSimpleNamed> WithSimpleNameWildcardMatchIn<TSimpleNamed>(
            this IEnumerable<TSimpleNamed> seq, string simpleNameWildcardPattern0, params string[] simpleNameWildcardPatterns
        )
        where TSimpleNamed : class, ISimpleNamed
        {
            APIInitializer.EnsureAPIInitialized();

            List<TSimpleNamed> results = new List<TSimpleNamed>();
            IList<Predicate<string>> wildcardMatches = new List<Predicate<string>>
            {
                s_ExtensionMethodsDelegatedImpl.BuildWildcardMatch(simpleNameWildcardPattern0),
            };
            foreach (string simpleNameWildcardPattern in simpleNameWildcardPatterns)
            {
                if (simpleNameWildcardPattern == null)
                {
                    throw new ArgumentNullException(NAME_WILDCARD_PATTERNS_MUST_NOT_CONTAINS_A_NULL_STRING);
                }
                wildcardMatches.Add(s_ExtensionMethodsDelegatedImpl.BuildWildcardMatch(simpleNameWildcardPattern));
            }
            wildcardMatches = wildcardMatches.ToArray();
            {
                int wildcardMatchesCount = wildcardMatches.Count;

                foreach (TSimpleNamed simpleNamed in seq)
                {
                    string simpleNamedSimpleName = simpleNamed.SimpleName;

                    for (int i = 0; i < wildcardMatchesCount; ++i)
                    {
                        // A match adds the item and breaks out, so no item is added twice.
                        if (wildcardMatches[i](simpleNamedSimpleName))
                        {
                            results.Add(simpleNamed);
                            break;
                        }
                    }
                }
            }
            return results.ToArray();
        }
        /// <summary>
        /// Keeps items whose SimpleName no wildcard pattern accepts.
        /// </summary>
        public static IEnumerable<TSimpleNamed> WithSimpleNameWildcardMatchNotIn<TSimpleNamed>(
            this IEnumerable<TSimpleNamed> seq, string simpleNameWildcardPattern0, params string[] simpleNameWildcardPatterns
        )
        where TSimpleNamed : class, ISimpleNamed
        {
            APIInitializer.EnsureAPIInitialized();

            List<TSimpleNamed> results = new List<TSimpleNamed>();
            IList<Predicate<string>> wildcardMatches = new List<Predicate<string>>
            {
                s_ExtensionMethodsDelegatedImpl.BuildWildcardMatch(simpleNameWildcardPattern0),
            };
            foreach (string simpleNameWildcardPattern in simpleNameWildcardPatterns)
            {
                if (simpleNameWildcardPattern == null)
                {
                    throw new ArgumentNullException(NAME_WILDCARD_PATTERNS_MUST_NOT_CONTAINS_A_NULL_STRING);
                }
                wildcardMatches.Add(s_ExtensionMethodsDelegatedImpl.BuildWildcardMatch(simpleNameWildcardPattern));
            }
            wildcardMatches = wildcardMatches.ToArray();
            {
                int wildcardMatchesCount = wildcardMatches.Count;
                foreach (TSimpleNamed simpleNamed in seq)
                {
                    string simpleNamedSimpleName = simpleNamed.SimpleName;

                    bool isInSimpleNameWildcardPatterns = false;
                    for (int i = 0; i < wildcardMatchesCount; ++i)
                    {
                        if (wildcardMatches[i](simpleNamedSimpleName))
                        {
                            isInSimpleNameWildcardPatterns = true;
                            break;
                        }
                    }
                    // Reached with false only when every predicate has rejected the simple name.
                    if (!isInSimpleNameWildcardPatterns)
                    {
                        results.Add(simpleNamed);
                    }
                }
            }
            return results.ToArray();
        }

        /// <summary>
        /// Builds the lookup set for the In and NotIn filters. str0 is always added, even when
        /// null, while null entries of strs are skipped, and repeated adds collapse. For example,
        /// ("A", {"B", null, "A"}) yields {"A","B"}. The default string comparer is ordinal and
        /// case-sensitive, the same as == on the linear path.
        /// </summary>
        private static HashSet<string> FillHashSet(string str0, params string[] strs)
        {
            HashSet<string> results = new HashSet<string>() { str0 };
            foreach (string str in strs)
            {
                if (str != null)
                {
                    results.Add(str);
                }
            }
            return results;
        }


        /// <summary>
        /// The contract for the predicate factories that the Like and WildcardMatch filters reach
        /// through s_ExtensionMethodsDelegatedImpl. An implementation of it supplies the regex and
        /// wildcard syntax.
        /// </summary>
        internal interface IExtensionMethodsNaming
        {
            /// <summary>
            /// Returns false with a reason, rather than throwing, when regexString cannot become a
            /// predicate. Callers turn that reason into an ArgumentException.
            /// </summary>
            bool TryBuildRegexMatch(string regexString, out Predicate<string> predicate, out string failureReason);
            /// <summary>
            /// Returns one predicate per pattern. Callers invoke it once for each element name.
            /// </summary>
            Predicate<string> BuildWildcardMatch(string wildcardPatternString);
        }

        /// <summary>
        /// Static, so it is shared by every call. It is dereferenced on each Like or WildcardMatch
        /// call, and if it is still null those calls throw NullReferenceException.
        /// </summary>
        internal static IExtensionMethodsNaming s_ExtensionMethodsDelegatedImpl;

        /// <summary>
        /// The single string argument given to ArgumentNullException when an extra wildcard pattern
        /// is null.
        /// </summary>
        const string NAME_WILDCARD_PATTERNS_MUST_NOT_CONTAINS_A_NULL_STRING
            = "Don't allow null wildcard patterns string";

        const int SEVERAL_STRING_THRESHOLD_FOR_HASHSET = 7;
    }
}
