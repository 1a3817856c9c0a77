// Stand-in for the vendor framework's query condition (ga.dal): one "Column Operator Value"
// term; the terms of a query are joined with AND.
using System;

namespace ga.dal
{
    [Serializable]
    public class SqlDescribe
    {
        public string Column { get; set; }

        /// <summary>One of =, &lt;&gt;, &lt;, &gt;, &lt;=, &gt;=, LIKE.</summary>
        public string Operator { get; set; }

        public string Value { get; set; }
    }
}
