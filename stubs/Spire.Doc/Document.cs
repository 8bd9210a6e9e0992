// Stand-in for the Spire.Doc library, which is not to be had here: only the members that
// Report calls. A document is kept as WordprocessingML and saved as a Word package (zip).
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Spire.Doc
{
    public enum FileFormat { Doc }

    public enum FieldType { FieldPage, FieldNumPages }

    /// <summary>A paragraph or table of a body, kept as its XML element.</summary>
    public class DocumentObject
    {
        internal static readonly XNamespace W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
        internal static readonly XNamespace R = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";

        internal readonly XElement Xml;

        internal DocumentObject(XElement xml)
        {
            Xml = xml;
        }

        public DocumentObject Clone()
        {
            return new DocumentObject(new XElement(Xml));
        }

        /// <summary>The child element <paramref name="name"/> of <paramref name="parent"/>, made
        /// where the schema's <paramref name="order"/> puts it when it is not there yet.</summary>
        internal static XElement Child(XElement parent, string name, params string[] order)
        {
            XElement e = parent.Element(W + name);
            if (e == null)
            {
                e = new XElement(W + name);
                int rank = System.Array.IndexOf(order, name);
                XElement before = parent.Elements().LastOrDefault(x => System.Array.IndexOf(order, x.Name.LocalName) < rank);
                if (before == null) parent.AddFirst(e); else before.AddAfterSelf(e);
            }
            return e;
        }

        internal static string Hex(System.Drawing.Color color)
        {
            return color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
        }

        internal static XElement NewParagraph(XElement parent)
        {
            XElement p = new XElement(W + "p");
            parent.Add(p);
            return p;
        }
    }

    public class DocumentObjectCollection : IEnumerable<DocumentObject>
    {
        private readonly XElement owner;

        internal DocumentObjectCollection(XElement owner)
        {
            this.owner = owner;
        }

        public void Add(DocumentObject entity)
        {
            owner.Add(entity.Xml);
        }

        public IEnumerator<DocumentObject> GetEnumerator()
        {
            return owner.Elements().Select(e => new DocumentObject(e)).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Body
    {
        internal readonly XElement Xml = new XElement(DocumentObject.W + "body");

        public DocumentObjectCollection ChildObjects
        {
            get { return new DocumentObjectCollection(Xml); }
        }
    }

    public class HeaderFooter
    {
        internal readonly XElement Xml;

        internal HeaderFooter(string name)
        {
            Xml = new XElement(DocumentObject.W + name, new XAttribute(XNamespace.Xmlns + "w", DocumentObject.W));
        }

        public Documents.Paragraph AddParagraph()
        {
            return new Documents.Paragraph(DocumentObject.NewParagraph(Xml));
        }
    }

    public class HeadersFooters
    {
        public HeaderFooter Header { get; } = new HeaderFooter("hdr");
        public HeaderFooter Footer { get; } = new HeaderFooter("ftr");
    }

    public class Section
    {
        public Body Body { get; } = new Body();

        public HeadersFooters HeadersFooters { get; } = new HeadersFooters();

        public Documents.Paragraph AddParagraph()
        {
            return new Documents.Paragraph(DocumentObject.NewParagraph(Body.Xml));
        }

        public Table AddTable(bool showBorder)
        {
            Table table = new Table(showBorder);
            Body.Xml.Add(table.Xml);
            return table;
        }
    }

    public class Document
    {
        private const string Main = "application/vnd.openxmlformats-officedocument.wordprocessingml.";
        private const string Rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/";

        public List<Section> Sections { get; } = new List<Section>();

        public Document()
        {
        }

        /// <summary>Reads the body of a Word package into one section; its own header, footer
        /// and section properties are not taken.</summary>
        public Document(string fileName)
        {
            Section section = AddSection();
            using (ZipArchive zip = ZipFile.OpenRead(fileName))
            using (Stream s = zip.GetEntry("word/document.xml").Open())
            {
                XElement body = XDocument.Load(s).Root.Element(DocumentObject.W + "body");
                section.Body.Xml.Add(body.Elements().Where(e => e.Name != DocumentObject.W + "sectPr"));
            }
        }

        public Section LastSection
        {
            get { return Sections.LastOrDefault(); }
        }

        public Section AddSection()
        {
            Section section = new Section();
            Sections.Add(section);
            return section;
        }

        /// <summary>
        /// fileFormat is ignored: this stub always writes a zipped WordprocessingML package (the
        /// .docx layout), whereas Spire.Doc writes a binary Word 97-2003 file for FileFormat.Doc.
        /// </summary>
        public void SaveToFile(string fileName, FileFormat fileFormat)
        {
            XNamespace w = DocumentObject.W;
            HeadersFooters hf = LastSection.HeadersFooters;
            XElement sectPr = new XElement(w + "sectPr");
            string types = "<Override PartName=\"/word/document.xml\" ContentType=\"" + Main + "document.main+xml\"/>";
            string rels = "";
            var parts = new Dictionary<string, XElement>();
            foreach (HeaderFooter part in new[] { hf.Header, hf.Footer })
            {
                if (!part.Xml.HasElements) continue;
                string kind = part == hf.Header ? "header" : "footer";
                parts["word/" + kind + "1.xml"] = part.Xml;
                types += "<Override PartName=\"/word/" + kind + "1.xml\" ContentType=\"" + Main + kind + "+xml\"/>";
                rels += "<Relationship Id=\"r" + kind + "\" Type=\"" + Rel + kind + "\" Target=\"" + kind + "1.xml\"/>";
                sectPr.Add(new XElement(w + kind + "Reference", new XAttribute(w + "type", "default"), new XAttribute(DocumentObject.R + "id", "r" + kind)));
            }
            // Page size and margins are fixed here at A4 with 1-inch margins, rather than taken
            // from a section's page setup as Spire.Doc does.
            sectPr.Add(new XElement(w + "pgSz", new XAttribute(w + "w", 11906), new XAttribute(w + "h", 16838)),
                new XElement(w + "pgMar", new XAttribute(w + "top", 1440), new XAttribute(w + "right", 1440), new XAttribute(w + "bottom", 1440),
                    new XAttribute(w + "left", 1440), new XAttribute(w + "header", 720), new XAttribute(w + "footer", 720), new XAttribute(w + "gutter", 0)));
            // All sections are merged into one body under a single sectPr that uses only the last
            // section's header and footer, while Spire.Doc keeps each section with its own
            // headers, footers and page setup.
            XElement body = new XElement(w + "body", Sections.SelectMany(s => s.Body.Xml.Elements()), sectPr);
            parts["word/document.xml"] = new XElement(w + "document", new XAttribute(XNamespace.Xmlns + "w", w),
                new XAttribute(XNamespace.Xmlns + "r", DocumentObject.R), body);
            //每个单元格至少要有一个段落
            foreach (XElement tc in body.Descendants(w + "tc").Where(c => c.Element(w + "p") == null))
            {
                tc.Add(new XElement(w + "p"));
            }
            using (FileStream fs = new FileStream(fileName, FileMode.Create))
            using (ZipArchive zip = new ZipArchive(fs, ZipArchiveMode.Create))
            {
                Write(zip, "[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">"
                    + "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>"
                    + "<Default Extension=\"xml\" ContentType=\"application/xml\"/>" + types + "</Types>");
                Write(zip, "_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                    + "<Relationship Id=\"rId1\" Type=\"" + Rel + "officeDocument\" Target=\"word/document.xml\"/></Relationships>");
                if (rels != "")
                {
                    Write(zip, "word/_rels/document.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" + rels + "</Relationships>");
                }
                foreach (var part in parts)
                {
                    Write(zip, part.Key, part.Value.ToString(SaveOptions.DisableFormatting));
                }
            }
        }

        public void Close()
        {
        }

        private static void Write(ZipArchive zip, string name, string xml)
        {
            using (StreamWriter sw = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false)))
            {
                sw.Write("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" + xml);
            }
        }
    }
}
