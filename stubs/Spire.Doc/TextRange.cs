// Stand-in for the Spire.Doc library, which is not to be had here: only the members that
// Report calls. A text range is kept as a WordprocessingML w:r.
using System.Drawing;
using System.Xml.Linq;

namespace Spire.Doc.Fields
{
    public class TextRange : DocumentObject
    {
        internal TextRange(XElement r) : base(r)
        {
        }

        public CharacterFormat CharacterFormat
        {
            get { return new CharacterFormat(Child(Xml, "rPr")); }
        }
    }

    public class CharacterFormat
    {
        //w:rPr 中元素的先后次序
        private static readonly string[] Order = { "rFonts", "b", "color", "sz" };

        private readonly XElement rPr;

        internal CharacterFormat(XElement rPr)
        {
            this.rPr = rPr;
        }

        //磅 -> w:sz (半磅)
        public float FontSize
        {
            set { Prop("sz").SetAttributeValue(DocumentObject.W + "val", (int)(value * 2)); }
        }

        public string FontName
        {
            set
            {
                XElement fonts = Prop("rFonts");
                foreach (string script in new[] { "ascii", "hAnsi", "eastAsia" })
                {
                    fonts.SetAttributeValue(DocumentObject.W + script, value);
                }
            }
        }

        public Color TextColor
        {
            set { Prop("color").SetAttributeValue(DocumentObject.W + "val", DocumentObject.Hex(value)); }
        }

        public bool Bold
        {
            set
            {
                if (value) Prop("b"); else rPr.Elements(DocumentObject.W + "b").Remove();
            }
        }

        private XElement Prop(string name)
        {
            return DocumentObject.Child(rPr, name, Order);
        }
    }
}
