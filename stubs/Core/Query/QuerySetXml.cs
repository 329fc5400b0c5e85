// Stand-in for the product's engine: a query set written to and read from XML, a Group element
// around the CQLQuery elements of CodeRuleAttribute.ToXml; and the set of the CodeRule
// attributes found in analysed code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using NDepend.Core.CodeModel;
using ObveVio.Attributes;
using ObveVio.CodeQuery;

namespace NDepend.Core.Query
{
    internal static class QuerySetXml
    {
        internal const string TAG_SET = "Queries";
        private const string TAG_GROUP = "Group";

        internal static void Write(XmlWriter writer, IGroupOfGroups set)
        {
            writer.WriteStartElement(TAG_SET);
            foreach (IGroup group in set.ChildGroups)
                WriteGroup(writer, group);
            writer.WriteEndElement();
        }

        private static void WriteGroup(XmlWriter writer, IGroup group)
        {
            writer.WriteStartElement(TAG_GROUP);
            writer.WriteAttributeString("Name", group.Name);
            writer.WriteAttributeString("Active", group.IsActive.ToString());
            writer.WriteAttributeString("ShownInReport", group.ShownInReport.ToString());
            writer.WriteAttributeString("ExtractedFromCode", group.IsExtractedFromCode.ToString());
            foreach (Query query in group.ChildQueries)
            {
                writer.WriteStartElement("Query");
                writer.WriteAttributeString("ExtractedFromCode", query.IsExtractedFromCode.ToString());
                writer.WriteRaw(query.ToAttribute().ToXml());
                writer.WriteEndElement();
            }
            foreach (IGroup child in group.ChildGroups)
                WriteGroup(writer, child);
            writer.WriteEndElement();
        }

        internal static IGroupOfGroups Read(XmlElement setElement)
        {
            return new GroupOfGroups().AddRange(setElement.ChildNodes.OfType<XmlElement>().Select(ReadGroup));
        }

        private static IGroup ReadGroup(XmlElement element)
        {
            IGroup group = new Group(element.GetAttribute("Name"), bool.Parse(element.GetAttribute("Active")), bool.Parse(element.GetAttribute("ShownInReport")),
                                     bool.Parse(element.GetAttribute("ExtractedFromCode")));
            foreach (XmlElement query in element.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "Query"))
            {
                CodeRuleAttribute rule = CodeRuleAttribute.FromXml(query.InnerXml);
                group = group.AddQuery(new Query(rule, bool.Parse(query.GetAttribute("ExtractedFromCode"))));
            }
            return (IGroup)group.AddRange(element.ChildNodes.OfType<XmlElement>().Where(e => e.Name == TAG_GROUP).Select(ReadGroup));
        }

        /// <summary>
        /// The queries of the CodeRule attributes of the application code, one group for each
        /// analysed assembly that has some.
        /// </summary>
        internal static IGroupOfGroups ExtractedFromCode(CodeBase codeBase)
        {
            var set = new GroupOfGroups();
            foreach (ProjectElement project in codeBase.AllProjects.Where(p => !p.IsThirdParty))
            {
                List<CodeRuleAttribute> rules = project.SelfAndDescendants.SelectMany(e => e.CodeRules).ToList();
                if (rules.Count == 0)
                    continue;
                IGroup group = new Group(project.Name, true, true, true);
                foreach (CodeRuleAttribute rule in rules)
                    group = group.AddQuery(new Query(rule, true));
                set.AddGroup(group);
            }
            return set;
        }
    }
}
