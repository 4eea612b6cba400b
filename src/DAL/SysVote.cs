/*
 * Data access for vote rows, where top-level rows are questions and rows whose VoteTopID names a
 * question are its options. Reads add a computed VoteSum column, and ListTree arranges rows with
 * UtilsData.ListTreeSort on VoteID and VoteTopID. Other calls go to the generic DBAccess helpers.
 */
using System.Data.OleDb;
using System.Collections.Generic;

namespace peldarel.start.DAL
{
    /// <summary>
    ///	SysVote表数据访问类
    /// </summary>
    public class SysVote
    {
        public const string TableName = "SysVote";
        public const string TableKey = "VoteID";
        public const string TableOrderBy = "VoteTopID ASC,VoteSort ASC,VoteID ASC";
        public const string TableColumnsConst = "VoteAboutID,VoteLanguage,";
        /// <summary>
        /// Unlike the other tables, VoteSort is written on insert. Sort and VoteOpen are absent
        /// from TableColumnsUpdate and change only through UpdateSort and UpdateOpen.
        /// </summary>
        public const string TableColumnsAdd = "VoteTopID,VoteName,VoteTotal,VoteSelected,VoteSort,VoteOpen";
        public const string TableColumnsUpdate = "VoteTopID,VoteName,VoteTotal,VoteSelected";
        /// <summary>
        /// VoteSum totals VoteTotal over the child rows. A question with options at 4 and 6 reads
        /// 10, and a row with no children gets NULL from Sum.
        /// </summary>
        public const string TableColumns = "VoteID,VoteTopID,VoteName,VoteTotal,VoteSelected,VoteSort,VoteOpen,(SELECT Sum(S1.VoteTotal) FROM SysVote as S1 Where S1.VoteTopID=SysVote.VoteID) AS VoteSum";

        public static bool Save(ModelSysVote model)
        {
            return DBAccess.Save<ModelSysVote>(model, TableName, TableKey, TableColumnsConst + TableColumnsAdd, TableColumnsUpdate);
        }

        public static bool UpdateOpen(string ids, bool val)
        {
            return DBAccess.UpdateOpen(TableName, TableKey, "VoteOpen", ids, val);
        }

        public static bool UpdateSort(string ids, string sorts)
        {
            return DBAccess.UpdateSort(TableName, TableKey, "VoteSort", ids, sorts);
        }

        public static bool UpdateTotal(int id)
        {
            // Delegates the change of the VoteTotal column on row id to DBAccess.UpdateTotal.
            return DBAccess.UpdateTotal(TableName, TableKey, "VoteTotal", id);
        }

        public static bool Delete(string ids)
        {
            return DBAccess.Delete(TableName, TableKey, ids);
        }

        public static ModelSysVote Entity(int id)
        {
            return DBAccess.Entity<ModelSysVote>(TableName, TableKey, TableColumns, id);
        }

        public static IList<ModelSysVote> List(string sqlWhere, string limit)
        {
            return DBAccess.List<ModelSysVote>(TableName, TableColumns, sqlWhere, TableOrderBy, limit);
        }

        public static IList<ModelSysVote> ListTree(string sqlWhere)
        {
            return UtilsData.ListTreeSort<ModelSysVote>(DBAccess.List<ModelSysVote>(TableName, TableColumns, sqlWhere, TableOrderBy, ""), TableKey, "VoteTopID");
        }
    }
}
