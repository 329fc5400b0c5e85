/*
 * Abstract internal implementation of IController in which every member, from the RootParent
 * getter to the query and group operations, throws NotImplementedException. It holds no fields and
 * calls nothing, so it only restates the IController signatures. Being abstract, it cannot be
 * instantiated directly.
 */
namespace ObveVio.CodeQuery {
    internal abstract class ControllerContract : IController {

        #region IController Members

        public IGroupOfGroups RootParent {
            get { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// The flags are the same set as CodeRuleAttribute's, but the order here is active, stat,
        /// list, selection view, critical, so stat comes before list, unlike that class's
        /// properties.
        /// </summary>
        public IQuery CreateQuery(bool isActive, string queryString, bool displayStatInReport, bool displayListInReport, bool displaySelectionViewInReport, bool isCriticalRule) {
            throw new System.NotImplementedException();            
        }

        /// <summary>
        /// CreateGroup takes its child queries and child groups as ICollection arguments, together
        /// with a name and two flags.
        /// </summary>
        public IGroup CreateGroup(string name, bool isActive, bool shownInReport, System.Collections.Generic.ICollection<IQuery> childQueries, System.Collections.Generic.ICollection<IGroup> childGroups) {
            throw new System.NotImplementedException();
        }

       
        /// <summary>
        /// Three overloads take a group of groups, a group or a query, and each reports a reason
        /// through the out parameter alongside the bool.
        /// </summary>
        public bool IsUnderRootParent(IGroupOfGroups groupOfGroups, out string failureReason) {
            throw new System.NotImplementedException();
        }

        public bool IsUnderRootParent(IGroup group, out string failureReason) {
            throw new System.NotImplementedException();
        }

        public bool IsUnderRootParent(IQuery query, out string failureReason) {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Most operations come as a pair: a bool Can method with a failureReason out parameter and
        /// a void Do method that takes the change itself.
        /// </summary>
        public bool CanChangeGroupName(IGroup group, out string failureReason) {
            throw new System.NotImplementedException();
        }

        public bool CanSetGroupName(IGroup group, string newName, out string failureReason) {
            throw new System.NotImplementedException();
        }

        public void DoChangeGroupName(IGroup group, string newName) {
            throw new System.NotImplementedException();
        }

        public bool CanChangeGroupActivation(IGroup group, out string failureReason) {
            throw new System.NotImplementedException();
        }

        public void DoChangeGroupActivation(IGroup group, bool active) {
            throw new System.NotImplementedException();
        }

        public bool CanChangeGroupShownInReport(IGroup group, out string failureReason) {
            throw new System.NotImplementedException();
        }

        public void DoChangeGroupShownInReport(IGroup group, bool shownInReport) {
            throw new System.NotImplementedException();
        }

        public bool CanChangeQueryActivation(IQuery query, out string failureReason) {
            throw new System.NotImplementedException();
        }

        public void DoChangeQueryActivation(IQuery query, bool active) {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// DoUpdateQueryObject takes both the old and the new query and has no Can counterpart.
        /// </summary>
        public void DoUpdateQueryObject(IQuery oldQuery, IQuery newQuery) {
            throw new System.NotImplementedException();

        }

        public bool CanInsertGroupUnder(IGroupOfGroups setParent, out string failureReason) {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// The Insert variants take a position index, while the Add variants take none; the parent
        /// parameters are named oldSetParent and groupParentOldObj.
        /// </summary>
        public void DoInsertGroup(IGroup groupToInsert, IGroupOfGroups oldSetParent, int index) {
            throw new System.NotImplementedException();
        }

        public void DoAddGroup(IGroup groupToAdd, IGroupOfGroups oldSetParent) {
            throw new System.NotImplementedException();
        }

        public bool CanDeleteGroup(IGroup group, out string failureReason) {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Besides its Can and Do pair, deleting a group or a query has a bool MessageBoxToDemand
        /// member that takes the item.
        /// </summary>
        public bool MessageBoxToDemandGroupDeletion(IGroup group) {
            throw new System.NotImplementedException();
        }

        public void DoDeleteGroup(IGroup group) {
            throw new System.NotImplementedException();
        }

        public bool CanDeleteQuery(IQuery query, out string failureReason) {
            throw new System.NotImplementedException();
        }

        public bool MessageBoxToDemandQueryDeletion(IQuery query) {
            throw new System.NotImplementedException();
        }



        public void DoDeleteQuery(IQuery query) {
            throw new System.NotImplementedException();
        }

        public bool CanInsertQueryUnder(IGroup group, out string failureReason) {
            throw new System.NotImplementedException();
        }

        public void DoInsertQuery(IQuery query, IGroup groupParentOldObj, int index) {

            throw new System.NotImplementedException();
        }

        public void DoAddQuery(IQuery query, IGroup groupParentOldObj) {
            throw new System.NotImplementedException();
        }

        #endregion
    }
}
