// Stand-in for the Spire.Doc library, which is not to be had here: only the members that
// Report calls. A paragraph is kept as a WordprocessingML w:p.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Spire.Doc.Fields;

namespace Spire.Doc.Documents
{
    public enum BreakType { PageBreak }

    public enum HorizontalAlignment { Center, Right }

    public enum VerticalAlignment { Middle }

    public class Paragraph : DocumentObject
    {
        internal Paragraph(XElement p) : base(p)
        {
        }

        public ParagraphFormat Format
        {
            get { return new ParagraphFormat(Child(Xml, "pPr")); }
        }

        //段落中的文字
        public IEnumerable<TextRange> Items
        {
            get { return Xml.Elements(W + "r").Where(r => r.Element(W + "t") != null).Select(r => new TextRange(r)).ToList(); }
        }

        public TextRange AppendText(string text)
        {
            XElement r = new XElement(W + "r", new XElement(W + "t", new XAttribute(XNamespace.Xml + "space", "preserve"), text));
            Xml.Add(r);
            return new TextRange(r);
        }

        public void AppendBreak(BreakType breakType)
        {
            // breakType is not read, so a page break is always written, while Spire.Doc also
            // writes line and column breaks for those BreakType values.
            Xml.Add(new XElement(W + "r", new XElement(W + "br", new XAttribute(W + "type", "page"))));
        }

        //域在排版前显示 fieldName
        public void AppendField(string fieldName, FieldType fieldType)
        {
            string instr = fieldType == FieldType.FieldPage ? " PAGE " : " NUMPAGES ";
            Xml.Add(new XElement(W + "fldSimple", new XAttribute(W + "instr", instr),
                new XElement(W + "r", new XElement(W + "t", fieldName))));
        }
    }

    public class ParagraphFormat
    {
        private readonly XElement pPr;

        internal ParagraphFormat(XElement pPr)
        {
            this.pPr = pPr;
        }

        public HorizontalAlignment HorizontalAlignment
        {
            set { DocumentObject.Child(pPr, "jc").SetAttributeValue(DocumentObject.W + "val", value.ToString().ToLowerInvariant()); }
        }
    }
}
