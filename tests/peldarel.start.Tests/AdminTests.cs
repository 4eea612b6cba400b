/*
 * Drives the admin back end over HTTP, sending the same requests the admin page scripts send, and
 * checks the HTML, JSON and database state that come back. A test reads an edit fragment with
 * Info, turns it into name/value pairs with Form, changes them with Set and posts them with
 * Submit. Lists are read with Sum and then List, a record is found with Row and its id read with
 * Key, and copy, delete, show, hide and sort go through Ajax. AdminTests share one site through
 * the "site" collection, so each test marks its records with a fresh GUID-based prefix and deletes
 * or restores what it changed. AdminPrivateTests get their own SiteFixture instance.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace peldarel.start.Tests
{
    /// <summary>
    /// 后台(admins/): 每个测试像 data.js 那样发请求 ——
    /// 表单片段 datahtml.aspx?path=info 读入后按 jQuery serialize 的规则取字段, 改几个值后 POST 给 datasubmit.aspx?type=;
    /// 列表先取 dataajax.aspx?stype=sum 再取 datahtml.aspx?path=list; 复制/删除/显示/隐藏/排序是 dataajax.aspx?stype=。
    /// 站点设置保存后用原表单恢复。
    /// </summary>
    [Collection("site")]
    public class AdminTests
    {
        /// <summary>
        /// Injected by xUnit from the "site" collection, so every test in this class works on the
        /// same site instance and database.
        /// </summary>
        private readonly SiteFixture _site;
        public AdminTests(SiteFixture site) { _site = site; }

        #region 各类型: 添加 → 列表 → 编辑 → 复制/分页 → 隐藏/显示 → 排序(推荐位) → 删除
        /// <summary>
        /// ops: copy 复制(列表有"复制"), page 复制后按每页1条翻页, search 按 key 搜索, open 显示/隐藏, sort 排序,
        /// hot 推荐位1(添加时勾选, 排序在推荐位列表中)
        /// </summary>
        [Theory]
        [InlineData("menu", 0, "MenuName", "MenuHtml={p}", "copy,open,sort", "")]
        [InlineData("category", 1, "CategoryName", "", "copy,open,sort", "")]
        [InlineData("brand", 1, "BrandName", "", "copy,open,sort", "")]
        [InlineData("article", 3, "Title", "CategoryID=3", "copy,page,search,open,sort,hot", "")]
        [InlineData("news", 2, "Title", "CategoryID=2&Content=<p>正文</p>", "copy,page,search,open,sort,hot", "categoryid=2")]
        [InlineData("product", 1, "Title", "CategoryID=1&Item={p}&Price=9.5", "copy,page,search,open,sort,hot", "categoryid=1")]
        [InlineData("file", 4, "Title", "CategoryID=4&Name=a.zip", "copy,page,search,open,sort,hot", "")]
        [InlineData("hr", 6, "HrTitle", "HrNumber=2", "search,open", "")]
        [InlineData("syslink", 0, "LinkText", "LinkType=4&LinkHref=http://example.com/", "copy,open,sort", "categoryid=4")]
        [InlineData("sysadv", 0, "AdvName", "AdvMonth=3", "search,open,sort", "")]
        [InlineData("sysvote", 0, "VoteName", "", "open,sort", "")]
        [InlineData("syscategory", 0, "CategoryName", "CategoryType=size&CategoryValue=XL", "copy,open,sort", "key=size")]
        [InlineData("shopcountry", 0, "CountryName", "CountryLogogram=AD&CountryFreight=3", "copy,open,sort", "")]
        [InlineData("shopcurrency", 0, "CurrencyName", "CurrencyType=ADM&CurrencyExchangeRate=1", "copy,open,sort", "")]
        [InlineData("shoplogistics", 0, "LogisticsName", "LogisticsCost=4", "copy,open,sort", "")]
        [InlineData("shoppayment", 0, "PaymentName", "PaymentDiscount=100", "copy,open,sort", "")]
        [InlineData("member", 0, "UserAccount", "UserPwd=secret123&UserEmail={p}@example.com", "open", "")]
        [InlineData("adminuser", 0, "UserAccount", "UserPwd=secret123", "open", "")]
        public void Type_is_added_listed_edited_copied_shown_hidden_sorted_and_deleted(string type, int menuid, string titleField, string values, string ops, string listQuery)
        {
            Browser b = _site.Admin();
            // p is "Adm" plus the first 8 hex digits of a new GUID, e.g. "Adm1a2b3c4d", so one is
            // "Adm1a2b3c4done". Hex digits never spell "one", so that text can only appear as the
            // suffix, which the Replace("one", "two") below relies on.
            string p = "Adm" + Guid.NewGuid().ToString("N").Substring(0, 8), one = p + "one", two = p + "two";
            // ops is split again on every call. For ops "copy,open,sort", has("page") and
            // has("hot") are false.
            Func<string, bool> has = op => ops.Split(',').Contains(op);
            // Recommended-slot number passed with the sort request and used for the list that is
            // read back after sorting; "0" for types without recommended slots.
            string hot = has("hot") ? "1" : "0";

            // 页面(page.config)给出列表框、添加按钮与该类型的批量操作
            string page = b.Get("admins/datapage.aspx?type=" + type + "&menuid=" + menuid + "&" + listQuery);
            Assert.Contains("<div id=\"DataList\" ></div>", page);
            Assert.Contains("CmsData.DataEdit('', 0);", page);
            // Assert.Equal against a bool checks both ways: a type without "sort" in ops must not
            // offer the sort option either.
            Assert.Equal(has("sort"), page.Contains("<option value=\"sort\" >"));
            Assert.Equal(has("open"), page.Contains("<option value=\"hide\" >"));
            Assert.Equal(has("search"), page.Contains("id=\"SearchKey\" maxlength=\"50\""));

            // 添加
            List<string[]> form = Form(Info(b, type, "0", menuid));
            Set(form, titleField, one);
            // Each pair is split at its first '=', so values such as an href keep any later '='
            // characters. A value must not contain '&', because it would be split there. "{p}" is
            // replaced by the prefix, so "MenuHtml={p}" becomes "MenuHtml=Adm1a2b3c4d".
            foreach (string pair in values.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                Set(form, pair.Substring(0, pair.IndexOf('=')), pair.Substring(pair.IndexOf('=') + 1).Replace("{p}", p));
            // An unchecked checkbox is left out by Form, so Set appends the Hot field here instead
            // of changing it.
            if (has("hot")) Set(form, "Hot", "1");
            Success(Submit(b, type, menuid, form));

            // For searchable types every later list adds key=p, which narrows it to this test's
            // records.
            string search = has("search") ? "&key=" + p : "";
            // 搜索时列表把关键字标出
            string shown1 = has("search") ? one.Replace(p, "<span class='searchkey'>" + p + "</span>") : one, shown2 = shown1.Replace("one", "two");
            string list = List(b, type, menuid, listQuery + search);
            // Row is required by default, so the test fails at this point if the new record is
            // missing from the list.
            string id = Key(Row(list, shown1));
            // Types that can copy show a DataCopy link with the id. The others show a DataEdit
            // link with the id quoted.
            Assert.Contains(has("copy") ? "CmsData.DataCopy('" + id + "')" : "CmsData.DataEdit('','" + id + "')", list);
            Assert.Equal(has("copy"), list.Contains("CmsData.DataCopy("));
            // Searching for the prefix plus "x" must match nothing, which shows the search filters
            // rather than listing everything.
            if (has("search")) Assert.Null(Row(List(b, type, menuid, listQuery + "&key=" + p + "x"), shown1, false));

            // 编辑: 表单带出原值, 保存后列表中是新值
            form = Form(Info(b, type, id, menuid));
            Assert.Equal(one, Value(form, titleField));
            Set(form, titleField, two);
            Success(Submit(b, type, menuid, form));
            list = List(b, type, menuid, listQuery + search);
            // The same id under the new title shows the edit updated the record in place instead
            // of adding one. The next line checks the old title is gone.
            Assert.Equal(id, Key(Row(list, shown2)));
            Assert.Null(Row(list, shown1, false));

            // 复制; 两条时每页1条翻页
            if (has("copy"))
            {
                // Copying keeps the title, so afterwards two rows show shown2: the original id and
                // one new id.
                Success(Ajax(b, "copy", type, id, menuid));
                List<string> ids = Rows(List(b, type, menuid, listQuery + search), shown2).Select(Key).ToList();
                Assert.Equal(2, ids.Count);
                Assert.Contains(id, ids);
                if (has("page"))
                {
                    // Page 1 and page 2 at one row per page must each hold one of the two ids.
                    // Both sides are sorted, so the order across pages does not matter.
                    Assert.Equal("2", Sum(b, type, menuid, listQuery + search));
                    string first = Key(Row(List(b, type, menuid, listQuery + search, 1, 1), shown2));
                    string second = Key(Row(List(b, type, menuid, listQuery + search, 2, 1), shown2));
                    Assert.Equal(ids.OrderBy(x => x), new[] { first, second }.OrderBy(x => x));
                }
            }

            // 隐藏 / 显示
            if (has("open"))
            {
                // The id is passed to Row because two rows carry the same text after a copy. The
                // image in the row shows the open flag.
                Success(Ajax(b, "hide", type, id, menuid));
                Assert.Contains("style/images/false.png", Row(List(b, type, menuid, listQuery + search), shown2, true, id));
                Success(Ajax(b, "show", type, id, menuid));
                Assert.Contains("style/images/true.png", Row(List(b, type, menuid, listQuery + search), shown2, true, id));
            }

            // 排序(推荐位类型只在推荐位列表中排序; 别的推荐位没有它)
            if (has("sort"))
            {
                if (has("hot"))
                {
                    // For recommended-slot types the main list shows "-" in the sort column. The
                    // record was added with slot 1 only, so the slot-2 list must not contain it.
                    Assert.Contains("<td>-</td>", Row(List(b, type, menuid, listQuery + search), shown2, true, id));
                    Assert.Null(Row(List(b, type, menuid, listQuery + search + "&hot=2"), shown2, false));
                }
                // Sets the sort value to 7 within slot hot ("0" or "1"). The list read back uses
                // the same hot value, and its CKSort input for this id must show 7.
                Success(Ajax(b, "sort", type, id, menuid, "&sorts=7&hot=" + hot));
                Assert.Contains("name=\"CKSort\" type=\"text\" class=\"inputsort w30\" maxlength=\"4\" value=\"7\"", Row(List(b, type, menuid, listQuery + search + "&hot=" + hot), shown2, true, id));
            }

            // 删除(选中的全部)
            string all = string.Join(",", Rows(List(b, type, menuid, listQuery + search), shown2).Select(Key));
            Success(Ajax(b, "delete", type, all, menuid));
            Assert.Null(Row(List(b, type, menuid, listQuery + search), shown2, false));
        }
        #endregion

        #region 登录密码
        /// <summary>
        /// Uses its own admin browser so the logout ends only that session.
        /// </summary>
        [Fact]
        public void Logout_ends_the_admin_session()
        {
            Browser b = _site.Admin();
            b.Get("admins/datapage.aspx?type=news&menuid=2");
            Assert.Equal(HttpStatusCode.OK, b.Status);
            // After logout the login form is served.
            Assert.Contains("<form id=\"LoginForm\"", b.Get("admins/login.aspx?type=logout"));
            b.Get("admins/datapage.aspx?type=news&menuid=2");
            // The same admin page is now answered with a redirect to login.aspx that keeps type
            // and menuid, as Status and Location of the last response show.
            Assert.Equal(HttpStatusCode.Found, b.Status);
            Assert.EndsWith("login.aspx?type=news&menuid=2", b.Location);
        }

        [Fact]
        public void Admin_user_added_in_the_admin_logs_in_and_changes_its_own_password()
        {
            // "adm" plus 8 hex digits keeps the account unique across runs.
            string account = "adm" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Browser admin = _site.Admin();
            List<string[]> form = Form(Info(admin, "adminuser", "0", 0));
            Set(form, "UserAccount", account);
            Set(form, "UserPwd", "first123");
            Success(Submit(admin, "adminuser", 0, form));

            Browser b = _site.NewBrowser();
            // AdminLogin gives an empty string when the login succeeds, as the other tests also
            // assert.
            Assert.Equal("", b.AdminLogin(account, "first123"));
            // The password page of the logged-in user shows its own account.
            Assert.Contains("<td class=\"tdleft\">账号</td><td>" + account + "</td>", Info(b, "adminuserpwd", "0", 0));
            // A wrong old password must be refused before the right one is accepted.
            Assert.Contains("result:'error'", Submit(b, "adminuserpwd", 0, new List<string[]> { new[] { "OldPwd", "wrong99" }, new[] { "NewPwd", "second123" } }));
            Success(Submit(b, "adminuserpwd", 0, new List<string[]> { new[] { "OldPwd", "first123" }, new[] { "NewPwd", "second123" } }));
            Assert.Equal("", _site.NewBrowser().AdminLogin(account, "second123"));
            // The stored UserPwd must differ from the plain new password.
            Assert.NotEqual("second123", _site.Scalar("SELECT UserPwd FROM AdminUser WHERE UserAccount='" + account + "'"));
            // The admin browser deletes the account it created, found by the account cell in the
            // admin-user list.
            Success(Ajax(admin, "delete", "adminuser", Key(Row(List(admin, "adminuser", 0, ""), "<td>" + account + "</td>")), 0));
        }

        [Fact]
        public void Member_added_in_the_admin_logs_in_and_a_password_reset_sets_123456()
        {
            Browser admin = _site.Admin();
            string account = "mem" + Guid.NewGuid().ToString("N").Substring(0, 8);
            List<string[]> form = Form(Info(admin, "member", "0", 0));
            Set(form, "UserAccount", account);
            Set(form, "UserEmail", account + "@example.com");
            Set(form, "UserPwd", "first123");
            Success(Submit(admin, "member", 0, form));
            // The member logs in on the public site through action_login.aspx with the password
            // set in the admin.
            Assert.Contains("result:'success'", _site.NewBrowser().Post("action_login.aspx", "UserAccount", account, "UserPwd", "first123"));

            string row = Row(List(admin, "member", 0, ""), "<td>" + account + "</td>");
            string id = Key(row);
            // The member row offers a password-reset link for its id.
            Assert.Contains("javascript:BtnBackpwd('" + id + "');", row);
            admin.Post("admins/dataajax.aspx?type=backpwd", "id", id);
            // After the reset the old password fails and "123456" succeeds.
            Assert.Contains("result:'error'", _site.NewBrowser().Post("action_login.aspx", "UserAccount", account, "UserPwd", "first123"));
            Assert.Contains("result:'success'", _site.NewBrowser().Post("action_login.aspx", "UserAccount", account, "UserPwd", "123456"));
            Success(Ajax(admin, "delete", "member", id, 0));
        }
        #endregion

        #region 访客提交的数据: 留言, 简历, 收货地址, 收藏, 订单
        [Fact]
        public void Message_is_answered_marked_done_and_undone_and_deleted()
        {
            Browser admin = _site.Admin();
            string name = "Msg" + Guid.NewGuid().ToString("N").Substring(0, 8), answer = "Answer " + name;
            // A visitor posts a message for menu 5. An empty reply means it was accepted.
            Assert.Equal("", _site.NewBrowser().Post("action_onlinemsg.aspx", "MenuID", "5", "MsgTitle", "Question " + name, "MsgUserName", name,
                "MsgEmail", "q@example.com", "MsgTel", "1", "MsgMode", "QQ", "MsgContent", "When?"));

            // Messages cannot be added in the admin, so there is no add button. The show and hide
            // options are labelled as marking a message done or not done.
            string page = admin.Get("admins/datapage.aspx?type=message&menuid=5");
            Assert.Contains("<option value=\"show\" >├─&nbsp;标记已处理</option>", page);
            Assert.Contains("<option value=\"hide\" >├─&nbsp;标记未处理</option>", page);
            Assert.DoesNotContain("CmsData.DataEdit('', 0);", page);
            // The unique name as search key makes the count exactly 1. A new message shows the
            // false image, meaning not yet done.
            Assert.Equal("1", Sum(admin, "message", 5, "key=" + name));
            string id = Key(Row(List(admin, "message", 5, "key=" + name), name));
            Assert.Contains("style/images/false.png", Row(List(admin, "message", 5, "key=" + name), name));

            List<string[]> form = Form(Info(admin, "message", id, 5));
            Assert.Equal("When?", Value(form, "MsgContent"));
            Set(form, "MsgAnswer", answer);
            // Saving with MsgOpen "True" and an answer must flip the row image to true and publish
            // the answer on the public message list.
            Set(form, "MsgOpen", "True");
            Success(Submit(admin, "message", 5, form));
            Assert.Equal(answer, Value(Form(Info(admin, "message", id, 5)), "MsgAnswer"));
            Assert.Contains("style/images/true.png", Row(List(admin, "message", 5, "key=" + name), name));
            Assert.Contains(answer, _site.NewBrowser().Get("message-list5.aspx"));

            // Hiding takes the answer off the public list again. After the delete the search
            // counts 0.
            Success(Ajax(admin, "hide", "message", id, 5));
            Assert.DoesNotContain(answer, _site.NewBrowser().Get("message-list5.aspx"));
            Success(Ajax(admin, "delete", "message", id, 5));
            Assert.Equal("0", Sum(admin, "message", 5, "key=" + name));
        }

        [Fact]
        public void Resume_of_a_job_is_counted_listed_edited_marked_read_and_deleted()
        {
            Browser admin = _site.Admin();
            string job = "Job" + Guid.NewGuid().ToString("N").Substring(0, 8);
            List<string[]> form = Form(Info(admin, "hr", "0", 6));
            Set(form, "HrTitle", job);
            // Creates the job that the resume is attached to. Its id, hr, later serves as the
            // resume list's categoryid.
            Success(Submit(admin, "hr", 6, form));
            string hr = Key(Row(List(admin, "hr", 6, "key=" + job), job));
            Assert.Equal("", _site.NewBrowser().Post("action_hrbio.aspx", "HrID", hr, "MenuID", "0", "BioName", job + "Bea", "BioSex", "女",
                "BioTel", "555", "BioEmail", "b@example.com"));

            // The job's row links its resume count, here 1, to the resume list filtered by
            // categoryid=hr.
            Assert.Contains("<a href=\"datapage.aspx?type=hrbio&menuid=6&categoryid=" + hr + "\" class='ABlue'>1</a>", Row(List(admin, "hr", 6, "key=" + job), job));
            string query = "categoryid=" + hr;
            Assert.Equal("1", Sum(admin, "hrbio", 6, query));
            string row = Row(List(admin, "hrbio", 6, query), job + "Bea");
            string id = Key(row);
            // A new resume shows the false image, meaning unread.
            Assert.Contains("style/images/false.png", row);

            // The resume's edit form is read with categoryid hr, in the same scope as the resume
            // list.
            form = Form(Info(admin, "hrbio", id, 6, hr));
            Assert.Equal("555", Value(form, "BioTel"));
            Set(form, "BioName", job + "Bella");
            Success(Submit(admin, "hrbio", 6, form));
            // Show marks the resume read. Its row then shows the true image and the job title.
            Success(Ajax(admin, "show", "hrbio", id, 6));
            row = Row(List(admin, "hrbio", 6, query), job + "Bella");
            Assert.Contains("style/images/true.png", row);
            Assert.Contains("<td>" + job + "</td>", row);

            // The resume is deleted before the job it belongs to.
            Success(Ajax(admin, "delete", "hrbio", id, 6));
            Assert.Equal("0", Sum(admin, "hrbio", 6, query));
            Success(Ajax(admin, "delete", "hr", hr, 6));
        }

        [Fact]
        public void Member_address_and_favourite_are_listed_edited_searched_and_deleted()
        {
            Browser admin = _site.Admin();
            string p = "adr" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The fixture's Product helper creates a product named p+"Cap" priced 4 and gives its
            // id. The member adds it to its favourites below.
            int product = _site.Product(admin, p + "Cap", 4M);
            Browser member = _site.Member(p);
            // The member saves a new address (AID 0) with billing and shipping parts.
            Assert.Contains("result:'success'", member.Post("action_memberupdateaddress.aspx", "AID", "0", "BillingName", p, "BillingAddress", "1 Road",
                "ShippingName", p, "ShippingAddress", "2 Street", "ShippingTel", "555"));
            Assert.Contains("加入收藏成功", member.Get("ajax.aspx?type=membercollectionadd&id=" + product));

            // 收货地址(编号升序, 新的在最后一页)
            string aid = Key(Row(List(admin, "memberaddress", 0, "", -1), "<td>" + p + "</td>"));
            List<string[]> form = Form(Info(admin, "memberaddress", aid, 0));
            Assert.Equal("2 Street", Value(form, "ShippingAddress"));
            Set(form, "ShippingAddress", "3 Lane");
            Success(Submit(admin, "memberaddress", 0, form));
            Assert.Contains("<td>3 Lane</td>", Row(List(admin, "memberaddress", 0, "", -1), "<td>" + p + "</td>"));
            Success(Ajax(admin, "delete", "memberaddress", aid, 0));
            Assert.Null(Row(List(admin, "memberaddress", 0, "", -1), "<td>" + p + "</td>", false));

            // 收藏: 按产品名称搜索
            Assert.Equal("1", Sum(admin, "membercollection", 0, "key=" + p + "Cap"));
            string cid = Key(Row(List(admin, "membercollection", 0, "key=" + p + "Cap"), p + "Cap"));
            Assert.Equal("0", Sum(admin, "membercollection", 0, "key=" + p + "Hat"));
            Success(Ajax(admin, "delete", "membercollection", cid, 0));
            Assert.Equal("0", Sum(admin, "membercollection", 0, "key=" + p + "Cap"));
            // After the admin delete the favourite is gone from the member's own page as well.
            Assert.DoesNotContain(p + "Cap", member.Get("member/collection.aspx"));
        }

        [Fact]
        public void Order_is_found_by_number_and_state_changed_and_deleted()
        {
            Browser admin = _site.Admin();
            string p = "ord" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int product = _site.Product(admin, p + "Mug", 3.5M);
            // A payment method and a shipping method are created with id 0 and open, so the order
            // can pick them by the ids read from their lists.
            Success(Submit(admin, "shoppayment", 0, new List<string[]> { new[] { "PaymentName", p + "Pay" }, new[] { "PaymentOpen", "true" }, new[] { "PaymentID", "0" } }));
            Success(Submit(admin, "shoplogistics", 0, new List<string[]> { new[] { "LogisticsName", p + "Post" }, new[] { "LogisticsCost", "2" }, new[] { "LogisticsOpen", "true" }, new[] { "LogisticsID", "0" } }));
            string payment = Key(Row(List(admin, "shoppayment", 0, ""), p + "Pay"));
            string logistics = Key(Row(List(admin, "shoplogistics", 0, ""), p + "Post"));

            Browser member = _site.Member(p);
            // Two items of the product go into the member's cart. Empty size and colour are sent
            // as the form would send them.
            Assert.Contains("result:'success'", member.Post("action_shopcart.aspx", "ID", product.ToString(), "CartNumber", "2", "CartSize", "", "CartColor", "", "ReturnUrl", "product-id" + product + ".aspx"));
            string reply = member.Post("action_shopindent.aspx", "PaymentID", payment, "LogisticsID", logistics, "UserEmail", p + "@example.com",
                "BillingName", "Ann", "BillingAddress", "1 Road", "ShippingName", "Ann", "ShippingAddress", "1 Road", "ShippingTel", "555");
            // The order id is taken from the payment link in the reply. An empty match fails the
            // next assert.
            string id = Regex.Match(reply, @"shoppayment\.aspx\?id=(\d+)'").Groups[1].Value;
            Assert.NotEqual("", id);
            // The order number is built by concatenating IndentItem and IndentID with ||. That is
            // the text the admin list shows and searches by.
            string number = _site.Scalar("SELECT IndentItem || IndentID FROM ShopIndent WHERE IndentID=" + id);

            // 按订单号、按状态(1 等待付款)搜索
            Assert.Equal("1", Sum(admin, "shopindent", 0, "key=" + number));
            string row = Row(List(admin, "shopindent", 0, "key=" + number), "<td>" + number + "</td>");
            Assert.Equal(id, Key(row));
            Assert.Contains("<td>" + p + "Pay</td><td>" + p + "Post</td><td>等待付款</td>", row);
            Assert.Equal("0", Sum(admin, "shopindent", 0, "key=" + number + "9"));
            Assert.Equal("1", Sum(admin, "shopindent", 0, "key=" + number + "&categoryid=1"));

            // 详细: 订单的产品; 改为已发货
            string info = Info(admin, "shopindent", id, 0);
            Assert.Contains("<td>" + p + "Mug</td>", info);
            List<string[]> form = Form(info);
            // State 5 is shipped. After saving, the order leaves the state-1 list and appears in
            // the state-5 list with the tracking number kept.
            Set(form, "IndentState", "5");
            Set(form, "CargoReceipt", "SF" + p);
            Success(Submit(admin, "shopindent", 0, form));
            Assert.Equal("0", Sum(admin, "shopindent", 0, "key=" + number + "&categoryid=1"));
            Assert.Contains("<td>已发货</td>", Row(List(admin, "shopindent", 0, "key=" + number + "&categoryid=5"), "<td>" + number + "</td>"));
            Assert.Equal("SF" + p, Value(Form(Info(admin, "shopindent", id, 0)), "CargoReceipt"));

            // After the delete, a search by the order number counts 0.
            Success(Ajax(admin, "delete", "shopindent", id, 0));
            Assert.Equal("0", Sum(admin, "shopindent", 0, "key=" + number));
        }
        #endregion

        #region 设置
        [Theory]
        [InlineData("configsystem", "Copyright", "Copyright Adm $0.99")]
        [InlineData("configseo", "Robots", "User-agent: *\nDisallow: /admtest/")]
        [InlineData("configmobile", "MobileName", "Mobile Adm")]
        [InlineData("configip", "IPText", "Blocked Adm")]
        [InlineData("configservice", "ServiceTel", "555-0100")]
        [InlineData("configpager", "FirstText", "First Adm")]
        [InlineData("configfile", "FileMaxSize", "4096")]
        [InlineData("configemailsmtp", "SmtpService", "smtp.example.com")]
        [InlineData("language", "LanguageText", "adm:Adm")]
        [InlineData("shopcost", "LowestCurrency", "7")]
        public void Setting_page_saves_the_form_and_shows_the_saved_value(string type, string field, string value)
        {
            Browser b = _site.Admin();
            string page = b.Get("admins/datapage.aspx?type=" + type);
            // Setting pages load their form into an empty form element and have no list.
            Assert.Contains("<form id=\"myformadu\" method=\"post\"></form>", page);
            Assert.DoesNotContain("id=\"DataList\"", page);

            // Snapshots every App_Data *.config file and robots.txt, keyed by path, before
            // anything is saved, so the finally block can put back any file the save changed.
            Dictionary<string, string> files = Directory.GetFiles(_site.SitePath("App_Data"), "*.config").Concat(new[] { _site.SitePath("robots.txt") })
                .ToDictionary(f => f, File.ReadAllText);
            // The unchanged form, read before the save. Submitting it again should restore the
            // setting.
            List<string[]> original = Form(Info(b, type, "0", 0));
            try
            {
                List<string[]> form = Form(Info(b, type, "0", 0));
                Set(form, field, value);
                Success(Submit(b, type, 0, form));
                // Line endings are folded to "\n", because the multi-line robots value may come
                // back with CRLF.
                Assert.Equal(value, Value(Form(Info(b, type, "0", 0)), field).Replace("\r\n", "\n"));
                if (type == "configseo") Assert.Equal(value, b.Get("robots.txt").Replace("\r\n", "\n"));
                if (type == "configsystem") Assert.Contains(value, b.Get(""));

                // 原表单再保存一次即恢复
                Success(Submit(b, type, 0, original));
                // The form read back must again hold the original value for the field.
                Assert.Equal(Value(original, field), Value(Form(Info(b, type, "0", 0)), field));
            }
            finally
            {
                // 表单里的下拉框只列出已有的记录(如默认货币), 原值为 0 时用文件恢复
                bool changed = false;
                // Any file whose text differs from the snapshot is rewritten. The 1600 ms pause is
                // paid only when at least one file was rewritten.
                foreach (KeyValuePair<string, string> f in files)
                    if (File.ReadAllText(f.Key) != f.Value) { File.WriteAllText(f.Key, f.Value); changed = true; }
                if (changed) Thread.Sleep(1600);
            }
        }

        [Fact]
        public void Template_folders_are_listed_and_a_template_file_is_edited()
        {
            Browser b = _site.Admin();
            // An empty key lists the templates root, which offers the Default folder.
            Assert.Contains("TemplatesOpen('','Default');", List(b, "templates", 0, "key="));
            // A folder path as key lists that folder, with file entries that pass the extension
            // and subfolder entries that pass an empty one.
            string list = List(b, "templates", 0, "key=Default/html");
            Assert.Contains("<div class=\"divpath\">templates/Default/html ", list);
            Assert.Contains("TemplatesOpen('.html','articlesearch.html');", list);
            Assert.Contains("TemplatesOpen('','member');", list);

            const string file = "Default/html/articlesearch.html";
            // A file path serves as the id. Info escapes it, so "Default/html/articlesearch.html"
            // is sent as "Default%2Fhtml%2Farticlesearch.html".
            string info = Info(b, "templates", file, 0);
            Assert.Contains("<td>templates/" + file + "</td>", info);
            List<string[]> form = Form(info);
            Assert.Equal(file, Value(form, "Name"));
            // 片段的脚本从 ../templates/<文件> 读入内容
            string old = b.Get("templates/" + file);
            Assert.Contains("{cms:", old);
            try
            {
                Set(form, "FullName", old + "<!-- adm edit -->");
                Success(Submit(b, "templates", 0, form));
                Assert.EndsWith("<!-- adm edit -->", b.Get("templates/" + file));
                // A name climbing out of the templates folder must be refused.
                Assert.Contains("result:'error'", Submit(b, "templates", 0, new List<string[]> { new[] { "Name", "../web.config" }, new[] { "FullName", "x" } }));
            }
            finally
            {
                // The original text is saved back even if an assert failed, and afterwards the
                // file must match it exactly.
                Set(form, "FullName", old);
                Success(Submit(b, "templates", 0, form));
            }
            Assert.Equal(old, b.Get("templates/" + file));
        }
        #endregion

        #region 工具
        [Fact]
        public void Tsql_select_answers_a_table_and_update_its_count()
        {
            Browser b = _site.Admin();
            Assert.Contains("<textarea id=\"TSQL\" name=\"TSQL\"", Info(b, "tsql", "0", 0));
            // Runs a SELECT through the tool and expects the three LinkType 2 links in LinkSort
            // order as an HTML table with the column name as header row.
            string table = b.Post("admins/dataajax.aspx?type=tsql", "TSQL", "SELECT LinkText FROM SysLink WHERE LinkType=2 ORDER BY LinkSort");
            Assert.Contains("SQL语句执行成功,查询结果如下:", table);
            Assert.Contains("<table><tr><td>LinkText</td></tr><tr><td>网站首页</td></tr><tr><td>站点地图</td></tr><tr><td>会员中心</td></tr></table>", table);
            Assert.Contains("SQL语句执行成功:查询无结果!", b.Post("admins/dataajax.aspx?type=tsql", "TSQL", "SELECT LinkText FROM SysLink WHERE LinkType=99"));
            // 单元格按文字显示
            Assert.Contains("<tr><td>R&amp;D &lt;Lab&gt;</td></tr>", b.Post("admins/dataajax.aspx?type=tsql", "TSQL", "SELECT 'R&D <Lab>' AS Lab"));

            // Upper-casing the remark checks that the update stores the text with its case kept.
            string remark = "Adm" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper(); // 按原样(大小写)保存
            // Two rows match LinkType=2 AND LinkSort<=2, and both the reply and a direct count
            // must report 2.
            Assert.Equal("SQL语句执行成功,共 2 条纪录被影响!", b.Post("admins/dataajax.aspx?type=tsql", "TSQL", "UPDATE SysLink SET LinkRemark='" + remark + "' WHERE LinkType=2 AND LinkSort<=2"));
            Assert.Equal("2", _site.Scalar("SELECT COUNT(*) FROM SysLink WHERE LinkRemark='" + remark + "'"));
            // Resets LinkRemark to an empty string for the rows the test changed.
            b.Post("admins/dataajax.aspx?type=tsql", "TSQL", "UPDATE SysLink SET LinkRemark='' WHERE LinkRemark='" + remark + "'");
        }

        [Fact]
        public void News_content_keeps_own_site_links_and_the_related_list_json_escapes_quotes()
        {
            Browser b = _site.Admin();
            // The title contains double quotes so the JSON escaping can be checked. own is a link
            // to this site's news list.
            string title = "Say \"hi\" " + Guid.NewGuid().ToString("N").Substring(0, 8), own = _site.Url + "news-list2.aspx";
            // 去掉站外链接(ContentEditorA)时本站带路径的链接留下
            Assert.Contains("success", b.Post("admins/datasubmit.aspx?type=news", "MenuID", "2", "CategoryID", "2", "Title", title,
                "Content", "<p><a href=\"" + own + "\">own</a><a href=\"http://example.com/\">other</a></p>", "ContentEditorA", "true", "ID", "0"));
            string id = _site.Scalar("SELECT ID FROM ModuleNews WHERE Title='" + title + "'");
            string content = _site.Scalar("SELECT Content FROM ModuleNews WHERE ID=" + id);
            Assert.Contains("<a href=\"" + own + "\">own</a>", content);
            Assert.DoesNotContain("example.com", content);
            // 编辑表单带出完整的标题
            Assert.Equal(title, Value(Form(Info(b, "news", id, 2)), "Title"));
            // 相关新闻的 JSON 中引号转义
            Assert.Contains("{\"ID\":\"" + id + "\",\"Title\":\"" + title.Replace("\"", "\\\"") + "\"}", b.Get("admins/dataajax.aspx?stype=json&type=NewsIDS&ids=" + id + ","));
        }

        [Fact]
        public void Images_delete_removes_the_upload_and_its_thumbnail_inside_upfiles_only()
        {
            Browser b = _site.Admin();
            string name = "adm" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Creates an upload, its _thumbs copy, and a file outside upfiles with the same name.
            File.WriteAllText(_site.SitePath("upfiles/" + name + ".jpg"), "x");
            File.WriteAllText(_site.SitePath("upfiles/" + name + "_thumbs.jpg"), "x");
            File.WriteAllText(_site.SitePath("App_Data/" + name + ".jpg"), "x");
            try
            {
                // 有缩略图时列表的图片列显示缩略图
                Assert.Contains("success", b.Post("admins/datasubmit.aspx?type=news", "MenuID", "2", "CategoryID", "2", "Title", name, "Image", name + ".jpg", "ID", "0"));
                // The news list's image column shows the _thumbs file when one exists.
                Assert.Contains("upfiles/" + name + "_thumbs.jpg", b.Get("admins/datahtml.aspx?path=list&type=news&menuid=2&categoryid=0&hot=0&key=" + name + "&page=1&pagesize=20&pagesum=0"));
                // The val list names the upload and a path climbing into App_Data. Only the upload
                // and its thumbnail may be deleted, and the App_Data file must stay.
                b.Get("admins/dataajax.aspx?type=imagesdelete&val=" + Uri.EscapeDataString(name + ".jpg,../App_Data/" + name + ".jpg"));
                Assert.Equal(HttpStatusCode.OK, b.Status);
                Assert.False(File.Exists(_site.SitePath("upfiles/" + name + ".jpg")));
                Assert.False(File.Exists(_site.SitePath("upfiles/" + name + "_thumbs.jpg")));
                Assert.True(File.Exists(_site.SitePath("App_Data/" + name + ".jpg")));
            }
            finally
            {
                // The App_Data file is removed in the finally block, since the test expects the
                // delete to leave it.
                File.Delete(_site.SitePath("App_Data/" + name + ".jpg"));
            }
        }

        [Fact]
        public void Batch_import_turns_the_images_in_upfiles_batch_into_products_of_menu_1()
        {
            Browser b = _site.Admin();
            string name = "Batch" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string dir = _site.SitePath("upfiles/batch");
            Directory.CreateDirectory(dir);
            // Writes bytes as a .png next to a .txt file. The import must take only the image.
            File.WriteAllBytes(Path.Combine(dir, name + ".png"), Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg=="));
            File.WriteAllText(Path.Combine(dir, name + ".txt"), "not an image");
            try
            {
                // The import reply lists the imported name. The image leaves upfiles/batch and the
                // text file stays.
                Assert.Equal("批量导入成功<br />" + name, b.Get("admins/batchimage.aspx"));
                Assert.False(File.Exists(Path.Combine(dir, name + ".png")));
                Assert.True(File.Exists(Path.Combine(dir, name + ".txt")));

                string row = Row(List(b, "product", 1, "categoryid=1&key=" + name), name);
                // The product row's image must point into an upfiles folder named by the current
                // year and month, with a hex file name, and that file must exist.
                string image = Regex.Match(row, "<img class='tdimg' src='" + Regex.Escape(_site.Url) + "upfiles/(" + DateTime.Now.ToString("yyyyMM") + "/[0-9a-f]+\\.png)'").Groups[1].Value;
                Assert.NotEqual("", image);
                Assert.True(File.Exists(_site.SitePath("upfiles/" + image)));
                Assert.Contains("<td>产品分类</td>", row);
                Success(Ajax(b, "delete", "product", Key(row), 1));
            }
            finally
            {
                File.Delete(Path.Combine(dir, name + ".txt"));
            }
        }

        /// <summary>浏览器(无头 Chromium + playwright-core)经页面自己的脚本: 登录 → 列表 → 添加 → 编辑 → 保存 → 列表</summary>
        [Fact]
        public void Browser_logs_in_and_edits_a_news_item_through_the_page_scripts()
        {
            // Runs the node script admin-edit.js from the repository root, passing the site URL as
            // its only argument.
            ProcessStartInfo info = new ProcessStartInfo("node", "\"" + Path.Combine(SiteFixture.Root, "tests", "peldarel.start.Tests", "browser", "admin-edit.js") + "\" " + _site.Url);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            using (Process p = Process.Start(info))
            {
                // stderr is read asynchronously while stdout is read to the end, so neither pipe
                // can fill up and block node while the other is being waited on.
                var error = p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd();
                // Waits at most 180000 ms (3 minutes). The exit code assert shows both streams,
                // and the script's last output must be "OK".
                Assert.True(p.WaitForExit(180000), "node did not finish");
                string all = output + error.Result;
                Assert.True(p.ExitCode == 0, all);
                Assert.EndsWith("OK", output.Trim());
            }
        }
        #endregion

        #region 辅助
        /// <summary>编辑片段(DataEdit)</summary>
        internal static string Info(Browser b, string type, string id, int menuid, string categoryid = "0")
        {
            // Fetches the edit fragment for a record. Besides a 200, it must be neither a 404 page
            // nor contain unresolved {cms: template tags.
            string html = b.Get("admins/datahtml.aspx?path=info&type=" + type + "&id=" + Uri.EscapeDataString(id) + "&menuid=" + menuid + "&categoryid=" + categoryid);
            Assert.Equal(HttpStatusCode.OK, b.Status);
            Assert.DoesNotContain("Error 404", html);
            Assert.DoesNotContain("{cms:", html);
            return html;
        }

        /// <summary>保存表单(DataSubmit)</summary>
        internal static string Submit(Browser b, string type, int menuid, List<string[]> form)
        {
            // Flattens the pairs into name, value, name, value order for Post, keeping field order
            // and repeated names.
            return b.Post("admins/datasubmit.aspx?type=" + type + "&menuid=" + menuid, form.SelectMany(f => f).ToArray());
        }

        /// <summary>列表总数(DataList 的第一步)</summary>
        private static string Sum(Browser b, string type, int menuid, string query)
        {
            // The count is trimmed so it compares as plain digits, e.g. "2".
            return b.Get("admins/dataajax.aspx?stype=sum&" + Query(type, menuid, query)).Trim();
        }

        /// <summary>列表(DataList): 先取总数再取第 page 页(-1 为最后一页)</summary>
        private static string List(Browser b, string type, int menuid, string query, int page = 1, int pagesize = 20)
        {
            string sum = Sum(b, type, menuid, query);
            // For page -1 this computes the last page by rounding up. A count of 45 at 20 per page
            // gives (45+19)/20 = 3, and a count of 0 gives page 1.
            if (page < 0) page = Math.Max(1, (int.Parse(sum) + pagesize - 1) / pagesize);
            // The count goes along as pagesum, with an empty count sent as "0", as the page
            // scripts send it before asking for the rows.
            string html = b.Get("admins/datahtml.aspx?path=list&page=" + page + "&pagesize=" + pagesize + "&pagesum=" + (sum == "" ? "0" : sum) + "&" + Query(type, menuid, query));
            Assert.Equal(HttpStatusCode.OK, b.Status);
            Assert.DoesNotContain("{cms:", html);
            return html;
        }

        private static string Query(string type, int menuid, string query)
        {
            // type, menuid and defaults for categoryid, hot and key. Pairs in query override them,
            // so "categoryid=2&key=Adm1a2b3c4d" replaces two defaults.
            Dictionary<string, string> q = new Dictionary<string, string> { { "type", type }, { "menuid", menuid.ToString() }, { "categoryid", "0" }, { "hot", "0" }, { "key", "" } };
            foreach (string pair in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                q[pair.Substring(0, pair.IndexOf('='))] = pair.Substring(pair.IndexOf('=') + 1);
            // Values are escaped, so a key such as "Default/html" is sent as "Default%2Fhtml".
            return string.Join("&", q.Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value)));
        }

        /// <summary>复制/删除/显示/隐藏/排序(DataCopy, DataDelete, DataTools)</summary>
        private static string Ajax(Browser b, string stype, string type, string ids, int menuid, string more = "")
        {
            // The id list is escaped, so "15,16" is sent as "15%2C16". more adds extra parameters
            // verbatim, e.g. "&sorts=7&hot=1".
            return b.Get("admins/dataajax.aspx?stype=" + stype + "&type=" + type + "&ids=" + Uri.EscapeDataString(ids) + "&menuid=" + menuid + more);
        }

        private static void Success(string reply)
        {
            // The whole reply must match, so a success that also carries a message or href fails.
            Assert.Equal("{result:'success',href:'',msg:''}", reply);
        }

        /// <summary>列表中含 text 的行(id 不为空时为该编号的行)</summary>
        private static string Row(string list, string text, bool required = true, string id = null)
        {
            // Takes the first row with the text, or with id given, the first whose CKRow value
            // equals it. Without a match it gives null, which fails the test only when required.
            string row = Rows(list, text).FirstOrDefault(r => id == null || Key(r) == id);
            if (required) Assert.True(row != null, "no row with " + text + " in " + list);
            return row;
        }

        private static IEnumerable<string> Rows(string list, string text)
        {
            // Splits at each "<tr>" and keeps pieces that contain both the text and a CKRow
            // checkbox, which drops header and paging markup. Each piece runs to the next "<tr>".
            return Regex.Split(list, "<tr>").Where(r => r.Contains(text) && r.Contains("name=\"CKRow\""));
        }

        /// <summary>行的 CKRow 值(编号)</summary>
        private static string Key(string row)
        {
            // Gives "" when the row has no CKRow value.
            return Regex.Match(row, "name=\"CKRow\" value=\"([^\"]*)\"").Groups[1].Value;
        }

        /// <summary>
        /// 表单字段, 按 jQuery serialize 的规则: 有 name 的 input(勾选的 checkbox/radio; 不含按钮)、textarea、select(选中项, 否则第一项);
        /// 编辑器的隐藏字段(.myEditor)取 #myEditorValue 的内容, 与 DataSubmit 相同
        /// </summary>
        internal static List<string[]> Form(string html)
        {
            List<string[]> form = new List<string[]>();
            // Scripts are cut first, so markup inside script strings is not taken for form fields.
            html = Regex.Replace(html, "(?is)<script\\b.*?</script>", "");
            // Matches inputs, and textareas and selects with their content. Groups 2 and 4 hold
            // the textarea text and the select's options.
            foreach (Match m in Regex.Matches(html, "(?is)<input\\b[^>]*>|<textarea\\b([^>]*)>(.*?)</textarea>|<select\\b([^>]*)>(.*?)</select>"))
            {
                // Attributes come only from the opening tag, up to its first '>'.
                Dictionary<string, string> a = Attrs(m.Value.Substring(0, m.Value.IndexOf('>') + 1));
                // Fields without a name or marked disabled are left out.
                if (!a.ContainsKey("name") || a["name"] == "" || a.ContainsKey("disabled")) continue;
                string value;
                if (m.Value.StartsWith("<textarea", StringComparison.OrdinalIgnoreCase))
                {
                    // Textarea content is HTML-decoded, so "&lt;p&gt;" is posted as "<p>".
                    value = WebUtility.HtmlDecode(m.Groups[2].Value);
                }
                else if (m.Value.StartsWith("<select", StringComparison.OrdinalIgnoreCase))
                {
                    List<Dictionary<string, string>> options = Regex.Matches(m.Groups[4].Value, "(?i)<option\\b[^>]*>").Cast<Match>().Select(o => Attrs(o.Value)).ToList();
                    // The first selected option wins, or else the first option. A select with no
                    // options is left out. An option without a value attribute gives "".
                    Dictionary<string, string> option = options.FirstOrDefault(o => o.ContainsKey("selected")) ?? options.FirstOrDefault();
                    if (option == null) continue;
                    value = option.ContainsKey("value") ? option["value"] : "";
                }
                else
                {
                    string type = a.ContainsKey("type") ? a["type"].ToLower() : "text";
                    if (new[] { "button", "submit", "reset", "file", "image" }.Contains(type)) continue;
                    // Unchecked checkboxes and radios are skipped. A checked one without a value
                    // gives "on".
                    if ((type == "checkbox" || type == "radio") && !a.ContainsKey("checked")) continue;
                    value = a.ContainsKey("value") ? a["value"] : (type == "checkbox" || type == "radio" ? "on" : "");
                    // An editor field takes the raw, undecoded HTML of its myEditorValue<id> div.
                    // Such an input must have an id attribute, or the lookup throws.
                    if (a.ContainsKey("class") && a["class"].Split(' ').Contains("myEditor"))
                        value = Regex.Match(html, "(?s)<div id=\"myEditorValue" + Regex.Escape(a["id"]) + "\"[^>]*>(.*?)</div>").Groups[1].Value;
                }
                form.Add(new[] { a["name"], value });
            }
            return form;
        }

        private static Dictionary<string, string> Attrs(string tag)
        {
            // Names compare case-insensitively, and for a repeated attribute the first occurrence
            // is kept.
            Dictionary<string, string> a = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // Each match needs whitespace before the name, so the tag name itself is not taken. A
            // value may be double-quoted, single-quoted or bare, and a bare attribute such as
            // checked gets "". For <input name="Hot" checked> the result is name=Hot, checked="".
            foreach (Match m in Regex.Matches(tag, "(?s)\\s([\\w-]+)(?:\\s*=\\s*(?:\"([^\"]*)\"|'([^']*)'|([^\\s>]+)))?"))
                if (!a.ContainsKey(m.Groups[1].Value))
                    a[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Value);
            return a;
        }

        /// <summary>设置字段(多选框可多次出现: 没有时追加)</summary>
        internal static void Set(List<string[]> form, string name, string value)
        {
            // Names compare exactly. Only the first field with the name is changed. A name not
            // present, such as an unchecked box, is appended.
            string[] field = form.FirstOrDefault(f => f[0] == name);
            if (field != null) field[1] = value; else form.Add(new[] { name, value });
        }

        internal static string Value(List<string[]> form, string name)
        {
            string[] field = form.FirstOrDefault(f => f[0] == name);
            // Fails the test when the field is missing instead of returning null.
            Assert.True(field != null, "no field " + name);
            return field[1];
        }

        #endregion
    }

    /// <summary>
    /// 后台登录失败与多语言同步: 独立的站点副本(IP 锁定会屏蔽整个站点, 同步会复制全部数据)
    /// </summary>
    public class AdminPrivateTests : IClassFixture<SiteFixture>
    {
        /// <summary>
        /// IClassFixture gives this class its own SiteFixture instance, apart from the one the
        /// "site" collection shares.
        /// </summary>
        private readonly SiteFixture _site;
        public AdminPrivateTests(SiteFixture site) { _site = site; }

        [Fact]
        public void Wrong_password_gives_the_message_and_IPLockedCount_failures_lock_the_IP()
        {
            string config = _site.SitePath("App_Data/ConfigBase.config");
            string old = File.ReadAllText(config);
            // The test relies on the lock limit being 5 in the base config.
            Assert.Contains("<IPLockedCount>5</IPLockedCount>", old);
            Browser b = _site.NewBrowser();
            try
            {
                // Four wrong passwords (i = 1 to 4) each give the failure message, and the fifth
                // locks the IP.
                for (int i = 1; i < 5; i++) Assert.Equal("登录失败,账户/密码错误!", b.AdminLogin("admin", "wrong" + i));
                Assert.Equal("登录超限,IP锁定!", b.AdminLogin("admin", "wrong5"));
                // The lock writes the local address into the config's IPList. After that, the
                // correct login and the public home page only get the block text.
                Assert.Contains("<IPList>127.0.0.1</IPList>", File.ReadAllText(config));
                // 屏蔽后连正确的口令与前台也只得到屏蔽文字
                Assert.StartsWith("IP已被屏蔽。", b.AdminLogin());
                Assert.StartsWith("IP已被屏蔽。", _site.NewBrowser().Get(""));
            }
            finally
            {
                // The saved config text is put back even if an assert failed. Afterwards a login
                // with the default credentials must succeed again.
                File.WriteAllText(config, old);
                Thread.Sleep(1600);
            }
            Assert.Equal("", _site.NewBrowser().AdminLogin());
        }

        [Fact]
        public void Language_check_counts_each_language_and_sync_copies_the_missing_rows()
        {
            Browser b = _site.NewBrowser();
            Assert.Equal("", b.AdminLogin());
            // 网站首页(LinkID 1)下的一条子链接, 产品分类(CategoryID 1)下的一个子类
            _site.Execute("INSERT INTO SysLink (LinkAboutID,LinkLanguage,LinkTopID,LinkText,LinkType,LinkHref,LinkTarget,LinkSort,LinkOpen) VALUES (0,'cn',1,'子链接',1,'站点地图','_self',9,1)");
            _site.Execute("INSERT INTO ModuleCategory (CategoryAboutID,CategoryLanguage,MenuID,CategoryTopID,CategoryName,CategorySort,CategoryOpen) VALUES (0,'cn',1,1,'子类',9,1)");
            // 一个投票主题与它的选项, 一个品牌与它的子品牌
            _site.Execute("INSERT INTO SysVote (VoteLanguage,VoteTopID,VoteName) VALUES ('cn',0,'投票')");
            // Each option's VoteTopID is taken from the just-inserted vote, and the sub-brand's
            // BrandTopID from the brand, to give two more parent-child pairs.
            _site.Execute("INSERT INTO SysVote (VoteLanguage,VoteTopID,VoteName) SELECT 'cn',VoteID,'选项' FROM SysVote WHERE VoteName='投票'");
            _site.Execute("INSERT INTO ModuleBrand (BrandLanguage,MenuID,BrandTopID,BrandName) VALUES ('cn',1,0,'品牌')");
            _site.Execute("INSERT INTO ModuleBrand (BrandLanguage,MenuID,BrandTopID,BrandName) SELECT 'cn',1,BrandID,'子品牌' FROM ModuleBrand WHERE BrandName='品牌'");
            string check = b.Get("admins/dataajax.aspx?type=languagecheck");
            Assert.Contains("<th align='center' >数据表</th><th align='center' >中文</th><th></th>", check);
            // With only Chinese configured, the check shows one count column, and 12 links after
            // the insert.
            Assert.Contains("<td width='100px' align='center'  >链接导航</td><td width='120px' align='center'  >12</td>", check);

            List<string[]> form = AdminTests.Form(AdminTests.Info(b, "language", "0", 0));
            // Names before '|' and codes after it are paired by position: 中文 to cn, English to en,
            // 繁體 to zh.
            AdminTests.Set(form, "Languages", "中文,English,繁體|cn,en,zh");
            Assert.Contains("result:'success'", AdminTests.Submit(b, "language", 0, form));
            check = b.Get("admins/dataajax.aspx?type=languagecheck");
            Assert.Contains("<th align='center' >中文</th><th align='center' >English</th><th align='center' >繁體</th>", check);
            // The new languages show 0 links and 0 categories before the sync.
            Assert.Contains("<td width='100px' align='center'  >链接导航</td><td width='120px' align='center'  >12</td><td width='120px' align='center'  >0</td><td width='120px' align='center'  >0</td>", check);
            Assert.Contains("<td width='100px' align='center'  >类别栏目</td><td width='120px' align='center'  >7</td><td width='120px' align='center'  >0</td><td width='120px' align='center'  >0</td>", check);

            string sync = b.Get("admins/dataajax.aspx?type=languagesync");
            // After the sync each language has the same 12 links and 7 categories.
            Assert.Contains("<td width='100px' align='center'  >链接导航</td><td width='120px' align='center'  >12</td><td width='120px' align='center'  >12</td><td width='120px' align='center'  >12</td>", sync);
            Assert.Contains("<td width='100px' align='center'  >类别栏目</td><td width='120px' align='center'  >7</td><td width='120px' align='center'  >7</td><td width='120px' align='center'  >7</td>", sync);
            // 每种语言的子链接与子类挂在同一语言的上级下
            Assert.Equal("3", _site.Scalar("SELECT COUNT(DISTINCT c.LinkLanguage) FROM SysLink c, SysLink p WHERE c.LinkTopID=p.LinkID AND c.LinkText='子链接' AND p.LinkText='网站首页' AND p.LinkLanguage=c.LinkLanguage"));
            Assert.Equal("3", _site.Scalar("SELECT COUNT(DISTINCT c.CategoryLanguage) FROM ModuleCategory c, ModuleCategory p WHERE c.CategoryTopID=p.CategoryID AND c.CategoryName='子类' AND p.CategoryName='产品分类' AND p.CategoryLanguage=c.CategoryLanguage"));
            Assert.Equal("3", _site.Scalar("SELECT COUNT(DISTINCT c.VoteLanguage) FROM SysVote c, SysVote p WHERE c.VoteTopID=p.VoteID AND c.VoteName='选项' AND p.VoteName='投票' AND p.VoteLanguage=c.VoteLanguage"));
            Assert.Equal("3", _site.Scalar("SELECT COUNT(DISTINCT c.BrandLanguage) FROM ModuleBrand c, ModuleBrand p WHERE c.BrandTopID=p.BrandID AND c.BrandName='子品牌' AND p.BrandName='品牌' AND p.BrandLanguage=c.BrandLanguage"));

            // 切换到 English 后, 后台列表是复制过来的记录
            b.Get("admins/dataajax.aspx?type=languageset&lang=en");
            Assert.Contains("{\"Key\":\"en\",\"Value\":\"English\",\"On\":\"True\"}", b.Get("admins/dataajax.aspx?stype=json&type=languages"));
            string links = b.Get("admins/datahtml.aspx?path=list&type=syslink&menuid=0&categoryid=1&hot=0&key=&page=1&pagesize=20&pagesum=0");
            // The English link list under categoryid 1 has 8 rows, and no row id is a single digit
            // 1 to 9.
            Assert.Equal(8, Regex.Matches(links, "name=\"CKRow\"").Count);
            Assert.DoesNotMatch("name=\"CKRow\" value=\"[1-9]\"", links);
        }
    }
}
