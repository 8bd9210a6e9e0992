// Stand-in for the Spire.Doc library, which is not to be had here: only the members that
// Report calls. A table is kept as a WordprocessingML w:tbl.
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Linq;

namespace Spire.Doc
{
    public class Table : DocumentObject
    {
        //A4 纸减去左右页边距的宽度 (twips)
        private const int TextWidth = 9026;

        public List<TableRow> Rows { get; } = new List<TableRow>();

        internal Table(bool showBorder) : base(new XElement(W + "tbl"))
        {
            XElement tblPr = new XElement(W + "tblPr", new XElement(W + "tblW", new XAttribute(W + "w", 0), new XAttribute(W + "type", "auto")));
            if (showBorder)
            {
                XElement borders = new XElement(W + "tblBorders");
                foreach (string side in new[] { "top", "left", "bottom", "right", "insideH", "insideV" })
                {
                    borders.Add(new XElement(W + side, new XAttribute(W + "val", "single"), new XAttribute(W + "sz", 4),
                        new XAttribute(W + "space", 0), new XAttribute(W + "color", "000000")));
                }
                tblPr.Add(borders);
            }
            Xml.Add(tblPr, new XElement(W + "tblGrid"));
        }

        public void ResetCells(int rowsNum, int columnsNum)
        {
            Xml.Elements(W + "tr").Remove();
            Rows.Clear();
            XElement grid = Xml.Element(W + "tblGrid");
            grid.RemoveNodes();
            for (int j = 0; j < columnsNum; j++)
            {
                grid.Add(new XElement(W + "gridCol", new XAttribute(W + "w", TextWidth / columnsNum)));
            }
            for (int i = 0; i < rowsNum; i++)
            {
                TableRow row = new TableRow(columnsNum);
                Xml.Add(row.Xml);
                Rows.Add(row);
            }
        }
    }

    public class TableRow
    {
        internal readonly XElement Xml = new XElement(DocumentObject.W + "tr", new XElement(DocumentObject.W + "trPr"));

        public List<TableCell> Cells { get; } = new List<TableCell>();

        internal TableRow(int columnsNum)
        {
            for (int j = 0; j < columnsNum; j++)
            {
                TableCell cell = new TableCell();
                Xml.Add(cell.Xml);
                Cells.Add(cell);
            }
        }

        //磅 -> w:trHeight (1/20 磅)
        public float Height
        {
            set { DocumentObject.Child(Xml.Element(DocumentObject.W + "trPr"), "trHeight").SetAttributeValue(DocumentObject.W + "val", (int)(value * 20)); }
        }

        public bool IsHeader
        {
            set
            {
                XElement trPr = Xml.Element(DocumentObject.W + "trPr");
                if (value) DocumentObject.Child(trPr, "tblHeader"); else trPr.Elements(DocumentObject.W + "tblHeader").Remove();
            }
        }
    }

    public class TableCell
    {
        private static readonly string[] Order = { "tcW", "shd", "vAlign" };

        internal readonly XElement Xml = new XElement(DocumentObject.W + "tc", new XElement(DocumentObject.W + "tcPr"));

        public CellFormat CellFormat
        {
            get { return new CellFormat(Xml.Element(DocumentObject.W + "tcPr")); }
        }

        //磅 -> w:tcW (dxa)
        public float Width
        {
            set
            {
                XElement tcW = DocumentObject.Child(Xml.Element(DocumentObject.W + "tcPr"), "tcW", Order);
                tcW.SetAttributeValue(DocumentObject.W + "w", (int)(value * 20));
                tcW.SetAttributeValue(DocumentObject.W + "type", "dxa");
            }
        }

        public Documents.Paragraph AddParagraph()
        {
            return new Documents.Paragraph(DocumentObject.NewParagraph(Xml));
        }

        internal static XElement Prop(XElement tcPr, string name)
        {
            return DocumentObject.Child(tcPr, name, Order);
        }
    }

    public class CellFormat
    {
        private readonly XElement tcPr;

        internal CellFormat(XElement tcPr)
        {
            this.tcPr = tcPr;
        }

        public Documents.VerticalAlignment VerticalAlignment
        {
            // The value is not read and center is always written, while Spire.Doc writes the
            // alignment it is given (top, middle or bottom).
            set { TableCell.Prop(tcPr, "vAlign").SetAttributeValue(DocumentObject.W + "val", "center"); }
        }

        public Color BackColor
        {
            set
            {
                XElement shd = TableCell.Prop(tcPr, "shd");
                shd.SetAttributeValue(DocumentObject.W + "val", "clear");
                shd.SetAttributeValue(DocumentObject.W + "color", "auto");
                shd.SetAttributeValue(DocumentObject.W + "fill", DocumentObject.Hex(value));
            }
        }
    }
}
