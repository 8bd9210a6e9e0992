/*
 * End-to-end tests of the PDF report. Each builds data in the kkkk table format, runs Form1.Pdf
 * through ReportRun with a one-page template, and reads calc.pdf back with pdftotext -layout. They
 * check that numbers lose trailing zeros, that template pages follow the tables, and that each
 * page has the dated header and a "page N of T" footer. They also check how the material column is
 * shown: a single material is named once and its column dropped, while several are replaced by
 * letter codes with a legend.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Report.Tests
{
    public class PdfReportTests
    {
        private static string RunPdf(string data)
        {
            return ReportRun.Run(false, data, t => ReportRun.PdfTemplate(t, "Template appendix page"));
        }

        [Fact]
        public void PdfReportHoldsTablesTemplateHeaderAndPageNumbers()
        {
            string work = RunPdf(ReportRun.PipeAndNodeTables);

            string text = ReportRun.PdfText(Path.Combine(work, "calc.pdf"), true);
            //pdftotext 不保留汉字之间的空格
            string flat = Regex.Replace(text, @"\s+", "");
            // pdftotext ends every page with a form feed, so this counts pages. The tables plus
            // the template page need at least two.
            int pages = text.Count(c => c == '\f');
            Assert.True(pages >= 2, text);
            Assert.Contains("管材数据表", flat);
            Assert.Contains("管段数据表", flat);
            Assert.Contains("节点数据表", flat);
            // Cells print without trailing zeros (10.500 as 10.5, 3.0 as 3), and the material
            // column shows codes that the legend checked below maps to names.
            Assert.Matches(@"1\s+10\.5\s+A\s+3\s+0\.002", text);
            Assert.Matches(@"2\s+20\s+B\s+4\.5\s+0\.003", text);
            Assert.Matches(@"J1\s+12\.25\s+30", text);
            Assert.Matches(@"钢管\s+A", text);
            Assert.Matches(@"PE管\s+B", text);
            Assert.True(text.IndexOf("Template appendix page") > text.IndexOf("J1"), text);
            Assert.Equal(pages, Regex.Matches(flat, "设计计算书" + DateTime.Now.ToString("yyyy-MM-dd")).Count);
            Assert.Contains("第1页/共" + pages + "页", flat);
            Assert.Contains("第" + pages + "页/共" + pages + "页", flat);
            // Only the inputs and calc.pdf remain; the .dat names given for the template and
            // report in wjm.dat never appear as files.
            Assert.Equal(new[] { "calc.pdf", "data.dat", "template.pdf" }, Directory.GetFiles(work).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
        }
    
        [Fact]
        public void SingleMaterialIsStatedOnceAndItsColumnDropped()
        {
            string data = ReportRun.Table("管段数据表", 3, 4,
                "管段", "两端高程差 (m)", "管材", "管长",
                "1", "0.500", "铸铁管", "12.0",
                "2", "1.500", "铸铁管", "8.0");
            string work = RunPdf(data);

            string text = ReportRun.PdfText(Path.Combine(work, "calc.pdf"), true);
            string flat = Regex.Replace(text, @"\s+", "");
            Assert.Contains("管材名称铸铁管作用范围全部管材", flat);
            Assert.Single(Regex.Matches(flat, "铸铁管"));
            Assert.DoesNotContain("管材代码", flat);
            //两端高程差 (m) 显示为 高差 (m)
            Assert.Contains("管段高差(m)管长", flat);
            Assert.DoesNotContain("两端高程差", flat);
            Assert.Matches(@"1\s+0\.5\s+12", text);
            Assert.Matches(@"2\s+1\.5\s+8", text);
        }

        [Fact]
        public void TableCutShortByTheNextMarkerKeepsItsPartRowAndTheNextTable()
        {
            // The first table claims 3 rows, but its last row has only J2 before the next kkkk,
            // which must still start the 管网汇总 table.
            string data = ReportRun.Table("节点数据表", 3, 3, "节点", "地面高程", "水压", "J1", "12.250", "30.0", "J2")
                + ReportRun.Table("管网汇总", 2, 2, "项目", "数值", "总长", "125.50");
            string work = RunPdf(data);

            string text = ReportRun.PdfText(Path.Combine(work, "calc.pdf"), true);
            Assert.Matches(@"J1\s+12\.25\s+30", text);
            Assert.Matches(@"\n\s*J2\s*\n", text);
            Assert.Contains("管网汇总", text);
            Assert.Matches(@"总长\s+125\.5", text);
        }

        [Fact]
        public void TwentyFourMaterialsGetTwentyFourCodesTheLastX()
        {
            var cells = new System.Collections.Generic.List<string> { "管段", "管材", "管长" };
            for (int i = 1; i <= 24; i++)
            {
                cells.AddRange(new[] { i.ToString(), "M" + i.ToString("00"), "1.0" });
            }
            string work = RunPdf(ReportRun.Table("管段数据表", 25, 3, cells.ToArray()));

            string text = ReportRun.PdfText(Path.Combine(work, "calc.pdf"), true);
            // ToDictionary throws on a repeated name, so each material must appear exactly once,
            // followed by one capital letter.
            var codes = Regex.Matches(text, @"(M\d\d)\s+([A-Z])\b").Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
            Assert.Equal(24, codes.Count);
            Assert.Equal("X", codes["M24"]);
            Assert.Equal(24, codes.Values.Distinct().Count());
        }

        [Fact]
        public void MaterialHeaderWithSpacesIsStillTheMaterialColumn()
        {
            string work = RunPdf(ReportRun.SpacedMaterialHeaderTables);

            string text = ReportRun.PdfText(Path.Combine(work, "calc.pdf"), true);
            string flat = Regex.Replace(text, @"\s+", "");
            Assert.Contains("管段高差(m)管长1", flat);
            Assert.Matches(@"\n\s*2\s+1\.5\s+8\s*\n", text);
            // The second table has two materials, so its spaced header becomes 管材代码, and 钢管 in its
            // first row shows as A.
            Assert.Contains("管段管材代码管长流量3A51", flat);
        }
    }
}
