using System.Linq;
using ralmevik.mes.bll;
using ralmevik.mes.web.service;
using Xunit;

namespace ralmevik.mes.tests
{
    /// <summary>A test against the test database, calling the service as the host does.</summary>
    [Collection("db")]
    public abstract class ServiceTest
    {
        protected readonly WebServiceEx svc = new WebServiceEx();

        /// <summary>Saves entities through the generic web method and answers them with their IDs.</summary>
        protected T[] Add<T>(params T[] items)
        {
            return svc.WS_AddMore("", "", "", "", items.Cast<object>().ToArray()).Cast<T>().ToArray();
        }

        /// <summary>A filter of the items given as code, value, code, value, ...</summary>
        protected static Filter Filter(params object[] codeValues)
        {
            return new Filter { FilterItems = Enumerable.Range(0, codeValues.Length / 2).Select(i => new FilterItem { Code = (string)codeValues[2 * i], Value = codeValues[2 * i + 1] }).ToList() };
        }
    }
}
