/*
 * Builds a calculation report as a Word or PDF file from a line-based data file and a template
 * document, showing progress in a small window. Form1_Load picks the format and starts timer1, and
 * the first Tick runs SpireWord or Pdf on the UI thread and then ends the process. Both generators
 * read three paths from wjm.dat beside the executable and work on copies of the data and template
 * files. Each block in the data that opens with a "kkkk" line becomes a titled table, the
 * template's content is appended, and a dated header and page numbers are added. The result is
 * then opened and the copies are deleted. The PDF path shares static state in HeaderAndFooterEvent
 * between the table pass and mergePDFFiles.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Drawing.Printing;
using Spire.Doc;


namespace Report
{
    public partial class Form1 : Form
    {

        public Form1()
        {
            InitializeComponent();
        }
        //判断选择是PDF还是Word
        public Int32 outputFormat;

        /// <summary>
        /// Returns the folder that holds the running assembly. SpireWord and Pdf look for wjm.dat
        /// there, so the current working directory does not matter.
        /// </summary>
        public string GetPathNow()
        {
            // Module 0 of the executing assembly is its manifest module. FullyQualifiedName gives
            // the full path of the file on disk.
            System.Reflection.Module m = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0];
            string v = m.FullyQualifiedName;
            // Cuts the path at the last separator and drops the file name, so "C:\app\Report.exe"
            // becomes "C:\app". A path with no separator makes LastIndexOf return -1, and
            // Substring then throws ArgumentOutOfRangeException.
            v = v.Substring(0, v.LastIndexOf(Path.DirectorySeparatorChar));
            return v;
        }
        /// <summary>
        /// Form1_Load reads radioButton1 of this instance. The chosen format therefore depends on
        /// the state a newly constructed Form1main gives that button.
        /// </summary>
        public Form1main formmain = new Form1main();
        /// <summary>
        /// The output format comes from radioButton1 of formmain: checked gives Word (0),
        /// anything else gives PDF (1).
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            if (formmain.radioButton1.Checked == true)
            {
                outputFormat = 0;

            }
            else
            {
                outputFormat = 1;
            }

            // Generation is moved to the timer's Tick handler so that Load can return and the
            // window can appear first. InitializeComponent sets no Interval, so the Windows Forms
            // default of 100 ms applies. The first Tick does all the work and ends the process, so
            // it never fires a second time.
            timer1.Start();
        }
        //计时器
        private void timer1_Tick(object sender, EventArgs e)
        {

            try
            {
                // 0 is the value Form1_Load sets for Word. Any other value takes the PDF path.
                if (outputFormat == 0)
                {
                    SpireWord();
                }
                else{
                    Pdf();
                }

                //生成完成，进度跳到100%
                progressBar1.Value = 100;
                // These lines run after SpireWord or Pdf returns. That includes the early returns
                // and the paths that showed an error and called Application.Exit, so the bar
                // reaches 100% in those cases too.
                label1.Text = "100%";
                // All the work runs synchronously on the UI thread and no messages are processed
                // in between. The explicit Refresh calls, here and throughout both generators, are
                // what make the label and bar repaint.
                label1.Refresh();
                progressBar1.Refresh();
                // Ends the process with exit code 0 right after the 100% display, so the form is
                // never closed in the usual way.
                System.Environment.Exit(0);
                if(formmain != null)
                {
                    formmain.Dispose();
                }
                               
            }
            catch
            {
                // Any exception that escapes the generators or the final display also ends the
                // process with code 0. A caller checking the exit code cannot tell success from
                // failure.
                System.Environment.Exit(0);
            }


        }
        /// <summary>
        /// /Spire计算书
        /// </summary>
        public void SpireWord()
        {
            //数据文件名
            string Wjm = null;
            //模板文件名
            string pzwjm = null;
            //计算书名字
            string filejsname = null;
            // jsname will hold the path of the working copy of the data file and pddm the working
            // copy of the template. Both are derived from the output file name, so they sit in the
            // output folder.
            string jsname = null;
            string pddm = null;
            //判断是否已输出管材数据表
            int pipeTableDone = 0;
            ////函数开始时进度显示
            //进度演示
            //初始化
            int progress = 0;

            // The bar runs from 0 to 100 and later steps assign fixed values. The label text is
            // set separately and often trails the bar value, for example bar 3 with "1%".
            progressBar1.Minimum = 0;

            progressBar1.Maximum = 100;

            progressBar1.Value = 1;

            label1.Text = "0%";

            //已输出的表格标题数
            int titleCount = 0;

            //读取jj路径
            try
            {
                // wjm.dat must sit in the folder returned by GetPathNow. Its first three lines
                // are, in order, the data file path, the template path and the output path.
                if (File.Exists(GetPathNow() + "\\wjm.dat") == true)
                {
                    // Encoding.Default is the system's ANSI code page, so the paths in wjm.dat
                    // must be written in that encoding.
                    StreamReader srd = new StreamReader(GetPathNow() + "\\wjm.dat", Encoding.Default, false);


                    // If wjm.dat has fewer than three lines, ReadLine returns null and Trim
                    // throws. The catch below then shows the message and ends the process.
                    Wjm = srd.ReadLine().Trim();
                    pzwjm = srd.ReadLine().Trim();
                    if (!string.IsNullOrEmpty(pzwjm))
                    {
                        // Replaces the last three characters with "doc" whatever they were, so
                        // "D:\tpl\base.xyz" becomes "D:\tpl\base.doc". The Word template is
                        // expected beside the file named in wjm.dat with that extension.
                        pzwjm = pzwjm.Substring(0, pzwjm.Length - 3) + "doc";
                    }
                    filejsname = srd.ReadLine().Trim();
                    if (!string.IsNullOrEmpty(filejsname))
                    {
                        // Same replacement for the output name, so "D:\out\calc.pdf" becomes
                        // "D:\out\calc.doc". An empty third line skips this, and the Substring
                        // calls below then throw because Length - 4 is negative.
                        filejsname = filejsname.Substring(0, filejsname.Length - 3) + "doc";
                    }                   
                    srd.Close();
                    // Drops the ".doc" suffix and appends the marker text. "D:\out\calc.doc" gives
                    // jsname "D:\out\calcjj.dat" and pddm "D:\out\calchb.doc".
                    jsname = filejsname.Substring(0, filejsname.Length - 4) + "jj.dat";
                    pddm = filejsname.Substring(0, filejsname.Length - 4) + "hb.doc";
                    // Both copies overwrite any earlier file of the same name. Everything later
                    // reads only these copies, and the success path deletes them at the end.
                    System.IO.File.Copy(pzwjm, pddm, true);
                    System.IO.File.Copy(Wjm, jsname, true);
                }
                else
                {
                    // With no wjm.dat the process ends at once with code 0, without showing any
                    // message.
                    timer1.Stop();
                    progressBar1.Value = 0;
                    label1.Text = "0%";
                    System.Environment.Exit(0);
                    return;                 
                }

            }
            catch (System.Exception ex)
            {
                // Missing files, bad paths and too-short wjm.dat content all land here. The
                // exception text is shown in a message box, and then Environment.Exit ends the
                // process.
                timer1.Stop();
                progressBar1.Value = 0;
                label1.Text = "0%";
                MessageBox.Show(ex.Message);
                System.Environment.Exit(0);
                Process[] wordProcesses = Process.GetProcessesByName("WINWORD");
                foreach (Process wordProcess in wordProcesses)
                {
                    wordProcess.Kill();
                }
                return;
            }
            

            

            // The three values are checked only after they have already been used for the copies
            // above. If any is empty, the method returns with the timer stopped and the bar reset.
            if (!String.IsNullOrEmpty(Wjm) && !String.IsNullOrEmpty(pzwjm) && !String.IsNullOrEmpty(filejsname))
            {
                
            }
            else
            {
                
                timer1.Stop();
                progressBar1.Value = 0;
                label1.Text = "0%";
                
                return;
            }

            // From here on, failures show their message and call Application.Exit. Control then
            // returns to timer1_Tick, which ends the process.
            try
            {

                //暂时生成内容文件路径
                string path1 = filejsname.Substring(0, filejsname.Length - 4) + "zw1ab.doc";

                //最终生成文件路径
                string path2 = filejsname.Substring(0, filejsname.Length - 4) + ".doc";

                // path1 holds the generated tables before merging, e.g. "D:\out\calczw1ab.doc". A
                // leftover from an earlier run is removed first.
                if (System.IO.File.Exists(path1))
                {
                    System.IO.File.Delete(path1);
                }

                progressBar1.Value = 3;
                label1.Text = "1%";

                // A new document with one section and one empty paragraph. The first table title
                // is written into this paragraph because no page break comes before the first
                // title.
                Spire.Doc.Document doc = new Spire.Doc.Document();
                Spire.Doc.Section sectiond = doc.AddSection();
                Spire.Doc.Documents.Paragraph paragraphd = sectiond.AddParagraph();

                progressBar1.Value = 5;
                label1.Text = "3%";
                label1.Refresh();
                progressBar1.Refresh();
                
               

                progressBar1.Value = 10;
                label1.Text = "5%";
                label1.Refresh();
                progressBar1.Refresh();

                progressBar1.Value = 15;
                label1.Text = "10%";
                label1.Refresh();
                progressBar1.Refresh();

                // Reads the working copy with the ANSI code page, the same as wjm.dat.
                StreamReader srh = new StreamReader(jsname, Encoding.Default);
                string line = "";
                string progressText = "10%";
                progress = 15;
                Spire.Doc.Table tabled1 = null;
                // Peek returns -1 at the end of the stream, which ends the loop. Lines outside a
                // "kkkk" block are read and dropped, and each one only moves the progress counter.
                while (srh.Peek() > 0)
                {

                    //获取kkkk
                    if (line != "kkkk")
                    {
                        // When a table ended because it met the next "kkkk" line, line already
                        // holds that marker. Reading here would skip the next table's header, so
                        // the read is skipped.
                        line = srh.ReadLine();
                    }
                    //下面是为了进度条的值每秒都变化的
                    if (progress != 95)
                    {
                        // progress starts at 15 and rises by one per outer pass until it reaches 95,
                        // so the bar moves per line read at this level, not by real progress. The
                        // label shows the value before the increment: the first pass shows 15%
                        // while the bar is set to 16.
                        progressText = progress.ToString() + "%";
                        progress = progress + 1;
                    }
                    // A block has this layout: "kkkk", the row count, the column count, the title,
                    // then rows × columns cells, one per line, row by row. The first row of cells
                    // holds the column headers.
                    if (line == "kkkk")
                    {
                        // Clearing the marker makes the next outer pass read a fresh line, unless
                        // the table below stops early at another "kkkk" and sets line again.
                        line = "";
                        //获取行和列
                        int rows = (int)Math.Floor(Double.Parse(srh.ReadLine()));
                        // Counts are parsed as doubles and floored, so "12" or "12.0" give 12 and
                        // "3.7" gives 3. The row count includes the header row. A non-numeric
                        // count throws and ends generation through the outer catch.
                        int columns = (int)Math.Floor(Double.Parse(srh.ReadLine()));
                        // The title decides the layout. Pipe-segment tables are matched in both
                        // spaced and unspaced spellings, and every other title goes to the
                        // long-table branch.
                        string str = srh.ReadLine();

                        // An empty array means no explicit column widths. Only the 10- and
                        // 13-column pipe-segment layouts and the 9-column equivalent-length layout
                        // fill it.
                        float[] wd = { };

                        #region//输出
                        //输出word表格
                        //表格类型判断
                        if (str.Equals("管段数据表")||str.Equals("管 段 数 据 表"))
                        {
                            //高差、间距、设计流量、管长、管径、上游管径、管材、管内底高程1、管内底高程2、地面高程1、地面高程2、标高1、标高2、当量管长             
                            if (columns == 10)
                            {
                                // One width per column, with cell Width values given in points.
                                // The arrays are indexed by column number, so their lengths must
                                // match the column counts checked here.
                                wd = new float[] { 30, 30, 30, 50, 50, 50, 55, 55, 70, 70 };
                            }
                            else if (columns == 13)
                            {
                                wd = new float[] { 23, 21, 21, 45, 45, 45, 45, 35, 45, 45, 35, 55, 55 };

                            }

                            // Unlike the long-table branch, pipe-segment tables are first
                            // buffered: bt holds the header texts and dt the data rows. This lets
                            // the material column be inspected before anything is written.
                            List<string> bt = new List<string>();
                            DataTable dt = new DataTable();

                            //添加列
                            for (int i = 0; i < columns; i++)
                            {
                                // Columns are named "0", "1", … and are addressed by index below.
                                dt.Columns.Add(i.ToString());
                            }

                            //print 表头

                            for (int i = 1; i <= rows; i++)
                            {
                                // A new row is built for every i, including the header pass. The
                                // header row is never added to dt.
                                DataRow row = dt.NewRow();

                                for (int j = 1; j <= columns; j++)
                                {
                                    // If the stream ends partway through a table, the cells not
                                    // yet read stay DBNull and print as empty text.
                                    if (srh.Peek() > 0)
                                    {
                                        string strd = srh.ReadLine();
                                        try
                                        {
                                            // Cells that parse as numbers are rewritten in their
                                            // default form. Under a culture with '.' as the
                                            // decimal separator, "2.500" becomes "2.5" and "007"
                                            // becomes "7". Text that does not parse is kept
                                            // unchanged.
                                            double e1 = double.Parse(strd);
                                            strd = e1.ToString();
                                        }
                                        catch
                                        {
                                        }
                                        // A "kkkk" inside the expected cells means the next table
                                        // starts early. Saving it in line hands it back to the
                                        // outer loop, and setting both counters past their limits
                                        // ends the two for loops.
                                        if (strd == "kkkk")
                                        {
                                            line = strd;
                                            j = columns + 1;
                                            i = rows + 1;
                                            break;
                                        }
                                        // Row 1 goes into the header list. Later rows go into the
                                        // DataRow at index j - 1.
                                        if (i == 1)
                                        {
                                            bt.Add(strd);
                                        }
                                        else
                                        {
                                            row[j - 1] = strd;
                                        }
                                    }

                                }
                                // After an early stop, i equals rows + 1 here, so the partly
                                // filled row is still added. When the marker appears in the header
                                // row itself, an empty data row is added.
                                if (i != 1)
                                {
                                    dt.Rows.Add(row);
                                }
                            }


                            // Shortens this one header text wherever it appears. The match uses
                            // trimmed text, but the replacement has no padding.
                            for (int i = 0; i < bt.Count; i++)
                            {

                                if (bt[i].Trim().Equals("两端高程差 (m)"))
                                {

                                    bt[i] = "高差 (m)";
                                }
                            }
                            // The material column gets special treatment: its distinct values
                            // decide whether a separate material table is emitted and whether the
                            // column is dropped or coded.
                            if (bt.Exists(t => t.Trim().Equals("管材")))
                            {
                                // FindIndex returns the first header equal to "管材" after trimming.
                                // Only that column is treated as the material column.
                                int materialColumn = bt.FindIndex(t => t.Trim().Equals("管材"));

                                List<string> materials = new List<string>();
                                foreach (DataRow dr in dt.Rows)
                                {
                                    // Unset DataRow fields hold DBNull, not null, and
                                    // DBNull.ToString() returns "". Empty material cells are
                                    // therefore left out of the list.
                                    string material = dr[materialColumn] == null ? "" : dr[materialColumn].ToString();
                                    if (!string.IsNullOrEmpty(material))
                                    {
                                        materials.Add(material);
                                    }
                                }
                                materials = materials.Distinct().ToList();
                                // With a single material the segment table drops the material
                                // column. The material is named once in a small table that states
                                // it applies to all pipes.
                                if (materials.Count == 1)
                                {
                                    // pipeTableDone makes sure at most one material table is
                                    // written per report, ahead of the first pipe-segment table
                                    // that has a material column.
                                    if (pipeTableDone == 0)
                                    {

                                        pipeTableDone = 1; //说明在管段数据表输出了统一管材的数据表
                                        // After the first title, paragraphd points into the last
                                        // table cell written. Each later title therefore gets a
                                        // new section paragraph that starts with a page break,
                                        // which also puts each table after the first on a new
                                        // page.
                                        if (titleCount != 0)
                                        {
                                            paragraphd = sectiond.AddParagraph();
                                            paragraphd.AppendBreak(Spire.Doc.Documents.BreakType.PageBreak);
                                        }
                                        paragraphd.AppendText("管 材 数 据 表");


                                        titleCount = titleCount + 1;
                                        // Sets 12-point "等线" on every text range in the title
                                        // paragraph. When no page break was added, the first
                                        // title's paragraph also holds only its own text.
                                        foreach (object i in paragraphd.Items)
                                        {
                                            if (i is Spire.Doc.Fields.TextRange)
                                            {
                                                (i as Spire.Doc.Fields.TextRange).CharacterFormat.FontSize = 12;
                                                (i as Spire.Doc.Fields.TextRange).CharacterFormat.FontName = "等线";
                                            }
                                        }
                                        // AddTable(true) creates the table with borders shown.
                                        tabled1 = sectiond.AddTable(true);
                                        // A fixed 2 × 2 layout: material name in the first row and
                                        // scope in the second, with labels in column 0.
                                        tabled1.ResetCells(2, 2);


                                        for (int i = 0; i < 2; i++)
                                        {


                                            tabled1.Rows[i].Height = 13;

                                            for (int j = 0; j < 2; j++)
                                            {


                                                String s2 = "";

                                                if (i == 0 && j == 0)
                                                {
                                                    s2 = "管材名称";
                                                }
                                                if (i == 0 && j == 1)
                                                {
                                                    // materials[0] is the only entry, because this
                                                    // branch runs only when the distinct count is 1.
                                                    s2 = materials[0];
                                                }
                                                if (i == 1 && j == 0)
                                                {
                                                    s2 = "作用范围";
                                                }
                                                if (i == 1 && j == 1)
                                                {
                                                    s2 = "全部管材";
                                                }

                                                // Every cell gets a new paragraph. paragraphd is
                                                // reassigned to it, which is why later titles depend
                                                // on the titleCount check to get back to the
                                                // section.
                                                paragraphd = tabled1.Rows[i].Cells[j].AddParagraph();
                                                var tr = paragraphd.AppendText(s2);
                                                tr.CharacterFormat.FontSize = 12;
                                                tabled1.Rows[i].Cells[j].CellFormat.VerticalAlignment = Spire.Doc.Documents.VerticalAlignment.Middle;
                                                paragraphd.Format.HorizontalAlignment = Spire.Doc.Documents.HorizontalAlignment.Center;
                                                tr.CharacterFormat.FontName = "等线";
                                            }
                                        }

                                    }

                                    // The segment table title follows the material table, or
                                    // stands alone when that table was already written earlier.
                                    if (titleCount != 0)
                                    {
                                        paragraphd = sectiond.AddParagraph();
                                        paragraphd.AppendBreak(Spire.Doc.Documents.BreakType.PageBreak);
                                    }
                                    paragraphd.AppendText(str);

                                    titleCount = titleCount + 1;
                                    foreach (object i in paragraphd.Items)
                                    {
                                        if (i is Spire.Doc.Fields.TextRange)
                                        {
                                            (i as Spire.Doc.Fields.TextRange).CharacterFormat.FontSize = 12;
                                            (i as Spire.Doc.Fields.TextRange).CharacterFormat.FontName = "等线";
                                        }
                                    }
                                    tabled1 = sectiond.AddTable(true);
                                    // One column fewer because the material column is dropped. The
                                    // row count is the declared one, so rows not filled after an
                                    // early stop stay as empty rows.
                                    tabled1.ResetCells(rows, columns-1);






                                    #region//写数据(表头和内容)

                                    //表格数除去不适合用该表格显示的

                                    int lieshd = 0;
                                    //添加表头数据
                                    for (int i = 0; i < bt.Count; i++)
                                    {
                                        if (bt[i].Trim().Equals("管材"))
                                        {

                                        }
                                        else
                                        {

                                            tabled1.Rows[0].Height = 13;
                                            // lieshd is the target column in the compacted table.
                                            // It advances only for headers that are kept, so
                                            // headers after the material column move one cell to
                                            // the left.
                                            paragraphd = tabled1.Rows[0].Cells[lieshd].AddParagraph();
                                            var tr = paragraphd.AppendText(bt[i]);
                                            tr.CharacterFormat.FontSize = 12;
                                            tabled1.Rows[0].Cells[lieshd].CellFormat.VerticalAlignment = Spire.Doc.Documents.VerticalAlignment.Middle;
                                            paragraphd.Format.HorizontalAlignment = Spire.Doc.Documents.HorizontalAlignment.Center;
                                            tr.CharacterFormat.FontName = "等线";
                                            // Two-column tables get plain headers. Wider ones get
                                            // a gray header row with white bold text, and IsHeader
                                            // makes that row repeat on each page.
                                            if (columns - 1 != 2)
                                            {

                                                tabled1.Rows[0].Cells[lieshd].CellFormat.BackColor = System.Drawing.Color.Gray;

                                                tr.CharacterFormat.TextColor = System.Drawing.Color.White;
                                                tr.CharacterFormat.Bold = true;
                                                tabled1.Rows[0].IsHeader = true;
                                            }
                                            lieshd = lieshd + 1;

                                        }
                                    }


                                    //添加表数据
                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {
                                        lieshd = 0;
                                        // Data row i sits in table row i + 1 because table row 0
                                        // holds the headers.
                                        tabled1.Rows[i+1].Height = 13;
                                        for (int j = 0; j < dt.Columns.Count; j++)
                                        {
                                            // Skips the material cell and closes the gap. With 13
                                            // columns and materialColumn 6, source columns 7 to 12
                                            // land in cells 6 to 11.
                                            if (j!= materialColumn)
                                            {
                                                string s = dt.Rows[i][j] == null ? "" : dt.Rows[i][j].ToString();

                                                paragraphd = tabled1.Rows[i+1].Cells[lieshd].AddParagraph();
                                                var tr = paragraphd.AppendText(s);
                                                tr.CharacterFormat.FontSize = 12;
                                                tabled1.Rows[i+1].Cells[lieshd].CellFormat.VerticalAlignment = Spire.Doc.Documents.VerticalAlignment.Middle;
                                                paragraphd.Format.HorizontalAlignment = Spire.Doc.Documents.HorizontalAlignment.Center;
                                                tr.CharacterFormat.FontName = "等线";
                                                lieshd = lieshd + 1;
                                            }

                                        }
                                    }
                                    #endregion
                                }
                                else
                                {
                                    //管材代码
                                    string[] gcdms = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
                                    // Maps each distinct material to one letter in list order:
                                    // ["PE", "PVC"] gives PE→A and PVC→B. Distinct keeps Add from
                                    // throwing on duplicates. A 27th material runs past gcdms and
                                    // throws IndexOutOfRangeException, which ends generation
                                    // through the outer catch.
                                    Dictionary<string, string> gcdm = new Dictionary<string, string>();
                                    for (int i = 0; i < materials.Count; i++)
                                    {
                                        gcdm.Add(materials[i], gcdms[i]);
                                    }
                                    // The material table is written only before the first
                                    // pipe-segment table. Later tables use their own letter
                                    // mapping without listing it again.
                                    if (pipeTableDone == 0)
                                    {
                                        pipeTableDone = 1;
                                        if (titleCount != 0)
                                        {
                                            paragraphd = sectiond.AddParagraph();
                                            paragraphd.AppendBreak(Spire.Doc.Documents.BreakType.PageBreak);
                                        }
                                        paragraphd.AppendText("管 材 数 据 表");

                                        titleCount = titleCount + 1;
                                        foreach (object i in paragraphd.Items)
                                        {
                                            if (i is Spire.Doc.Fields.TextRange)
                                            {
                                                (i as Spire.Doc.Fields.TextRange).CharacterFormat.FontSize = 12;
                                                (i as Spire.Doc.Fields.TextRange).CharacterFormat.FontName = "等线";
                                            }
                                        }
                                        tabled1 = sectiond.AddTable(true);
                                        // One header row plus one row per material. If the
                                        // material column has no values, only the header row is
                                        // created.
                                        tabled1.ResetCells(1 + materials.Count, 2);

                                        tabled1.Rows[0].Height = 13;
                                        for (int j = 0; j < 2; j++)
                                        {
                                            String s2 = "";
                                            if (j == 0)
                                            {
                                                s2 = "管材名称";
                                            }
                                            else
                                            {
                                                s2 = "管材代码";
                                            }

                                            paragraphd = tabled1.Rows[0].Cells[j].AddParagraph();
                                            var tr = paragraphd.AppendText(s2);
                                            tr.CharacterFormat.FontSize = 12;
                                            tabled1.Rows[0].Cells[j].CellFormat.VerticalAlignment = Spire.Doc.Documents.VerticalAlignment.Middle;
                                            paragraphd.Format.HorizontalAlignment = Spire.Doc.Documents.HorizontalAlignment.Center;
                                            tr.CharacterFormat.FontName = "等线";
                                            tabled1.Rows[0].Cells[j].CellFormat.BackColor = System.Drawing.Color.Gray;
                                            tr.CharacterFormat.TextColor = System.Drawing.Color.White;
                                            tr.CharacterFormat.Bold = true;
                                            tabled1.Rows[0].IsHeader = true;
                                        }

                                        int hang = 1;
                                        // Rows are filled in the order the dictionary enumerates
                                        // its entries, with one material per row from row 1.
                                        foreach (KeyValuePair<string, string> kv in gcdm)
                                        {
                                            string s2 = kv.Key;
                                            paragraphd = tabled1.Rows[hang].Cells[0].AddParagraph();
                                            var tr = paragraphd.AppendText(s2);
                                            tr.CharacterFormat.FontSize = 12;
                                            tabled1.Rows[hang].Cells[0].CellFormat.VerticalAlignment = Spire.Doc.Documents.VerticalAlignment.Middle;
                                            paragraphd.Format.HorizontalAlignment = Spire.Doc.Documents.HorizontalAlignment.Center;
                                            tr.CharacterFormat.FontName = "等线";

                                            s2 = kv.Value;
                                            paragraphd = tabled1.Rows[hang].Cells[1].AddParagraph();
                                            tr = paragraphd.AppendText(s2);
                                            tr.CharacterFormat.FontSize = 12;
                                            tabled1.Rows[hang].Cells[1].CellFormat.VerticalAlignment = Spire.Doc.Documents.VerticalAlignment.Middle;
                                            paragraphd.Format.HorizontalAlignment = Spire.Doc.Documents.HorizontalAlignment.Center;
                                            tr.CharacterFormat.FontName = "等线";
                                            hang = hang + 1;
                                        }
                                    }

                                    if (titleCount != 0)
                                    {
                                        paragraphd = sectiond.AddParagraph();
                                        paragraphd.AppendBreak(Spire.Doc.Documents.BreakType.PageBreak);
                                    }
                                    paragraphd.AppendText(str);

                                    titleCount = titleCount + 1;
                                    foreach (object i in paragraphd.Items)
                                    {
                                        if (i is Spire.Doc.Fields.TextRange)
                                        {
                                            (i as Spire.Doc.Fields.TextRange).CharacterFormat.FontSize = 12;
                                            (i as Spire.Doc.Fields.TextRange).CharacterFormat.FontName = "等线";
                                        }
                                    }
                                    tabled1 = sectiond.AddTable(true);
                                    // The full column count is kept here because the material
                                    // column stays and shows codes instead of names.
                                    tabled1.ResetCells(rows, columns);

                                    #region//写数据(表头和内容)
                                    //添加表头数据，管材列显示管材代码
                                    for (int i = 0; i < bt.Count; i++)
                                    {
                                        // Widths apply only when wd was filled. That happens only
                                        // for 10 or 13 columns, so wd[i] lines up with the cell
                                        // index.
                                        if (wd.Length > 0)
                                        {
                                            tabled1.Rows[0].Cells[i].Width = wd[i];
                                        }
                                        tabled1.Rows[0].Height = 13;
                                        paragraphd = tabled1.Rows[0].Cells[i].AddParagraph();
                                        string btm = bt[i];
                                        // Only the material header is renamed, so the reader sees
                                        // that the column holds codes.
                                        if (bt[i].Trim().Equals("管材"))
                                        {
                                            btm = "管材代码";
                                        }
                                        var tr = paragraphd.AppendText(btm);
                                        tr.CharacterFormat.FontSize = 12;
                                        tabled1.Rows[0].Cells[i].CellFormat.VerticalAlignment = Spire.Doc.Documents.VerticalAlignment.Middle;
                                        paragraphd.Format.HorizontalAlignment = Spire.Doc.Documents.HorizontalAlignment.Center;
                                        tr.CharacterFormat.FontName = "等线";
                                        if (columns != 2)
                                        {
                                            tabled1.Rows[0].Cells[i].CellFormat.BackColor = System.Drawing.Color.Gray;
                                            tr.CharacterFormat.TextColor = System.Drawing.Color.White;
                                            tr.CharacterFormat.Bold = true;
                                            tabled1.Rows[0].IsHeader = true;
                                        }
                                    }

                                    //添加表数据
                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {
                                        tabled1.Rows[i + 1].Height = 13;
                                        for (int j = 0; j < dt.Columns.Count; j++)
                                        {
                                            if (wd.Length > 0)
                                            {
                                                tabled1.Rows[i + 1].Cells[j].Width = wd[j];
                                            }
                                            string s = dt.Rows[i][j] == null ? "" : dt.Rows[i][j].ToString();
                                            // Replaces the material name with its letter. Empty
                                            // cells stay empty. Every non-empty value was added to
                                            // gcdm above, so the lookup finds a key.
                                            if (j == materialColumn && !string.IsNullOrEmpty(s))
                                            {
                                                s = gcdm[s];
                                            }

                                            paragraphd = tabled1.Rows[i + 1].Cells[j].AddParagraph();
                                            var tr = paragraphd.AppendText(s);
                                            tr.CharacterFormat.FontSize = 12;
                                            tabled1.Rows[i + 1].Cells[j].CellFormat.VerticalAlignment = Spire.Doc.Documents.VerticalAlignment.Middle;
                                            paragraphd.Format.HorizontalAlignment = Spire.Doc.Documents.HorizontalAlignment.Center;
                                            tr.CharacterFormat.FontName = "等线";
                                        }
                                    }
                                    #endregion
                                }
                            }
                            else
                            {
                                // No material column, so the table is written exactly as read.
                                if (titleCount != 0)
                                {
                                    paragraphd = sectiond.AddParagraph();
                                    paragraphd.AppendBreak(Spire.Doc.Documents.BreakType.PageBreak);
                                }
                                paragraphd.AppendText(str);

                                titleCount = titleCount + 1;
                                foreach (object i in paragraphd.Items)
                                {
                                    if (i is Spire.Doc.Fields.TextRange)
                                    {
                                        (i as Spire.Doc.Fields.TextRange).CharacterFormat.FontSize = 12;
                                        (i as Spire.Doc.Fields.TextRange).CharacterFormat.FontName = "等线";
                                    }
                                }
                                tabled1 = sectiond.AddTable(true);
                                tabled1.ResetCells(rows, columns);

                                #region//写数据(表头和内容)
                                //添加表头数据
                                for (int i = 0; i < columns; i++)
                                {
                                    if (wd.Length > 0)
                                    {
                                        tabled1.Rows[0].Cells[i].Width = wd[i];
                                    }
                                    tabled1.Rows[0].Height = 13;
                                    paragraphd = tabled1.Rows[0].Cells[i].AddParagraph();
                                    // Headers are taken from bt by position. If the header row was
                                    // cut short by an early "kkkk", bt has fewer than columns
                                    // entries and the lookup throws.
                                    var tr = paragraphd.AppendText(bt[i]);
                                    tr.CharacterFormat.FontSize = 12;
                                    tabled1.Rows[0].Cells[i].CellFormat.VerticalAlignment = Spire.Doc.Documents.VerticalAlignment.Middle;
                                    paragraphd.Format.HorizontalAlignment = Spire.Doc.Documents.HorizontalAlignment.Center;
                                    tr.CharacterFormat.FontName = "等线";
                                    if (columns != 2)
                                    {
                                        tabled1.Rows[0].Cells[i].CellFormat.BackColor = System.Drawing.Color.Gray;
                                        tr.CharacterFormat.TextColor = System.Drawing.Color.White;
                                        tr.CharacterFormat.Bold = true;
                                        tabled1.Rows[0].IsHeader = true;
                                    }
                                }

                                //添加表数据
                                for (int i = 0; i < dt.Rows.Count; i++)
                                {
                                    tabled1.Rows[i + 1].Height = 13;
                                    for (int j = 0; j < dt.Columns.Count; j++)
                                    {
                                        if (wd.Length > 0)
                                        {
                                            tabled1.Rows[i + 1].Cells[j].Width = wd[j];
                                        }
                                        string s = dt.Rows[i][j] == null ? "" : dt.Rows[i][j].ToString();

                                        paragraphd = tabled1.Rows[i + 1].Cells[j].AddParagraph();
                                        var tr = paragraphd.AppendText(s);
                                        tr.CharacterFormat.FontSize = 12;
                                        tabled1.Rows[i + 1].Cells[j].CellFormat.VerticalAlignment = Spire.Doc.Documents.VerticalAlignment.Middle;
                                        paragraphd.Format.HorizontalAlignment = Spire.Doc.Documents.HorizontalAlignment.Center;
                                        tr.CharacterFormat.FontName = "等线";
                                    }
                                }
                                #endregion
                            }
                        }
                        #region//长表格              
                        else
                        {
                            //管径、管长、管材、上游管径、当量管长、高差、两端地面高差、两端标高差、管内底高程1、管内底高程2、地面高程1、地面高程2、标高1、标高2
                            if (titleCount != 0)
                            {
                                // Long tables are not buffered. Each cell is read from the stream
                                // and written straight into the table, with row 1 styled as the
                                // header.
                                paragraphd = sectiond.AddParagraph();
                                paragraphd.AppendBreak(Spire.Doc.Documents.BreakType.PageBreak);
                            }
                            paragraphd.AppendText(str);

                            titleCount = titleCount + 1;
                            foreach (object i in paragraphd.Items)
                            {
                                if (i is Spire.Doc.Fields.TextRange)
                                {
                                    (i as Spire.Doc.Fields.TextRange).CharacterFormat.FontSize = 12;
                                    (i as Spire.Doc.Fields.TextRange).CharacterFormat.FontName = "等线";
                                }
                            }
                            tabled1 = sectiond.AddTable(true);
                            // The table is sized from the declared counts before any cell is read.
                            // An early marker leaves the remaining cells empty.
                            tabled1.ResetCells(rows, columns);


                            // Only the 9-column equivalent-length table gets fixed widths. Other
                            // long tables keep the default layout.
                            if (str.Equals("当量管长")||str.Equals("当 量 管 长"))
                            {
                                if (columns == 9)
                                {
                                    wd = new float[] { 35, 30, 100, 30, 100, 30, 100, 43, 43 };
                                }
                            }


                            #region//写数据(表头和内容)
                            for (int i = 1; i <= rows; i++)
                            {
                                tabled1.Rows[i - 1].Height = 13;

                                for (int j = 1; j <= columns; j++)
                                {

                                    if (wd.Length > 0)
                                    {
                                        // Widths are set on each cell, including cells left empty
                                        // after an early stop.
                                        tabled1.Rows[i - 1].Cells[j - 1].Width = wd[j - 1];
                                    }
                                    if (srh.Peek() > 0)
                                    {
                                        string strs = srh.ReadLine();
                                        try
                                        {
                                            double e1 = double.Parse(strs);
                                            strs = e1.ToString();
                                        }
                                        catch
                                        {

                                        }
                                        // Same early-stop handling as in the pipe-segment branch:
                                        // the marker goes back to the outer loop and both loops
                                        // end.
                                        if (strs == "kkkk")
                                        {
                                            line = strs;
                                            j = columns + 1;
                                            i = rows + 1;
                                            break;
                                        }
                                        // A cell containing ".dat" is cut to its last
                                        // backslash-separated part, so "D:\data\run1.dat" prints
                                        // as "run1.dat".
                                        if (strs.Contains(".dat"))
                                        {
                                            string[] strAry = strs.Split('\\');
                                            //C#取最后一个
                                            strs = strAry[strAry.Length - 1];
                                        }


                                        paragraphd = tabled1.Rows[i-1].Cells[j-1].AddParagraph();
                                        var tr = paragraphd.AppendText(strs);
                                        tr.CharacterFormat.FontSize = 12;
                                        tabled1.Rows[i - 1].Cells[j - 1].CellFormat.VerticalAlignment = Spire.Doc.Documents.VerticalAlignment.Middle;
                                        paragraphd.Format.HorizontalAlignment = Spire.Doc.Documents.HorizontalAlignment.Center;
                                        tr.CharacterFormat.FontName = "等线";
                                        // Row 1 is the header row. Two-column tables keep it
                                        // unstyled.
                                        if (columns != 2 && i == 1)
                                        {
                                            tabled1.Rows[i - 1].Cells[j - 1].CellFormat.BackColor = System.Drawing.Color.Gray;
                                            tr.CharacterFormat.TextColor = System.Drawing.Color.White;
                                            tr.CharacterFormat.Bold = true;
                                            tabled1.Rows[i-1].IsHeader = true;
                                        }
                                       

                                    }
                                }
                            }
                            #endregion
                        }
                        #endregion
                        #endregion
                        // The bar shows the counter after its increment and the label shows the
                        // value before it. Both are refreshed once per table.
                        progressBar1.Value = progress;
                        label1.Text = progressText;
                        label1.Refresh();
                        progressBar1.Refresh();
                    }
                }
                // The bar is pinned at 95 while saving and merging. The label keeps the last text
                // from the loop.
                progressBar1.Value = 95;
                label1.Text = progressText;
                label1.Refresh();
                progressBar1.Refresh();

                srh.Close();

                // The tables are saved to the temporary file and closed before the merge reloads
                // them from disk.
                doc.SaveToFile(path1, FileFormat.Doc);
                doc.Close();


                //合并 将计算书数据和必须图集
                Spire.Doc.Document doc1 = new Spire.Doc.Document(path1);

                // The tables are reloaded from path1 and the template copy is opened. Every
                // section of the template is appended below.
                Spire.Doc.Document doc2 = new Spire.Doc.Document(pddm);

                // Template content is appended to the last section of the generated document. It
                // follows the final table on the same page flow, with no page break added here.
                Spire.Doc.Section lastSection = doc1.LastSection;
                // 遍历并复制所有节对象

                foreach (Spire.Doc.Section section in doc2.Sections)
                {
                    foreach (DocumentObject childObject in section.Body.ChildObjects)
                    {
                        // Clone copies each body object so it can belong to doc1. Paragraphs and
                        // tables keep their order, section by section.
                        lastSection.Body.ChildObjects.Add(childObject.Clone());

                    }
                }

                // Header and footer are set on the first section. The generated document was built
                // with a single section, and all appended template content was placed into it.
                if (doc1.Sections != null && doc1.Sections.Count > 0)
                {
                    var firstSection = doc1.Sections[0];

                    // 添加页眉

                    Spire.Doc.HeaderFooter header = firstSection.HeadersFooters.Header;

                     Spire.Doc.Documents.Paragraph paragraphright = header.AddParagraph();

                     // The header text carries the generation date in yyyy-MM-dd form,
                     // right-aligned at 10 points.
                     var rtrtext = paragraphright.AppendText("设计计算书  " + DateTime.Now.ToString("yyyy-MM-dd"));
                      rtrtext.CharacterFormat.FontSize = 10;

                      paragraphright.Format.HorizontalAlignment = Spire.Doc.Documents.HorizontalAlignment.Right;

                       // 添加页脚
                    Spire.Doc.HeaderFooter footer = firstSection.HeadersFooters.Footer;

                    Spire.Doc.Documents.Paragraph paragraph1 = footer.AddParagraph();
                    // The footer reads "第 X 页 / 共 Y 页". X and Y are page-number and total-page
                    // fields that the word processor fills in when the document is laid out.
                    var r1text = paragraph1.AppendText("第 ");
                    r1text.CharacterFormat.FontSize = 10;
                    // 添加第X页
                    paragraph1.AppendField("页码", Spire.Doc.FieldType.FieldPage);

                    var r2text = paragraph1.AppendText(" 页 / 共 ");
                    r2text.CharacterFormat.FontSize = 10;
                    // 添加第X页，共X页）
                    paragraph1.AppendField("总页数", Spire.Doc.FieldType.FieldNumPages);
                    var r3text = paragraph1.AppendText(" 页");
                    r3text.CharacterFormat.FontSize = 10;
                    paragraph1.Format.HorizontalAlignment = Spire.Doc.Documents.HorizontalAlignment.Center;
                }

                //////保存当前文档
                
                progressBar1.Value = 95;
                label1.Text = "95%";
                label1.Refresh();
                progressBar1.Refresh();
                // The merged result is saved to the final name, e.g. "D:\out\calc.doc", replacing
                // any existing file.
                doc1.SaveToFile(path2, FileFormat.Doc);
                doc1.Close();
                //生成完成
                timer1.Enabled = false;

                try
                {
                    // Asks the system to open the finished file. A failure to open it does not
                    // undo the output.
                    if (File.Exists(path2)) System.Diagnostics.Process.Start(path2);
                }
                catch
                {
                    // The file was saved, so only the open step failed. The message says so and
                    // the application is asked to exit.
                    MessageBox.Show("文件已输出成功，未能成功打开。");
                    timer1.Enabled = false;
                    progressBar1.Value = 0;
                    label1.Text = "0%";
                    Application.Exit();
                }

                System.GC.Collect();

                // The temporary tables file and the two working copies are removed only on this
                // path. When an exception jumps to the catch, they stay on disk.
                if (System.IO.File.Exists(path1))
                {
                    System.IO.File.Delete(path1);
                }
                if (System.IO.File.Exists(pddm))
                {
                    System.IO.File.Delete(pddm);
                }
                if (System.IO.File.Exists(jsname))
                {
                    System.IO.File.Delete(jsname);
                }
            }
            catch (System.Exception ex)
            {
                // Any failure during generation shows its message, resets the display and requests
                // exit. timer1_Tick then ends the process.
                timer1.Enabled = false;
                MessageBox.Show(ex.Message);
                progressBar1.Value = 0;
                label1.Text = "0%";
                Application.Exit();
            }

        }
        /// <summary>
        /// Produces the PDF variant with iTextSharp. The setup, data parsing and table rules follow
        /// SpireWord, but tables are written to a temporary PDF that mergePDFFiles then combines
        /// with the template PDF while adding header and page numbers.
        /// </summary>
        public void Pdf()
        {
            //数据文件名
            string Wjm = null;
            //模板文件名
            string pzwjm = null;
            //计算书名字
            string filejsname = null;
            //临时数据文件
            string jsname = null;
            string pddm = null;
            //判断是否输出统一管材的管材数据表
            int pipeTableDone = 0;
            ////函数开始时进度显示
            //进度演示
            //初始化

            progressBar1.Minimum = 0;

            progressBar1.Maximum = 100;

            progressBar1.Value = 1;

            label1.Text = "0%";

            //读取jj路径
            try
            {
                // Same wjm.dat handling as SpireWord, except that the extensions are replaced with
                // "pdf".
                if (File.Exists(GetPathNow() + "\\wjm.dat") == true)
                {
                    StreamReader srd = new StreamReader(GetPathNow() + "\\wjm.dat", Encoding.Default, false);


                    Wjm = srd.ReadLine().Trim();
                    pzwjm = srd.ReadLine().Trim();
                    if (!string.IsNullOrEmpty(pzwjm))
                    {
                        // "D:\tpl\base.xyz" becomes "D:\tpl\base.pdf", so a PDF copy of the
                        // template must exist beside the named template.
                        pzwjm = pzwjm.Substring(0, pzwjm.Length - 3) + "pdf";
                    }
                    filejsname = srd.ReadLine().Trim();
                    if (!string.IsNullOrEmpty(filejsname))
                    {
                        filejsname = filejsname.Substring(0, filejsname.Length - 3) + "pdf";
                    }                    
                    srd.Close();
                    jsname = filejsname.Substring(0, filejsname.Length - 4) + "jj.dat";
                    // For "D:\out\calc.pdf" this gives jsname "D:\out\calcjj.dat" and pddm
                    // "D:\out\calchb.pdf".
                    pddm = filejsname.Substring(0, filejsname.Length - 4) + "hb.pdf";

                    System.IO.File.Copy(pzwjm, pddm, true);
                    System.IO.File.Copy(Wjm, jsname, true);
                }
                else
                {
                    timer1.Stop();
                    progressBar1.Value = 0;
                    label1.Text = "0%";
                    // A missing wjm.dat ends the process at once with no message, the same as the
                    // Word path.
                    System.Environment.Exit(0);
                    return;
                    
                }

            }
            catch (System.Exception ex)
            {
                timer1.Stop();
                progressBar1.Value = 0;
                label1.Text = "0%";
                MessageBox.Show(ex.Message);
                System.Environment.Exit(0);
                Process[] wordProcesses = Process.GetProcessesByName("WINWORD");
                foreach (Process wordProcess in wordProcesses)
                {
                    wordProcess.Kill();
                }
                return;
            }
            

            

            // Same empty-value check as SpireWord, also made after the copies.
            if (!String.IsNullOrEmpty(Wjm) && !String.IsNullOrEmpty(pzwjm) && !String.IsNullOrEmpty(filejsname))
            {
                
            }
            else
            {
                
                timer1.Stop();
                progressBar1.Value = 0;
                label1.Text = "0%";
                
                return;
            }

            try
            {
                
               
                //暂时生成内容文件路径
                string path1 = filejsname.Substring(0, filejsname.Length - 4) + "zw1ab.pdf";

                //最终生成文件路径
                string path2 = filejsname.Substring(0, filejsname.Length - 4) + ".pdf";

                if (System.IO.File.Exists(path1))
                {
                    System.IO.File.Delete(path1);
                }

                progressBar1.Value = 3;
                label1.Text = "1%";

                
                
                // The page size comes from the static rect of HeaderAndFooterEvent. mergePDFFiles
                // uses the same size for the merged file.
                var doc = new iTextSharp.text.Document(HeaderAndFooterEvent.rect);
                // The writer owns this FileStream. Setting CloseStream before doc.Close makes
                // closing the document close the file, which must happen before mergePDFFiles
                // reads path1.
                var writer = PdfWriter.GetInstance(doc, new FileStream(path1, FileMode.Create));
                // The page event is attached after Open, so only events raised from then on reach
                // the HeaderAndFooterEvent handler.
                doc.Open();

                //设置页脚显示 
                writer.PageEvent = new HeaderAndFooterEvent();

                progressBar1.Value = 5;
                label1.Text = "3%";
                label1.Refresh();
                progressBar1.Refresh();
                

                progressBar1.Value = 10;
                label1.Text = "5%";
                label1.Refresh();
                progressBar1.Refresh();

                //计数 
                HeaderAndFooterEvent.tpl = writer.DirectContent.CreateTemplate(500, 500);

                progressBar1.Value = 15;
                label1.Text = "10%";
                label1.Refresh();
                progressBar1.Refresh();

                StreamReader srh = new StreamReader(jsname, Encoding.Default);
                string line = "";
                string progressText = "10%";
                int progress = 15;
                

                // Black 12-point is the default state for all cells. Header cells switch to white
                // only around their own PdfCell call.
                HeaderAndFooterEvent.SetFont(BaseColor.Black, 12, iTextSharp.text.Font.NORMAL);

                // Each table is added to the document right after it is built and tabled1 is set
                // back to null.
                PdfPTable tabled1 = null;

                // Same outer loop, "kkkk" handling and progress counting as in SpireWord.
                while (srh.Peek() > 0)
                {
                    //获取kkkk
                    if (line != "kkkk")
                    {
                        line = srh.ReadLine();
                    }
                    //下面是为了进度条的值每秒都变化的
                    if (progress != 95)
                    {
                        progressText = progress.ToString() + "%";
                        progress = progress + 1;
                    }
                    if (line == "kkkk")
                    {
                        line = "";
                        //获取行和列
                        int rows = (int)Math.Floor(Double.Parse(srh.ReadLine()));
                        int columns = (int)Math.Floor(Double.Parse(srh.ReadLine()));
                        string str = srh.ReadLine();


                        #region//输出

                        //表格类型判断
                        if (str.Equals("管段数据表")||str.Equals("管 段 数 据 表"))
                        {

                            line = "";

                            float[] wd = { };

                            //高差、间距、设计流量、管长、管径、上游管径、管材、管内底高程1、管内底高程2、地面高程1、地面高程2、标高1、标高2、当量管长             
                            if (columns == 10)
                            {
                                // PDF widths are relative values passed to SetWidths. Each array
                                // must have exactly as many entries as the table has columns, or
                                // SetWidths throws.
                                wd = new float[] { 38, 38, 38, 55, 55, 55, 80, 80, 55, 80 };
                            }
                            else if (columns == 13)
                            {
                                wd = new float[] { 38, 38, 38, 55, 55, 55, 80, 115, 55, 80, 80, 80, 80 };
                            }

                            List<string> bt = new List<string>();
                            DataTable dt = new DataTable();

                            //添加列
                            for (int i = 0; i < columns; i++)
                            {
                                dt.Columns.Add(i.ToString());
                            }

                            //print 表头


                            for (int i = 1; i <= rows; i++)
                            {
                                // The header and data rows are buffered into bt and dt exactly as
                                // in SpireWord, including number normalisation and early stop at
                                // "kkkk".
                                DataRow row = dt.NewRow();
                                for (int j = 1; j <= columns; j++)
                                {
                                    if (srh.Peek() > 0)
                                    {
                                        string strd = srh.ReadLine();
                                        try
                                        {
                                            double e1 = double.Parse(strd);
                                            strd = e1.ToString();
                                        }
                                        catch
                                        {
                                        }
                                        if (strd == "kkkk")
                                        {
                                            line = strd;
                                            j = columns + 1;
                                            i = rows + 1;
                                            break;
                                        }
                                        if (i == 1)
                                        {
                                            bt.Add(strd);
                                        }
                                        else
                                        {
                                            row[j - 1] = strd;
                                        }
                                    }

                                }
                                if (i != 1)
                                {
                                    dt.Rows.Add(row);
                                }
                            }
                            for (int i = 0; i < bt.Count; i++)
                            {

                                // Same header rename as in the Word path.
                                if (bt[i].Trim().Equals("两端高程差 (m)"))
                                {

                                    bt[i] = "高差 (m)";
                                }
                            }
                            if (bt.Exists(t => t.Trim().Equals("管材")))
                            {
                                int materialColumn = bt.FindIndex(t => t.Trim().Equals("管材"));

                                List<string> materials = new List<string>();
                                foreach (DataRow dr in dt.Rows)
                                {
                                    string material = dr[materialColumn] == null ? "" : dr[materialColumn].ToString();
                                    if (!string.IsNullOrEmpty(material))
                                    {
                                        materials.Add(material);
                                    }
                                }
                                materials = materials.Distinct().ToList();
                                // One material: a name-and-scope material table, then the segment
                                // table without the material column.
                                if (materials.Count == 1)
                                {
                                    if (pipeTableDone == 0)
                                    {
                                        pipeTableDone = 1;//说明在管段数据表输出了统一管材的数据表
                                        // Each title is an indented paragraph followed by a blank
                                        // spacer paragraph before the table.
                                        doc.Add(HeaderAndFooterEvent.AddParagraph("   管 材 数 据 表", Element.ALIGN_LEFT, 0, 0, 1.5f));
                                        doc.Add(HeaderAndFooterEvent.AddParagraph("     ", Element.ALIGN_LEFT, 0, 0, 0.5f));
                                        // PdfPTable takes cells row by row and starts a new row
                                        // after every 2 cells. The four cells below therefore form
                                        // the 2 × 2 layout.
                                        tabled1 = new PdfPTable(2);
                                        // With SplitLate false, a row that does not fit on the
                                        // current page is split there instead of being moved whole
                                        // to the next page. SplitRows allows that split.
                                        tabled1.SplitLate = false;
                                        tabled1.SplitRows = true;
                                        // TotalWidth with LockedWidth fixes the table at 500
                                        // points whatever the page margins are.
                                        tabled1.TotalWidth = 500;
                                        tabled1.LockedWidth = true;
                                        for (int i = 0; i < 2; i++)
                                        {
                                            for (int j = 0; j < 2; j++)
                                            {


                                                string s2 = "";

                                                if (i == 0 && j == 0)
                                                {
                                                    s2 = "管材名称";
                                                }
                                                if (i == 0 && j == 1)
                                                {
                                                    s2 = materials[0];
                                                }
                                                if (i == 1 && j == 0)
                                                {
                                                    s2 = "作用范围";
                                                }
                                                if (i == 1 && j == 1)
                                                {
                                                    s2 = "全部管材";
                                                }

                                                // All four cells use a white background. PdfCell
                                                // receives padding 4 and bottom padding 6, with one
                                                // row and one column spanned.
                                                tabled1.AddCell(PdfCell(s2, 1, 1, 4F, 6F, BaseColor.White, 1, 1));

                                            }
                                        }
                                        tabled1.HeadersInEvent = false;
                                        // HeaderRows = 1 repeats the first row at the top of each
                                        // page the table spans. A table holding only one row gets
                                        // no header row.
                                        if (tabled1.Rows.Count != 1)
                                        {
                                            tabled1.HeaderRows = 1;
                                        }
                                        doc.Add(tabled1);
                                        tabled1 = null;
                                    }

                                    doc.Add(HeaderAndFooterEvent.AddParagraph("   " + str, Element.ALIGN_LEFT, 0, 0, 1.5f));
                                    doc.Add(HeaderAndFooterEvent.AddParagraph("     ", Element.ALIGN_LEFT, 0, 0, 0.5f));

                                    // One column fewer, because the material column is left out.
                                    tabled1 = new PdfPTable(columns - 1);

                                    tabled1.SplitLate = false;
                                    tabled1.SplitRows = true;
                                    tabled1.TotalWidth = 500;
                                    tabled1.LockedWidth = true;

                                    // The 12 widths match the 13-column layout minus the material
                                    // column. A 10-column table keeps equal column widths.
                                    if (columns == 13)
                                    {
                                        wd = new float[] { 38, 38, 38, 55, 55, 55, 80, 55, 80, 80, 80, 80 };
                                        tabled1.SetWidths(wd);
                                    }


                                    #region//写数据(表头和内容)

                                    //添加表头数据
                                    for (int i = 0; i < bt.Count; i++)
                                    {
                                        if (bt[i].Trim().Equals("管材"))
                                        {

                                        }
                                        else
                                        {
                                            // Two-column tables get plain white headers. Wider
                                            // tables get gray header cells with the font switched
                                            // to white only while PdfCell builds the cell.
                                            if (columns - 1 != 2)
                                            {
                                                HeaderAndFooterEvent.SetFont(BaseColor.White, 12, iTextSharp.text.Font.NORMAL);
                                                PdfPCell c = PdfCell(bt[i], 1, 1, 4F, 6F, BaseColor.Gray, 1, 1);
                                                HeaderAndFooterEvent.SetFont(BaseColor.Black, 12, iTextSharp.text.Font.NORMAL);
                                                tabled1.AddCell(c);
                                            }
                                            else
                                            {
                                                tabled1.AddCell(PdfCell(bt[i], 1, 1, 4F, 6F, BaseColor.White, 1, 1));
                                            }

                                        }
                                    }

                                    //添加表数据
                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {

                                        for (int j = 0; j < dt.Columns.Count; j++)
                                        {
                                            // Cells from the material column are skipped.
                                            // PdfPTable wraps rows by count, so the remaining
                                            // cells fill the narrower table row by row.
                                            if (j != materialColumn)
                                            {
                                                string s = dt.Rows[i][j] == null ? "" : dt.Rows[i][j].ToString();


                                                tabled1.AddCell(PdfCell(s, 1, 1, 4F, 6F, BaseColor.White, 1, 1));
                                            }
                                        }
                                    }
                                    tabled1.HeadersInEvent = false;
                                    if (tabled1.Rows.Count != 1)
                                    {
                                        tabled1.HeaderRows = 1;
                                    }
                                    doc.Add(tabled1);
                                    tabled1 = null;
                                    #endregion
                                }
                                else
                                {
                                    //管材代码
                                    string[] gcdms = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
                                    // Same letter mapping as the Word path. A 27th distinct
                                    // material throws IndexOutOfRangeException.
                                    Dictionary<string, string> gcdm = new Dictionary<string, string>();
                                    for (int i = 0; i < materials.Count; i++)
                                    {
                                        gcdm.Add(materials[i], gcdms[i]);
                                    }
                                    // The shared flag keeps the material table to one per report.
                                    if (pipeTableDone == 0)
                                    {
                                        pipeTableDone = 1;
                                        doc.Add(HeaderAndFooterEvent.AddParagraph("   管 材 数 据 表", Element.ALIGN_LEFT, 0, 0, 1.5f));
                                        doc.Add(HeaderAndFooterEvent.AddParagraph("     ", Element.ALIGN_LEFT, 0, 0, 0.5f));
                                        tabled1 = new PdfPTable(2);
                                        tabled1.SplitLate = false;
                                        tabled1.SplitRows = true;
                                        tabled1.TotalWidth = 500;
                                        tabled1.LockedWidth = true;
                                        for (int j = 0; j < 2; j++)
                                        {
                                            string s2 = "";
                                            if (j == 0)
                                            {
                                                s2 = "管材名称";
                                            }
                                            else
                                            {
                                                s2 = "管材代码";
                                            }
                                            HeaderAndFooterEvent.SetFont(BaseColor.White, 12, iTextSharp.text.Font.NORMAL);
                                            PdfPCell c = PdfCell(s2, 1, 1, 4F, 6F, BaseColor.Gray, 1, 1);
                                            HeaderAndFooterEvent.SetFont(BaseColor.Black, 12, iTextSharp.text.Font.NORMAL);
                                            // The material table header cells are gray with white
                                            // text. The font is restored to black before the next
                                            // cell is built.
                                            tabled1.AddCell(c);
                                        }
                                        foreach (KeyValuePair<string, string> kv in gcdm)
                                        {
                                            tabled1.AddCell(PdfCell(kv.Key, 1, 1, 4F, 6F, BaseColor.White, 1, 1));
                                            tabled1.AddCell(PdfCell(kv.Value, 1, 1, 4F, 6F, BaseColor.White, 1, 1));
                                        }
                                        tabled1.HeadersInEvent = false;
                                        if (tabled1.Rows.Count != 1)
                                        {
                                            tabled1.HeaderRows = 1;
                                        }
                                        doc.Add(tabled1);
                                        tabled1 = null;
                                    }

                                    doc.Add(HeaderAndFooterEvent.AddParagraph("   " + str, Element.ALIGN_LEFT, 0, 0, 1.5f));
                                    doc.Add(HeaderAndFooterEvent.AddParagraph("     ", Element.ALIGN_LEFT, 0, 0, 0.5f));

                                    // The material column stays, so the table keeps its full
                                    // column count.
                                    tabled1 = new PdfPTable(columns);
                                    tabled1.SplitLate = false;
                                    tabled1.SplitRows = true;
                                    tabled1.TotalWidth = 500;
                                    tabled1.LockedWidth = true;

                                    if (columns == 13)
                                    {
                                        // 13-column widths for the layout that keeps the material
                                        // code column.
                                        wd = new float[] { 38, 38, 38, 60, 60, 70, 80, 50, 60, 50, 75, 75, 75 };
                                        tabled1.SetWidths(wd);
                                    }

                                    #region//写数据(表头和内容)
                                    //添加表头数据，管材列显示管材代码
                                    for (int i = 0; i < bt.Count; i++)
                                    {
                                        string btm = bt[i];
                                        if (bt[i].Trim().Equals("管材"))
                                        {
                                            btm = "管材代码";
                                        }
                                        HeaderAndFooterEvent.SetFont(BaseColor.White, 12, iTextSharp.text.Font.NORMAL);
                                        PdfPCell c = PdfCell(btm, 1, 1, 4F, 6F, BaseColor.Gray, 1, 1);
                                        HeaderAndFooterEvent.SetFont(BaseColor.Black, 12, iTextSharp.text.Font.NORMAL);
                                        tabled1.AddCell(c);
                                    }

                                    //添加表数据
                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {
                                        for (int j = 0; j < dt.Columns.Count; j++)
                                        {
                                            string s = dt.Rows[i][j] == null ? "" : dt.Rows[i][j].ToString();
                                            if (j == materialColumn && !string.IsNullOrEmpty(s))
                                            {
                                                // Non-empty material names are swapped for their
                                                // letters. Empty cells stay empty.
                                                s = gcdm[s];
                                            }
                                            tabled1.AddCell(PdfCell(s, 1, 1, 4F, 6F, BaseColor.White, 1, 1));
                                        }
                                    }
                                    tabled1.HeadersInEvent = false;
                                    if (tabled1.Rows.Count != 1)
                                    {
                                        tabled1.HeaderRows = 1;
                                    }
                                    doc.Add(tabled1);
                                    tabled1 = null;
                                    #endregion
                                }
                            }
                            else
                            {
                                doc.Add(HeaderAndFooterEvent.AddParagraph("   " + str, Element.ALIGN_LEFT, 0, 0, 1.5f));
                                doc.Add(HeaderAndFooterEvent.AddParagraph("     ", Element.ALIGN_LEFT, 0, 0, 0.5f));

                                tabled1 = new PdfPTable(columns);
                                tabled1.SplitLate = false;
                                tabled1.SplitRows = true;
                                tabled1.TotalWidth = 500;
                                tabled1.LockedWidth = true;

                                // Widths apply only when the array length equals the column count,
                                // so SetWidths is never given a mismatched array here.
                                if (wd.Length == columns)
                                {
                                    tabled1.SetWidths(wd);
                                }

                                #region//写数据(表头和内容)
                                //添加表头数据
                                for (int i = 0; i < columns; i++)
                                {
                                    // Header row styling follows the same two-column rule as the
                                    // other branches.
                                    if (columns != 2)
                                    {
                                        HeaderAndFooterEvent.SetFont(BaseColor.White, 12, iTextSharp.text.Font.NORMAL);
                                        PdfPCell c = PdfCell(bt[i], 1, 1, 4F, 6F, BaseColor.Gray, 1, 1);
                                        HeaderAndFooterEvent.SetFont(BaseColor.Black, 12, iTextSharp.text.Font.NORMAL);
                                        tabled1.AddCell(c);
                                    }
                                    else
                                    {
                                        tabled1.AddCell(PdfCell(bt[i], 1, 1, 4F, 6F, BaseColor.White, 1, 1));
                                    }
                                }

                                //添加表数据
                                for (int i = 0; i < dt.Rows.Count; i++)
                                {
                                    for (int j = 0; j < dt.Columns.Count; j++)
                                    {
                                        // Unset fields are DBNull and print as empty text.
                                        string s = dt.Rows[i][j] == null ? "" : dt.Rows[i][j].ToString();
                                        tabled1.AddCell(PdfCell(s, 1, 1, 4F, 6F, BaseColor.White, 1, 1));
                                    }
                                }
                                tabled1.HeadersInEvent = false;
                                if (tabled1.Rows.Count != 1)
                                {
                                    tabled1.HeaderRows = 1;
                                }
                                doc.Add(tabled1);
                                tabled1 = null;
                                #endregion
                            }
                        }
                        //表格类型判断
                        #region//长表格              
                        else
                        {
                            // Long tables stream their cells straight from the file into the
                            // PdfPTable. The first row read is styled as the header.
                            doc.Add(HeaderAndFooterEvent.AddParagraph("   " + str, Element.ALIGN_LEFT, 0, 0, 1.5f));
                            doc.Add(HeaderAndFooterEvent.AddParagraph("     ", Element.ALIGN_LEFT, 0, 0, 0.5f));



                            tabled1 = new PdfPTable(columns);
                            tabled1.SplitLate = false;
                            tabled1.SplitRows = true;
                            tabled1.TotalWidth = 500;
                            tabled1.LockedWidth = true;

                            if (str.Equals("当量管长")||str.Equals("当 量 管 长"))
                            {
                                float[] wd = { };
                                if (columns == 9)
                                {
                                    // The 9 relative widths match the 9-column equivalent-length
                                    // layout.
                                    wd = new float[] { 70, 70, 155, 70, 155, 70, 155, 85, 85 };
                                    tabled1.SetWidths(wd);
                                }

                            }


                            #region//写数据(表头和内容)

                            for (int i = 1; i <= rows; i++)
                            {
                                for (int j = 1; j <= columns; j++)
                                {

                                    if (srh.Peek() > 0)
                                    {
                                        string strs = srh.ReadLine();
                                        try
                                        {
                                            double e1 = double.Parse(strs);
                                            strs = e1.ToString();
                                        }
                                        catch
                                        {

                                        }
                                        // The next table starts early. When the marker falls
                                        // partway through a row, the row is padded with empty
                                        // cells so PdfPTable has a complete row to lay out.
                                        if (strs == "kkkk")
                                        {
                                            line = strs;
                                            if (j != 1)
                                            {

                                                // For 5 columns with the marker at j = 3, cells 3, 4
                                                // and 5 are added empty.
                                                for (int v = j; v <= columns; v++)
                                                {
                                                    tabled1.AddCell(PdfCell("", 1, 1, 4F, 6F, BaseColor.White, 1, 1));
                                                }
                                            }
                                            j = columns + 1;
                                            i = rows + 1;
                                            break;
                                        }
                                        // Same file-name shortening as the Word path:
                                        // "D:\data\run1.dat" prints as "run1.dat".
                                        if (strs.Contains(".dat"))
                                        {
                                            string[] strAry = strs.Split('\\');
                                            //C#取最后一个
                                            strs = strAry[strAry.Length - 1];
                                        }

                                        // Cells of row 1 become gray header cells unless the table
                                        // has two columns.
                                        if (columns != 2 && i == 1)
                                        {
                                            HeaderAndFooterEvent.SetFont(BaseColor.White, 12, iTextSharp.text.Font.NORMAL);
                                            PdfPCell c = PdfCell(strs, 1, 1, 4F, 6F, BaseColor.Gray, 1, 1);
                                            HeaderAndFooterEvent.SetFont(BaseColor.Black, 12, iTextSharp.text.Font.NORMAL);
                                            tabled1.AddCell(c);
                                        }
                                        else
                                        {
                                            tabled1.AddCell(PdfCell(strs, 1, 1, 4F, 6F, BaseColor.White, 1, 1));
                                        }
                                    }
                                }
                            }
                            // Same header repetition rule as the other tables.
                            tabled1.HeadersInEvent = false;
                            if (tabled1.Rows.Count != 1)
                            {
                                tabled1.HeaderRows = 1;
                            }
                            doc.Add(tabled1);
                            tabled1 = null;
                            #endregion
                        }
                        #endregion
                        #endregion
                        // The same per-table progress update as in the Word path.
                        progressBar1.Value = progress;
                        label1.Text = progressText;
                        label1.Refresh();
                        progressBar1.Refresh();
                    }

                }

                if (tabled1 != null && tabled1.Rows.Count > 0)
                {
                    doc.Add(tabled1);
                }

                // The working data copy is closed so that it can be deleted at the end.
                srh.Close();
                srh.Dispose();
                //最后一个写入文件
                writer.Flush();
                #region 关闭文档
                //关闭文档
                writer.CloseStream = true;
                // Closing the document finishes the PDF and, because CloseStream is true, closes
                // path1's file. mergePDFFiles depends on that to read it.
                doc.Close();
                #endregion

                //合并生成的pdf文件    
                string[] files = { path1, pddm };

                //调用pdf合并方法    
                mergePDFFiles(files, path2);

                // The bar is set to 95 after the merge has written path2. The label keeps the last
                // loop text.
                progressBar1.Value = 95;
                label1.Text = progressText;
                label1.Refresh();
                progressBar1.Refresh();


                //生成完成
                timer1.Enabled = false;

                // Asks the system to open the merged PDF. A failure only shows a message and
                // requests exit.
                try
                {
                    if (File.Exists(path2)) System.Diagnostics.Process.Start(path2);
                }
                catch
                {
                    MessageBox.Show("文件已输出成功，未能成功打开。");
                    timer1.Enabled = false;
                    progressBar1.Value = 0;
                    label1.Text = "0%";
                    Application.Exit();
                }

                System.GC.Collect();

                // The working copies and the temporary tables file are removed only when
                // everything above succeeded.
                if (System.IO.File.Exists(pddm))
                {
                    System.IO.File.Delete(pddm);
                }
                if (System.IO.File.Exists(jsname))
                {
                    System.IO.File.Delete(jsname);
                }
                if (File.Exists(path1))
                {
                    File.Delete(path1);
                }




            }
            catch (System.Exception ex)
            {
                // Errors show their message, reset the display and request exit. The process then
                // ends in timer1_Tick.
                timer1.Enabled = false;
                MessageBox.Show(ex.Message);
                progressBar1.Value = 0;
                label1.Text = "0%";
                Application.Exit();
            }

        }
        //合并PDF文件，并加页眉页码
        public void mergePDFFiles(string[] fileList, string outMergeFile)
        {
            // Writes a new PDF at outMergeFile using the same page size as the tables document.
            iTextSharp.text.Document document = new iTextSharp.text.Document(HeaderAndFooterEvent.rect);
            PdfWriter writer = PdfWriter.GetInstance(document, new FileStream(outMergeFile, FileMode.Create));
            document.Open();

            // Imported pages are drawn onto the writer's direct content, above anything the page
            // event adds.
            PdfContentByte cb = writer.DirectContent;


            // tpl is static. It must be created from this writer before any page is written,
            // replacing the template made for the tables document.
            HeaderAndFooterEvent.tpl = writer.DirectContent.CreateTemplate(500, 500);

            // These static settings are read by HeaderAndFooterEvent's write methods. They keep
            // their values after this method returns.
            HeaderAndFooterEvent.PAGE_NUMBER = true;

            ////加首页内容文字右上角
            HeaderAndFooterEvent.HeaderRight = "设计计算书  " + DateTime.Now.ToString("yyyy-MM-dd");


            //导入的页面集合
            List<PdfImportedPage> pages = new List<PdfImportedPage>();
            //合并文件
            for (int i = 0; i < fileList.Length; i++)
            {
                // Files are imported in the order given: the tables first, then the template. PDF
                // page numbers start at 1.
                PdfReader reader = new PdfReader(fileList[i]);
                int pageCount = reader.NumberOfPages;
                for (int page = 1; page <= pageCount; page++)
                {
                    // Every page of every file is collected before any output page is written.
                    PdfImportedPage pageImport = writer.GetImportedPage(reader, page);
                    pages.Add(pageImport);
                }
            }

            // Header and footer text is written in black 12-point.
            HeaderAndFooterEvent.SetFont(BaseColor.Black, 12, iTextSharp.text.Font.NORMAL);

            for (int i = 0; i < pages.Count; i++)
            {
                // For each output page: start it, write its footer and header, then draw the
                // imported page.
                document.NewPage();
                HeaderAndFooterEvent.WriteFooter(writer, document);
                HeaderAndFooterEvent.WriteHeader(writer, document);
                PdfImportedPage pageImport = pages[i];
                // Each imported page is drawn at the origin without scaling. It fills the output
                // page exactly when its size matches rect.
                cb.AddTemplate(pageImport, 0, 0);
            }
            // Called once after the last page, when the number of written pages is final.
            HeaderAndFooterEvent.WriteTotalPages(writer,document);

            // Closing the document writes the merged file and closes its stream.
            document.Close();
        }

        //PdfPCell 表格内容参数设置
        private PdfPCell PdfCell(string text, int verticalalignment, int horizontalalignment, float padding, float paddingbottom, BaseColor color, int rowspan, int colspan)
        {
            // The cell content is built by HeaderAndFooterEvent.AddParagraph, so the font set last
            // through SetFont is the one current when the cell is created.
            PdfPCell r1 = new PdfPCell(HeaderAndFooterEvent.AddParagraph(text));
            r1.VerticalAlignment = verticalalignment; //垂直居中
            // Callers pass 1, which equals Element.ALIGN_CENTER for horizontal alignment.
            r1.HorizontalAlignment = horizontalalignment; //水平居中
            // Padding sets all four sides, so PaddingBottom must come after it to take effect.
            // With 4 and 6, top, left and right are 4 and bottom is 6.
            r1.Padding = padding;//设置内边距
            r1.PaddingBottom = paddingbottom; //设置间距
            r1.BackgroundColor = color; //表格颜色
            // Callers pass 1 for both spans, so each cell fills a single grid position.
            r1.Colspan = colspan;
            r1.Rowspan = rowspan;
            return r1;
        }
        private PdfPTable PDFTable2()
        {
            var baseFont = BaseFont.CreateFont("c:\\windows\\fonts\\simkai.ttf", BaseFont.IDENTITY_H, false);
            Font boldFont = new Font(baseFont, 12);
            Font headFont = new Font(baseFont, 10);
            Font leftFont = new Font(baseFont, 8);
            Font redFont = new Font(baseFont, 12, iTextSharp.text.Font.ITALIC, BaseColor.Red);//斜体，红色字
            //创建了几列,每行几个单元格
            PdfPTable table = new PdfPTable(4);

            PdfPCell cell = new PdfPCell(new Phrase(Convert.ToString(1), headFont));
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            cell.Colspan = 2; // 占2列
            table.AddCell(cell);

            cell = new PdfPCell(new Phrase(Convert.ToString(2), leftFont));
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            cell.Rowspan = 2; // 占两行
            table.AddCell(cell);

            cell = new PdfPCell(new Phrase(Convert.ToString(3), headFont));
            cell.BackgroundColor = BaseColor.Gray; //背景灰色
            table.AddCell(cell);

            cell = new PdfPCell(new Phrase(Convert.ToString(4), redFont));
            table.AddCell(cell);

            //测试16个单元格。
            for (int i = 0; i < 16; i++)
            {
                table.AddCell((i + 1).ToString());
            }
            return table;
        }


        /// <summary>
        /// 处理水印
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="text"></param>
        public static void SetWatermark(string filePath, string text)
        {
            PdfReader pdfReader = null;
            PdfStamper pdfStamper = null;
            // The temporary file sits beside the original, e.g. "D:\out\calc.pdf" gives
            // "D:\out\calc_temp.pdf".
            string tempFile = Path.Combine(Path.GetDirectoryName(filePath), Path.GetFileNameWithoutExtension(filePath) + "_temp.pdf");
            Boolean stamped = false;

            try
            {
                pdfReader = new PdfReader(filePath);
                pdfStamper = new PdfStamper(pdfReader, new FileStream(tempFile, FileMode.Create));
                // Pages are stamped from 1 to NumberOfPages.
                int numberOfPages = pdfReader.NumberOfPages; //原文件页数

                // The size of page 1 places the text on every page, so pages of other sizes get
                // the same absolute position.
                Rectangle psize = pdfReader.GetPageSize(1);
                float width = psize.Width;
                float height = psize.Height;
                PdfContentByte content;
                // Uses the first font in the SimSun collection with Identity-H encoding, which
                // allows CJK text, and embeds it in the output.
                BaseFont font = BaseFont.CreateFont(@"C:/WINDOWS/Fonts/SIMSUN.ttc,0", BaseFont.IDENTITY_H,
                   BaseFont.EMBEDDED);
                // One graphics state with 30% fill opacity is reused on every page.
                PdfGState gs = new PdfGState();
                for (Int32 i = 1; i <= numberOfPages; ++i)
                {
                    // Over-content draws above the existing page content.
                    content = pdfStamper.GetOverContent(i);
                    gs.FillOpacity = 0.3f;//设置透明度
                    content.SetGState(gs);
                    content.BeginText();
                    //设置字体和字号
                    content.SetColorFill(BaseColor.Gray);
                    content.SetFontAndSize(font, 50);
                    //设置起始位置
                    content.SetTextMatrix(0, 0);
                    //开始写入水印
                    content.ShowTextAligned(Element.ALIGN_CENTER, text, width - 270, height - 450, 45);
                    content.EndText();
                }
                // Set only after every page has been stamped, so any exception leaves it false.
                stamped = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The stamper is closed before the reader so the temporary file is complete before
                // it is copied over the original. The original is kept if stamping failed.
                if (pdfStamper != null)
                    pdfStamper.Close();

                if (pdfReader != null)
                    pdfReader.Close();
                if (stamped)
                    System.IO.File.Copy(tempFile, filePath, true); //覆盖原文件
                // Always runs. File.Delete does not throw when the file does not exist, which
                // covers failures before the temporary file was created.
                System.IO.File.Delete(tempFile); //删除临时文件
            }

        }
    }
}
