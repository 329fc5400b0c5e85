/*
 * Abstract class implementing IQuery in which every property getter and method, including
 * SetIsActive, EqualsTo and Clone, throws NotImplementedException. The class holds no state, so
 * none of its members depend on each other.
 */
using System;

namespace ObveVio.CodeQuery
{
    internal abstract class IQueryContract : IQuery
    {
        public IGroup Parent
        {
            get { throw new NotImplementedException(); }
        }

        public IGroupOfGroups RootParent
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsActive
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// SetIsActive returns an IQuery rather than void, so callers could chain it, but here it
        /// throws before returning anything.
        /// </summary>
        public IQuery SetIsActive(bool isActive)
        {
            throw new NotImplementedException();
        }

        public bool IsExtractedFromCode
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// The three report-display flags that follow also throw on every read.
        /// </summary>
        public bool DisplayListInReport
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool DisplayStatInReport
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool DisplaySelectionViewInReport
        {
            get { throw new NotImplementedException(); }
        }
        
        public bool IsCriticalRule
        {
            get { throw new NotImplementedException(); }
        }

        public string QueryString
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// EqualsTo is a named comparison separate from object.Equals, which this class does not
        /// override.
        /// </summary>
        public bool EqualsTo(IQuery queryToCompareWith)
        {
            throw new System.NotImplementedException();
        }

        public IQuery Clone()
        {
            throw new System.NotImplementedException();
        }
    }
}
