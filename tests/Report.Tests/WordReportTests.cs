/*
 * Builds a minimal one-paragraph Word template as a zip package, passes it to ReportRun.Run, then
 * opens the resulting calc.doc as a zip and inspects its WordprocessingML parts. Text concatenates
 * every w:t under an element, and Tables uses it to flatten each top-level table into row strings.
 * The first test checks paragraph order, page breaks, the three tables, the dated header, the
 * footer page fields and the files left in the work directory. The second checks table layout for
 * input whose material header contains spaces.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Report.Tests
{
    public class WordReportTests
    {
        /// <summary>
        /// All element and attribute names are built as W + local name, for example W + "t" for
        /// w:t.
        /// </summary>
        private static readonly XNamespace W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

        //只有一个段落的 Word 模板
        private static void WordTemplate(string path)
        {
            // Disposing the archive at the end of the using block writes the zip's central
            // directory, so the file is complete before Run reads it; the sectPr page size has
            // width greater than height.
            using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                Entry(zip, "[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">"
                    + "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>"
                    + "<Override PartName=\"/word/document.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml\"/></Types>");
                Entry(zip, "_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                    + "<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"word/document.xml\"/></Relationships>");
                Entry(zip, "word/document.xml", "<w:document xmlns:w=\"" + W + "\"><w:body><w:p><w:r><w:t>Template appendix paragraph</w:t></w:r></w:p>"
                    + "<w:sectPr><w:pgSz w:w=\"16838\" w:h=\"11906\"/></w:sectPr></w:body></w:document>");
            }
        }

        private static void Entry(ZipArchive zip, string name, string xml)
        {
            // In Create mode only one entry can be open for writing at a time, so disposing the
            // writer closes this entry before the next one is created.
            using (StreamWriter sw = new StreamWriter(zip.CreateEntry(name).Open()))
            {
                sw.Write(xml);
            }
        }

        private static XElement Part(ZipArchive zip, string name)
        {
            // GetEntry returns null for a missing part, so a missing part fails the test with an
            // exception here.
            using (Stream s = zip.GetEntry(name).Open())
            {
                return XElement.Load(s);
            }
        }

        private static string Text(XElement e)
        {
            // An element with no w:t gives an empty string.
            return string.Concat(e.Descendants(W + "t").Select(t => t.Value));
        }

        //每个表的各行，行内单元格以 | 分隔
        private static List<string[]> Tables(XElement body)
        {
            // Only direct w:tbl children of body are read; a row with cells "钢管" and "A" becomes
            // "钢管|A".
            return body.Elements(W + "tbl")
                .Select(t => t.Elements(W + "tr").Select(r => string.Join("|", r.Elements(W + "tc").Select(Text))).ToArray()).ToList();
        }

        [Fact]
        public void WordReportHoldsTablesTemplateHeaderAndPageFields()
        {
            string work = ReportRun.Run(true, ReportRun.PipeAndNodeTables, WordTemplate);

            using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(work, "calc.doc")))
            {
                XElement body = Part(zip, "word/document.xml").Element(W + "body");
                // sectPr is excluded so that blocks holds only content and its last item can be
                // compared with the last paragraph.
                var blocks = body.Elements().Where(e => e.Name != W + "sectPr").ToList();
                var paragraphs = blocks.Where(e => e.Name == W + "p").ToList();
                Assert.Equal(new[] { "管 材 数 据 表", "管段数据表", "节点数据表", "Template appendix paragraph" }, paragraphs.Select(Text));
                //第一个表以外，每个表标题前都是分页符
                Assert.Equal(new[] { false, true, true, false }, paragraphs.Select(p => p.Descendants(W + "br").Any(b => (string)b.Attribute(W + "type") == "page")));
                // Reference identity shows that the template paragraph is the final content block,
                // so no table follows it.
                Assert.Same(paragraphs.Last(), blocks.Last());

                var tables = Tables(body);
                // Tables are indexed in document order, and each row array starts with its header
                // row.
                Assert.Equal(new[] { "管材名称|管材代码", "钢管|A", "PE管|B" }, tables[0]);
                Assert.Equal(new[] { "管段|管长 (m)|管材代码|流量|坡度", "1|10.5|A|3|0.002", "2|20|B|4.5|0.003" }, tables[1]);
                Assert.Equal(new[] { "节点|地面高程|水压", "J1|12.25|30" }, tables[2]);

                // The expected header is the fixed title, two spaces, then today's date as
                // yyyy-MM-dd.
                Assert.Equal("设计计算书  " + DateTime.Now.ToString("yyyy-MM-dd"), Text(Part(zip, "word/header1.xml")));
                XElement footer = Part(zip, "word/footer1.xml");
                // The field instructions are compared exactly, including their leading and
                // trailing spaces.
                Assert.Equal(new[] { " PAGE ", " NUMPAGES " }, footer.Descendants(W + "fldSimple").Select(f => (string)f.Attribute(W + "instr")));
            }
            // Ordinal sorting fixes the order, and the equality also requires that no other files
            // remain in the work directory.
            Assert.Equal(new[] { "calc.doc", "data.dat", "template.doc" }, Directory.GetFiles(work).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
        }

        [Fact]
        public void MaterialHeaderWithSpacesIsStillTheMaterialColumn()
        {
            string work = ReportRun.Run(true, ReportRun.SpacedMaterialHeaderTables, WordTemplate);

            using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(work, "calc.doc")))
            {
                var tables = Tables(Part(zip, "word/document.xml").Element(W + "body"));
                // Here the first table has two rows of two cells each, not a header row followed
                // by data rows.
                Assert.Equal(new[] { "管材名称|铸铁管", "作用范围|全部管材" }, tables[0]);
                Assert.Equal(new[] { "管段|高差 (m)|管长", "1|0.5|12", "2|1.5|8" }, tables[1]);
                // Only the third table carries the 管材代码 column, with codes A and B for segments 3
                // and 4.
                Assert.Equal(new[] { "管段|管材代码|管长|流量", "3|A|5|1", "4|B|6|2" }, tables[2]);
            }
        }
    }
}
