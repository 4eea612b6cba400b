// Stand-in for System.Data.OleDb over SQLite (Mono has no OleDb and there is no Jet engine).
// OleDbType and OleDbSchemaGuid: only the members the site's code names.
namespace System.Data.OleDb
{
    /// <summary>
    /// 参数类型(仅保留代码用到的成员, 数值同 System.Data.OleDb)
    /// </summary>
    public enum OleDbType
    {
        Integer = 3,
        VarChar = 200
    }

    /// <summary>
    /// 架构集合标识
    /// </summary>
    public sealed class OleDbSchemaGuid
    {
        /// <summary>
        /// 数据表列表
        /// </summary>
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
    }
}
