using System.Collections.Generic;

namespace peldarel.start.DAL
{
    /// <summary>
    /// 订单商品数据操作类
    /// </summary>
    public class ShopIndentProduct
    {
        #region 属性
        /// <summary>
        /// 数据表名
        /// </summary>
        public const string TableName = "ShopIndentProduct";
        /// <summary>
        /// 数据表主键
        /// </summary>
        public const string TableKey = "CartID";
        /// <summary>
        /// 数据表排序
        /// </summary>
        public const string TableOrderBy = "ShopIndentProduct.CartID ASC";
        /// <summary>
        /// 数据表字段(添加) 下单时购物车商品的副本
        /// </summary>
        public const string TableColumnsAdd = "IndentID,ID,Title,Item,Image,Price,CartNumber,CartColor,CartSize,CartAttr,CartTime";
        /// <summary>
        /// 数据表字段(列表) 栏目、类别取自商品当前所在,标题、价格等取自下单时的副本
        /// </summary>
        public const string TableColumnsList = ModuleCategory.TableColumnsJson + "ShopIndentProduct.CartID AS CartID,ShopIndentProduct.IndentID AS IndentID,ShopIndentProduct.ID AS ID,ShopIndentProduct.Title AS Title,ShopIndentProduct.Item AS Item,ShopIndentProduct.Image AS Image,ShopIndentProduct.Price AS Price,CartNumber,CartColor,CartSize,CartAttr,CartTime";
        #endregion

        #region 连接表
        /// <summary>
        /// 连接表 商品、类别、栏目
        /// </summary>
        /// <param name="tableName">订单商品表,或已连接订单表的订单商品表</param>
        /// <returns></returns>
        private static string SqlLeftJoin(string tableName)
        {
            // A line whose product is gone still comes back, with menu and category fields empty.
            return string.Format("(({0} LEFT JOIN ModuleProduct ON ShopIndentProduct.ID=ModuleProduct.ID) LEFT JOIN ModuleCategory ON ModuleCategory.CategoryID=ModuleProduct.CategoryID) LEFT JOIN ModuleMenu ON ModuleMenu.MenuID=ModuleProduct.MenuID", tableName);
        }
        #endregion

        #region 添加
        /// <summary>
        /// 添加 把购物车商品写入订单
        /// </summary>
        /// <param name="list">购物车商品</param>
        /// <param name="indentId">订单编号</param>
        /// <returns>全部写入为true</returns>
        public static bool Add(IList<ModelShopCart> list, int indentId)
        {
            bool val = list.Count > 0 && indentId > 0;
            foreach (ModelShopCart model in list)
            {
                model.IndentID = indentId;
                if (!DBAccess.Add<ModelShopCart>(model, TableName, TableColumnsAdd)) val = false;
            }
            return val;
        }
        #endregion

        #region 列表
        /// <summary>
        /// 列表 订单的商品
        /// </summary>
        /// <param name="indentId">订单编号</param>
        /// <returns></returns>
        public static IList<ModelShopCart> List(int indentId)
        {
            return DBAccess.List<ModelShopCart>(SqlLeftJoin(TableName), TableColumnsList, DBAccess.WhereIntEquals("ShopIndentProduct.IndentID", indentId), TableOrderBy, "");
        }

        /// <summary>
        /// 列表 会员最近购买的商品
        /// </summary>
        /// <param name="userId">会员编号</param>
        /// <param name="limit">条数</param>
        /// <returns></returns>
        public static IList<ModelShopCart> List(int userId, string limit)
        {
            // The user is taken from the order, so the join to ShopIndent comes first; newest lines
            // first.
            string tableName = "(ShopIndentProduct INNER JOIN ShopIndent ON ShopIndentProduct.IndentID=ShopIndent.IndentID)";
            return DBAccess.List<ModelShopCart>(SqlLeftJoin(tableName), TableColumnsList, DBAccess.WhereIntEquals("ShopIndent.UserID", userId), "ShopIndentProduct.CartID DESC", limit);
        }
        #endregion
    }
}
