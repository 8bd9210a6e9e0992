/*
 * Drives Report the way its caller would. It writes a data file and a template into a fresh temp
 * folder, lists their paths in wjm.dat beside the Form1 assembly, then calls Form1.Pdf or
 * Form1.SpireWord on a Form1 that is never shown. Static header and page-number state is reset
 * first, a timer closes any open MessageBoxForm, and PDFs are read back with pdftotext.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Report;
using Xunit;

//各测试共用 Report.exe 旁边的 wjm.dat，不能并行
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Report.Tests
{
    /// <summary>
    /// 像调用程序那样运行 Report：写数据文件、模板和 wjm.dat，再由 Form1 生成计算书。
    /// </summary>
    static class ReportRun
    {
        /// <summary>数据文件中的一个表：kkkk、行数、列数、标题，然后逐行的单元格（表头行在前）。</summary>
        public static string Table(string title, int rows, int columns, params string[] cells)
        {
            // Every field gets its own CRLF line, with a trailing CRLF so tables can be
            // concatenated. For example, Table("T", 2, 1, "a", "b") gives kkkk, 2, 1, T, a, b, and
            // the row count includes the header row.
            return string.Join("\r\n", new[] { "kkkk", rows.ToString(), columns.ToString(), title }.Concat(cells)) + "\r\n";
        }

        /// <summary>两种材料的管段数据表和一个节点数据表。</summary>
        public static readonly string PipeAndNodeTables = Table("管段数据表", 3, 5,
                "管段", "管长 (m)", "管材", "流量", "坡度",
                "1", "10.500", "钢管", "3.0", "0.002",
                "2", "20.000", "PE管", "4.5", "0.003")
            + Table("节点数据表", 2, 3, "节点", "地面高程", "水压", "J1", "12.250", "30.0");

        /// <summary>表头 管材 前后带空格的两个管段数据表：先是一种材料，再是两种材料。</summary>
        public static readonly string SpacedMaterialHeaderTables = Table("管段数据表", 3, 4,
                "管段", "两端高程差 (m)", " 管材 ", "管长",
                "1", "0.500", "铸铁管", "12.0",
                "2", "1.500", "铸铁管", "8.0")
            + Table("管段数据表", 3, 4, "管段", " 管材 ", "管长", "流量", "3", "钢管", "5.0", "1.0", "4", "PE管", "6.0", "2.0");

        /// <summary>运行 Pdf() 或 SpireWord()，返回计算书所在的目录；计算书名为 calc.pdf 或 calc.doc。</summary>
        public static string Run(bool word, string data, Action<string> writeTemplate)
        {
            string work = Path.Combine(Path.GetTempPath(), "report-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            string ext = word ? "doc" : "pdf";
            File.WriteAllText(Path.Combine(work, "data.dat"), data, Encoding.Default);
            writeTemplate(Path.Combine(work, "template." + ext));
            string exeDir = Path.GetDirectoryName(typeof(Form1).Assembly.Location);
            // The paths are listed in the order data, template, report, with the last two given a
            // .dat extension. Even so, the template is written as template.pdf or .doc, and the
            // report comes back as calc.pdf or calc.doc.
            File.WriteAllLines(Path.Combine(exeDir, "wjm.dat"),
                new[] { Path.Combine(work, "data.dat"), Path.Combine(work, "template.dat"), Path.Combine(work, "calc.dat") }, Encoding.Default);

            //每次运行 Report 都是新进程，页码和页眉从默认值开始
            HeaderAndFooterEvent.PAGE_NUMBER = false;
            HeaderAndFooterEvent.HeaderRight = "";

            Form1main formmain = new Form1main();
            // Both buttons are set, so the choice does not rest on the designer default, where
            // Word is checked.
            formmain.radioButton1.Checked = word;
            formmain.radioButton2.Checked = !word;
            Form1 form1 = new Form1();
            form1.formmain = formmain;

            //这里无法打开文档，程序会弹出消息框等待：由计时器关掉它
            Timer closer = new Timer();
            closer.Interval = 300;
            closer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    f.Close();
                }
            };
            closer.Start();
            try
            {
                if (word)
                {
                    form1.SpireWord();
                }
                else
                {
                    form1.Pdf();
                }
            }
            finally
            {
                // The timer is stopped in finally, so a failing run leaves no timer ticking into
                // the next test.
                closer.Stop();
                closer.Dispose();
            }
            return work;
        }

        /// <summary>用 pdftotext 读出 PDF 的文字，页与页之间是换页符。</summary>
        public static string PdfText(string path, bool layout = false)
        {
            // -layout keeps each table row on one line with its cells spaced apart, which the
            // tests' whitespace patterns need; "-" sends the text to standard output.
            ProcessStartInfo psi = new ProcessStartInfo("pdftotext", (layout ? "-layout " : "") + "\"" + path + "\" -");
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.StandardOutputEncoding = Encoding.UTF8;
            using (Process p = Process.Start(psi))
            {
                // Output is read to the end before waiting, so a full pipe cannot stall pdftotext.
                string text = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
                return text;
            }
        }

        /// <summary>写一个 PDF 模板，每页一行文字。</summary>
        public static void PdfTemplate(string path, params string[] pages)
        {
            iTextSharp.text.Document doc = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4);
            iTextSharp.text.pdf.PdfWriter.GetInstance(doc, new FileStream(path, FileMode.Create));
            doc.Open();
            foreach (string page in pages)
            {
                // iText ignores NewPage on an empty page, so each string fills exactly one page,
                // the first one included.
                doc.NewPage();
                doc.Add(new iTextSharp.text.Paragraph(page));
            }
            doc.Close();
        }
    }
}
