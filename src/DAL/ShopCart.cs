/*
 * Manages shopping cart rows. Each row belongs to a cart scope given by the condition fragment
 * from Common.SqlWhereShopCart. Guid supplies a cart key from the CmsShopCart cookie and creates
 * one when the cookie is absent. Adding an item first looks in the same scope for a row with the
 * same product ID, color and size: if one exists its quantity grows, otherwise a new row is
 * inserted. List joins cart rows to product, category and menu data, and Count, Number, Amount and
 * Weight total a list in memory without querying the database.
 */
using System.Collections.Generic;
using System.Data.OleDb;
using System.Security.Cryptography;
using System.Text;

namespace peldarel.start.DAL
{
    /// <summary>
    /// 购物车数据操作类
    /// </summary>
    public class ShopCart
    {
        #region 属性
        /// <summary>
        /// 数据表名
        /// </summary>
        public const string TableName = "ShopCart";
        /// <summary>
        /// 数据表主键
        /// </summary>
        public const string TableKey = "CartID";
        /// <summary>
        /// 数据表排序
        /// </summary>
        public const string TableOrderBy = "CartID ASC";
        /// <summary>
        /// 数据表字段(添加)
        /// </summary>
        public const string TableColumnsAdd = "GuidIP,Guid,UserID,ID,CartNumber,CartColor,CartSize,CartTime,CartAttr";
        #endregion

        #region 加入购物车
        /// <summary>
        /// 加入购物车
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool Add(ModelShopCart model)
        {
            bool val = false;
            // Example: the cart holds product 7 in color "Red" and size "M" with CartNumber 2.
            // Adding the same three values with CartNumber 3 takes this branch and leaves one row
            // with 5. Size "L" would instead insert a second row.
            if (ExistsAdd(model))
            {
                val = UpdateNumber(model);
            }
            else
            {
                val = DBAccess.Add<ModelShopCart>(model, TableName, TableColumnsAdd);
            }
            return val;
        }
        #endregion

        #region 是否存在添加
        /// <summary>
        /// 是否已经存在
        /// </summary>
        public static bool ExistsAdd(ModelShopCart model)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("SELECT COUNT(CartID) FROM ShopCart ");
            // "WHERE 1=1" lets the scope fragment be appended directly, and the conditions that
            // follow start with AND.
            sbSql.AppendFormat("WHERE 1=1 {0} ", Common.SqlWhereShopCart());
            sbSql.Append("AND ID=@ID AND CartColor=@CartColor AND CartSize=@CartSize ");
            // OleDb binds parameters by position, so these three follow the order ID, CartColor,
            // CartSize used in the statement.
            OleDbParameter[] parms = {
                                  new OleDbParameter("@ID",OleDbType.Integer),
                                  new OleDbParameter("@CartColor",OleDbType.VarChar),
                                  new OleDbParameter("@CartSize",OleDbType.VarChar)
                                  };
            parms[0].Value = model.ID;
            parms[1].Value = model.CartColor;
            parms[2].Value = model.CartSize;

            return DBAccess.ScalarBoolean(sbSql.ToString(), parms);
        }
        #endregion

        #region 是否存在修改
        /// <summary>
        /// 是否已经存在
        /// </summary>
        public static bool ExistsUpdate(ModelShopCart model)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("SELECT COUNT(CartID) FROM ShopCart ");
            sbSql.AppendFormat("WHERE 1=1 {0} ", Common.SqlWhereShopCart());
            // CartID <> @CartID excludes the row being edited. Changing a row's color or size
            // therefore only reports a clash when another row in the same cart already has that
            // product, color and size.
            sbSql.Append("AND ID=@ID AND CartColor=@CartColor AND CartSize=@CartSize AND CartID <> @CartID ");
            OleDbParameter[] parms = {
                                  new OleDbParameter("@ID",OleDbType.Integer),
                                  new OleDbParameter("@CartColor",OleDbType.VarChar),
                                  new OleDbParameter("@CartSize",OleDbType.VarChar),
                                  new OleDbParameter("@CartID",OleDbType.Integer)
                                  };
            parms[0].Value = model.ID;
            parms[1].Value = model.CartColor;
            parms[2].Value = model.CartSize;
            parms[3].Value = model.CartID;

            return DBAccess.ScalarBoolean(sbSql.ToString(), parms);
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool Update(ModelShopCart model)
        {
            StringBuilder sbSql = new StringBuilder();
            List<OleDbParameter> parms = new List<OleDbParameter>();
            sbSql.Append("UPDATE ShopCart SET ");
            // The value is compared with string.Empty only. A null size still enters this branch
            // and is stored as an empty string by the ?? below, while "" leaves the column
            // unchanged.
            if (model.CartSize != string.Empty)
            {
                sbSql.Append("CartSize=@CartSize,");
                OleDbParameter cartSize = new OleDbParameter("@CartSize", OleDbType.VarChar);
                cartSize.Value = model.CartSize ?? string.Empty;
                parms.Add(cartSize);
            }
            if (model.CartColor != string.Empty)
            {
                sbSql.Append("CartColor=@CartColor,");
                OleDbParameter cartColor = new OleDbParameter("@CartColor", OleDbType.VarChar);
                cartColor.Value = model.CartColor ?? string.Empty;
                parms.Add(cartColor);
            }
            // CartNumber is always set and is written as a literal, so it needs no parameter, and
            // it closes the SET list after the optional parts' trailing commas. Example: size "",
            // color "Red", CartNumber 4 and CartID 9 give "UPDATE ShopCart SET
            // CartColor=@CartColor,CartNumber=4 WHERE CartID=@CartID" with the parameters Red and
            // 9.
            sbSql.AppendFormat("CartNumber={0} ", model.CartNumber);
            sbSql.Append("WHERE CartID=@CartID");

            // The key parameter is added last because @CartID is the last placeholder, after any
            // size and color parameters.
            OleDbParameter cartID = new OleDbParameter("@CartID", OleDbType.Integer);
            cartID.Value = model.CartID;
            parms.Add(cartID);
            return DBAccess.ExecuteNonQuery(sbSql.ToString(), parms.ToArray());
        }
        #endregion

        #region 修改 加
        /// <summary>
        /// 修改 加
        /// </summary>
        public static bool UpdateNumber(ModelShopCart model)
        {
            StringBuilder sbSql = new StringBuilder();
            // Adds to the existing quantity instead of replacing it, which is how Add merges a
            // repeated item.
            sbSql.Append("UPDATE ShopCart SET CartNumber=CartNumber+@CartNumber ");
            sbSql.AppendFormat("WHERE 1=1 {0} ", Common.SqlWhereShopCart());
            sbSql.Append("AND ID=@ID AND CartColor=@CartColor AND CartSize=@CartSize ");
            // @CartNumber comes first in the array because its placeholder comes before the WHERE
            // conditions.
            OleDbParameter[] parms = {
                                 new OleDbParameter("@CartNumber",OleDbType.Integer),
                                 new OleDbParameter("@ID",OleDbType.Integer),
                                 new OleDbParameter("@CartColor",OleDbType.VarChar),
                                 new OleDbParameter("@CartSize",OleDbType.VarChar)
                                 };
            parms[0].Value = model.CartNumber;
            parms[1].Value = model.ID;
            parms[2].Value = model.CartColor;
            parms[3].Value = model.CartSize;

            return DBAccess.ExecuteNonQuery(sbSql.ToString(), parms);
        }
        #endregion

        #region 修改 编号
        /// <summary>
        /// 修改 编号
        /// </summary>
        public static bool UpdateNumber(int id, int number)
        {
            StringBuilder sbSql = new StringBuilder();
            // Sets an absolute quantity on one row matched by CartID alone, without the cart scope
            // condition that the model overload uses.
            sbSql.Append("UPDATE ShopCart SET CartNumber=@CartNumber ");
            sbSql.Append("WHERE CartID=@CartID ");
            OleDbParameter[] parms = {
                                 new OleDbParameter("@CartNumber",OleDbType.Integer),
                                 new OleDbParameter("@CartID",OleDbType.Integer)
                                 };
            parms[0].Value = number;
            parms[1].Value = id;

            return DBAccess.ExecuteNonQuery(sbSql.ToString(), parms);
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除 多个用逗号分隔(1,2,3)
        /// </summary>
        /// <param name="ids"></param>
        public static bool Delete(string ids)
        {
            return DBAccess.Delete(TableName, TableKey, ids);
        }

        /// <summary>
        /// 删除 当前购物车中的一行
        /// </summary>
        /// <param name="id"></param>
        public static bool Delete(int id)
        {
            // Adds the cart scope to the CartID test, so a row outside the current cart is not
            // deleted.
            return DBAccess.Delete(TableName, string.Format("AND CartID={0} {1}", id, Common.SqlWhereShopCart()));
        }

        /// <summary>
        /// 删除
        /// </summary>
        public static bool Delete()
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("DELETE FROM ShopCart ");
            // Removes every row matched by the current cart scope, which empties the cart.
            sbSql.AppendFormat("WHERE 1=1 {0} ", Common.SqlWhereShopCart());

            return DBAccess.ExecuteNonQuery(sbSql.ToString(), new OleDbParameter[0]);
        }
        #endregion

        #region 列表 记录所有
        /// <summary>
        /// 列表 记录所有
        /// </summary>
        public static IList<ModelShopCart> List()
        {
            // Cart rows are the left side of each join, so a cart row whose product is missing is
            // still returned, with empty product fields.
            string tableName = "((ShopCart LEFT JOIN ModuleProduct ON ShopCart.ID=ModuleProduct.ID) LEFT JOIN ModuleCategory ON ModuleCategory.CategoryID=ModuleProduct.CategoryID) LEFT JOIN ModuleMenu ON ModuleMenu.MenuID=ModuleProduct.MenuID";
            string tableColumns = "ModuleMenu.MenuID as MenuID,MenuName,MenuShort,MenuHtml,MenuModuleName,MenuImage,MenuImageAdv,MenuMetaTitle,MenuMetaTitleList,MenuMetaTitleInfo,MenuMetaTitleSearch,MenuMetaKeywords,MenuMetaKeywordsList,MenuMetaKeywordsInfo,MenuMetaKeywordsSearch,MenuMetaDescription,MenuMetaDescriptionList,MenuMetaDescriptionInfo,MenuMetaDescriptionSearch,ModuleCategory.CategoryID as CategoryID,CategoryName,ModuleProduct.ID AS ID,Title,Item,Image,Images,ImagesIndex,Price,PriceOld,PriceArea,Color,Size,Weight,CartID,CartNumber,CartColor,CartSize,CartTime,CartAttr";
            // An empty limit is passed, so all rows of the current cart come back in CartID order.
            return DBAccess.List<ModelShopCart>(tableName, tableColumns, Common.SqlWhereShopCart(), TableOrderBy, "");
        }
        #endregion

        #region 计算总数量
        /// <summary>
        /// 计算总数量
        /// </summary>
        /// <returns></returns>
        public static int Count(IList<ModelShopCart> list)
        {
            // Counts lines, not units: lines with CartNumber 3 and 1 give 2 here but 4 from
            // Number.
            return list.Count;
        }
        #endregion

        #region 计算总订单数
        /// <summary>
        /// 计算总订单数
        /// </summary>
        /// <returns></returns>
        public static int Number(IList<ModelShopCart> list)
        {
            int orderNumber = 0;

            // An empty list gives 0.
            foreach (ModelShopCart model in list)
            {
                orderNumber += model.CartNumber;
            }
            return orderNumber;
        }
        #endregion

        #region 计算总金额
        /// <summary>
        /// 计算总金额
        /// </summary>
        /// <returns></returns>
        public static decimal Amount(IList<ModelShopCart> list)
        {
            decimal orderAmount = 0;

            foreach (ModelShopCart model in list)
            {
                // Each line's amount comes from MyShopping.CalculationPrice, so pricing rules are
                // applied there. An empty list gives 0.
                orderAmount += MyShopping.CalculationPrice(model);
            }
            return orderAmount;
        }
        #endregion

        #region 计算总重量
        /// <summary>
        /// 计算总重量
        /// </summary>
        /// <returns></returns>
        public static decimal Weight(IList<ModelShopCart> list)
        {
            decimal orderWeight = 0.00m;

            foreach (ModelShopCart model in list)
            {
                // Example: lines weighing 0.5 with quantity 3 and 1.2 with quantity 1 give 1.5 +
                // 1.2 = 2.7.
                orderWeight += (model.Weight * model.CartNumber);
            }
            return orderWeight;
        }
        #endregion

        #region GUID
        /// <summary>
        /// GUID
        /// </summary>
        /// <returns></returns>
        public static string Guid()
        {
            // The cookie holds the cart key, so later requests from the same browser reuse that
            // key.
            if (UtilsCookie.Exists("CmsShopCart"))
            {
                return UtilsCookie.Value("CmsShopCart");
            }
            else
            {
                string guid = RandomCartKey();
                // The lifetime argument is 14 * 24 * 60 = 20160, the number of minutes in 14 days.
                UtilsCookie.Add("CmsShopCart", guid, 14 * 24 * 60);
                return guid;
            }
        }

        private static string RandomCartKey()
        {
            // Sixteen bytes are filled by the cryptographic random generator.
            // BitConverter.ToString writes each byte as two uppercase hex digits joined by
            // hyphens, and removing the hyphens leaves a 32-character key.
            byte[] bytes = new byte[16];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytes);
            }
            return System.BitConverter.ToString(bytes).Replace("-", string.Empty);
        }
        #endregion
    }
}
