/*
 * Builds an HTML page in a string buffer and shows it in a WinForms WebBrowser, which can then
 * print it or save it. The expected order is BeginHtml, then the append helpers, then EndHtml,
 * which loads the markup into the attached browser and empties the buffer. Without a browser the
 * markup stays buffered until AssociateToBrowser or GetDocumentString reads it. Before the class
 * is first used, the static constructor sets the current user's Internet Explorer page-setup
 * header and footer, which affects pages printed from the browser.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Security.Permissions;

namespace Utility
{
    public class CHtmlDocumentBase
    {
        protected WebBrowser m_Browser;
        protected StringBuilder m_HtmlStringBuilder;

        /// <summary>
        /// Any failure is swallowed by the empty catch and leaves the settings unchanged. This
        /// includes a missing PageSetup key, where OpenSubKey returns null and GetValue then
        /// throws.
        /// </summary>
        static CHtmlDocumentBase()
        {
            try
            {
                string sKey = "Software\\Microsoft\\Internet Explorer\\PageSetup";
                Microsoft.Win32.RegistryKey onlineKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(sKey, true);
                string _footerValue = null;
                string _headerValue = null;
                _footerValue = (string)onlineKey.GetValue("footer");
                _headerValue = (string)onlineKey.GetValue("header");
                // The value is written only when it differs, so a registry that already holds this
                // footer is not rewritten.
                if (_footerValue != "&d &bPage &p of &P")
                {
                    onlineKey.SetValue("footer", "&d &bPage &p of &P");
                }
                if (_headerValue != "")
                {
                    onlineKey.SetValue("header", "");
                }
            }
            catch { }
        }

        public WebBrowser Browser
        {
            get
            {
                return m_Browser;
            }
        }

        public CHtmlDocumentBase(WebBrowser browser)
        {
            m_Browser = browser;
            m_HtmlStringBuilder = new StringBuilder(65536);
            m_HtmlStringBuilder.Length = 0;
        }

        public CHtmlDocumentBase()
        {
            m_Browser = null;
            m_HtmlStringBuilder = new StringBuilder(65536);
            m_HtmlStringBuilder.Length = 0;
        }

        /// <summary>
        /// bufferSize sets only the initial capacity, and the builder still grows past it.
        /// </summary>
        public CHtmlDocumentBase(WebBrowser browser, int bufferSize)
        {
            m_Browser = browser;
            m_HtmlStringBuilder = new StringBuilder(bufferSize);
            m_HtmlStringBuilder.Length = 0;
        }

        /// <summary>
        /// title and style are inserted without escaping, so style must already be complete markup.
        /// Pass title through ReplaceHtmlTags if it may hold "&lt;" or "&amp;".
        /// </summary>
        public void BeginHtml(string title, string style)
        {
            AppendLine("<html><head><title>" + title + "</title>");
            AppendLine(style);
            AppendLine("</head>");
            AppendLine("<body bottomMargin='15' leftMargin='20' topMargin='25' rightMargin='15'>");
        }

        public void Append(string text)
        {
            m_HtmlStringBuilder.Append(text);
        }

        /// <summary>
        /// For tag "b" and text "x" this appends "&lt;b&gt;x&lt;/b&gt;" and a newline. The text is
        /// not escaped.
        /// </summary>
        public void AppendTag(string tag, string text)
        {
            m_HtmlStringBuilder.Append("<");
            m_HtmlStringBuilder.Append(tag);
            m_HtmlStringBuilder.Append(">");
            m_HtmlStringBuilder.Append(text);
            m_HtmlStringBuilder.Append("</");
            m_HtmlStringBuilder.Append(tag);
            m_HtmlStringBuilder.AppendLine(">");
        }

        /// <summary>
        /// tag1 follows a space inside the opening tag, so it carries attributes: tag "td" and tag1
        /// "class='a'" give "&lt;td class='a'&gt;text&lt;/td&gt;".
        /// </summary>
        public void AppendTag(string tag, string tag1, string text)
        {
            m_HtmlStringBuilder.Append("<");
            m_HtmlStringBuilder.Append(tag);
            m_HtmlStringBuilder.Append(" " + tag1);
            m_HtmlStringBuilder.Append(">");
            m_HtmlStringBuilder.Append(text);
            m_HtmlStringBuilder.Append("</");
            m_HtmlStringBuilder.Append(tag);
            m_HtmlStringBuilder.AppendLine(">");
        }

        /// <summary>
        /// The D1 and D2 classes get their appearance from whatever style markup was passed to
        /// BeginHtml.
        /// </summary>
        public void appendValueLine(string caption, string value)
        {
            AppendLine("<DIV class='D1'>" + caption + "</DIV>");
            AppendLine("<DIV class='D2'>" + value + "</DIV><br/>");
        }

        /// <summary>
        /// Like appendValueLine, but adds a D3 div for a second value and ends without
        /// "&lt;br/&gt;".
        /// </summary>
        public void appendDiffValueLine(string caption, string value, string value2)
        {
            AppendLine("<DIV class='D1'>" + caption + "</DIV>");
            AppendLine("<DIV class='D2'>" + value + "</DIV>");
            AppendLine("<DIV class='D3'>" + value2 + "</DIV>");
        }

        public void AppendLine(string text)
        {
            m_HtmlStringBuilder.AppendLine(text);
        }

        /// <summary>
        /// The buffer is cleared only when a browser is attached. Otherwise the finished page
        /// stays, and a later BeginHtml would append a second page after it.
        /// </summary>
        public void EndHtml()
        {
            AppendLine("</body>");
            AppendLine("</html>");

            if (m_Browser != null)
            {
                m_Browser.DocumentText = m_HtmlStringBuilder.ToString();
                m_HtmlStringBuilder.Length = 0;

            }
        }

        public void ClearHtml()
        {
            m_HtmlStringBuilder.Clear();
        }

        /// <summary>
        /// Blocks on Application.DoEvents until loading completes, so the document is ready for
        /// printing or saving on return. Unlike EndHtml it keeps the buffer, and passing null only
        /// detaches.
        /// </summary>
        public void AssociateToBrowser(WebBrowser browser)
        {
            m_Browser = browser;

            if (m_Browser != null)
            {
                m_Browser.DocumentText = m_HtmlStringBuilder.ToString();
                while (m_Browser.ReadyState != WebBrowserReadyState.Complete)
                {
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// 替换字符为超文本格式
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string ReplaceHtmlTags(string text)
        {
            // "&" is replaced first; doing it later would turn the "&" of "&gt;" into "&amp;gt;".
            return text.Replace("&", "&amp;").Replace(">", "&gt;").Replace("<", "&lt;");
        }

        /// <summary>
        /// Lines are split on Environment.NewLine only, so a lone "\n" stays inside a line. Every
        /// line, including the last, ends with "&lt;br/&gt;".
        /// </summary>
        public static string ToHtml(string s, bool follow = false)
        {
            //原字符串替换为超文本Html
            s = ReplaceHtmlTags(s).Replace("\"", "&quot;");

            //一行一行判断链接并转换为超文本
            string[] lines = s.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
            var sb = new System.Text.StringBuilder();
            foreach (string line0 in lines)
            {
                string line = line0;
                line = Regex.Replace(line, @"((http[s]?)|ftp):\/\/[\s\S]+?( |$)", follow ? @"<a href=""$&"">$&</a>" : @"<a href=""javascript:"">$&</a>");
                sb.Append(line);
                sb.AppendLine("<br/>");
            }
            return sb.ToString();
        }

        public string GetDocumentString()
        {
            return m_HtmlStringBuilder.ToString();
        }

        /// <summary>
        /// 打印
        /// </summary>        
        public void PrintPreview()
        {
            // The UI flag true shows a print dialog. m_Browser must be set and hold a loaded
            // document.
            m_Browser.Document.ExecCommand("Print", true, null);
        }

        /// <summary>
        /// 另存为
        /// </summary>
        /// <returns></returns>
        public bool SaveAs()
        {
            if (m_Browser != null)
            {
                // Returns true once the dialog is shown, whether or not the user saves.
                m_Browser.ShowSaveAsDialog();
                return true;
            }
            return false;
        }

        /// <summary>
        /// 保存为html
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool SaveHtml(String fileName)
        {
            try
            {
                if (m_Browser != null)
                {
                    using (StreamWriter writer = new StreamWriter(fileName))
                    {
                        // Saves the browser's DocumentText rather than the builder. Any exception,
                        // such as a bad path, makes the method return false.
                        writer.Write(m_Browser.DocumentText);
                        writer.Flush();
                        return true;
                    }
                }
            }
            catch
            { }
            return false;
        }
    }
}
