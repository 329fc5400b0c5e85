/*
 * Gives abstract bases for IQueryCompiled and IGroupOfGroups in which every member throws
 * NotImplementedException. Neither class declares an abstract member, so an empty subclass already
 * satisfies its interface, and every read or call on that subclass throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ObveVio.CodeModel;

namespace ObveVio.CodeQuery
{
	internal abstract class IQueryCompiledContract : IQueryCompiled
	{
		public string OriginalQueryString
		{
			get { throw new NotImplementedException(); }
		}

		public KindOfCodeQuerySyntax KindOfCodeQuerySyntax
		{
			get { throw new NotImplementedException(); }
		}

		public KindOfCodeQueryExpression KindOfCodeQueryExpression
		{
			get { throw new NotImplementedException(); }
		}

		public bool HasErrors
		{
			get { throw new NotImplementedException(); }
		}

		public IQueryCompiledSuccess QueryCompiledSuccess
		{
			get { throw new NotImplementedException(); }
		}

		public IQueryCompiledError QueryCompiledError
		{
			get { throw new NotImplementedException(); }
		}
	}

	/// <summary>
	/// AddGroup, RemoveGroup, ReplaceGroup and the other mutators throw before changing anything,
	/// so the caller receives no IGroupOfGroups and no group is added or removed.
	/// </summary>
	internal abstract class IGroupOfGroupsContract : IGroupOfGroups
	{
		public IGroupOfGroups RootParent
		{
			get { throw new NotImplementedException(); }
		}

		public bool IsRootParent
		{
			get { throw new NotImplementedException(); }
		}

		public ICollection<IGroup> ChildGroups
		{
			get { throw new NotImplementedException(); }
		}

		public int ChildGroupsCount
		{
			get { throw new NotImplementedException(); }
		}

		public bool ContainsGroup(IGroup group)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Throws NotImplementedException for every index, negative or out of range included,
		/// rather than ArgumentOutOfRangeException; MoveGroupToIndex does the same.
		/// </summary>
		public IGroup GetGroupAt(int index)
		{
			throw new NotImplementedException();
		}

		public ICollection<IQuery> AllQueriesRecursive
		{
			get { throw new NotImplementedException(); }
		}

		public ICollection<IGroup> AllGroupsRecursive
		{
			get { throw new NotImplementedException(); }
		}

		public int IndexOfGroup(IGroup group)
		{
			throw new NotImplementedException();
		}

		public IGroupOfGroups AddGroup(IGroup groupToAdd)
		{
			throw new NotImplementedException();
		}

		public IGroupOfGroups RemoveGroup(IGroup groupToRemove)
		{
			throw new NotImplementedException();
		}

		public IGroupOfGroups ReplaceGroup(IGroup groupToReplace, IGroup newGroup)
		{
			throw new NotImplementedException();
		}

		public IGroupOfGroups MoveGroupToIndex(int index, IGroup groupToMove)
		{
			throw new NotImplementedException();
		}

		public IGroupOfGroups AddRange(IEnumerable<IGroup> groups)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Throws as well, so no copy of the group tree is made.
		/// </summary>
		public IGroupOfGroups CloneDeep()
		{
			throw new NotImplementedException();
		}
	}
}
