// Stand-in for the product's engine: query sets (groups of groups, groups, queries) and the
// controller that edits them. Each editing member changes its object and returns it.
using System;
using System.Collections.Generic;
using System.Linq;
using ObveVio.Attributes;
using ObveVio.CodeQuery;

namespace NDepend.Core.Query
{
    internal class GroupOfGroups : IGroupOfGroups
    {
        protected readonly List<IGroup> m_Groups = new List<IGroup>();

        public virtual IGroupOfGroups RootParent => this;
        public bool IsRootParent => RootParent == this;
        public ICollection<IGroup> ChildGroups => m_Groups.AsReadOnly();
        public int ChildGroupsCount => m_Groups.Count;
        public bool ContainsGroup(IGroup group) => m_Groups.Contains(group);
        public IGroup GetGroupAt(int index) => m_Groups[index];
        public int IndexOfGroup(IGroup group) => m_Groups.IndexOf(group);
        public virtual ICollection<IQuery> AllQueriesRecursive => m_Groups.SelectMany(g => g.AllQueriesRecursive).ToList();
        public ICollection<IGroup> AllGroupsRecursive => m_Groups.SelectMany(g => new[] { g }.Concat(g.AllGroupsRecursive)).ToList();

        public IGroupOfGroups AddGroup(IGroup groupToAdd) => MoveGroupToIndex(m_Groups.Count, groupToAdd);

        public IGroupOfGroups RemoveGroup(IGroup groupToRemove)
        {
            if (m_Groups.Remove(groupToRemove))
                ((Group)groupToRemove).Parent = null;
            return this;
        }

        public IGroupOfGroups ReplaceGroup(IGroup groupToReplace, IGroup newGroup)
        {
            int index = m_Groups.IndexOf(groupToReplace);
            RemoveGroup(groupToReplace);
            return MoveGroupToIndex(index, newGroup);
        }

        /// <summary>
        /// Puts the group at the index, taking it from its parent first, this set included. A
        /// negative index throws ArgumentOutOfRangeException before anything changes.
        /// </summary>
        public IGroupOfGroups MoveGroupToIndex(int index, IGroup groupToMove)
        {
            if (index < 0)
                throw new ArgumentOutOfRangeException(nameof(index));
            var group = (Group)groupToMove;
            (group.Parent as GroupOfGroups)?.RemoveGroup(group);
            m_Groups.Insert(Math.Min(index, m_Groups.Count), group);
            group.Parent = this;
            return this;
        }

        public IGroupOfGroups AddRange(IEnumerable<IGroup> groups)
        {
            foreach (IGroup group in groups.ToList())
                AddGroup(group);
            return this;
        }

        public virtual IGroupOfGroups CloneDeep()
        {
            return new GroupOfGroups().AddRange(m_Groups.Select(g => (IGroup)g.CloneDeep()));
        }
    }

    internal sealed class Group : GroupOfGroups, IGroup
    {
        private readonly List<IQuery> m_Queries = new List<IQuery>();

        internal Group(string name, bool isActive, bool shownInReport, bool isExtractedFromCode)
        {
            Name = name;
            IsActive = isActive;
            ShownInReport = shownInReport;
            IsExtractedFromCode = isExtractedFromCode;
        }

        public IGroupOfGroups Parent { get; internal set; }
        public override IGroupOfGroups RootParent => Parent == null ? this : Parent.RootParent;
        public string Name { get; private set; }
        public bool IsActive { get; private set; }
        public bool ShownInReport { get; private set; }
        public bool IsExtractedFromCode { get; }

        public IGroup SetName(string newName)
        {
            Name = newName;
            return this;
        }

        public IGroup SetIsActive(bool newIsActive)
        {
            IsActive = newIsActive;
            return this;
        }

        public IGroup SetShownInReport(bool newShownInReport)
        {
            ShownInReport = newShownInReport;
            return this;
        }

        public override ICollection<IQuery> AllQueriesRecursive => m_Queries.Concat(base.AllQueriesRecursive).ToList();
        public ICollection<IQuery> ChildQueries => m_Queries.AsReadOnly();
        public int ChildQueriesCount => m_Queries.Count;
        public bool ContainsQuery(IQuery query) => m_Queries.Contains(query);
        public IQuery GetQueryAt(int index) => m_Queries[index];
        public int IndexOfQuery(IQuery query) => m_Queries.IndexOf(query);
        public IGroup AddQuery(IQuery queryToAdd) => MoveQueryToIndex(m_Queries.Count, queryToAdd);

        public IGroup RemoveQuery(IQuery queryToRemove)
        {
            if (m_Queries.Remove(queryToRemove))
                ((Query)queryToRemove).Parent = null;
            return this;
        }

        public IGroup ReplaceQuery(IQuery queryToReplace, IQuery newQuery)
        {
            int index = m_Queries.IndexOf(queryToReplace);
            RemoveQuery(queryToReplace);
            return MoveQueryToIndex(index, newQuery);
        }

        /// <summary>
        /// Puts the query at the index, taking it from its group first, this group included. A
        /// negative index throws ArgumentOutOfRangeException before anything changes.
        /// </summary>
        public IGroup MoveQueryToIndex(int index, IQuery queryToMove)
        {
            if (index < 0)
                throw new ArgumentOutOfRangeException(nameof(index));
            var query = (Query)queryToMove;
            query.Parent?.RemoveQuery(query);
            m_Queries.Insert(Math.Min(index, m_Queries.Count), query);
            query.Parent = this;
            return this;
        }

        public override IGroupOfGroups CloneDeep()
        {
            var clone = new Group(Name, IsActive, ShownInReport, IsExtractedFromCode);
            foreach (IQuery query in m_Queries)
                clone.AddQuery(query.Clone());
            return clone.AddRange(m_Groups.Select(g => (IGroup)g.CloneDeep()));
        }
    }

    internal sealed class Query : IQuery
    {
        internal Query(bool isActive, string queryString, bool displayStatInReport, bool displayListInReport, bool displaySelectionViewInReport,
                       bool isCriticalRule, bool isExtractedFromCode, int? taggedCodeNodeID)
        {
            IsActive = isActive;
            QueryString = queryString;
            DisplayStatInReport = displayStatInReport;
            DisplayListInReport = displayListInReport;
            DisplaySelectionViewInReport = displaySelectionViewInReport;
            IsCriticalRule = isCriticalRule;
            IsExtractedFromCode = isExtractedFromCode;
            TaggedCodeNodeID = taggedCodeNodeID;
        }

        internal Query(CodeRuleAttribute rule, bool isExtractedFromCode)
            : this(rule.Active, rule.CodeRuleString, rule.DisplayStatInReport, rule.DisplayListInReport, rule.DisplaySelectionViewInReport,
                   rule.IsCriticalRule, isExtractedFromCode, rule.TaggedCodeNodeID)
        {
        }

        public IGroup Parent { get; internal set; }
        public IGroupOfGroups RootParent => Parent?.RootParent;
        public bool IsActive { get; private set; }
        public bool IsExtractedFromCode { get; }
        public bool DisplayListInReport { get; }
        public bool DisplayStatInReport { get; }
        public bool DisplaySelectionViewInReport { get; }
        public bool IsCriticalRule { get; }
        public string QueryString { get; }
        internal int? TaggedCodeNodeID { get; }

        public IQuery SetIsActive(bool isActive)
        {
            IsActive = isActive;
            return this;
        }

        public bool EqualsTo(IQuery queryToCompareWith)
        {
            return queryToCompareWith != null && QueryString == queryToCompareWith.QueryString && IsActive == queryToCompareWith.IsActive &&
                   IsExtractedFromCode == queryToCompareWith.IsExtractedFromCode && DisplayListInReport == queryToCompareWith.DisplayListInReport &&
                   DisplayStatInReport == queryToCompareWith.DisplayStatInReport && DisplaySelectionViewInReport == queryToCompareWith.DisplaySelectionViewInReport &&
                   IsCriticalRule == queryToCompareWith.IsCriticalRule;
        }

        public IQuery Clone()
        {
            return new Query(IsActive, QueryString, DisplayStatInReport, DisplayListInReport, DisplaySelectionViewInReport, IsCriticalRule, IsExtractedFromCode, TaggedCodeNodeID);
        }

        internal CodeRuleAttribute ToAttribute()
        {
            return new CodeRuleAttribute(QueryString)
            {
                Active = IsActive,
                DisplayListInReport = DisplayListInReport,
                DisplayStatInReport = DisplayStatInReport,
                DisplaySelectionViewInReport = DisplaySelectionViewInReport,
                IsCriticalRule = IsCriticalRule,
                TaggedCodeNodeID = TaggedCodeNodeID,
            };
        }
    }
}
