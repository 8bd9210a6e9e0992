/*
 * Checks that the watermark lands on each page of a two-page PDF. The test makes a temporary work
 * directory holding a font file at C:/WINDOWS/Fonts/SIMSUN.ttc, builds the PDF with
 * ReportRun.PdfTemplate, and runs Form1.SetWatermark with that directory as the current directory.
 * It then extracts the text to check each page.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Report.Tests
{
    public class WatermarkTests
    {
        [Fact]
        public void WatermarkStandsOnEveryPage()
        {
            string work = Path.Combine(Path.GetTempPath(), "watermark-" + Guid.NewGuid().ToString("N"));
            //Windows 字体 SIMSUN.ttc 的替身：按工作目录下的 C:/WINDOWS/Fonts 查找
            Directory.CreateDirectory(Path.Combine(work, "C:", "WINDOWS", "Fonts"));
            // WaitForExit ensures the symbolic link exists before SetWatermark runs.
            Process.Start("ln", "-s /usr/share/fonts/truetype/wqy/wqy-zenhei.ttc \"" + Path.Combine(work, "C:", "WINDOWS", "Fonts", "SIMSUN.ttc") + "\"").WaitForExit();
            string pdf = Path.Combine(work, "two.pdf");
            ReportRun.PdfTemplate(pdf, "page one", "page two");

            string cwd = Environment.CurrentDirectory;
            // CurrentDirectory is process-wide, so relative paths resolve under work during the
            // call, and the finally block restores it even if SetWatermark throws.
            Environment.CurrentDirectory = work;
            try
            {
                Form1.SetWatermark(pdf, "内部资料");
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }

            // Two form feeds split the text into three pieces: one for each page and whatever
            // follows the last one.
            string[] pages = ReportRun.PdfText(pdf).Split('\f');
            Assert.Equal(3, pages.Length);
            // Whitespace is stripped before matching, so text broken across lines or spaced apart
            // still matches, for example "page one" as "pageone".
            Assert.All(pages.Take(2), page => Assert.Contains("内部资料", Regex.Replace(page, @"\s+", "")));
            Assert.Contains("pageone", Regex.Replace(pages[0], @"\s+", ""));
        }
    }
}
