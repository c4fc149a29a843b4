// Small working replacement for iBATIS.NET's RowDelegate, written for this project from its callers:
// called with each mapped row object, the statement's parameter object and the result list to fill.
using System.Collections.Generic;

namespace IBatisNet.DataMapper
{
    public delegate void RowDelegate<T>(object obj, object parameterObject, IList<T> list);
}
