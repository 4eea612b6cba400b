/*
 * Gathers the shop's static price arithmetic and the visitor's display currency. Amounts are
 * divided by the exchange rate stored in a cookie, line totals are price times quantity, and order
 * totals apply percentage discounts in two passes through CalculateShopCart; shipping fees and
 * discounts come from flat or tiered rules in ConfigShopCost.Entity. The currency cookie holds
 * id|name|symbol|rate, and each currency property reads it through CurrencyAttribute, which first
 * calls CurrencyInit so the cookie is created from configuration when absent.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using peldarel.start.DAL;

namespace peldarel.start
{
    /// <summary>
    /// 购物模型
    /// </summary>
    public class MyShopping
    {
        /// <summary>
        /// 货币转换
        /// </summary>
        /// <param name="dec"></param>
        /// <returns></returns>
        public static decimal ConvertCurrency(decimal dec)
        {
            // Zero returns 0.00 at once without reading the cookie. Otherwise the amount is
            // divided by the rate and rounded by formatting: ReservedDecimal 2 gives "#.00", so
            // 100 at rate 6.5 becomes 15.384615..., then "15.38", then 15.38; ReservedDecimal 0
            // leaves the format empty and keeps full precision.
            if (dec != 0)
            {
                string format = string.Empty;
                if (ConfigShopCost.Entity.ReservedDecimal > 0) format = "#." + new string('0',ConfigShopCost.Entity.ReservedDecimal);
                return Convert.ToDecimal((dec / CurrencyExchangeRate).ToString(format));
            }
            return 0.00M;
        }

        /// <summary>
        /// 折扣转换
        /// </summary>
        /// <param name="dec"></param>
        /// <returns></returns>
        public static decimal ConvertDiscount(decimal dec)
        {
            return dec;
        }


        /// <summary>
        /// 商品折扣计算
        /// </summary>
        /// <param name="Price">新价</param>
        /// <param name="PriceOld">旧价</param>
        /// <returns></returns>
        public static string ProductDiscount(decimal price, decimal priceold)
        {
            // Returns the new price as tenths of the old one, rounded to one decimal place: 80
            // against 100 gives 0.8 * 10 = "8.0". A zero in either argument returns "0", which
            // also keeps the division from running on a zero divisor.
            if (price == 0 || priceold == 0) return "0";
            return Math.Round((price / priceold) * 10, 1).ToString();
        }

        /// <summary>
        /// 加入购物车时候调用，商品最终价格详细计算
        /// </summary>
        /// <param name="model"></param>
        public static decimal CalculationPrice(ModelShopCart model)
        {
            // Unlike ModelShopCart.PriceSum, this total is not rounded.
            return PriceUse(model) * model.CartNumber;
        }

        /// <summary>
        /// 购物车内部单项商品使用价格（用于计算小计）
        /// </summary>
        /// <param name="shopping"></param>
        /// <returns></returns>
        public static decimal PriceUse(ModelShopCart model)
        {
            return model.Price;
        }

        /// <summary>
        /// 订单结算计算
        /// </summary>
        public static decimal CalculateIndent(ModelShopIndent model)
        {
            // The first pass applies the web discount to products and web cost, and the second
            // applies the payment discount to that result plus logistics and country costs. With
            // ComputeMode off, products 200, web cost 10 and discount 90 give 190; costs 15 with
            // payment discount 0 then give 205.
            decimal cost = CalculateShopCart(model.AmountProduct, model.CostWeb, model.DiscountWeb);
            decimal costall = model.CostLogistics + model.CostCountry;
            decimal discount = model.DiscountPayment;
            return CalculateShopCart(cost, costall, discount);
        }

        /// <summary>
        /// 购物车计算
        /// </summary>
        /// <param name="productamount"></param>
        /// <param name="cost"></param>
        /// <param name="discount"></param>
        /// <returns></returns>
        public static decimal CalculateShopCart(decimal productamount, decimal cost, decimal discount)
        {
            // Discount is a percentage and 0 means none, so it becomes 100. ComputeMode true
            // discounts the cost as well, (200 + 10) * 90 / 100 = 189, while false discounts only
            // the products, 200 * 90 / 100 + 10 = 190.
            if(discount == 0) discount = 100;
            if (ConfigShopCost.Entity.ComputeMode) return (productamount + cost) * discount / 100;
            return productamount * discount / 100 + cost;
        }

        /// <summary>
        /// 费用计算器
        /// </summary>
        /// <param name="productamount">订单总额</param>
        /// <param name="number">商品总数</param>
        /// <returns></returns>
        public static decimal CalculateCost(decimal productamount, decimal number)
        {
            decimal back = 0;
            ModelConfigShopCost config = ConfigShopCost.Entity;
            if (config.CostOpen)
            {
                // CostRebateMethod picks whether thresholds are measured by order amount or by
                // item count.
                decimal num = config.CostRebateMethod ? productamount : number;
                if (!config.ModemCostClose)
                {
                    // In flat mode a fee is charged only when no free threshold is set (0) or the
                    // measure is below it; CostGather charges Cost once, otherwise Cost per item,
                    // so Cost 5, CostFree 100, amount 80 and 3 items give 15.
                    if (config.CostFree == 0 || config.CostFree > num)
                    {
                        if (config.CostGather) back = config.Cost;
                        else back = config.Cost * number;
                    }
                }
                else
                {
                    back = AreaCalculate(config.ModemCostArea, config.ModemCost, num);
                }
            }
            return 	back;
        }

        /// <summary>
        /// 折扣计算器
        /// </summary>
        /// <param name="productamount"></param>
        /// <param name="number"></param>
        /// <returns></returns>
        public static decimal CalculateDiscount(decimal productamount, decimal number)
        {
            decimal back = 0;
            ModelConfigShopCost config = ConfigShopCost.Entity;
            if (config.DiscountOpen)
            {
                decimal num = config.DiscountRebateMethod ? productamount : number;
                if (!config.ModemDiscountClose)
                {
                    // The flat discount applies once the measure reaches DiscountFree; otherwise 0
                    // is returned, which CalculateShopCart treats as no discount.
                    if (num >= config.DiscountFree)
                    {
                        back = config.Discount;
                    }
                }
                else
                {
                    back = AreaCalculate(config.ModemDiscountArea, config.ModemDiscount, num);
                }
            }
            return back;
        }

        /// <summary>
        /// 区间计算
        /// </summary>
        /// <param name="range"></param>
        /// <param name="val"></param>
        /// <param name="startfree"></param>
        /// <returns></returns>
        private static decimal AreaCalculate(string range,string val,decimal startfree)
        {
            // Range and value lists are parallel comma lists checked in order, and the first match
            // wins. "a-b" matches inclusively and a lone number matches anything strictly above
            // it: with ranges "0-100,100-500,500" and values "10,5,0", 100 hits the first entry
            // and returns 10, 600 returns 0 from the third, and no match returns 0.
            if (range != string.Empty && val != string.Empty)
            {
                string[] areaarr = range.Split(',');
                string[] valarr = val.Split(',');
                int j = areaarr.Length;
                for (int i = 0; i < j; i++)
                {
                    if (areaarr[i].IndexOf("-") > -1)
                    {
                        string[] pay = areaarr[i].Split('-');
                        if (startfree >= UtilsAs.AsDecimal(pay[0]) && startfree <= UtilsAs.AsDecimal(pay[1]))
                        {
                            return UtilsAs.AsDecimal(valarr[i]);
                        }
                    }
                    else
                    {
                        if (startfree > UtilsAs.AsDecimal(areaarr[i]))
                        {
                            return UtilsAs.AsDecimal(valarr[i]);
                        }
                    }
                }
            }
            return 0.00M;
        }

        public const string _CookieCurrency = "mycookiecurrency";
        /// <summary>
        /// 货币初始化
        /// </summary>
        public static void CurrencyInit()
        {
            if (!UtilsCookie.Exists(_CookieCurrency))
            {
                ModelShopCurrency currency;
                if (ConfigShopCost.Entity.CurrencyID > 0) currency = ShopCurrency.Entity(ConfigShopCost.Entity.CurrencyID);
                else currency = ShopCurrency.Entity();
                CurrencyAdd(currency);
            }
        }
        /// <summary>
        /// 货币添加
        /// </summary>
        /// <param name="currency"></param>
        public static void CurrencyAdd(ModelShopCurrency currency)
        {
            // Fields are joined with '|' and read back by position in CurrencyAttribute, so a name
            // or symbol containing '|' shifts the later fields to other indexes.
            string cookieval = "{0}|{1}|{2}|{3}";
            string val = string.Format(cookieval, currency.CurrencyID, currency.CurrencyName, currency.CurrencySymbol, currency.CurrencyExchangeRate);
            UtilsCookie.Add(_CookieCurrency, val, 1440);
        }
        /// <summary>
        /// 货币添加
        /// </summary>
        /// <param name="id"></param>
        public static void CurrencySelect(int id)
        {
            CurrencyAdd(ShopCurrency.Entity(id));
        }
        /// <summary>
        /// 货币销毁
        /// </summary>
        public static void CurrencyDelete()
        {
            UtilsCookie.Delete(_CookieCurrency);
        }

        /// <summary>
        /// 货币属性
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private static string CurrencyAttribute(int index)
        {
            CurrencyInit();
            string str = UtilsCookie.Value(_CookieCurrency);
            string[] arr = str.Split('|');
            // An index past the stored fields returns an empty string instead of throwing.
            if (index >= arr.Length) return string.Empty;
            return arr[index];
        }

        /// <summary>
        /// 货币ID
        /// </summary>
        public static int CurrencyID
        {
            get { return UtilsAs.AsInt(CurrencyAttribute(0)); }
        }
        /// <summary>
        /// 货币名称
        /// </summary>
        public static string CurrencyName
        {
            get { return CurrencyAttribute(1); }
        }
        /// <summary>
        /// 货币符号
        /// </summary>
        public static string CurrencySymbol
        {
            get { return CurrencyAttribute(2); }
        }
        /// <summary>
        /// 货币汇率
        /// </summary>
        public static decimal CurrencyExchangeRate
        {
            get { return UtilsAs.AsDecimal(CurrencyAttribute(3)); }
        }
    }
}
