using System.Collections.Generic;
using System.Data.SqlClient;

namespace peldarel.start.DAL
{
    /// <summary>
    /// 类说明：ShopPayment 数据存取对象(DAL = Data Access Layer)
    /// 创建时间：2012/12/2 11:36:45
    /// 注意事项：严禁sql注入
    /// </summary>
    public class ShopPayment
    {
        public const string TableName = "ShopPayment";
        public const string TableKey = "PaymentID";
        public const string TableOrderBy = "PaymentSort ASC,PaymentID ASC";
        /// <summary>
        /// The account and credential columns are written together with the other payment settings
        /// on every save.
        /// </summary>
        public const string TableColumnsSave = "PaymentName,PaymentInterface,PaymentAccount,PaymentUserName,PaymentPassword,PaymentRemark,PaymentImage,PaymentDiscount,PaymentContent,PaymentCurrency,PaymentOpen";
        public const string TableColumns = "PaymentID,PaymentName,PaymentInterface,PaymentAccount,PaymentUserName,PaymentPassword,PaymentRemark,PaymentImage,PaymentDiscount,PaymentContent,PaymentCurrency,PaymentOpen,PaymentSort";

        /// <summary>
        /// 公共ModelBase数据存取对象方法：添加数据
        /// </summary>
        public static bool Save(ModelShopPayment model)
        {
            return DBAccess.Save(model, TableName, TableKey,
                                TableColumnsSave);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：copy
        /// </summary>
        public static bool Copy(int id)
        {
            // PaymentName is passed to Copy so that the copy can be told apart by name. The other
            // Save columns are copied as well.
            return DBAccess.Copy<ModelShopPayment>(TableName, TableKey,
                                     TableColumnsSave, id, "PaymentName");
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：批量修改open
        /// </summary>
        public static bool UpdateOpen(string ids, bool val)
        {
            return DBAccess.UpdateOpen(TableName, TableKey, "PaymentOpen", ids, val);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：修改sort
        /// </summary>
        public static bool UpdateSort(string ids, string sorts)
        {
            return DBAccess.UpdateSort(TableName, TableKey, "PaymentSort", ids, sorts);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：删除数据
        /// </summary>
        public static bool Delete(string ids)
        {
            return DBAccess.Delete(TableName, TableKey, ids);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：查询编号
        /// </summary>
        public static ModelShopPayment Entity(int id)
        {
            // Entity returns every column in TableColumns, including the stored account fields.
            return DBAccess.Entity<ModelShopPayment>(TableName, TableKey, TableColumns, id);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：实体数据集
        /// </summary>
        public static IList<ModelShopPayment> List(string sqlWhere, string limit)
        {
            // Rows come back ordered by sort and then by ID, and the caller adds any open filter
            // through sqlWhere.
            return DBAccess.List<ModelShopPayment>(TableName, TableColumns, sqlWhere, TableOrderBy, limit);
        }
    }
}
