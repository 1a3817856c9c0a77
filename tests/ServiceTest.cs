using System.Linq;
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
    }
}
