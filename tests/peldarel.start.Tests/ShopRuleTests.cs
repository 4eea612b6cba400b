/*
 * Runs the currency conversion in a separate AppDomain. The test creates the domain with this test
 * folder as its base, gets a CurrencyProbe proxy from it and calls Convert across the boundary.
 * Each call builds its own request and cache entry, and the domain is unloaded in finally.
 */
using System;
using System.IO;
using System.Web;
using Xunit;

namespace peldarel.start.Tests
{
    /// <summary>
    /// 购物规则(不需要服务器): MyShopping.ConvertCurrency 按货币Cookie中的汇率换算, 保留 ConfigShopCost.ReservedDecimal 位小数。
    /// 费用设置放在缓存 "ConfigShopCost" 中, RuleTests 也会同时改它, 所以换算在单独的应用程序域里进行。
    /// </summary>
    public class ShopRuleTests
    {
        [Fact]
        public void ConvertCurrency_divides_by_the_exchange_rate_and_rounds_to_ReservedDecimal_places()
        {
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
            // ApplicationBase is the test folder, so the new domain can load this same assembly.
            AppDomain domain = AppDomain.CreateDomain("shop-currency", null, setup);
            try
            {
                // CurrencyProbe derives from MarshalByRefObject, so the test holds a proxy and
                // each Convert runs inside the other domain.
                CurrencyProbe probe = (CurrencyProbe)domain.CreateInstanceAndUnwrap(typeof(CurrencyProbe).Assembly.FullName, typeof(CurrencyProbe).FullName);
                // 100 / 6.5 = 15.3846… rounds to 15.38, and 2 / 3 = 0.666… rounds to 0.67.
                Assert.Equal(15.38M, probe.Convert(100M, "6.5", 2));
                Assert.Equal(0.67M, probe.Convert(2M, "3", 2));
                // 中间值远离零进位
                Assert.Equal(0.13M, probe.Convert(0.125M, "1", 2));
                Assert.Equal(3.333M, probe.Convert(10M, "3", 3));
                // 0 位: 不做舍入
                Assert.Equal(10M / 3M, probe.Convert(10M, "3", 0));
                // A zero amount stays zero whatever the rate.
                Assert.Equal(0M, probe.Convert(0M, "6.5", 2));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    }

    /// <summary>
    /// 在自己的应用程序域中: 一个带货币Cookie(编号|名称|符号|汇率)的请求与只设了保留小数位的费用设置
    /// </summary>
    public class CurrencyProbe : MarshalByRefObject
    {
        public decimal Convert(decimal amount, string rate, int reservedDecimal)
        {
            //Cookie 与缓存要在设置 HttpContext.Current 之前建立(Mono 在有当前请求时按请求读取 web 配置, 而这里没有站点)
            HttpContext.Current = null;
            // The cookie value is four |-separated fields with the rate last, URL-encoded.
            HttpCookie cookie = new HttpCookie(MyShopping._CookieCurrency, HttpUtility.UrlEncode("2|美元|$|" + rate));
            ModelConfigShopCost config = new ModelConfigShopCost();
            config.ReservedDecimal = reservedDecimal;
            // Only ReservedDecimal is set; the other cost settings keep their defaults.
            HttpRuntime.Cache.Insert("ConfigShopCost", config);
            HttpContext.Current = new HttpContext(new HttpRequest(string.Empty, "http://localhost/", string.Empty), new HttpResponse(new StringWriter()));
            HttpContext.Current.Request.Cookies.Add(cookie);
            return MyShopping.ConvertCurrency(amount);
        }
    }
}
