// Small working replacement for iBATIS.NET's DataMapperException, written for this project:
// thrown for configuration errors and misused statements.
using System;

namespace IBatisNet.DataMapper
{
    public class DataMapperException : Exception
    {
        public DataMapperException(string message) : base(message)
        {
        }

        public DataMapperException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
