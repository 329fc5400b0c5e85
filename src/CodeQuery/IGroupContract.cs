/*
 * Abstract class implementing both IGroup and IGroupOfGroups: the IGroupOfGroups members are
 * abstract, for a concrete subclass to supply. Every IGroup member, getters and mutators alike,
 * throws NotImplementedException when called.
 */
using System;
using System.Collections.Generic;

namespace ObveVio.CodeQuery
{
	internal abstract class IGroupContract : IGroup, IGroupOfGroups
	{
		#region IGroupOfGroups (Members)

		public abstract IGroupOfGroups RootParent { get; }

		public abstract bool IsRootParent { get; }

		public abstract ICollection<IGroup> ChildGroups { get; }

		public abstract int ChildGroupsCount { get; }

		public abstract bool ContainsGroup(IGroup group);

		/// <summary>
		/// GetGroupAt, IndexOfGroup and MoveGroupToIndex all use a plain int position, so any range
		/// check is left to the implementing subclass.
		/// </summary>
		public abstract IGroup GetGroupAt(int index);

		public abstract ICollection<IQuery> AllQueriesRecursive { get; }

		public abstract ICollection<IGroup> AllGroupsRecursive { get; }

		public abstract int IndexOfGroup(IGroup group);

		/// <summary>
		/// Each mutator here returns an IGroupOfGroups rather than void, so calls such as AddGroup
		/// and RemoveGroup can be chained on the returned value.
		/// </summary>
		public abstract IGroupOfGroups AddGroup(IGroup groupToAdd);

		public abstract IGroupOfGroups RemoveGroup(IGroup groupToRemove);

		public abstract IGroupOfGroups ReplaceGroup(IGroup groupToReplace, IGroup newGroup);

		public abstract IGroupOfGroups MoveGroupToIndex(int index, IGroup groupToMove);

		public abstract IGroupOfGroups AddRange(IEnumerable<IGroup> groups);

		public abstract IGroupOfGroups CloneDeep();
		
		#endregion IGroupOfGroups (Members)

		#region IGroup (Members)

		/// <summary>
		/// Each Set and query-editing method in this region returns an IGroup, mirroring the
		/// IGroupOfGroups mutators, so group edits can be written as a chain of calls.
		/// </summary>
		public IGroupOfGroups Parent
		{
			get { throw new NotImplementedException(); }
		}

		public string Name
		{
			get { throw new NotImplementedException(); }
		}

		public IGroup SetName(string newName)
		{
			throw new NotImplementedException();
		}

		public bool IsActive
		{
			get { throw new NotImplementedException(); }
		}

		public IGroup SetIsActive(bool newIsActive)
		{
			throw new NotImplementedException();
		}

		public bool ShownInReport
		{
			get { throw new NotImplementedException(); }
		}

		public IGroup SetShownInReport(bool newShownInReport)
		{
			throw new NotImplementedException();
		}

		public bool IsExtractedFromCode
		{
			get { throw new NotImplementedException(); }
		}

		public ICollection<IQuery> ChildQueries
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>
		/// ChildQueriesCount is a separate int getter beside the ChildQueries collection, and
		/// GetQueryAt and IndexOfQuery use the same kind of int position.
		/// </summary>
		public int ChildQueriesCount
		{
			get { throw new NotImplementedException(); }
		}

		public bool ContainsQuery(IQuery query)
		{
			throw new NotImplementedException();
		}

		public IQuery GetQueryAt(int index)
		{
			throw new NotImplementedException();
		}

		public int IndexOfQuery(IQuery query)
		{
			throw new NotImplementedException();
		}

		public IGroup AddQuery(IQuery queryToAdd)
		{
			throw new NotImplementedException();
		}

		public IGroup RemoveQuery(IQuery queryToRemove)
		{
			throw new NotImplementedException();
		}

		public IGroup ReplaceQuery(IQuery queryToReplace, IQuery newQuery)
		{
			throw new NotImplementedException();
		}

		public IGroup MoveQueryToIndex(int index, IQuery queryToMove)
		{
			throw new NotImplementedException();
		}

		#endregion IGroup (Members)
	}
}
