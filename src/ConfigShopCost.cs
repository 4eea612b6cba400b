/*
 * Loads the shop cost settings from their XML file, keeps the object in the cache, and saves
 * posted form values back to that file.
 */
namespace peldarel.start
{
    using System.Web;

    public class ConfigShopCost
    {
        /// <summary>
        /// 缓存名称
        /// </summary>
        private const string _CacheName = "ConfigShopCost";

        #region 辅助方法
        /// <summary>
        /// 文件名
        /// </summary>
        public const string _FileName = "ConfigShopCost";
	    
        /// <summary>
        /// 返回实体
        /// </summary>
        public static ModelConfigShopCost Entity
        {
            //读取缓存
            get
            {
                // Reads the cached instance first and touches the file only on a miss.
                ModelConfigShopCost entity = UtilsCache.Value(_CacheName) as ModelConfigShopCost;
                if (entity == null)
                {
                    //获取XML文件
                    string path = Config.FilePath(_FileName);
                    // If deserialization gives nothing, a new object with the class defaults (for
                    // example ReservedDecimal 2) is used, and that default is cached as well.
                    entity = UtilsData.SerializerLoad(typeof(ModelConfigShopCost), path) as ModelConfigShopCost;
                    if (entity == null)
                        entity = new ModelConfigShopCost();
                    // The file path is passed with the entry so the cache can tie it to that file.
                    UtilsCache.Add(_CacheName, entity, path);
                }
                return entity;
            }
        }
        /// <summary>
        /// 保存配置
        /// </summary>
        public static bool SaveConfigShopCost()
        {
            //获取接口
            ModelConfigShopCost i = Entity;
            //获取表单里的值
            i = UtilsData.GetEntityForm<ModelConfigShopCost>(i, "CurrencyID,CountryID,PaymentID,LogisticsID,IsLogin,ReservedDecimal,LowestCurrency,ComputeMode,CostOpen,ModemCostClose,DiscountOpen,ModemDiscountClose,CostRebateMethod,CostFree,Cost,CostGather,DiscountRebateMethod,DiscountFree,Discount,ModemCostArea,ModemCost,ModemDiscountArea,ModemDiscount");

            //保存
            return UtilsData.SerializerSave(i, Config.FilePath(_FileName));
        }

        #endregion
    }
}
