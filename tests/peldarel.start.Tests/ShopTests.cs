/*
 * Exercises the member area and the shop end to end against the site from SiteFixture. Each test
 * uses its own browsers and new member accounts so it does not see other tests' data. Payment
 * methods, logistics methods and cost settings are posted through the admin submit page, and
 * orders are placed by posting the cart and order forms. Checkout points the site's AlipayGateway
 * at the AlipayStub process, and Pay sends the signed form to it. The stub's redirect back to
 * shopsuccess.aspx then drives IndentState, which the assertions show as 1 after ordering, 2 when
 * paid and 3 when payment failed.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace peldarel.start.Tests
{
    /// <summary>
    /// 会员与商城: 注册登录、会员中心、购物车、下单、支付宝结算与返回。
    /// 商品、支付方式、物流方式由后台提交页(admins/datasubmit.aspx)建立; 支付宝为 stubs/Alipay/alipay_stub.py,
    /// 站点副本 web.config 的 AlipayGateway 指向它(改 web.config 后站点重启, 见 Checkout)。
    /// </summary>
    [Collection("site")]
    public class ShopTests : IClassFixture<AlipayStub>
    {
        private readonly SiteFixture _site;
        private readonly AlipayStub _alipay;

        /// <summary>
        /// SiteFixture comes through the "site" collection and AlipayStub as a class fixture, so
        /// one stub process serves every test in this class.
        /// </summary>
        public ShopTests(SiteFixture site, AlipayStub alipay)
        {
            _site = site;
            _alipay = alipay;
        }

        #region 会员
        [Fact]
        public void Register_signs_the_new_member_in()
        {
            Browser guest = _site.NewBrowser();
            guest.Get("member/");
            // A guest asking for the member home is redirected to the login page.
            Assert.Contains("login.aspx", guest.Location);

            string account = NewAccount();
            string reply = guest.Post("action_register.aspx", "RegUserAccount", account, "RegUserEmail", account + "@example.com",
                "RegUserMobile", SiteFixture.Mobile(), "RegUserPwd", "secret123", "RegUserName", "Ann", "RegUserQQ", "10001", "RegUserMSN", "");
            Assert.Contains("result:'success'", reply);
            // The reply's href is the member home. The same browser then gets that page with
            // status 200, so registering also signed it in.
            Assert.Equal(_site.Url + "member/", Href(reply));

            string home = guest.Get("member/");
            Assert.Equal(HttpStatusCode.OK, guest.Status);
            Assert.Contains("<td>" + account + "</td>", home);
            Assert.Contains("<td>Ann</td>", home);
        }

        [Fact]
        public void Login_by_account_email_or_mobile_and_a_wrong_password_is_refused()
        {
            string account = NewAccount(), mobile = SiteFixture.Mobile();
            _site.Member(account, "secret123", mobile);
            Browser b = _site.NewBrowser();
            // Logging in with the mobile number instead of the account also works, and ReturnUrl
            // comes back as the href.
            string reply = b.Post("action_login.aspx", "UserAccount", mobile, "UserPwd", "secret123", "ReturnUrl", "member/collection.aspx");
            Assert.Equal(_site.Url + "member/collection.aspx", Href(reply));
            Assert.Contains("<td>" + account + "</td>", b.Get("member/"));
            // 登录Cookie不给页面脚本读取
            Assert.True(b.Cookies.GetCookies(new Uri(_site.Url))["myloginmember"].HttpOnly);

            Browser wrong = _site.NewBrowser();
            // A password one character off is refused, and the member home still redirects that
            // browser to login.
            Assert.Contains("result:'error'", wrong.Post("action_login.aspx", "UserAccount", account, "UserPwd", "secret124"));
            wrong.Get("member/");
            Assert.Contains("login.aspx", wrong.Location);
        }

        [Fact]
        public void Logout_ends_the_member_session()
        {
            Browser b = _site.Member(NewAccount(), "secret123", SiteFixture.Mobile());
            b.Get("member/logout.aspx");
            // Logout answers 302 to the site root.
            Assert.Equal(HttpStatusCode.Found, b.Status);
            Assert.Equal("/", b.Location);

            b.Get("member/");
            // Afterwards the member home redirects to login with the URL-encoded return path.
            Assert.Equal(_site.Url + "login.aspx?returnurl=member%2f", b.Location);
        }

        [Fact]
        public void Backpwd_sets_the_new_password_only_when_account_and_email_match()
        {
            string account = NewAccount();
            _site.Member(account, "secret123", SiteFixture.Mobile());
            Browser b = _site.NewBrowser();

            // The mismatched email is refused; the login checks below show that this attempt
            // changed nothing.
            Assert.Contains("result:'error'", b.Post("action_backpwd.aspx", "UserAccount", account, "UserEmail", "other@example.com", "UserPwd", "hacked99"));
            string reply = b.Post("action_backpwd.aspx", "UserAccount", account, "UserEmail", account + "@example.com", "UserPwd", "newpass77");
            Assert.Equal(_site.Url + "login.aspx", Href(reply));

            Assert.Contains("result:'error'", b.Post("action_login.aspx", "UserAccount", account, "UserPwd", "secret123"));
            Assert.Contains("result:'error'", b.Post("action_login.aspx", "UserAccount", account, "UserPwd", "hacked99"));
            Assert.Contains("result:'success'", b.Post("action_login.aspx", "UserAccount", account, "UserPwd", "newpass77"));
        }

        [Fact]
        public void Member_pages_send_a_guest_to_login_and_show_a_member_the_page()
        {
            Browser guest = _site.NewBrowser();
            Browser member = _site.Member(NewAccount(), "secret123", SiteFixture.Mobile());
            Dictionary<string, string> pages = new Dictionary<string, string>
            {
                { "member/", "会员首页" }, { "member/updateedit.aspx", "修改资料" }, { "member/updatepwd.aspx", "修改密码" },
                { "member/updateaddress.aspx", "新增收货地址" }, { "member/shopaddress.aspx", "收货地址" },
                { "member/collection.aspx", "我的收藏" }, { "member/shopindent.aspx", "我的订单" }
            };
            // Each page must redirect a guest with a returnurl under member. For the member it
            // must render with its heading, and no {cms: tag or [form. field may be left
            // unreplaced.
            foreach (KeyValuePair<string, string> page in pages)
            {
                guest.Get(page.Key);
                Assert.Equal(HttpStatusCode.Found, guest.Status);
                Assert.StartsWith(_site.Url + "login.aspx?returnurl=member", guest.Location);

                string html = member.Get(page.Key);
                Assert.Equal(HttpStatusCode.OK, member.Status);
                Assert.Contains("<h2>" + page.Value + "</h2>", html);
                Assert.DoesNotContain("{cms:", html);
                Assert.DoesNotContain("[form.", html);
            }
        }

        [Fact]
        public void Profile_edit_is_stored_and_a_guest_post_is_refused()
        {
            string account = NewAccount();
            Browser b = _site.Member(account, "secret123", SiteFixture.Mobile());
            Assert.Contains("value=\"Ann\"", b.Get("member/updateedit.aspx"));

            // A post from a browser without a member login is refused before anything is stored.
            Assert.Contains("无效提交", _site.NewBrowser().Post("action_memberupdateedit.aspx", "UserEmail", "x@example.com", "UserName", "Guest"));
            Assert.Contains("result:'success'", b.Post("action_memberupdateedit.aspx", "UserEmail", "new@example.com", "UserMobile", "13912345678",
                "UserName", "Anna", "UserQQ", "777", "UserMSN", "anna@msn"));

            string home = b.Get("member/");
            Assert.Contains("<td>Anna</td>", home);
            Assert.Contains("<td>new@example.com</td>", home);
            Assert.Contains("<td>13912345678</td>", home);
            // QQ and MSN appear together on the home page, joined by a slash.
            Assert.Contains("777 / anna@msn", home);
        }

        [Fact]
        public void Password_change_refuses_a_wrong_old_password()
        {
            string account = NewAccount();
            Browser b = _site.Member(account, "secret123", SiteFixture.Mobile());
            Assert.Contains("result:'error'", b.Post("action_memberupdatepwd.aspx", "OldPwd", "secret999", "NewPwd", "changed55"));
            Assert.Contains("result:'success'", b.Post("action_memberupdatepwd.aspx", "OldPwd", "secret123", "NewPwd", "changed55"));

            Browser again = _site.NewBrowser();
            Assert.Contains("result:'error'", again.Post("action_login.aspx", "UserAccount", account, "UserPwd", "secret123"));
            Assert.Contains("result:'success'", again.Post("action_login.aspx", "UserAccount", account, "UserPwd", "changed55"));
        }

        [Fact]
        public void Address_book_add_edit_set_default_and_delete()
        {
            Browser b = _site.Member(NewAccount(), "secret123", SiteFixture.Mobile());
            // AID 0 adds a new address, and the reply points back to the address list.
            Assert.Equal(_site.Url + "member/shopaddress.aspx", Href(Address(b, "0", false, "Bob")));
            Address(b, "0", false, "Carol");
            // The delete links carry the address ids; the first one belongs to Bob, as the next
            // check confirms.
            List<string> ids = Regex.Matches(b.Get("member/shopaddress.aspx"), @"ShopAddressDelete\((\d+)\)").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            Assert.Equal(2, ids.Count);
            Assert.Contains("value=\"Bob\"", b.Get("member/shopaddressinfo.aspx?id=" + ids[0]));

            // 编辑并设为默认, 再把另一个设为默认: 只有一个默认
            Assert.Contains("修改成功", Address(b, ids[0], true, "Bobby"));
            Address(b, ids[1], true, "Carol");
            string list = b.Get("member/shopaddress.aspx");
            Assert.Contains("<td>Bobby</td>", list);
            Assert.Equal("False", _site.Scalar("SELECT IsDef FROM ShopAddress WHERE AID=" + ids[0]));
            Assert.Equal("True", _site.Scalar("SELECT IsDef FROM ShopAddress WHERE AID=" + ids[1]));

            // 别人删不掉; 自己删除
            _site.Member(NewAccount(), "secret123", SiteFixture.Mobile()).Get("ajax.aspx?type=shopaddressdelete&id=" + ids[0]);
            Assert.Contains("<td>Bobby</td>", b.Get("member/shopaddress.aspx"));
            Assert.Contains("result:'success'", b.Get("ajax.aspx?type=shopaddressdelete&id=" + ids[0]));
            list = b.Get("member/shopaddress.aspx");
            Assert.DoesNotContain("Bobby", list);
            Assert.Contains("<td>Carol</td>", list);
        }

        [Fact]
        public void Favourites_need_login_to_add_and_can_be_deleted()
        {
            Browser admin = _site.Admin();
            int product = _site.Product(admin, "Fav cap", 9.90M);
            // A guest without a login is refused.
            Assert.Contains("请先登录", _site.NewBrowser().Get("ajax.aspx?type=membercollectionadd&id=" + product));

            Browser b = _site.Member(NewAccount(), "secret123", SiteFixture.Mobile());
            Assert.Contains("加入收藏成功", b.Get("ajax.aspx?type=membercollectionadd&id=" + product));
            string page = b.Get("member/collection.aspx");
            Assert.Contains(">Fav cap</a>", page);
            // The collection id to delete is read from the delete link on the page.
            string cid = Regex.Match(page, @"MemberCollectionDelete\((\d+)\)").Groups[1].Value;

            Assert.Contains("删除成功", b.Get("ajax.aspx?type=membercollectiondelete&id=" + cid));
            Assert.DoesNotContain("Fav cap", b.Get("member/collection.aspx"));
        }

        [Fact]
        public void Own_orders_list_and_detail_are_the_members_only()
        {
            Browser admin = _site.Admin();
            int product = _site.Product(admin, "Order mug", 7.50M);
            int payment = Payment(admin, 0), logistics = Logistics(admin, 3M);
            Browser b = _site.Member(NewAccount(), "secret123", SiteFixture.Mobile());
            AddToCart(b, product, 2, "L", "White");
            int id = PlaceOrder(b, payment, logistics);
            // The order number shown to members is IndentItem followed by IndentID, joined with
            // SQLite's || operator.
            string number = _site.Scalar("SELECT IndentItem || IndentID FROM ShopIndent WHERE IndentID=" + id);

            string list = b.Get("member/shopindent.aspx");
            Assert.Contains("<td>" + number + "</td>", list);
            Assert.Contains("member/shopindentinfo.aspx?id=" + id, list);
            // A search by the exact number finds the order; the same number with a digit appended
            // finds nothing.
            Assert.Contains("<td>" + number + "</td>", b.Get("member/shopindent.aspx?id=0&key=" + number));
            Assert.DoesNotContain("<td>" + number + "</td>", b.Get("member/shopindent.aspx?id=0&key=" + number + "9"));

            string info = b.Get("member/shopindentinfo.aspx?id=" + id);
            Assert.Contains("<td>" + number + "</td>", info);
            Assert.Contains("等待付款", info);
            // The detail row shows colour then size, the unit price 7.5 and the quantity 2.
            Assert.Contains(">Order mug</a></td><td>White L</td><td>7.5</td><td>2</td>", info);

            Browser other = _site.Member(NewAccount(), "secret123", SiteFixture.Mobile());
            // A second member sees the number neither in their own list nor on this order's detail
            // page.
            Assert.DoesNotContain(number, other.Get("member/shopindent.aspx"));
            Assert.DoesNotContain(number, other.Get("member/shopindentinfo.aspx?id=" + id));
        }
        #endregion

        #region 购物车
        [Fact]
        public void Cart_add_keeps_size_colour_and_quantity_and_merges_the_same_line()
        {
            Browser admin = _site.Admin();
            int product = _site.Product(admin, "Cart shirt", 12.50M);
            Browser b = _site.NewBrowser();
            // The first add is posted directly so the reply's redirect to the cart can be checked.
            string reply = b.Post("action_shopcart.aspx", "ID", product.ToString(), "CartNumber", "2", "CartSize", "M", "CartColor", "Red", "ReturnUrl", "product-id" + product + ".aspx");
            Assert.Equal(_site.Url + "shopcart.aspx", Href(reply));
            AddToCart(b, product, 3, "M", "Red");
            AddToCart(b, product, 1, "S", "Blue");

            string cart = b.Get("shopcart.aspx");
            // Same product, size and colour merge into one line, 2 + 3 = 5. The S/Blue line stays
            // separate, giving 2 lines, 6 items and 6 × 12.5 = 75.
            Assert.Contains("<td>Red M</td><td>12.5</td><td><input type=\"text\" size=\"3\" value=\"5\"", cart);
            Assert.Contains("<td>Blue S</td><td>12.5</td><td><input type=\"text\" size=\"3\" value=\"1\"", cart);
            Assert.Contains("共 2 种商品, 6 件 | 商品金额: 75", cart);
            // 另一位访客的购物车是空的
            Assert.Contains("您的购物车是空的", _site.NewBrowser().Get("shopcart.aspx"));
        }

        [Fact]
        public void Cart_needs_login_first_when_ConfigShopCost_IsLogin()
        {
            Browser admin = _site.Admin();
            int product = _site.Product(admin, "Login hat", 5M);
            // IsLogin true makes the cart refuse guests; the finally block restores the defaults
            // for the other tests.
            ShopCost(admin, "IsLogin", "true");
            try
            {
                Browser b = _site.NewBrowser();
                string reply = b.Post("action_shopcart.aspx", "ID", product.ToString(), "CartNumber", "1", "CartSize", "", "CartColor", "", "ReturnUrl", "product-id" + product + ".aspx");
                Assert.Contains("result:'error'", reply);
                // The refusal sends the guest to login, with the product page as the return URL.
                Assert.Equal(_site.Url + "login.aspx?returnurl=product-id" + product + ".aspx", Href(reply));

                Browser member = _site.Member(NewAccount(), "secret123", SiteFixture.Mobile());
                AddToCart(member, product, 1, "", "");
                Assert.Contains(">Login hat</a>", member.Get("shopcart.aspx"));
            }
            finally
            {
                ShopCost(admin);
            }
        }

        [Fact]
        public void Cart_quantity_change_line_removal_and_clearing()
        {
            Browser admin = _site.Admin();
            int product = _site.Product(admin, "Cart socks", 2M);
            Browser b = _site.NewBrowser();
            AddToCart(b, product, 1, "S", "Black");
            AddToCart(b, product, 1, "M", "Black");
            // Line ids come from the ShopCartDelete links, in cart order.
            List<string> lines = Regex.Matches(b.Get("shopcart.aspx"), @"ShopCartDelete\((\d+)\)").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            Assert.Equal(2, lines.Count);

            // Setting line one to 4 gives 4 + 1 = 5 items and 5 × 2 = 10.
            Assert.Contains("result:'success'", b.Get("ajax.aspx?type=shopcartupdate&id=" + lines[0] + "&number=4"));
            Assert.Contains("共 2 种商品, 5 件 | 商品金额: 10", b.Get("shopcart.aspx"));

            // 别的访客删不掉这一行
            _site.NewBrowser().Get("ajax.aspx?type=shopcartdelete&id=" + lines[1]);
            // Both lines are still in the cart after the other guest's delete.
            Assert.Contains("共 2 种商品", b.Get("shopcart.aspx"));
            Assert.Contains("result:'success'", b.Get("ajax.aspx?type=shopcartdelete&id=" + lines[1]));
            Assert.Contains("共 1 种商品, 4 件", b.Get("shopcart.aspx"));

            Assert.Contains("result:'success'", b.Get("ajax.aspx?type=shopcartclear"));
            Assert.Contains("您的购物车是空的", b.Get("shopcart.aspx"));
        }
        #endregion

        #region 订单与支付
        [Fact]
        public void Order_takes_costs_and_discounts_stores_its_lines_empties_the_cart_and_shows_on_the_payment_page()
        {
            Browser admin = _site.Admin();
            int product = _site.Product(admin, "Order shirt", 12.50M);
            int payment = Payment(admin, 90), logistics = Logistics(admin, 8M);
            // 运费 5(每单), 折扣 90%, 先加运费再打折
            ShopCost(admin, "CostOpen", "true", "ModemCostClose", "false", "Cost", "5", "CostGather", "true",
                "DiscountOpen", "true", "ModemDiscountClose", "false", "Discount", "90", "ComputeMode", "true");
            try
            {
                Browser b = _site.Member(NewAccount(), "secret123", SiteFixture.Mobile());
                AddToCart(b, product, 4, "M", "Red");
                // 4 × 12.5 = 50, plus the per-order cost of 5, times 90% gives 49.5.
                Assert.Contains("商品金额: 50.0 | 运费: 5 | 折扣: 90 | 合计: <b>49.5</b>", b.Get("shopcart.aspx"));
                Assert.Contains("<textarea id=\"IndentRemark\" name=\"IndentRemark\"></textarea>", b.Get("shopaddress.aspx"));

                int id = PlaceOrder(b, payment, logistics);
                // (50 + 5) × 90% = 49.5; (49.5 + 物流 8) × 支付折扣 90% = 51.75
                Assert.Equal("51.75|50|4|5|90|8|90|1", _site.Scalar("SELECT Amount || '|' || AmountProduct || '|' || AmountNumber || '|' || CostWeb || '|' || DiscountWeb || '|' || CostLogistics || '|' || DiscountPayment || '|' || IndentState FROM ShopIndent WHERE IndentID=" + id));
                Assert.Equal("Alipay test|Post test|Ann|ring twice", _site.Scalar("SELECT PaymentName || '|' || LogisticsName || '|' || ShippingName || '|' || IndentRemark FROM ShopIndent WHERE IndentID=" + id));
                // Exactly one stored line carries the cart's quantity, size, colour and unit
                // price.
                Assert.Equal("1|4|M|Red|12.5", _site.Scalar("SELECT COUNT(*) || '|' || CartNumber || '|' || CartSize || '|' || CartColor || '|' || Price FROM ShopIndentProduct WHERE IndentID=" + id + " AND ID=" + product));
                Assert.Contains("您的购物车是空的", b.Get("shopcart.aspx"));
                // 购物车已空, 再提交一次不会下单
                Assert.Contains("error 0", b.Post("action_shopindent.aspx", "PaymentID", payment.ToString(), "LogisticsID", logistics.ToString()));

                string page = b.Get("shoppayment.aspx?id=" + id);
                Assert.Contains("<td>" + _site.Scalar("SELECT IndentItem || IndentID FROM ShopIndent WHERE IndentID=" + id) + "</td>", page);
                Assert.Contains("<b>51.75</b>", page);
                // The pay-now link carries the order id and a key, and Checkout follows this link.
                Assert.Contains("checkout.aspx?id=" + id + "&key=", page);
            }
            finally
            {
                ShopCost(admin);
            }
        }

        [Fact]
        public void Checkout_builds_the_signed_Alipay_form_for_the_order()
        {
            Browser b = Buyer(out int id);
            Dictionary<string, string> form = Checkout(b, id);
            Assert.Equal(_site.Scalar("SELECT IndentItem || IndentID FROM ShopIndent WHERE IndentID=" + id), form["out_trade_no"]);
            Assert.Equal(form["out_trade_no"], form["subject"]);
            // 订单描述(编号 颜色 尺码)中的引号原样交给网关
            Assert.Contains(" Navy 'N' White M ", form["body"]);
            Assert.Equal(_alipay.Partner, form["partner"]);
            Assert.Equal("seller@example.com", form["seller_email"]);
            // 33 is 2 × 12.5 + 8 from Buyer; the value is parsed with the invariant culture
            // because the form uses a dot.
            Assert.Equal(33M, decimal.Parse(form["total_fee"], System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal(_site.Url + "shopsuccess.aspx", form["return_url"]);
            Assert.Equal("MD5", form["sign_type"]);

            // 网关按商户密钥验签: 原样通过, 改过金额的被拒
            _alipay.Pay(b, form);
            // The stub answers an accepted form with a 302 back to the site.
            Assert.Equal(HttpStatusCode.Found, b.Status);
            Dictionary<string, string> changed = new Dictionary<string, string>(form);
            changed["total_fee"] = "0.01";
            // total_fee is changed after signing, so the stub replies ILLEGAL_SIGN.
            Assert.Contains("ILLEGAL_SIGN", _alipay.Pay(b, changed));
            // 链接的校验码不对
            Assert.Contains("id and key error", b.Get("checkout.aspx?id=" + id + "&key=000000000000000000"));
        }

        [Fact]
        public void Return_from_payment_marks_the_order_paid()
        {
            Browser b = Buyer(out int id);
            // NextStatus sets the status the stub reports for the next payment only.
            _alipay.NextStatus("TRADE_SUCCESS");
            // The return address carries the trade status and a signature in its query, and
            // following it updates the order.
            string back = _alipay.Pay(b, Checkout(b, id));
            Assert.Contains("shopsuccess.aspx?", back);
            Assert.Contains("trade_status=TRADE_SUCCESS", back);

            string page = b.Get(back);
            Assert.Contains("订单号: " + _site.Scalar("SELECT IndentItem || IndentID FROM ShopIndent WHERE IndentID=" + id) + "</p>", page);
            Assert.Contains("<b>付款成功</b>", page);
            // State 2 is the paid state that the detail page then shows.
            Assert.Equal("2", _site.Scalar("SELECT IndentState FROM ShopIndent WHERE IndentID=" + id));
            Assert.Contains("付款成功", b.Get("member/shopindentinfo.aspx?id=" + id));
        }
        #endregion

        #region 规则: 支付返回
        [Fact]
        public void Rule_a_return_whose_signature_does_not_match_is_refused()
        {
            Browser b = Buyer(out int id);
            _alipay.NextStatus("WAIT_BUYER_PAY");
            string back = _alipay.Pay(b, Checkout(b, id));
            Assert.Contains("trade_status=WAIT_BUYER_PAY", back);
            // 把未付款的返回改成付款成功, 签名不再相符
            string forged = back.Replace("trade_status=WAIT_BUYER_PAY", "trade_status=TRADE_SUCCESS");
            // The edited return is refused and the order goes to state 3, not 2.
            Assert.Contains("<b>付款失败</b>", b.Get(forged));
            Assert.Equal("3", _site.Scalar("SELECT IndentState FROM ShopIndent WHERE IndentID=" + id));
            // 没有签名也一样
            Assert.Contains("<b>付款失败</b>", b.Get(Regex.Replace(forged, "&sign=[0-9a-f]+", "")));
            Assert.Equal("3", _site.Scalar("SELECT IndentState FROM ShopIndent WHERE IndentID=" + id));
        }

        [Fact]
        public void Rule_the_order_state_moves_as_the_return_says()
        {
            Browser b = Buyer(out int id);
            // The same signed form is sent twice, so this one order receives two gateway returns.
            Dictionary<string, string> form = Checkout(b, id);
            _alipay.NextStatus("WAIT_BUYER_PAY");
            string unpaid = _alipay.Pay(b, form);
            Assert.Contains("<b>付款失败</b>", b.Get(unpaid));
            Assert.Equal("3", _site.Scalar("SELECT IndentState FROM ShopIndent WHERE IndentID=" + id));

            // 失败后可再付, 付款成功后不再变
            _alipay.NextStatus("TRADE_FINISHED");
            // The second payment, reported as finished, moves the failed order to paid.
            Assert.Contains("<b>付款成功</b>", b.Get(_alipay.Pay(b, form)));
            Assert.Equal("2", _site.Scalar("SELECT IndentState FROM ShopIndent WHERE IndentID=" + id));
            // Replaying the earlier unpaid return now shows paid, and the state stays 2.
            Assert.Contains("<b>付款成功</b>", b.Get(unpaid));
            Assert.Equal("2", _site.Scalar("SELECT IndentState FROM ShopIndent WHERE IndentID=" + id));
        }
        #endregion

        #region 辅助
        private static string NewAccount()
        {
            // m plus 11 hex characters of a new GUID gives a 12-character account name that
            // differs on every call.
            return "m" + Guid.NewGuid().ToString("N").Substring(0, 11);
        }

        private static string Href(string reply)
        {
            // Pulls the href:'…' value out of a reply; the result is an empty string when the
            // reply has none.
            return Regex.Match(reply, "href:'([^']*)'").Groups[1].Value;
        }

        private string Address(Browser b, string aid, bool isDef, string name)
        {
            // The form is a flat name/value list, and IsDef is added only when the address should
            // become the default.
            List<string> form = new List<string> { "AID", aid, "BillingName", name, "BillingAddress", "1 Road", "ShippingName", name,
                "ShippingAddress", "2 Street", "ShippingTel", "555" };
            if (isDef) form.AddRange(new[] { "IsDef", "true" });
            string reply = b.Post("action_memberupdateaddress.aspx", form.ToArray());
            Assert.Contains("result:'success'", reply);
            return reply;
        }

        /// <summary>后台添加支付宝支付方式(商户号与密钥为支付宝替身所认的), 返回编号</summary>
        private int Payment(Browser admin, int discount)
        {
            // A random remark tags the new row so its id can be found by querying on it.
            string remark = Guid.NewGuid().ToString("N");
            // Buyer passes a discount of 0 and its total stays 33, so 0 leaves the price
            // unchanged.
            Assert.Contains("success", admin.Post("admins/datasubmit.aspx?type=shoppayment", "PaymentName", "Alipay test", "PaymentInterface", "alipay",
                "PaymentAccount", "seller@example.com", "PaymentUserName", _alipay.Partner, "PaymentPassword", _alipay.Key, "PaymentRemark", remark,
                "PaymentDiscount", discount.ToString(), "PaymentOpen", "true", "PaymentID", "0"));
            return int.Parse(_site.Scalar("SELECT PaymentID FROM ShopPayment WHERE PaymentRemark='" + remark + "'"));
        }

        private int Logistics(Browser admin, decimal cost)
        {
            string remark = Guid.NewGuid().ToString("N");
            // The cost is formatted with the invariant culture so the decimal point does not
            // depend on the test machine.
            Assert.Contains("success", admin.Post("admins/datasubmit.aspx?type=shoplogistics", "LogisticsName", "Post test", "LogisticsCost",
                cost.ToString(System.Globalization.CultureInfo.InvariantCulture), "LogisticsRemark", remark, "LogisticsOpen", "true", "LogisticsID", "0"));
            return int.Parse(_site.Scalar("SELECT LogisticsID FROM ShopLogistics WHERE LogisticsRemark='" + remark + "'"));
        }

        /// <summary>后台保存购物费用设置: 站点的初始值, 再按 名称,值 覆盖; 不带参数即恢复初始值</summary>
        private void ShopCost(Browser admin, params string[] values)
        {
            Dictionary<string, string> form = new Dictionary<string, string>
            {
                { "CurrencyID", "0" }, { "CountryID", "0" }, { "PaymentID", "0" }, { "LogisticsID", "0" }, { "IsLogin", "false" },
                { "ReservedDecimal", "2" }, { "LowestCurrency", "0" }, { "ComputeMode", "true" }, { "CostOpen", "false" },
                { "ModemCostClose", "true" }, { "DiscountOpen", "false" }, { "ModemDiscountClose", "true" }, { "CostRebateMethod", "true" },
                { "CostFree", "0" }, { "Cost", "0" }, { "CostGather", "true" }, { "DiscountRebateMethod", "true" }, { "DiscountFree", "0" },
                { "Discount", "0" }, { "ModemCostArea", "" }, { "ModemCost", "" }, { "ModemDiscountArea", "" }, { "ModemDiscount", "" }
            };
            // Overrides are read as name, value pairs; a trailing name without a value is ignored.
            for (int i = 0; i + 1 < values.Length; i += 2) form[values[i]] = values[i + 1];
            // The dictionary is flattened back into alternating names and values for Post.
            Assert.Contains("success", admin.Post("admins/datasubmit.aspx?type=shopcost", form.SelectMany(p => new[] { p.Key, p.Value }).ToArray()));
        }

        private void AddToCart(Browser b, int product, int number, string size, string color)
        {
            Assert.Contains("result:'success'", b.Post("action_shopcart.aspx", "ID", product.ToString(), "CartNumber", number.ToString(),
                "CartSize", size, "CartColor", color, "ReturnUrl", "product-id" + product + ".aspx"));
        }

        /// <summary>提交订单, 返回订单编号(回复中付款页的 id)</summary>
        private int PlaceOrder(Browser b, int payment, int logistics)
        {
            string reply = b.Post("action_shopindent.aspx", "PaymentID", payment.ToString(), "LogisticsID", logistics.ToString(),
                "IndentRemark", "ring twice", "CouponNumber", "", "UserEmail", "buyer@example.com", "BillingName", "Ann", "BillingAddress", "1 Road",
                "ShippingName", "Ann", "ShippingAddress", "1 Road", "ShippingTel", "555");
            // The reply must redirect exactly to the payment page of the new order, and the id in
            // that URL is returned.
            Match m = Regex.Match(Href(reply), @"^" + Regex.Escape(_site.Url) + @"shoppayment\.aspx\?id=(\d+)$");
            Assert.True(m.Success, reply);
            return int.Parse(m.Groups[1].Value);
        }

        /// <summary>一位会员下好的订单: 2 × 12.5 + 物流 8 = 33, 支付宝</summary>
        private Browser Buyer(out int id)
        {
            Browser admin = _site.Admin();
            int product = _site.Product(admin, "Pay shirt", 12.50M);
            int payment = Payment(admin, 0), logistics = Logistics(admin, 8M);
            Browser b = _site.Member(NewAccount(), "secret123", SiteFixture.Mobile());
            // The colour holds single quotes so Checkout can show they reach the gateway
            // unchanged.
            AddToCart(b, product, 2, "M", "Navy 'N' White");
            id = PlaceOrder(b, payment, logistics);
            return b;
        }

        /// <summary>
        /// 付款页的"立即支付"链接(checkout.aspx)给出的表单字段。先把站点副本的 AlipayGateway 指向支付宝替身;
        /// web.config 改动后站点重启, 所以等到表单的 action 是替身的网关为止。
        /// </summary>
        private Dictionary<string, string> Checkout(Browser b, int id)
        {
            // The checkout link, with its id and key, is read from the payment page.
            string url = Regex.Match(b.Get("shoppayment.aspx?id=" + id), "href=\"([^\"]*checkout\\.aspx\\?[^\"]*)\"").Groups[1].Value;
            Assert.NotEqual("", url);
            string config = File.ReadAllText(_site.SitePath("web.config"));
            // Only the AlipayGateway value is replaced. The file is written only when it changed,
            // so later calls cause no further restart.
            string pointed = Regex.Replace(config, "(key=\"AlipayGateway\" value=\")[^\"]*\"", "${1}" + _alipay.Gateway + "\"");
            if (pointed != config) File.WriteAllText(_site.SitePath("web.config"), pointed);

            string html = string.Empty;
            // Polls up to 240 times, 500 ms apart (about two minutes), until the form's action is
            // the stub's gateway.
            for (int i = 0; i < 240 && !html.Contains("action=\"" + _alipay.Gateway + "\""); i++)
            {
                if (i > 0) Thread.Sleep(500);
                html = b.Get(url);
            }
            Assert.Contains("<form id=\"myformpayment\" action=\"" + _alipay.Gateway + "\" method=\"get\">", html);
            Assert.Contains("document.getElementById('myformpayment').submit()", html);
            Dictionary<string, string> form = new Dictionary<string, string>();
            // Hidden inputs become the field dictionary, HTML-decoded so values such as the quoted
            // colour come back as they were sent.
            foreach (Match m in Regex.Matches(html, "<input type='hidden' name='([^']*)' value='([^']*)'/>"))
                form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            return form;
        }

        #endregion
    }

    /// <summary>
    /// 支付宝替身(stubs/Alipay/alipay_stub.py)在空闲回环端口上运行, 认一个商户号与密钥
    /// </summary>
    public class AlipayStub : IDisposable
    {
        /// <summary>
        /// The partner id is built from the current time and the key from a new GUID, so each run
        /// gives the stub new credentials.
        /// </summary>
        public readonly string Partner = "2088" + DateTime.Now.ToString("HHmmssfff") + "001";
        public readonly string Key = Guid.NewGuid().ToString("N");
        public readonly int Port;
        private readonly Process _process;
        private readonly StringBuilder _log = new StringBuilder();

        public string Gateway { get { return "http://127.0.0.1:" + Port + "/gateway.do?"; } }

        public AlipayStub()
        {
            // Binding to port 0 lets the system pick a free loopback port; the listener is stopped
            // so the stub can bind that port.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            Port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            // The stub script runs under python3 and is given the port and a partner:key pair.
            ProcessStartInfo info = new ProcessStartInfo("python3", "\"" + Path.Combine(SiteFixture.Root, "stubs", "Alipay", "alipay_stub.py") + "\" --port " + Port + " --merchant " + Partner + ":" + Key);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            _process = Process.Start(info);
            // Standard error is collected into _log so a failed start can report it.
            _process.ErrorDataReceived += (sender, e) => { lock (_log) _log.AppendLine(e.Data); };
            _process.BeginErrorReadLine();
            // Blocks until the stub prints its first line to standard output.
            _process.StandardOutput.ReadLine();
            // Then tries to connect up to 100 times, 100 ms apart, and returns as soon as the port
            // accepts; otherwise it throws with the collected output.
            for (int i = 0; i < 100; i++)
            {
                try { using (new TcpClient("127.0.0.1", Port)) return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            throw new Exception("alipay stub did not start: " + _log);
        }

        /// <summary>下一笔交易返回的状态(只一次)</summary>
        public void NextStatus(string status)
        {
            // Posts to the stub's control endpoint and checks that the reply echoes the status.
            Assert.Contains(status, new Browser("http://127.0.0.1:" + Port + "/").Post("_control/next-status", "trade_status", status));
        }

        /// <summary>像浏览器一样把结算表单提交(GET)给网关, 返回网关跳回的地址(出错时为网关的回答)</summary>
        public string Pay(Browser b, Dictionary<string, string> form)
        {
            // Keys and values are percent-escaped and joined into a query, which is appended to a
            // gateway URL that already ends in ?.
            string query = string.Join("&", form.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
            string text = b.Get(Gateway + query);
            // A 302 means the stub accepted the form and is sending the browser back; otherwise
            // the body holds the gateway's error, such as ILLEGAL_SIGN.
            return b.Status == HttpStatusCode.Found ? b.Location : text;
        }

        public void Dispose()
        {
            // Kill can throw if the process exits between the check and the call, and that case is
            // ignored.
            try { if (!_process.HasExited) _process.Kill(); } catch (InvalidOperationException) { }
            _process.Dispose();
        }
    }
}
