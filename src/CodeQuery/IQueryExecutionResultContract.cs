/*
 * Abstract mirror of the query result interface; a subclass supplies status, success result,
 * exception and execution duration.
 */
using System;
using ObveVio.ReservedLowLevel;

namespace ObveVio.CodeQuery
{
	internal abstract class IQueryExecutionResultContract : IQueryExecutionResult
	{
		public abstract QueryExecutionStatus Status { get; }
		public abstract IQueryExecutionSuccessResult SuccessResult { get; }
		public abstract Exception Exception { get; }
		public abstract TimeSpan ExecutionDuration { get; }
	}
}
