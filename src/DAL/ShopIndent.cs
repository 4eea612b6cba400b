using System.Collections.Generic;
using System.Data.OleDb;
using System.Text;

namespace peldarel.start.DAL
{
    /// <summary>
    /// 订单数据操作类
    /// </summary>
    public class ShopIndent
    {
        #region 属性
        /// <summary>
        /// 数据表名
        /// </summary>
        public const string TableName = "ShopIndent";
        /// <summary>
        /// 数据表主键
        /// </summary>
        public const string TableKey = "IndentID";
        /// <summary>
        /// 数据表排序
        /// </summary>
        public const string TableOrderBy = "IndentID DESC";
        /// <summary>
        /// 数据表字段(添加) 下单表单及下单时计算的字段
        /// </summary>
        public const string TableColumnsAdd = "UserID,UserEmail,IndentItem,IndentState,IndentTime,IndentIP,IndentRemark,Amount,AmountFormerly,AmountProduct,AmountNumber,ProductName,ProductDesc,CouponNumber,CostWeb,CostCountry,CostLogistics,DiscountWeb,DiscountPayment,CurrencyID,CurrencySymbol,CurrencyExchangeRate,LogisticsID,LogisticsName,PaymentID,PaymentName,BillingName,BillingCountry,BillingProvince,BillingCity,BillingAddress,BillingZip,BillingTel,BillingMobile,ShippingName,ShippingCountry,ShippingProvince,ShippingCity,ShippingAddress,ShippingZip,ShippingTel,ShippingMobile";
        /// <summary>
        /// 数据表字段(修改) 后台订单表单
        /// </summary>
        public const string TableColumnsUpdate = "IndentState,IndentBackRemark,Amount,CargoReceipt,ProductName,ProductDesc,CouponNumber,BillingName,BillingCountry,BillingProvince,BillingCity,BillingAddress,BillingZip,BillingTel,BillingMobile,ShippingName,ShippingCountry,ShippingProvince,ShippingCity,ShippingAddress,ShippingZip,ShippingTel,ShippingMobile";
        /// <summary>
        /// 数据表字段(全部)
        /// </summary>
        public const string TableColumns = TableKey + "," + TableColumnsAdd + ",IndentPaymentTime,IndentReceivingTime,IndentBackRemark,CargoReceipt";
        #endregion

        #region 添加
        /// <summary>
        /// 添加 返回新订单编号
        /// </summary>
        /// <param name="model"></param>
        /// <returns>IndentID,失败为0</returns>
        public static int Add(ModelShopIndent model)
        {
            if (!DBAccess.Add<ModelShopIndent>(model, TableName, TableColumnsAdd)) return 0;

            // Each DBAccess call opens its own connection, so @@IDENTITY is not available; the new
            // row is found again by the values just written (the order number is the time to the
            // second), newest first.
            string sql = "SELECT TOP 1 IndentID FROM ShopIndent WHERE UserID=@UserID AND IndentItem=@IndentItem AND IndentIP=@IndentIP ORDER BY IndentID DESC";
            OleDbParameter[] parms = {
                                 new OleDbParameter("@UserID",OleDbType.Integer),
                                 new OleDbParameter("@IndentItem",OleDbType.VarChar),
                                 new OleDbParameter("@IndentIP",OleDbType.VarChar)
                                 };
            parms[0].Value = model.UserID;
            parms[1].Value = model.IndentItem ?? string.Empty;
            parms[2].Value = model.IndentIP ?? string.Empty;
            return DBAccess.ScalarInt(sql, parms);
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改 后台编辑订单
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool Update(ModelShopIndent model)
        {
            return DBAccess.Update<ModelShopIndent>(model, TableName, TableKey, TableColumnsUpdate, model.IndentID);
        }
        #endregion

        #region 修改 订单状态
        /// <summary>
        /// 修改 订单状态
        /// </summary>
        /// <param name="indentId">订单编号</param>
        /// <param name="state">状态(Copyright._IndentState,从1开始)</param>
        /// <returns></returns>
        public static bool UpdateState(int indentId, int state)
        {
            List<OleDbParameter> parms = new List<OleDbParameter>();
            StringBuilder sql = new StringBuilder();
            sql.Append("UPDATE ShopIndent SET IndentState=@IndentState");
            OleDbParameter indentState = new OleDbParameter("@IndentState", OleDbType.Integer);
            indentState.Value = state;
            parms.Add(indentState);
            // State 2 is 付款成功, so the payment time is written with it.
            if (state == 2)
            {
                sql.Append(",IndentPaymentTime=@IndentPaymentTime");
                OleDbParameter paymentTime = new OleDbParameter("@IndentPaymentTime", OleDbType.VarChar);
                paymentTime.Value = System.DateTime.Now.ToString();
                parms.Add(paymentTime);
            }
            sql.Append(" WHERE IndentID=@IndentID");
            // Positional binding: @IndentID is the last placeholder, so it is added last.
            OleDbParameter indentID = new OleDbParameter("@IndentID", OleDbType.Integer);
            indentID.Value = indentId;
            parms.Add(indentID);
            return DBAccess.ExecuteNonQuery(sql.ToString(), parms.ToArray());
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除 多个用逗号分隔(1,2,3),连同订单商品
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public static bool Delete(string ids)
        {
            DBAccess.Delete(ShopIndentProduct.TableName, TableKey, ids);
            return DBAccess.Delete(TableName, TableKey, ids);
        }
        #endregion

        #region 实体
        /// <summary>
        /// 实体
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns></returns>
        public static ModelShopIndent Entity(int id)
        {
            // Looks up by IndentID alone, for any user (admin).
            return DBAccess.Entity<ModelShopIndent>(TableName, TableKey, TableColumns, id);
        }

        /// <summary>
        /// 实体 当前用户的订单
        /// </summary>
        /// <param name="id">订单编号</param>
        /// <returns></returns>
        public static ModelShopIndent EntityUser(int id)
        {
            OleDbParameter parm = new OleDbParameter("@IndentID", OleDbType.Integer);
            parm.Value = id;
            return EntityUser("AND IndentID=@IndentID", parm);
        }

        /// <summary>
        /// 实体 当前用户的订单 根据订单号(OrderItem = IndentItem + IndentID,支付接口的out_trade_no)
        /// </summary>
        /// <param name="orderItem">订单号</param>
        /// <returns></returns>
        public static ModelShopIndent EntityUser(string orderItem)
        {
            // The same expression as Common.SqlWhereShopIndent uses for the order number.
            OleDbParameter parm = new OleDbParameter("@OrderItem", OleDbType.VarChar);
            parm.Value = orderItem ?? string.Empty;
            return EntityUser("AND (IndentItem+CSTR(IndentID))=@OrderItem", parm);
        }

        /// <summary>
        /// 实体 当前用户(UserLogin.UserID)的订单,条件带参数
        /// </summary>
        private static ModelShopIndent EntityUser(string sqlWhere, OleDbParameter parm)
        {
            string sql = string.Format("SELECT TOP 1 {0} FROM {1} WHERE UserID=@UserID {2} ORDER BY {3}", DBAccess.SqlReplaceKeys(TableColumns), TableName, sqlWhere, TableOrderBy);
            OleDbParameter userID = new OleDbParameter("@UserID", OleDbType.Integer);
            userID.Value = UserLogin.UserID;
            // An order of another user gives an empty model (IndentID 0).
            ModelShopIndent model = new ModelShopIndent();
            using (OleDbDataReader rdr = DBAccess.ResultReader(sql, userID, parm))
            {
                if (rdr.Read())
                {
                    for (int i = 0; i < rdr.FieldCount; i++)
                    {
                        UtilsData.SetColumnValue<ModelShopIndent>(model, rdr.GetFieldType(i).ToString(), rdr.GetName(i), rdr[i]);
                    }
                }
                rdr.Close();
            }
            return model;
        }
        #endregion

        #region 列表 查询分页
        /// <summary>
        /// 列表 查询分页
        /// </summary>
        /// <param name="pager"></param>
        /// <param name="sqlWhere"></param>
        /// <param name="sqlOrderBy"></param>
        /// <returns></returns>
        public static IList<ModelShopIndent> ListPager(ModelConfigPager pager, string sqlWhere, string sqlOrderBy)
        {
            return DBAccess.ListPager<ModelShopIndent>(TableName, TableKey, TableColumns, sqlWhere, DBAccess.SqlOrderBy(sqlOrderBy, TableOrderBy), pager);
        }
        #endregion

        #region 总数量
        /// <summary>
        /// 总数量
        /// </summary>
        /// <returns></returns>
        public static int Count(string sqlWhere)
        {
            return DBAccess.Count(TableName, TableKey, sqlWhere);
        }
        #endregion
    }
}
