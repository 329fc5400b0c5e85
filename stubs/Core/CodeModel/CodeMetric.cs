// Stand-in for the product's engine: a metric, a value for each element of its definition domain.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ObveVio.CodeModel;

namespace NDepend.Core.CodeModel
{
    /// <summary>
    /// Keeps one value per element in a dictionary and the elements in a list in the order of their
    /// first Set, so the domain, Values, ElementsWithValue and the enumeration all follow that
    /// order, and setting an element again only replaces its value.
    /// </summary>
    internal sealed class CodeMetric<TCodeElement, TNumeric> : ICodeMetric<TCodeElement, TNumeric>
        where TCodeElement : class, ICodeElement
        where TNumeric : struct
    {
        private readonly List<TCodeElement> m_Domain = new List<TCodeElement>();
        private readonly Dictionary<TCodeElement, TNumeric> m_Values = new Dictionary<TCodeElement, TNumeric>();

        /// <summary>
        /// Sets the value of an element; the domain keeps the order in which elements are added.
        /// </summary>
        internal void Set(TCodeElement codeElement, TNumeric value)
        {
            if (!m_Values.ContainsKey(codeElement))
                m_Domain.Add(codeElement);
            m_Values[codeElement] = value;
        }

        public int DefinitionDomainCount => m_Domain.Count;
        public IEnumerable<TCodeElement> DefinitionDomain => m_Domain;
        public bool DefinedFor(TCodeElement codeElement) => codeElement != null && m_Values.ContainsKey(codeElement);
        public TNumeric? ValueOf(TCodeElement codeElement) => DefinedFor(codeElement) ? m_Values[codeElement] : (TNumeric?)null;
        public TNumeric? this[TCodeElement codeElement] => ValueOf(codeElement);
        public IEnumerable<TCodeElement> ElementsWithValue(TNumeric value) => m_Domain.Where(e => m_Values[e].Equals(value));
        public IEnumerable<TNumeric> Values => m_Domain.Select(e => m_Values[e]);
        public TNumeric? MinValue => m_Domain.Count == 0 ? (TNumeric?)null : Values.Min();
        public TNumeric? MaxValue => m_Domain.Count == 0 ? (TNumeric?)null : Values.Max();

        public IEnumerator<ICodeMetricValue<TCodeElement, TNumeric>> GetEnumerator()
        {
            return m_Domain.Select(e => (ICodeMetricValue<TCodeElement, TNumeric>)new CodeMetricValue(e, m_Values[e])).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private sealed class CodeMetricValue : ICodeMetricValue<TCodeElement, TNumeric>
        {
            internal CodeMetricValue(TCodeElement codeElement, TNumeric value)
            {
                CodeElement = codeElement;
                Value = value;
            }

            public TCodeElement CodeElement { get; }
            public TNumeric Value { get; }
        }
    }
}
