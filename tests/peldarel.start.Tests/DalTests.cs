using System;
using System.Collections.Generic;
using System.IO;
using peldarel.start.DAL;
using Xunit;

namespace peldarel.start.Tests
{
    /// <summary>
    /// 数据层: 每个测试一个新数据库(OleDb 替身 → SQLite, 由 App_Data/schema.sql 建库)
    /// </summary>
    [Collection("db")]
    public class DalTests : IDisposable
    {
        private readonly string _dir;

        public DalTests()
        {
            _dir = Path.Combine(Path.GetTempPath(), "peldarel-db-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_dir);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "schema.sql"), Path.Combine(_dir, "schema.sql"));
            AppDomain.CurrentDomain.SetData("DataDirectory", _dir);
        }

        public void Dispose()
        {
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        private static ModelModuleNews News(string title)
        {
            ModelModuleNews news = new ModelModuleNews();
            news.Title = title; news.MenuID = 2; news.CategoryID = 2; news.Language = "cn"; news.Date = "2026-12-01 10:00:00";
            return news;
        }

        private static ModelModuleProduct Product(string title, string item)
        {
            ModelModuleProduct product = new ModelModuleProduct();
            product.Title = title; product.Item = item; product.MenuID = 1; product.CategoryID = 1; product.Language = "cn"; product.Price = 12.50M;
            return product;
        }

        private static IList<ModelModuleNews> AllNews(string orderBy = "")
        {
            return ModuleNews.List(Common.SqlWhereNews("", "cn", 2, 0, 0, "", ""), orderBy, "");
        }

        [Fact]
        public void News_add_edit_copy_and_delete()
        {
            Assert.True(ModuleNews.Pelriren(News("first")));
            ModelModuleNews stored = ModuleNews.Entity(1);
            Assert.Equal("first", stored.Title);
            Assert.Equal("新闻中心", stored.MenuName);

            stored.Title = "edited";
            Assert.True(ModuleNews.Pelriren(stored));
            Assert.Equal("edited", ModuleNews.Entity(1).Title);

            Assert.True(ModuleNews.Copy(1));
            Assert.Equal(2, AllNews().Count);
            Assert.Contains("edited", ModuleNews.Entity(2).Title);

            ModuleNews.Delete("1,2", 2);
            Assert.Empty(AllNews());
        }

        [Fact]
        public void News_pages_across_several_pages_in_order()
        {
            for (int i = 1; i <= 7; i++) ModuleNews.Pelriren(News("n" + i));
            ModelConfigPager pager = new ModelConfigPager();
            pager.PageSize = 3;
            pager.RecordCount = ModuleNews.Count(Common.SqlWhereNews("", "cn", 2, 0, 0, "", ""));
            List<string> seen = new List<string>();
            for (int page = 1; page <= 3; page++)
            {
                pager.PageIndex = page;
                IList<ModelModuleNews> rows = ModuleNews.ListPager(pager, Common.SqlWhereNews("", "cn", 2, 0, 0, "", ""), "ID DESC");
                Assert.Equal(page < 3 ? 3 : 1, rows.Count);
                foreach (ModelModuleNews row in rows) seen.Add(row.Title);
            }
            Assert.Equal(7, pager.RecordCount);
            Assert.Equal(3, pager.PageCount);
            Assert.Equal(new[] { "n7", "n6", "n5", "n4", "n3", "n2", "n1" }, seen);
        }

        [Fact]
        public void News_hide_keeps_it_out_of_the_visitor_list()
        {
            ModuleNews.Pelriren(News("a"));
            ModuleNews.Pelriren(News("b"));
            Assert.True(ModuleNews.UpdateOpen("1", false));
            Assert.Equal(new[] { "b" }, Titles(AllNews()));
            Assert.True(ModuleNews.UpdateOpen("1", true));
            Assert.Equal(2, AllNews().Count);
        }

        [Fact]
        public void Hot_slot_lists_only_its_rows_in_their_sort_order()
        {
            for (int i = 1; i <= 3; i++)
            {
                ModelModuleNews news = News("h" + i);
                news.Hot = i == 2 ? "2" : "1,2";
                ModuleNews.Pelriren(news);
            }
            Assert.True(ModuleHot.UpdateSort("news", 2, 1, "3,1", "1,2"));
            IList<ModelModuleNews> hot = ModuleNews.ListHot(Common.SqlWhereNews("", "cn", 2, 0, 1, "", ""), "", "", 1);
            Assert.Equal(new[] { "h3", "h1" }, Titles(hot));
            Assert.True(ModuleHot.UpdateSort("news", 2, 1, "3", "9"));
            hot = ModuleNews.ListHot(Common.SqlWhereNews("", "cn", 2, 0, 1, "", ""), "", "", 1);
            Assert.Equal(new[] { "h1", "h3" }, Titles(hot));
        }

        [Fact]
        public void Ids_list_keeps_the_order_of_the_ids()
        {
            for (int i = 1; i <= 4; i++) ModuleNews.Pelriren(News("i" + i));
            string ids = "3,1,4";
            IList<ModelModuleNews> rows = ModuleNews.List(Common.SqlWhereNews("", "cn", 2, 0, 0, ids, ""), DBAccess.SqlOrderByIDIn("", ids, "ID"), "");
            Assert.Equal(new[] { "i3", "i1", "i4" }, Titles(rows));
        }

        [Fact]
        public void Products_add_edit_copy_page_and_delete()
        {
            Assert.True(ModuleProduct.Pelriren(Product("chair", "P-1")));
            Assert.True(ModuleProduct.Pelriren(Product("table", "P-2")));
            ModelModuleProduct chair = ModuleProduct.Entity(1);
            Assert.Equal(12.50M, chair.Price);
            chair.Price = 20M;
            Assert.True(ModuleProduct.Pelriren(chair));
            Assert.Equal(20M, ModuleProduct.Entity(1).Price);
            Assert.True(ModuleProduct.Copy(2));

            ModelConfigPager pager = new ModelConfigPager();
            pager.PageSize = 2; pager.PageIndex = 2;
            pager.RecordCount = ModuleProduct.Count(Common.SqlWhereProduct("", "cn", 1, 0, 0, "", ""));
            IList<ModelModuleProduct> page2 = ModuleProduct.ListPager(pager, Common.SqlWhereProduct("", "cn", 1, 0, 0, "", ""), "ID ASC");
            Assert.Equal(3, pager.RecordCount);
            Assert.Single(page2);
            Assert.Equal(3, page2[0].ID);

            ModuleProduct.Delete("1,3", 1);
            Assert.Equal(1, ModuleProduct.Count(Common.SqlWhereProduct("", "cn", 1, 0, 0, "", "")));
        }

        [Fact]
        public void Init_data_empties_content_and_restarts_ids_at_one()
        {
            ModuleNews.Pelriren(News("old1"));
            ModuleNews.Pelriren(News("old2"));
            Assert.True(Sys.InitData("initdata"));
            Assert.Empty(AllNews());
            ModuleNews.Pelriren(News("new"));
            Assert.Equal("new", ModuleNews.Entity(1).Title);
            Assert.True(AdminUser.Exists("admin", "admin888") > 0);
        }

        [Fact]
        public void Seeded_admin_logs_in_with_the_hashed_password_only()
        {
            Assert.True(AdminUser.Exists("admin", "admin888") > 0);
            Assert.Equal(0, AdminUser.Exists("admin", "wrong"));
            Assert.Equal(0, AdminUser.Exists("admin", ConfigBase.CDKey("admin888")));
        }

        private static string[] Titles<T>(IList<T> rows) where T : ModelModuleArticle
        {
            List<string> titles = new List<string>();
            foreach (T row in rows) titles.Add(row.Title);
            return titles.ToArray();
        }
    }

    [CollectionDefinition("db", DisableParallelization = true)]
    public class DbCollection { }
}
