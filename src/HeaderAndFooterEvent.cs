/*
 * Builds the PDF report's paragraphs in one shared Chinese font and, as an iText page event, draws
 * a right-aligned header and a "page N of T" footer. Every field is static, so all instances and
 * all callers share the font, the header text, the page-number switch and the total-page template.
 * iText calls OnStartPage, OnEndPage and OnCloseDocument in that order. Each footer places the
 * same empty template, which is filled with the last page number only when the document closes.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Report
{
    /// <summary>
    /// PDF计算书的字体、段落和页眉页脚：右上角 HeaderRight，底部居中 第 N 页 / 共 T 页
    /// </summary>
    public class HeaderAndFooterEvent : PdfPageEventHelper
    {
        //页面大小
        public static Rectangle rect = PageSize.A4;
        //写入总页数的模板
        public static PdfTemplate tpl = null;
        //是否显示页码
        public static bool PAGE_NUMBER = false;
        //右上角页眉文字
        public static string HeaderRight = "";

        //中文字体，不需要机器上的字体文件
        private static BaseFont bf = BaseFont.CreateFont("STSong-Light", "UniGB-UCS2-H", BaseFont.NOT_EMBEDDED);
        private static Font font = new Font(bf, 12, Font.NORMAL, BaseColor.Black);
        //最后加上页脚的页号，即总页数
        private static int lastPage = 0;

        //设置AddParagraph所用的字体
        public static void SetFont(BaseColor color, float size, int style)
        {
            // Replaces the shared font. Paragraphs already built keep the old font; only later
            // AddParagraph calls use the new one.
            font = new Font(bf, size, style, color);
        }

        public static Paragraph AddParagraph(string text)
        {
            return new Paragraph(text, font);
        }

        public static Paragraph AddParagraph(string text, int alignment, float spacingAfter, float spacingBefore, float multipliedLeading)
        {
            Paragraph p = new Paragraph(text, font);
            p.Alignment = alignment;
            p.SpacingAfter = spacingAfter;
            p.SpacingBefore = spacingBefore;
            p.MultipliedLeading = multipliedLeading;
            return p;
        }

        public override void OnStartPage(PdfWriter writer, Document document)
        {
            WriteHeader(writer, document);
        }

        public override void OnEndPage(PdfWriter writer, Document document)
        {
            WriteFooter(writer, document);
        }

        public override void OnCloseDocument(PdfWriter writer, Document document)
        {
            WriteTotalPages(writer, document);
        }

        //页眉：右上角
        public static void WriteHeader(PdfWriter writer, Document document)
        {
            if (string.IsNullOrEmpty(HeaderRight))
            {
                return;
            }
            PdfContentByte cb = writer.DirectContent;
            cb.BeginText();
            cb.SetFontAndSize(bf, 10);
            cb.ShowTextAligned(Element.ALIGN_RIGHT, HeaderRight, document.Right, document.Top + 10, 0);
            cb.EndText();
        }

        //页脚：第 N 页 / 共 在中线左边，总页数模板在中线右边
        public static void WriteFooter(PdfWriter writer, Document document)
        {
            // This is recorded before the switch is checked, so the closing step always knows the
            // final page number.
            lastPage = writer.PageNumber;
            if (!PAGE_NUMBER)
            {
                return;
            }
            // The text ends at the page centre and the template starts there. On A4 (595 pt wide)
            // both meet at x 297.5, 20 pt above the bottom edge, so page 2 of 3 reads 第 2 页 / 共 3
            // 页 once the template is filled.
            float x = document.PageSize.Width / 2;
            PdfContentByte cb = writer.DirectContent;
            cb.BeginText();
            cb.SetFontAndSize(bf, 10);
            cb.ShowTextAligned(Element.ALIGN_RIGHT, "第 " + writer.PageNumber + " 页 / 共 ", x, 20, 0);
            cb.EndText();
            cb.AddTemplate(tpl, x, 20);
        }

        //写入总页数
        public static void WriteTotalPages(PdfWriter writer, Document document)
        {
            if (!PAGE_NUMBER)
            {
                return;
            }
            tpl.BeginText();
            tpl.SetFontAndSize(bf, 10);
            tpl.SetTextMatrix(0, 0);
            // This is written once at close, and it fills every page's footer because each page
            // shows this same template.
            tpl.ShowText(lastPage + " 页");
            tpl.EndText();
        }
    }
}
