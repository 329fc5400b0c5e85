// Stand-in for the product's engine: what comes before a query's expression (a description
// comment, a rule's count condition, notmycode) and the translation of the older CQL syntax.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ObveVio.CodeQuery;

namespace NDepend.Core.Query
{
    internal sealed class QueryHeader
    {
        private static readonly Regex s_Comment = new Regex(@"\G\s*//(?<text>[^\r\n]*)");
        private static readonly Regex s_WarnIf = new Regex(@"\G\s*warnif\s+count\s*(?<op>>=|<=|==|!=|>|<)\s*(?<n>\d+)", RegexOptions.IgnoreCase);
        private static readonly Regex s_NotMyCode = new Regex(@"\G\s*notmycode\b", RegexOptions.IgnoreCase);
        private static readonly Regex s_Cql = new Regex(@"\G\s*(WARN\s+IF|SELECT)\b", RegexOptions.IgnoreCase);

        internal string Description;
        internal KindOfCodeQueryExpression Kind = KindOfCodeQueryExpression.Query;
        internal string RuleOperator;
        internal int RuleCount;
        internal int BodyStart;
        internal bool IsCql;

        internal static QueryHeader Parse(string query)
        {
            var header = new QueryHeader();
            Match match;
            while ((match = s_Comment.Match(query, header.BodyStart)).Success)
            {
                header.Description = header.Description ?? match.Groups["text"].Value.Trim();
                header.BodyStart += match.Length;
            }
            header.IsCql = s_Cql.IsMatch(query, header.BodyStart);
            if ((match = s_WarnIf.Match(query, header.BodyStart)).Success)
            {
                header.Kind = KindOfCodeQueryExpression.Rule;
                header.RuleOperator = match.Groups["op"].Value;
                header.RuleCount = int.Parse(match.Groups["n"].Value);
                header.BodyStart += match.Length;
            }
            else if ((match = s_NotMyCode.Match(query, header.BodyStart)).Success)
            {
                header.Kind = KindOfCodeQueryExpression.JustMyCodeDefinition;
                header.BodyStart += match.Length;
            }
            return header;
        }

        internal bool IsViolated(double count)
        {
            switch (RuleOperator)
            {
                case ">": return count > RuleCount;
                case "<": return count < RuleCount;
                case ">=": return count >= RuleCount;
                case "<=": return count <= RuleCount;
                case "==": return count == RuleCount;
                case "!=": return count != RuleCount;
                default: return false;
            }
        }
    }

    /// <summary>
    /// Translates the CQL subset
    /// [WARN IF Count op N IN] SELECT kind [FROM kind "name", …] [WHERE condition] [ORDER BY member [ASC|DESC]]
    /// into CQLinq.
    /// </summary>
    internal static class CqlTranslator
    {
        private static readonly Regex s_Query = new Regex(
            @"^\s*(?:WARN\s+IF\s+Count\s*(?<op>>=|<=|==|!=|=|>|<)\s*(?<n>\d+)\s+IN\s+)?SELECT\s+(?<kind>TYPES|METHODS|FIELDS|NAMESPACES|ASSEMBLIES)" +
            @"(?:\s+FROM\s+(?<from>ASSEMBLIES|NAMESPACES|TYPES)\s+(?<names>""[^""]*""(?:\s*,\s*""[^""]*"")*))?" +
            @"(?:\s+WHERE\s+(?<where>.*?))?(?:\s+ORDER\s+BY\s+(?<order>\w+)(?:\s+(?<dir>ASC|DESC))?)?\s*;?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex s_Token = new Regex(@"\s*(?<t>""[^""]*""|\d+(?:\.\d+)?|>=|<=|!=|==|=|>|<|\(|\)|\w+)");
        private static readonly Dictionary<string, string> s_Sources = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "TYPES", "Types" }, { "METHODS", "Methods" }, { "FIELDS", "Fields" }, { "NAMESPACES", "Packages" }, { "ASSEMBLIES", "Projects" },
        };
        private static readonly Dictionary<string, string> s_FromMembers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "ASSEMBLIES", "ParentProject.Name" }, { "NAMESPACES", "ParentPackage.Name" }, { "TYPES", "ParentType.FullName" },
        };

        internal static bool TryTranslate(string cql, out string cqlinq, out string error)
        {
            cqlinq = null;
            Match query = s_Query.Match(cql);
            if (!query.Success)
            {
                error = "The CQL query does not follow [WARN IF Count > N IN] SELECT TYPES|METHODS|FIELDS|NAMESPACES|ASSEMBLIES [FROM …] [WHERE …] [ORDER BY …].";
                return false;
            }
            var result = new StringBuilder();
            if (query.Groups["op"].Success)
                result.Append("warnif count ").Append(query.Groups["op"].Value == "=" ? "==" : query.Groups["op"].Value).Append(' ').Append(query.Groups["n"].Value).Append(' ');
            result.Append("from e in ").Append(s_Sources[query.Groups["kind"].Value]);
            if (query.Groups["from"].Success)
                result.Append(" where new[] { ").Append(string.Join(", ", Regex.Matches(query.Groups["names"].Value, @"""[^""]*""").Cast<Match>().Select(m => "@" + m.Value)))
                      .Append(" }.Contains(e.").Append(s_FromMembers[query.Groups["from"].Value]).Append(')');
            if (query.Groups["where"].Success)
            {
                if (!TryTranslateCondition(query.Groups["where"].Value, out string condition, out error))
                    return false;
                result.Append(" where ").Append(condition);
            }
            if (query.Groups["order"].Success)
                result.Append(" orderby e.").Append(query.Groups["order"].Value).Append(string.Equals(query.Groups["dir"].Value, "DESC", StringComparison.OrdinalIgnoreCase) ? " descending" : "");
            cqlinq = result.Append(" select e").ToString();
            error = null;
            return true;
        }

        private static bool TryTranslateCondition(string condition, out string translated, out string error)
        {
            var result = new StringBuilder();
            int position = 0;
            string pendingCall = null;
            for (Match token = s_Token.Match(condition); token.Success && token.Index == position; token = token.NextMatch())
            {
                position += token.Length;
                string t = token.Groups["t"].Value;
                if (pendingCall != null)
                {
                    if (!t.StartsWith("\""))
                        break;
                    // A verbatim literal keeps the text between the quotes as it is written.
                    result.Append(string.Format(pendingCall, "@" + t)).Append(' ');
                    pendingCall = null;
                    continue;
                }
                switch (t.ToUpperInvariant())
                {
                    case "AND": result.Append("&& "); break;
                    case "OR": result.Append("|| "); break;
                    case "NOT": result.Append("! "); break;
                    case "=": result.Append("== "); break;
                    case "NAMELIKE": pendingCall = "e.NameLike({0})"; break;
                    case "FULLNAMEIS": pendingCall = "e.FullName == {0}"; break;
                    case "ISUSING": pendingCall = "e.IsUsing({0})"; break;
                    case "ISUSEDBY": pendingCall = "e.IsUsedBy({0})"; break;
                    default:
                        result.Append(char.IsLetter(t[0]) ? "e." + t : t).Append(' ');
                        break;
                }
            }
            translated = result.ToString().Trim();
            if (position < condition.Trim().Length || pendingCall != null)
            {
                error = "The CQL condition {" + condition + "} cannot be read after {" + condition.Substring(0, Math.Min(position, condition.Length)) + "}.";
                return false;
            }
            error = null;
            return true;
        }
    }
}
