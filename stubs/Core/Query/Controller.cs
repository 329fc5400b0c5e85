// Stand-in for the product's engine: the controller that edits a query set, with console
// stand-ins of the product's message boxes (the question on standard output, y or n read from
// standard input).
using System;
using System.Collections.Generic;
using ObveVio.CodeQuery;

namespace NDepend.Core.Query
{
    internal sealed class Controller : IController
    {
        private const string NOT_UNDER_ROOT = "It does not belong to the query set of this controller.";
        private const string EXTRACTED_FROM_CODE = "It is extracted from code: change the CodeRule attribute in the code instead.";
        private const string UNDER_ITSELF = "A group can't be inserted under itself or under one of its own groups.";

        internal Controller(IGroupOfGroups rootParent)
        {
            RootParent = rootParent;
        }

        public IGroupOfGroups RootParent { get; }

        public IQuery CreateQuery(bool isActive, string queryString, bool displayStatInReport, bool displayListInReport, bool displaySelectionViewInReport, bool isCriticalRule)
        {
            return new Query(isActive, queryString, displayStatInReport, displayListInReport, displaySelectionViewInReport, isCriticalRule, false, null);
        }

        public IGroup CreateGroup(string name, bool isActive, bool shownInReport, ICollection<IQuery> childQueries, ICollection<IGroup> childGroups)
        {
            IGroup group = new Group(name, isActive, shownInReport, false);
            foreach (IQuery query in childQueries ?? new IQuery[0])
                group = group.AddQuery(query);
            return (IGroup)group.AddRange(childGroups ?? new IGroup[0]);
        }

        public bool IsUnderRootParent(IGroupOfGroups groupOfGroups, out string failureReason) => Check(groupOfGroups?.RootParent == RootParent, NOT_UNDER_ROOT, out failureReason);
        public bool IsUnderRootParent(IGroup group, out string failureReason) => IsUnderRootParent((IGroupOfGroups)group, out failureReason);
        public bool IsUnderRootParent(IQuery query, out string failureReason) => Check(query?.RootParent == RootParent, NOT_UNDER_ROOT, out failureReason);

        private static bool Check(bool allowed, string reason, out string failureReason)
        {
            failureReason = allowed ? null : reason;
            return allowed;
        }

        private bool CanEdit(IGroup group, out string failureReason) => IsUnderRootParent(group, out failureReason) && Check(!group.IsExtractedFromCode, EXTRACTED_FROM_CODE, out failureReason);
        private bool CanEdit(IQuery query, out string failureReason) => IsUnderRootParent(query, out failureReason) && Check(!query.IsExtractedFromCode, EXTRACTED_FROM_CODE, out failureReason);

        private static void Ensure(bool allowed, string failureReason)
        {
            if (!allowed)
                throw new InvalidOperationException(failureReason);
        }

        public bool CanChangeGroupName(IGroup group, out string failureReason) => CanEdit(group, out failureReason);

        public bool CanSetGroupName(IGroup group, string newName, out string failureReason)
        {
            return CanChangeGroupName(group, out failureReason) && Check(!string.IsNullOrWhiteSpace(newName), "A group name must not be empty.", out failureReason);
        }

        public void DoChangeGroupName(IGroup group, string newName)
        {
            Ensure(CanSetGroupName(group, newName, out string failureReason), failureReason);
            group.SetName(newName);
        }

        public bool CanChangeGroupActivation(IGroup group, out string failureReason) => CanEdit(group, out failureReason);

        public void DoChangeGroupActivation(IGroup group, bool active)
        {
            Ensure(CanChangeGroupActivation(group, out string failureReason), failureReason);
            group.SetIsActive(active);
        }

        public bool CanChangeGroupShownInReport(IGroup group, out string failureReason) => IsUnderRootParent(group, out failureReason);

        public void DoChangeGroupShownInReport(IGroup group, bool shownInReport)
        {
            Ensure(CanChangeGroupShownInReport(group, out string failureReason), failureReason);
            group.SetShownInReport(shownInReport);
        }

        public bool CanChangeQueryActivation(IQuery query, out string failureReason) => CanEdit(query, out failureReason);

        public void DoChangeQueryActivation(IQuery query, bool active)
        {
            Ensure(CanChangeQueryActivation(query, out string failureReason), failureReason);
            query.SetIsActive(active);
        }

        public void DoUpdateQueryObject(IQuery oldQuery, IQuery newQuery)
        {
            Ensure(CanEdit(oldQuery, out string failureReason), failureReason);
            oldQuery.Parent.ReplaceQuery(oldQuery, newQuery);
        }

        public bool CanInsertGroupUnder(IGroupOfGroups setParent, out string failureReason)
        {
            return IsUnderRootParent(setParent, out failureReason) && Check(!(setParent is IGroup group && group.IsExtractedFromCode), EXTRACTED_FROM_CODE, out failureReason);
        }

        public void DoInsertGroup(IGroup groupToInsert, IGroupOfGroups oldSetParent, int index)
        {
            Ensure(CanInsertGroupUnder(oldSetParent, out string failureReason), failureReason);
            Ensure(!groupToInsert.IsExtractedFromCode, EXTRACTED_FROM_CODE);
            Ensure(groupToInsert != oldSetParent && !groupToInsert.AllGroupsRecursive.Contains(oldSetParent as IGroup), UNDER_ITSELF);
            oldSetParent.MoveGroupToIndex(index, groupToInsert);
        }

        public void DoAddGroup(IGroup groupToAdd, IGroupOfGroups oldSetParent) => DoInsertGroup(groupToAdd, oldSetParent, oldSetParent.ChildGroupsCount);

        public bool CanDeleteGroup(IGroup group, out string failureReason) => CanEdit(group, out failureReason);

        public bool MessageBoxToDemandGroupDeletion(IGroup group) => AskYesNo("Delete the group {" + group.Name + "} and its queries?");

        public void DoDeleteGroup(IGroup group)
        {
            Ensure(CanDeleteGroup(group, out string failureReason), failureReason);
            group.Parent.RemoveGroup(group);
        }

        public bool CanDeleteQuery(IQuery query, out string failureReason) => CanEdit(query, out failureReason);

        public bool MessageBoxToDemandQueryDeletion(IQuery query) => AskYesNo("Delete the query {" + query.QueryString + "}?");

        public void DoDeleteQuery(IQuery query)
        {
            Ensure(CanDeleteQuery(query, out string failureReason), failureReason);
            query.Parent.RemoveQuery(query);
        }

        public bool CanInsertQueryUnder(IGroup group, out string failureReason) => CanEdit(group, out failureReason);

        public void DoInsertQuery(IQuery query, IGroup groupParentOldObj, int index)
        {
            Ensure(CanInsertQueryUnder(groupParentOldObj, out string failureReason), failureReason);
            Ensure(!query.IsExtractedFromCode, EXTRACTED_FROM_CODE);
            groupParentOldObj.MoveQueryToIndex(index, query);
        }

        public void DoAddQuery(IQuery query, IGroup groupParentOldObj) => DoInsertQuery(query, groupParentOldObj, groupParentOldObj.ChildQueriesCount);

        private static bool AskYesNo(string question)
        {
            Console.Write(question + " (y/n) ");
            string answer = Console.ReadLine();
            return answer != null && answer.Trim().Equals("y", StringComparison.OrdinalIgnoreCase);
        }
    }
}
