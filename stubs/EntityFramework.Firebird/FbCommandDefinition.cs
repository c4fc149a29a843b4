// A small working Entity Framework 6 provider for FirebirdClient, written for this project:
// the command definition and a command whose reader hands each column over in the CLR type
// Entity Framework expects (SMALLINT as bool, BIGINT counts as int, ...).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Globalization;
using FirebirdSql.Data.FirebirdClient;

namespace EntityFramework.Firebird
{
    internal sealed class FbCommandDefinition : DbCommandDefinition
    {
        private readonly string sql;
        private readonly List<FbParameter> parameters;
        private readonly Type[] columnTypes;

        public FbCommandDefinition(string sql, List<FbParameter> parameters, Type[] columnTypes)
        {
            this.sql = sql;
            this.parameters = parameters;
            this.columnTypes = columnTypes;
        }

        public override DbCommand CreateCommand()
        {
            var command = new FbCommand(sql);
            foreach (var p in parameters)
            {
                // Each parameter is rebuilt from its name, FbDbType, direction and value only, so
                // size, precision, scale and nullability are not carried over, whereas Entity
                // Framework's DbCommandDefinition built from a prototype command hands out clones
                // of that command.
                command.Parameters.Add(new FbParameter
                {
                    ParameterName = p.ParameterName,
                    FbDbType = p.FbDbType,
                    Direction = p.Direction,
                    Value = p.Value
                });
            }
            return new FbConvertingCommand(command, columnTypes);
        }
    }

    internal sealed class FbConvertingCommand : DbCommand
    {
        private readonly FbCommand inner;
        private readonly Type[] columnTypes;

        public FbConvertingCommand(FbCommand inner, Type[] columnTypes)
        {
            this.inner = inner;
            this.columnTypes = columnTypes;
        }

        public override string CommandText { get { return inner.CommandText; } set { inner.CommandText = value; } }
        public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return inner.CommandType; } set { inner.CommandType = value; } }
        /// <summary>
        /// Fixed at false here, and a value set is ignored; FbCommand keeps whatever value it is
        /// given.
        /// </summary>
        public override bool DesignTimeVisible { get { return false; } set { } }
        public override UpdateRowSource UpdatedRowSource { get { return inner.UpdatedRowSource; } set { inner.UpdatedRowSource = value; } }
        protected override DbConnection DbConnection { get { return inner.Connection; } set { inner.Connection = (FbConnection)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }
        protected override DbTransaction DbTransaction { get { return inner.Transaction; } set { inner.Transaction = (FbTransaction)value; } }

        public override void Cancel()
        {
            inner.Cancel();
        }

        protected override DbParameter CreateDbParameter()
        {
            return inner.CreateParameter();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            var reader = inner.ExecuteReader(behavior);
            // With column types, the reader returned converts each value to them, so callers see
            // types other than FbCommand's own reader gives; without them the Firebird reader is
            // returned as is.
            return columnTypes == null ? (DbDataReader)reader : new FbConvertingReader(reader, columnTypes);
        }

        public override int ExecuteNonQuery()
        {
            return inner.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            return inner.ExecuteScalar();
        }

        public override void Prepare()
        {
            inner.Prepare();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    internal sealed class FbConvertingReader : DbDataReader
    {
        private readonly DbDataReader inner;
        private readonly Type[] types;

        public FbConvertingReader(DbDataReader inner, Type[] types)
        {
            this.inner = inner;
            this.types = types;
        }

        private Type Expected(int ordinal)
        {
            return ordinal < types.Length ? types[ordinal] : null;
        }

        public override object GetValue(int ordinal)
        {
            var value = inner.GetValue(ordinal);
            var type = Expected(ordinal);
            if (value == null || value is DBNull || type == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            if (type == typeof(bool))
            {
                return Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0;
            }
            if (type == typeof(Guid))
            {
                return value is byte[] ? new Guid((byte[])value) : new Guid(value.ToString());
            }
            if (type == typeof(TimeSpan))
            {
                return value is DateTime ? ((DateTime)value).TimeOfDay : TimeSpan.Parse(value.ToString(), CultureInfo.InvariantCulture);
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        public override int GetValues(object[] values)
        {
            var count = Math.Min(values.Length, FieldCount);
            for (var i = 0; i < count; i++)
            {
                values[i] = GetValue(i);
            }
            return count;
        }

        public override Type GetFieldType(int ordinal)
        {
            // Reports the expected type where one is known, not the database column's type that
            // the inner reader would give, so it matches what GetValue returns after conversion.
            return Expected(ordinal) ?? inner.GetFieldType(ordinal);
        }

        public override bool GetBoolean(int ordinal) { return (bool)Convert.ChangeType(GetValue(ordinal), typeof(bool), CultureInfo.InvariantCulture); }
        public override byte GetByte(int ordinal) { return Convert.ToByte(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override char GetChar(int ordinal) { return Convert.ToChar(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override DateTime GetDateTime(int ordinal) { return Convert.ToDateTime(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override double GetDouble(int ordinal) { return Convert.ToDouble(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override float GetFloat(int ordinal) { return Convert.ToSingle(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override Guid GetGuid(int ordinal) { return (Guid)GetValue(ordinal); }
        public override short GetInt16(int ordinal) { return Convert.ToInt16(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override int GetInt32(int ordinal) { return Convert.ToInt32(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override string GetString(int ordinal) { return Convert.ToString(GetValue(ordinal), CultureInfo.InvariantCulture); }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override string GetDataTypeName(int ordinal) { return inner.GetDataTypeName(ordinal); }
        public override string GetName(int ordinal) { return inner.GetName(ordinal); }
        public override int GetOrdinal(string name) { return inner.GetOrdinal(name); }
        public override bool IsDBNull(int ordinal) { return inner.IsDBNull(ordinal); }
        public override int FieldCount { get { return inner.FieldCount; } }
        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public override int RecordsAffected { get { return inner.RecordsAffected; } }
        public override bool HasRows { get { return inner.HasRows; } }
        public override bool IsClosed { get { return inner.IsClosed; } }
        public override int Depth { get { return inner.Depth; } }
        public override bool NextResult() { return inner.NextResult(); }
        public override bool Read() { return inner.Read(); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
        public override DataTable GetSchemaTable() { return inner.GetSchemaTable(); }
        public override void Close() { inner.Close(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
