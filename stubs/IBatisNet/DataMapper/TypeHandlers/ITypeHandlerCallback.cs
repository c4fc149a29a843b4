// Small working replacement for iBATIS.NET's custom type handler interfaces, written for this project from its
// four type handlers: a callback converts a property value into a command parameter and a column into a property.
using System.Data;

namespace IBatisNet.DataMapper.TypeHandlers
{
    public interface ITypeHandlerCallback
    {
        /// <summary>Sets the command parameter for a non-null property value.</summary>
        void SetParameter(IParameterSetter setter, object parameter);

        /// <summary>Gives the property value for a non-null column value.</summary>
        object GetResult(IResultGetter getter);

        /// <summary>Converts the text of a nullValue attribute.</summary>
        object ValueOf(string s);

        /// <summary>The property value for a column that is NULL.</summary>
        object NullValue { get; }
    }

    public interface IResultGetter
    {
        /// <summary>The reader positioned on the current row.</summary>
        IDataReader DataReader { get; }

        /// <summary>The value of the mapped column.</summary>
        object Value { get; }
    }

    public interface IParameterSetter
    {
        /// <summary>The command parameter (an FbParameter).</summary>
        IDataParameter DataParameter { get; }

        /// <summary>The parameter value; null is written as NULL.</summary>
        object Value { get; set; }
    }

    internal class ResultGetter : IResultGetter
    {
        public ResultGetter(IDataReader reader, int ordinal)
        {
            DataReader = reader;
            Value = reader.GetValue(ordinal);
        }

        public IDataReader DataReader { get; private set; }

        public object Value { get; private set; }
    }

    internal class ParameterSetter : IParameterSetter
    {
        public ParameterSetter(IDataParameter parameter)
        {
            DataParameter = parameter;
        }

        public IDataParameter DataParameter { get; private set; }

        public object Value
        {
            get { return DataParameter.Value; }
            set { DataParameter.Value = value ?? System.DBNull.Value; }
        }
    }
}
