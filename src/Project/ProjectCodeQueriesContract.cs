/*
 * Implements IProjectCodeQueries as an internal abstract class whose CodeQueriesSet getter, its
 * setter and SetDefaultCodeQueries each throw NotImplementedException. No query set is stored.
 */
using ObveVio.CodeQuery;
using System;
using ObveVio.Project;

namespace ObveVio.Project
{
    internal abstract class ProjectCodeQueriesContract : IProjectCodeQueries
    {
        public IGroupOfGroups CodeQueriesSet
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public void SetDefaultCodeQueries()
        {
            throw new NotImplementedException();
        }
    }
}
