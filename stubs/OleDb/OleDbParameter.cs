// Stand-in for System.Data.OleDb over SQLite (Mono has no OleDb and there is no Jet engine).
// OleDbParameter / OleDbParameterCollection. As with Jet, values are bound by position:
// OleDbCommand hands them on to SQLite in the order of the collection.
using System.Collections.Generic;

namespace System.Data.OleDb
{
    /// <summary>
    /// SQL参数(按位置绑定)
    /// </summary>
    public sealed class OleDbParameter
    {
        private string _parameterName = string.Empty;
        private object _value;

        public OleDbParameter(string name, object value)
        {
            _parameterName = name;
            _value = value;
        }

        public OleDbParameter(string name, OleDbType dataType)
        {
            _parameterName = name;
        }

        public OleDbParameter(string name, OleDbType dataType, int size)
        {
            _parameterName = name;
        }

        /// <summary>
        /// 参数名称
        /// </summary>
        public string ParameterName { get { return _parameterName; } set { _parameterName = value; } }

        /// <summary>
        /// 参数值
        /// </summary>
        public object Value { get { return _value; } set { _value = value; } }
    }

    /// <summary>
    /// 命令的参数集合
    /// </summary>
    public sealed class OleDbParameterCollection
    {
        private readonly List<OleDbParameter> _items = new List<OleDbParameter>();

        public void AddRange(OleDbParameter[] values)
        {
            _items.AddRange(values);
        }

        public void Clear()
        {
            _items.Clear();
        }

        internal IList<OleDbParameter> Items { get { return _items; } }
    }
}
