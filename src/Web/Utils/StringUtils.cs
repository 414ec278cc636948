/*
 * Helpers for HTML text in pages. They truncate to plain text with tags removed, truncate while
 * keeping layout tags, extract image and embed source URLs with a regex, and escape text for
 * JavaScript string literals. For plain output, the StringFormat overloads follow one rule: strip
 * every tag, remove spaces, and append "……" only when text was cut. The tag-aware branch walks the
 * string one character at a time, handling tags whole and counting visible characters against the
 * limit.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;

namespace RenneDor.Ezsocio.Core.Web.Utils
{
    public class StringUtils
    {
        private const int Length = 200;


        /// <summary>
        ///  去除HTML代码中不良标签
        /// </summary>
        /// <param name="content"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static string StringFormat(string content, int length, bool StripHTML)
        {
            // Null or empty content, or a length of zero, gives an empty string. A negative length
            // reaches Substring in the strip branch and throws ArgumentOutOfRangeException.
            if (string.IsNullOrEmpty(content) || length == 0)
                return "";
            else if (StripHTML)
            {
                // Removes everything from '<' to the next '>'; a '<' with no later '>' stays in
                // the text.
                Regex objReg = new Regex("<[^>]*>");
                content = objReg.Replace(content, "");
                // Both the full-width space and the plain space are removed before measuring, so
                // the limit applies to text without spaces.
                content = content.Replace("　", "").Replace(" ", "");

                // The ellipsis goes beyond the limit: ten characters cut at 4 give the first 4
                // characters plus "……".
                if (content.Length <= length)
                    return content;
                else
                    return content.Substring(0, length) + "……";
            }
            else
            {
                // This measures the raw string, tags included; if it fits, the HTML is returned
                // untouched.
                if (content.Length <= length)
                    return content;
                else
                {

                    // i is the scan position, p is the index just past the current tag's '>', and
                    // l is the visible length already emitted, with image tags counted too.
                    int i = 0, p = 0, l = 0;                //计数器、指针、当前所在长度
                    // Scanning goes on past the limit to pick up closing tags, so this flag keeps
                    // the ellipsis from being written more than once.
                    bool need = false;               //是否已截断

                    // After the limit, only the first closing li is kept, which closes the item
                    // that was cut.
                    bool NoMoreLi = false;      //不再出现li标签
                    // Set by the tr branch; until a closing tr is kept past the limit, td tags are
                    // still copied so the cut row's cells close.
                    bool NoMoreTd = false;      //不再出现td标签

                    StringBuilder sb = new StringBuilder();
                    while (i < content.Length)
                    {
                        String one = content.Substring(i, 1);

                        // A '<' counts as a tag only if a '>' follows somewhere; otherwise it is
                        // handled as a visible character.
                        if (one == "<" && content.IndexOf(">", i) > -1)     //遇到了HTML标记
                        {

                            // Takes up to three characters after '<', lowercased, to identify the
                            // tag; Math.Min stops short of the end of the string.
                            string testOne = content.Substring(i + 1, Math.Min(3, content.Length - i - 1)).ToLower();  //截取标签判断是什么标签
                            // Opening p tags are dropped. "pre" is excluded so <pre> reaches the
                            // final branch and is copied; other tags starting with p are dropped
                            // too.
                            if (testOne.IndexOf("p") == 0 && testOne.IndexOf("pre") != 0)       //p标签的开始
                            {
                                p = content.IndexOf(">", i) + 1;
                            }
                            else if (testOne.IndexOf("/p") == 0 && testOne.IndexOf("/pr") != 0)  //p标签的结束
                            {
                                p = content.IndexOf(">", i) + 1;
                                // A closing p becomes <br/> while under the limit, so paragraph
                                // breaks survive without p markup.
                                if (l < length) sb.Append("<br/>");
                            }
                            else if (testOne.IndexOf("br") == 0)     //br标签(结束标签)
                            {
                                // Any br form, such as <br>, <br/> or <br />, is written as <br/>,
                                // and only while under the limit.
                                p = content.IndexOf(">", i) + 1;
                                if (l < length) sb.Append("<br/>");
                            }
                            else if (testOne.IndexOf("img") == 0)        //图片标签
                            {
                                p = content.IndexOf(">", i) + 1;
                                if (l < length)
                                {
                                    sb.Append(content.Substring(i, p - i));
                                    // The whole tag length plus one counts against the limit: a
                                    // 20-character img tag adds 21 to l.
                                    l += p - i + 1;
                                }
                            }
                            else if (testOne.IndexOf("li") == 0 || testOne.IndexOf("/li") == 0)     //li标签
                            {
                                p = content.IndexOf(">", i) + 1;

                                if (l < length)
                                {
                                    sb.Append(content.Substring(i, p - i));
                                }
                                else
                                {
                                    // Past the limit, only the first closing li is appended; later
                                    // li tags are dropped.
                                    if (!NoMoreLi && testOne.IndexOf("/li") == 0)   //出现li结束标签
                                    {
                                        sb.Append(content.Substring(i, p - i));
                                        NoMoreLi = true;
                                    }
                                }

                            }
                            else if (testOne.IndexOf("tr") == 0 || testOne.IndexOf("/tr") == 0)     //tr标签
                            {
                                p = content.IndexOf(">", i) + 1;

                                if (l < length)
                                {
                                    sb.Append(content.Substring(i, p - i));
                                }
                                else
                                {
                                    // Past the limit, the first closing tr is kept and the flag
                                    // then stops later tr and td tags.
                                    if (!NoMoreTd && testOne.IndexOf("/tr") == 0)   //出现tr结束标签
                                    {
                                        sb.Append(content.Substring(i, p - i));
                                        NoMoreTd = true;
                                    }
                                }

                            }
                            else if (testOne.IndexOf("td") == 0 || testOne.IndexOf("/td") == 0)     //td标签
                            {
                                p = content.IndexOf(">", i) + 1;

                                if (l < length)
                                {
                                    sb.Append(content.Substring(i, p - i));
                                }
                                else
                                {
                                    if (!NoMoreTd)
                                    {
                                        sb.Append(content.Substring(i, p - i));
                                    }
                                }
                            }
                            else
                            {
                                // Any other tag, such as a, span, div or pre, is copied whole even
                                // past the limit, so its closing tag after the cut still appears.
                                p = content.IndexOf(">", i) + 1;
                                sb.Append(content.Substring(i, p - i));
                            }
                            if (p <= i) p = i + 1;
                            // Scanning resumes just after the tag's '>'.
                            i = p;
                        }
                        else                //一切正常，继续添加字符
                        {
                            // Visible characters are added while under the limit. Trace of
                            // "<p>abcdef</p>" with length 3: <p> is dropped, "abc" is kept, "d"
                            // adds "……", "ef" is skipped, and </p> adds nothing, giving "abc……".
                            if (l < length)
                            {
                                sb.Append(one);
                                l++;
                            }
                            else
                            {
                                if (!need)
                                {
                                    sb.Append("……");
                                    need = true;
                                }
                            }
                            i++;
                        }

                    }

                    return sb.ToString();
                }
            }
        }

        /// <summary>
        /// Always strips tags; this is the same as the StripHTML branch of the three-argument
        /// overload.
        /// </summary>
        public static string StringFormat(string content, int length)
        {
            if (string.IsNullOrEmpty(content) || length == 0)
                return string.Empty;
            else
            {
                Regex objReg = new Regex("<[^>]*>");
                content = objReg.Replace(content, "");
                content = content.Replace("　", "").Replace(" ", "");

                if (content.Length <= length)
                    return content;
                else
                    return content.Substring(0, length) + "……";
            }
        }

        public static string StringFormat(string content)
        {
            // The default limit is 200 characters of tag-free text.
            return StringFormat(content, Length);
        }

        /// <summary>
        /// 获取页面HTML代码中的图片链接集合
        /// </summary>
        /// <param name="content">HTML代码</param>
        /// <returns>图片链接集合</returns>
        public static List<string> GetImgUrl(string content)
        {
            List<string> imgUrlCollect = new List<string>();
            // A cheap case-insensitive check skips the regex when no "<img" is present. A null
            // content throws NullReferenceException.
            int i = content.IndexOf("<img", 0, StringComparison.OrdinalIgnoreCase);
            if (i > -1)
            {
                // src may be in double quotes, in single quotes, or unquoted up to whitespace or
                // '>'. IgnoreCase lets <IMG also match lowercase tags.
                string pattern = @"<IMG[^>]*?src\s*=\s*(""(?<src>[^""]+?)""|'(?<src>[^']+?)'|(?<src>[^\s>]+))[^>]*?>";
                RegexOptions options = RegexOptions.Singleline | RegexOptions.IgnoreCase;
                Regex r = new Regex(pattern, options);
                foreach (Match m in r.Matches(content))
                {
                    // Keeps URLs with at most four characters after the last '.': "a/b.jpeg" gives
                    // 8-3-1=4 and is kept, while "pic.php?id=12345" gives 16-3-1=12 and is
                    // dropped. With no dot, LastIndexOf returns -1, so the URL is kept only if its
                    // length is 4 or less.
                    if (m.Groups["src"].Value.Length - m.Groups["src"].Value.LastIndexOf(".") - 1 <= 4)
                    {
                        imgUrlCollect.Add(m.Groups["src"].Value);
                    }
                }
            }
            return imgUrlCollect;
        }

        /// <summary>
        /// 获取页面HTML代码中的视频链接集合
        /// </summary>
        /// <param name="content">HTML代码</param>
        /// <returns>视频链接集合</returns>
        public static List<string> GetVideoUrl(string content)
        {
            List<string> imgUrlCollect = new List<string>();
            int i = content.IndexOf("<embed", 0, StringComparison.OrdinalIgnoreCase);
            if (i > -1)
            {
                // Same matching as GetImgUrl but for embed tags, and every src is kept with no
                // extension filter.
                string pattern = @"<EMBED[^>]*?src\s*=\s*(""(?<src>[^""]+?)""|'(?<src>[^']+?)'|(?<src>[^\s>]+))[^>]*?>";
                RegexOptions options = RegexOptions.Singleline | RegexOptions.IgnoreCase;
                Regex r = new Regex(pattern, options);
                foreach (Match m in r.Matches(content))
                {
                    imgUrlCollect.Add(m.Groups["src"].Value);
                }
            }
            return imgUrlCollect;
        }

        /// <summary>
        /// 用来在javascript转换json数据时进行处理
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string JsonString(string str)
        {
            // Backslashes are doubled first so that backslashes added by the later replacements
            // are not doubled again; a"b becomes a\"b.
            str = str.Replace("\\", "\\\\");
            // Escaping '/' turns "</" into "<\/", which cannot end an enclosing script element.
            str = str.Replace("/", "\\/");
            str = str.Replace("'", "\\'");
            str = str.Replace("\"", "\\\"");
            str = str.Replace("\r", "\\r");
            str = str.Replace("\n", "\\n");

            return str;
        }
    }
}
