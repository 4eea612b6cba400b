using Xunit;

namespace peldarel.start.Tests
{
    /// <summary>
    /// 前台访客: 通过启动的站点发送浏览器会发的请求
    /// </summary>
    [Collection("site")]
    public class VisitorTests
    {
        private readonly SiteFixture _site;
        public VisitorTests(SiteFixture site) { _site = site; }

        [Fact]
        public void Home_page_renders_the_template_with_every_tag_consumed()
        {
            string html = _site.NewBrowser().Get("");
            Assert.Contains("<html", html);
            Assert.DoesNotContain("{cms:", html);
            Assert.DoesNotContain("[field.", html);
        }
    }
}
