/*
 * Start window; each click opens a new non-modal Form1 and hands it this form. Word is checked by
 * default, PDF otherwise.
 */
using System;
using System.Windows.Forms;

namespace Report
{
    public partial class Form1main : Form
    {
        public Form1main()
        {
            InitializeComponent();
        }
        //输出计算书，把本窗体交给Form1以读取所选格式
        private void button1_Click(object sender, EventArgs e)
        {
            Form1 form1 = new Form1();
            form1.formmain = this;
            form1.Show();
        }
    }
}
