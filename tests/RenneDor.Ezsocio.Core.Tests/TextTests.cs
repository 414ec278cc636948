/*
 * Checks the text helpers: HTML-aware truncation, media URL extraction, JSON escaping, e-mail
 * checks, date formatting and folder creation.
 */
using System;
using System.IO;
using RenneDor.Ezsocio.Core.Web.Utils;
using Xunit;

namespace RenneDor.Ezsocio.Core.Tests
{
    public class TextTests
    {
        [Fact]
        public void StringFormatStripsHtmlAndTruncates()
        {
            // Tags and both ASCII and full-width spaces are removed before counting, so four
            // characters remain and the ellipsis is added.
            Assert.Equal("你好世界……", StringUtils.StringFormat("<b>你好</b> 世界　和平", 4));
            // "ab" fits within four characters, so no ellipsis is appended.
            Assert.Equal("ab", StringUtils.StringFormat("<p>a b</p>", 4));
            Assert.Equal("", StringUtils.StringFormat(null, 4));
            // Without a length the limit is 200 characters.
            Assert.Equal(new string('x', 200) + "……", StringUtils.StringFormat(new string('x', 250)));
            Assert.Equal("abc……", StringUtils.StringFormat("<i>abcdef</i>", 3, true));
        }

        [Fact]
        public void StringFormatKeepingHtmlKeepsItsTags()
        {
            // With tags kept only text counts toward the limit: "one" plus "tw" is 5, and the
            // paragraph break becomes a br tag.
            Assert.Equal("one<br/>tw……", StringUtils.StringFormat("<p>one</p><p>two</p>", 5, false));
            // A bare br is rewritten as self-closing, and the img tag is copied without counting
            // toward the length.
            Assert.Equal("a<br/><img src=\"x.gif\">……", StringUtils.StringFormat("a<br><img src=\"x.gif\">bcdef", 3, false));
            // Lists and tables still open at the cut are closed after the ellipsis so the markup
            // stays balanced.
            Assert.Equal("<ul><li>ab</li>……</ul>", StringUtils.StringFormat("<ul><li>ab</li><li>cd</li></ul>", 2, false));
            Assert.Equal("<table><tr><td>ab</td><td>……</td></tr></table>", StringUtils.StringFormat("<table><tr><td>ab</td><td>cd</td></tr><tr><td>ef</td></tr></table>", 2, false));
            Assert.Equal("short", StringUtils.StringFormat("short", 10, false));
            Assert.Equal("hello……<b>", StringUtils.StringFormat("hello world<b>", 5, false));
            // A lone "<" that starts no tag counts as text, giving exactly five characters.
            Assert.Equal("1 < 2……", StringUtils.StringFormat("1 < 2 and more", 5, false));
        }

        [Fact]
        public void MediaUrlsAndJsonStrings()
        {
            var html = "<p><img src=\"/a/b.jpg\" /><IMG src='c.png'><img src=\"/d.aspx?id=1\"><embed src=\"/v.swf\"></p>";
            // Matching ignores tag case and accepts both quote styles; the .aspx source is not
            // returned, and embed sources count as video.
            Assert.Equal(new[] { "/a/b.jpg", "c.png" }, StringUtils.GetImgUrl(html));
            Assert.Equal(new[] { "/v.swf" }, StringUtils.GetVideoUrl(html));
            Assert.Empty(StringUtils.GetImgUrl("no images"));
            // Backslash, slash and single quote are each escaped with a backslash.
            Assert.Equal("a\\\\b\\/c\\'d", StringUtils.JsonString("a\\b/c'd"));
            Assert.Equal("say \\\"hi\\\"\\r\\n", StringUtils.JsonString("say \"hi\"\r\n"));
            Assert.True("li.lei@example.com".IsEmail());
            Assert.False("li.lei#example.com".IsEmail());
        }

        [Fact]
        public void DatesAndFiles()
        {
            // The format is four-digit year, 年, two-digit month, 月.
            Assert.Equal("2011年03月", DateTimeExtension.GetFormatTime(new DateTime(2011, 3, 9)));
            Assert.Equal(DateTime.Now.AddMonths(-1).ToString("yyyy年MM月"), DateTimeExtension.GetPreviouseMonth(-1));
            // Strings longer than six characters are cut to six; shorter ones pass unchanged.
            Assert.Equal("abcdef", DateTimeExtension.StringFormat("abcdefgh"));
            Assert.Equal("abc", DateTimeExtension.StringFormat("abc"));

            Assert.Equal(".jpg", FileUtils.GetFileExt("/up/user_1/avatar_99.jpg"));
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            FileUtils.CreateFolder(folder);
            // A second call on an existing folder must not throw.
            FileUtils.CreateFolder(folder);
            Assert.True(Directory.Exists(Path.Combine(folder, "sourceImage")));
            Assert.True(Directory.Exists(Path.Combine(folder, "smallImage")));
        }
    }
}
