/*
 * Three iBatis callbacks convert values between Firebird and .NET. The first maps booleans to the
 * integers 1 and 0, the second fixes the size of string parameters at 255, and the third
 * re-decodes strings that are read. GetResult runs when a column is read, SetParameter when a
 * value is bound.
 */
using System;
using IBatisNet.DataMapper.TypeHandlers;

namespace MobileClientXT.Persistence.IBatis.TypeHandlers
{
    public class BooleanTypeHandler : ITypeHandlerCallback
    {
        public object GetResult(IResultGetter getter)
        {
            // Only a raw value equal to the string "1" yields true; null or anything else yields
            // false.
            return getter.Value != null && getter.Value.Equals("1");
        }

        public object NullValue
        {
            get { return 0; }
        }

        public void SetParameter(IParameterSetter setter, object parameter)
        {
            if (parameter is bool)
            {
                // Written as the integer 1 or 0; any parameter that is not a bool, null included,
                // throws an ArgumentException.
                setter.Value = (bool)parameter ? 1 : 0;
                return;
            }
            throw new ArgumentException("Parameter must be bool");
        }

        public object ValueOf(string s)
        {
            // Returns a bool: "1" gives true; null or any other string gives false.
            return (s == null ? 0 : (s.Equals("1") ? 1 : 0)) != 0;
        }
    }

    public class FBStringParameterSizeHandler : ITypeHandlerCallback
    {
        public object NullValue
        {
            get
            {
                return null;
            }
        }

        public object GetResult(IResultGetter getter)
        {
            return getter.Value;
        }

        /// <summary>
        /// fixes the issue, character_length exceeds parameter length.
        /// </summary>
        /// <param name="setter"></param>
        /// <param name="parameter"></param>
        public void SetParameter(IParameterSetter setter, object parameter)
        {
            if (parameter is string)
            {
                // The setter's parameter must be a Firebird FbParameter, otherwise this cast
                // throws. A non-string parameter leaves the setter unchanged.
                FirebirdSql.Data.FirebirdClient.FbParameter param = (FirebirdSql.Data.FirebirdClient.FbParameter)setter.DataParameter;
                param.Size = 255;
                setter.Value = parameter;
            }
        }

        public object ValueOf(string s)
        {
            return s;
        }
    }

    public class BlobStringTypeHandler : ITypeHandlerCallback
    {
        public object NullValue
        {
            get
            {
                return null;
            }
        }

        public object GetResult(IResultGetter getter)
        {
            // The string read is turned into ASCII bytes, and those bytes are decoded as UTF-8.
            var asciiEncoding = new System.Text.ASCIIEncoding();
            byte[] b = asciiEncoding.GetBytes(getter.Value as String);
            return System.Text.Encoding.UTF8.GetString(b);
        }

        public void SetParameter(IParameterSetter setter, object parameter)
        {
            setter.Value = parameter.ToString();
        }

        public object ValueOf(string s)
        {
            return s;
        }
    }
}
