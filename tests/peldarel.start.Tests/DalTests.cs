/*
 * Runs data-layer tests against a new database for each test. The constructor makes a unique temp
 * folder, copies schema.sql into it and points the AppDomain's DataDirectory there, and Dispose
 * deletes the folder again. Each test saves rows through ModuleNews.Save using the News template.
 * It then reads them back through list calls filtered by Common.SqlWhereNews and compares the
 * titles in order.
 */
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
            // A new GUID per test instance keeps every test on its own empty database folder.
            _dir = Path.Combine(Path.GetTempPath(), "peldarel-db-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_dir);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "schema.sql"), Path.Combine(_dir, "schema.sql"));
            // DataDirectory is AppDomain-wide, so it is only safe while no other test in the db
            // collection runs at the same time.
            AppDomain.CurrentDomain.SetData("DataDirectory", _dir);
        }

        public void Dispose()
        {
            // Only IOException is swallowed, so a file still held open does not fail a test that
            // has already finished.
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        private static ModelModuleNews News(string title)
        {
            ModelModuleNews news = new ModelModuleNews();
            news.Title = title; news.MenuID = 2; news.CategoryID = 2; news.Language = "cn"; news.Date = "2026-12-01 10:00:00";
            return news;
        }

        [Fact]
        public void Hot_slot_lists_only_its_rows_in_their_sort_order()
        {
            for (int i = 1; i <= 3; i++)
            {
                ModelModuleNews news = News("h" + i);
                // h2 gets Hot "2" and the others "1,2"; the slot-1 listing below expects only h1
                // and h3.
                news.Hot = i == 2 ? "2" : "1,2";
                ModuleNews.Save(news);
            }
            // The expected orders fit pairing ids with values and sorting ascending: h3 gets 1 and
            // h1 gets 2, giving h3, h1. The later call moves only h3 to 9, giving h1, h3.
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
            for (int i = 1; i <= 4; i++) ModuleNews.Save(News("i" + i));
            string ids = "3,1,4";
            // SqlOrderByIDIn builds the ORDER BY from the same id list, so rows come back as 3, 1,
            // 4 rather than by ascending id.
            IList<ModelModuleNews> rows = ModuleNews.List(Common.SqlWhereNews("", "cn", 2, 0, 0, ids, ""), DBAccess.SqlOrderByIDIn("", ids, "ID"), "");
            Assert.Equal(new[] { "i3", "i1", "i4" }, Titles(rows));
        }

        [Fact]
        public void Pager_page_in_a_mixed_direction_order_holds_the_rows_of_that_page()
        {
            for (int i = 1; i <= 3; i++)
            {
                ModelModuleNews news = News("p" + i);
                // Dates rise with the title number, so Date ASC gives p1, p2, p3, and page 2 of
                // size 2 holds only p3.
                news.Date = "2026-12-0" + i + " 10:00:00";
                ModuleNews.Save(news);
            }
            ModelConfigPager pager = new ModelConfigPager();
            // RecordCount is set by hand to match the three saved rows.
            pager.PageSize = 2; pager.PageIndex = 2; pager.RecordCount = 3;
            Assert.Equal(new[] { "p3" }, Titles(ModuleNews.ListPager(pager, Common.SqlWhereNews("", "cn", 2, 0, 0, "", ""), "Date ASC,ID DESC")));
        }

        private static string[] Titles<T>(IList<T> rows) where T : ModelModuleArticle
        {
            List<string> titles = new List<string>();
            foreach (T row in rows) titles.Add(row.Title);
            return titles.ToArray();
        }
    }

    /// <summary>
    /// Without parallelization, one test constructor cannot replace DataDirectory while another
    /// test is using it.
    /// </summary>
    [CollectionDefinition("db", DisableParallelization = true)]
    public class DbCollection { }
}
