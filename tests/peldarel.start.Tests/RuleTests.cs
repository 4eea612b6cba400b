/*
 * Checks rules that run without a database or server: IP blocking, shop costs and discounts, pager
 * links and template field replacement. The shop tests put a ModelConfigShopCost object into
 * HttpRuntime.Cache under "ConfigShopCost", where MyShopping reads it. Between assertions they
 * then change fields on that same object.
 */
using System.Web;
using peldarel.start;
using Xunit;

namespace peldarel.start.Tests
{
    /// <summary>
    /// 不需要数据库与服务器的规则: IP屏蔽、购物费用与折扣区间、分页链接、模板字段替换
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void IPValidate_blocks_listed_addresses_and_wildcard_ranges_only()
        {
            // An entry ending in * matches any address with that prefix. Other entries must match
            // the whole address, so an address that merely starts with a listed full address is
            // not blocked.
            string list = "192.168.1.5,10.0.*";
            Assert.True(ConfigBase.IPValidate(list, "192.168.1.5"));
            Assert.True(ConfigBase.IPValidate(list, "10.0.7.9"));
            Assert.False(ConfigBase.IPValidate(list, "192.168.1.50"));
            Assert.False(ConfigBase.IPValidate(list, "10.1.7.9"));
            // An empty list blocks nothing.
            Assert.False(ConfigBase.IPValidate(string.Empty, "192.168.1.5"));
        }

        private static void UseShopCost(ModelConfigShopCost config)
        {
            // The cache holds the object itself, so later field changes in a test take effect
            // without another Insert.
            HttpRuntime.Cache.Insert("ConfigShopCost", config);
        }

        [Fact]
        public void Shop_cost_and_discount_follow_their_areas_and_compute_mode()
        {
            ModelConfigShopCost config = new ModelConfigShopCost();
            config.CostOpen = true;
            config.ModemCostClose = true;
            config.CostRebateMethod = true;
            // Cost areas are matched against the first argument: 50 falls in 0-99 and costs 20,
            // 100 falls in 100-499 and costs 10, and 800 falls in the open-ended 500 and costs 0.
            config.ModemCostArea = "0-99,100-499,500";
            config.ModemCost = "20,10,0";
            config.DiscountOpen = true;
            config.ModemDiscountClose = true;
            config.DiscountRebateMethod = false;
            // Discount areas are matched against the second argument here: 2 is in 1-2 and gives
            // 100, while 5 is in the open-ended 3 and gives 90.
            config.ModemDiscountArea = "1-2,3";
            config.ModemDiscount = "100,90";
            config.ComputeMode = false;
            UseShopCost(config);

            Assert.Equal(20M, MyShopping.CalculateCost(50M, 1M));
            Assert.Equal(10M, MyShopping.CalculateCost(100M, 1M));
            Assert.Equal(0M, MyShopping.CalculateCost(800M, 1M));
            Assert.Equal(100M, MyShopping.CalculateDiscount(800M, 2M));
            Assert.Equal(90M, MyShopping.CalculateDiscount(10M, 5M));
            // 折扣只作用于商品金额, 费用另加
            Assert.Equal(100M, MyShopping.CalculateShopCart(100M, 10M, 90M));
            // With ComputeMode true the cost is added before the discount: (100 + 10) × 90% = 99.
            // With false it was 100 × 90% + 10 = 100.
            config.ComputeMode = true;
            Assert.Equal(99M, MyShopping.CalculateShopCart(100M, 10M, 90M));
            // 折扣为0表示不打折
            Assert.Equal(110M, MyShopping.CalculateShopCart(100M, 10M, 0M));
        }

        [Fact]
        public void Shop_cost_without_areas_is_free_from_the_threshold_on()
        {
            ModelConfigShopCost config = new ModelConfigShopCost();
            config.CostOpen = true;
            config.ModemCostClose = false;
            config.CostRebateMethod = false;
            // Without areas, the flat Cost of 5 is multiplied by the second argument while that
            // argument is below CostFree: 2 × 5 = 10. From 3 on the cost is 0.
            config.CostFree = 3M;
            config.Cost = 5M;
            config.CostGather = false;
            UseShopCost(config);

            Assert.Equal(10M, MyShopping.CalculateCost(100M, 2M));
            Assert.Equal(0M, MyShopping.CalculateCost(100M, 3M));
            // With CostOpen off the cost is 0 even below the threshold.
            config.CostOpen = false;
            Assert.Equal(0M, MyShopping.CalculateCost(100M, 1M));
        }

        [Fact]
        public void Pager_links_point_at_first_previous_next_last_and_mark_the_current_page()
        {
            ModelConfigPager pager = new ModelConfigPager();
            // {0} in URLWrite is replaced by the page number.
            pager.URLWrite = "/news/list_{0}.aspx";
            pager.RecordCount = 95;
            pager.PageSize = 10;
            pager.PageIndex = 3;
            pager.NumberCount = 5;

            // 95 records at 10 per page give 10 pages, so from page 3 the links are first 1,
            // previous 2, next 4 and last 10.
            Assert.Equal(new[] { "/news/list_1.aspx", "/news/list_2.aspx", "/news/list_4.aspx", "/news/list_10.aspx" }, UtilsPager.GetPagerHref(pager));
            string numbers = UtilsPager.GetNumberHtml(pager);
            Assert.Contains("<span class=\"current\">3</span>", numbers);
            // NumberCount 5 around page 3 gives numbered links 1 to 5, so page 5 is linked but
            // page 6 is not.
            Assert.Contains("href=\"/news/list_5.aspx\"", numbers);
            Assert.DoesNotContain("href=\"/news/list_6.aspx\"", numbers);

            pager.PageIndex = 10;
            // On the last page the next link stays on page 10 instead of going past it.
            Assert.Equal("/news/list_10.aspx", UtilsPager.GetPagerHref(pager)[2]);
        }

        [Fact]
        public void List_tag_attributes_drive_the_field_placeholders_of_a_row()
        {
            TagParm tag = new TagParm();
            // InitList reads the attributes of the tag string; len and lenstr are used later to
            // cut the title.
            tag.InitList("{cms:list type=\"news\" menuid=\"2\" len=\"4\" lenstr=\"..\"}");
            Assert.Equal("news", tag.type);
            Assert.Equal(2, tag.menuid);

            ModelModuleNews news = new ModelModuleNews();
            news.ID = 7;
            news.Title = "abcdefgh";
            news.Author = "Ann";
            // The last argument fills [field.index]. The title is cut to len=4 characters and
            // lenstr is appended, giving abcd..
            string row = TagReplace.ReplaceNews(tag, news, "<li>[field.index] [field.title] [field.author] [field.id]</li>", 3);
            Assert.Equal("<li>3 abcd.. Ann 7</li>", row);
        }
    }
}
