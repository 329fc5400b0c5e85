/*
 * Declares the contracts of the code query engine: a tree of queries and groups, compilation of a
 * query string, and execution results. Queries sit in groups, and groups sit in further groups up
 * to a root IGroupOfGroups. IController puts a permission check in front of each kind of edit and
 * creates new queries and groups. A query string compiles against a code base into an
 * IQueryCompiled that carries either a success object or a list of errors. Running the success
 * object yields a status with either a result or an exception, and a result exposes records whose
 * cells are typed by RecordCellType.
 */
using System;
using System.Collections.Generic;

using ObveVio.CodeModel;

#region query sets

namespace ObveVio.CodeQuery
{
   /// <summary>
   /// A query of a query set. The Set… member returns the changed query: go on with it.
   /// </summary>
   public interface IQuery
   {
      /// <summary>
      /// Parent is typed IGroup because a query always sits in a group, while RootParent is the top
      /// of the whole set.
      /// </summary>
      IGroup Parent { get; }
      IGroupOfGroups RootParent { get; }

      bool IsActive { get; }
      IQuery SetIsActive( bool isActive );

      bool IsExtractedFromCode { get; }
      bool DisplayListInReport { get; }
      bool DisplayStatInReport { get; }
      bool DisplaySelectionViewInReport { get; }
      bool IsCriticalRule { get; }
      string QueryString { get; }

      /// <summary>
      /// EqualsTo is a separate method from object.Equals, so comparing queries goes through it
      /// explicitly.
      /// </summary>
      bool EqualsTo( IQuery queryToCompareWith );
      IQuery Clone();
   }

   /// <summary>
   /// A set of groups. The editing members return the changed set: go on with it.
   /// </summary>
   public interface IGroupOfGroups
   {
      IGroupOfGroups RootParent { get; }
      /// <summary>
      /// IsRootParent tells whether this set is itself the top, where RootParent would be itself.
      /// </summary>
      bool IsRootParent { get; }

      ICollection<IGroup> ChildGroups { get; }
      int ChildGroupsCount { get; }
      bool ContainsGroup( IGroup group );
      IGroup GetGroupAt( int index );
      int IndexOfGroup( IGroup group );

      /// <summary>
      /// The Recursive collections cover every level below this set, while ChildGroups lists only
      /// the direct children.
      /// </summary>
      ICollection<IQuery> AllQueriesRecursive { get; }
      ICollection<IGroup> AllGroupsRecursive { get; }

      IGroupOfGroups AddGroup( IGroup groupToAdd );
      IGroupOfGroups RemoveGroup( IGroup groupToRemove );
      IGroupOfGroups ReplaceGroup( IGroup groupToReplace, IGroup newGroup );
      /// <summary>
      /// The index comes before the group here, the reverse of the order used by ReplaceGroup and
      /// RemoveGroup.
      /// </summary>
      IGroupOfGroups MoveGroupToIndex( int index, IGroup groupToMove );
      IGroupOfGroups AddRange( IEnumerable<IGroup> groups );
      /// <summary>
      /// CloneDeep copies the whole subtree; IQuery has only Clone.
      /// </summary>
      IGroupOfGroups CloneDeep();
   }

   /// <summary>
   /// A named group of queries, which holds groups too. The editing members return the changed
   /// group: go on with it.
   /// </summary>
   public interface IGroup : IGroupOfGroups
   {
      /// <summary>
      /// Parent is typed IGroupOfGroups, so a group's parent may be either the root set or another
      /// group.
      /// </summary>
      IGroupOfGroups Parent { get; }

      string Name { get; }
      IGroup SetName( string newName );
      bool IsActive { get; }
      IGroup SetIsActive( bool newIsActive );
      bool ShownInReport { get; }
      IGroup SetShownInReport( bool newShownInReport );
      /// <summary>
      /// IsExtractedFromCode has no Set… member, unlike Name, IsActive and ShownInReport.
      /// </summary>
      bool IsExtractedFromCode { get; }

      ICollection<IQuery> ChildQueries { get; }
      int ChildQueriesCount { get; }
      bool ContainsQuery( IQuery query );
      IQuery GetQueryAt( int index );
      int IndexOfQuery( IQuery query );

      IGroup AddQuery( IQuery queryToAdd );
      IGroup RemoveQuery( IQuery queryToRemove );
      IGroup ReplaceQuery( IQuery queryToReplace, IQuery newQuery );
      IGroup MoveQueryToIndex( int index, IQuery queryToMove );
   }

   /// <summary>
   /// Edits a query set: each Can… tells whether its Do… is allowed, and why not.
   /// </summary>
   public interface IController
   {
      IGroupOfGroups RootParent { get; }

      /// <summary>
      /// Six arguments, five of them bool, in an order that differs from the property order of
      /// IQuery, so arguments are easy to swap.
      /// </summary>
      IQuery CreateQuery( bool isActive, string queryString, bool displayStatInReport, bool displayListInReport, bool displaySelectionViewInReport, bool isCriticalRule );
      IGroup CreateGroup( string name, bool isActive, bool shownInReport, ICollection<IQuery> childQueries, ICollection<IGroup> childGroups );

      /// <summary>
      /// For an IGroup argument, C# overload resolution picks the more specific IGroup overload
      /// over the IGroupOfGroups one.
      /// </summary>
      bool IsUnderRootParent( IGroupOfGroups groupOfGroups, out string failureReason );
      bool IsUnderRootParent( IGroup group, out string failureReason );
      bool IsUnderRootParent( IQuery query, out string failureReason );

      bool CanChangeGroupName( IGroup group, out string failureReason );
      /// <summary>
      /// Unlike CanChangeGroupName, this check also receives the proposed name, so it can reject a
      /// particular name.
      /// </summary>
      bool CanSetGroupName( IGroup group, string newName, out string failureReason );
      void DoChangeGroupName( IGroup group, string newName );
      bool CanChangeGroupActivation( IGroup group, out string failureReason );
      void DoChangeGroupActivation( IGroup group, bool active );
      bool CanChangeGroupShownInReport( IGroup group, out string failureReason );
      void DoChangeGroupShownInReport( IGroup group, bool shownInReport );
      bool CanChangeQueryActivation( IQuery query, out string failureReason );
      void DoChangeQueryActivation( IQuery query, bool active );
      /// <summary>
      /// DoUpdateQueryObject has no Can… counterpart and takes both the old and the new query
      /// object.
      /// </summary>
      void DoUpdateQueryObject( IQuery oldQuery, IQuery newQuery );

      bool CanInsertGroupUnder( IGroupOfGroups setParent, out string failureReason );
      /// <summary>
      /// DoInsertGroup takes a position among the parent's children; DoAddGroup takes no index.
      /// </summary>
      void DoInsertGroup( IGroup groupToInsert, IGroupOfGroups oldSetParent, int index );
      void DoAddGroup( IGroup groupToAdd, IGroupOfGroups oldSetParent );
      bool CanDeleteGroup( IGroup group, out string failureReason );
      bool MessageBoxToDemandGroupDeletion( IGroup group );
      void DoDeleteGroup( IGroup group );

      bool CanDeleteQuery( IQuery query, out string failureReason );
      bool MessageBoxToDemandQueryDeletion( IQuery query );
      void DoDeleteQuery( IQuery query );
      bool CanInsertQueryUnder( IGroup group, out string failureReason );
      void DoInsertQuery( IQuery query, IGroup groupParentOldObj, int index );
      void DoAddQuery( IQuery query, IGroup groupParentOldObj );
   }
}

#endregion

#region compile

namespace ObveVio.CodeQuery
{
   /// <summary>
   /// Two query syntaxes, recorded on every compiled query.
   /// </summary>
   public enum KindOfCodeQuerySyntax
   {
      CQL1_0,
      CQLinq,
   }

   /// <summary>
   /// A plain query, a rule (warnif) or a JustMyCode definition (notmycode).
   /// </summary>
   public enum KindOfCodeQueryExpression
   {
      Query,
      Rule,
      JustMyCodeDefinition,
   }

   /// <summary>
   /// HasErrors, QueryCompiledSuccess and QueryCompiledError agree: exactly one of the two is
   /// non-null.
   /// </summary>
   public interface IQueryCompiled
   {
      /// <summary>
      /// Error positions in IQueryCompilationError are offsets into this string.
      /// </summary>
      string OriginalQueryString { get; }
      KindOfCodeQuerySyntax KindOfCodeQuerySyntax { get; }
      KindOfCodeQueryExpression KindOfCodeQueryExpression { get; }
      bool HasErrors { get; }
      IQueryCompiledSuccess QueryCompiledSuccess { get; }
      IQueryCompiledError QueryCompiledError { get; }
   }

   /// <summary>
   /// IQueryCompiledSuccess derives from IQueryCompiled, so it also carries HasErrors and the
   /// original query string.
   /// </summary>
   public interface IQueryCompiledSuccess : IQueryCompiled
   {
      /// <summary>
      /// The code base is fixed at compile time: Program compiles with a code base and later calls
      /// Execute() without one.
      /// </summary>
      ICodeBase CodeBaseOnWhichToExecute { get; }
      ICompareContext CompareContextOnWhichToExecute { get; }
      /// <summary>
      /// These flags report which extra data the query depends on: comparison with a baseline, the
      /// JustMyCode definition, or coverage data.
      /// </summary>
      bool RelyOnCompareContext { get; }
      bool RelyOnJustMyCode { get; }
      bool RelyOnCodeCoverageData { get; }
      /// <summary>
      /// KindOfMatch reuses RecordCellType to tell what kind of element the query matches.
      /// </summary>
      RecordCellType KindOfMatch { get; }
   }

   public interface IQueryCompiledError : IQueryCompiled
   {
      ICollection<IQueryCompilationError> Errors { get; }
   }

   /// <summary>
   /// One error, with its position in the original query string.
   /// </summary>
   public interface IQueryCompilationError
   {
      string Description { get; }
      /// <summary>
      /// Program cuts Substring(SubStringStartPos, SubStringLength) from the query, so start plus
      /// length must stay within the query string.
      /// </summary>
      int SubStringStartPos { get; }
      int SubStringLength { get; }
   }
}

#endregion

#region execute

namespace ObveVio.CodeQuery
{
   /// <summary>
   /// Only Success comes with a SuccessResult; Exception and TimeOut are the two failure outcomes.
   /// </summary>
   public enum QueryExecutionStatus
   {
      Success,
      Exception,
      TimeOut,
   }

   /// <summary>
   /// Read SuccessResult or Exception, the one that matches Status.
   /// </summary>
   public interface IQueryExecutionResult
   {
      QueryExecutionStatus Status { get; }
      IQueryExecutionSuccessResult SuccessResult { get; }
      /// <summary>
      /// Program reads Exception through ?., so it may be null, as on a TimeOut.
      /// </summary>
      Exception Exception { get; }
      TimeSpan ExecutionDuration { get; }
   }

   public interface IQueryExecutionSuccessResult
   {
      ICodeBase CodeBaseOnWhichQueryHasBeenExecuted { get; }
      string OriginalQueryString { get; }
      /// <summary>
      /// IsARuleViolated applies to rule expressions, the warnif kind in KindOfCodeQueryExpression.
      /// </summary>
      bool IsARuleViolated { get; }
      ICollection<RecordBase> Records { get; }
      /// <summary>
      /// When IsSingleScalarResult is true, Program prints SingleScalarValue and skips Records; the
      /// value is a nullable double.
      /// </summary>
      bool IsSingleScalarResult { get; }
      double? SingleScalarValue { get; }
      ICollection<ICodeElement> TargetCodeElements { get; }
      ICollection<ICodeElement> MatchedCodeElements { get; }
      /// <summary>
      /// ColumnsNames give the header row, matched to record cells by position.
      /// </summary>
      ICollection<string> ColumnsNames { get; }
      string Description { get; }
   }

   /// <summary>
   /// The kind of a record cell, mapped to its CLR type by RecordCellTypeHelper.
   /// </summary>
   public enum RecordCellType
   {
      /// <summary>
      /// Unknow is the first member and so has value 0, which makes it the value of a default
      /// RecordCellType.
      /// </summary>
      Unknow,
      Method,
      Field,
      Type,
      Namespace,
      Assembly,
      Methods,
      Fields,
      Types,
      Packages,
      Projects,
      Visibility,
      String,
      /// <summary>
      /// From Bool onwards, each value kind is followed by its Nullable twin.
      /// </summary>
      Bool,
      NullableBool,
      Byte,
      NullableByte,
      SByte,
      NullableSByte,
      Short,
      NullableShort,
      UShort,
      NullableUShort,
      Int,
      NullableInt,
      UInt,
      NullableUInt,
      Long,
      NullableLong,
      ULong,
      NullableULong,
      Float,
      NullableFloat,
      Double,
      NullableDouble,
      Decimal,
      NullableDecimal,
   }
}

#endregion
