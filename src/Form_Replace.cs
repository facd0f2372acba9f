/*
 * Replaces one barcode with another across all stored bindings, using two scans in a single text
 * box. The first accepted scan must already have a binding; it is kept in old_code and the caption
 * changes to 新条码. The second scan must have the same first-character type and no binding. After a
 * Yes confirmation, Public_Fuc.ReplaceCollection rewrites the old code to the new one. clear()
 * then returns the form to waiting for an old code, also when No is chosen or a database call
 * throws.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;


namespace PDA_Bind
{
    /// <summary>
    /// 替换作业：先扫旧条码，再扫新条码，新条码替换旧条码的所有绑定关系
    /// </summary>
    public class Form_Replace : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lb_code;
        private System.Windows.Forms.TextBox txt_scan;
        private System.Windows.Forms.Button bt_exit;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.lb_code = new System.Windows.Forms.Label();
            this.txt_scan = new System.Windows.Forms.TextBox();
            this.bt_exit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(23, 94);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.Text = "旧条码:";
            // 
            // lb_code
            // 
            this.lb_code.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.lb_code.Location = new System.Drawing.Point(23, 130);
            this.lb_code.Name = "lb_code";
            this.lb_code.Size = new System.Drawing.Size(182, 23);
            // 
            // txt_scan
            // 
            this.txt_scan.Location = new System.Drawing.Point(48, 156);
            this.txt_scan.Name = "txt_scan";
            this.txt_scan.Size = new System.Drawing.Size(147, 21);
            this.txt_scan.TabIndex = 2;
            this.txt_scan.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_scan_KeyPress);
            // 
            // bt_exit
            // 
            this.bt_exit.Location = new System.Drawing.Point(48, 261);
            this.bt_exit.Name = "bt_exit";
            this.bt_exit.Size = new System.Drawing.Size(150, 25);
            this.bt_exit.TabIndex = 6;
            this.bt_exit.Text = "F7.退出";
            this.bt_exit.Click += new System.EventHandler(this.bt_exit_Click);
            // 
            // Form_Replace
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.bt_exit);
            this.Controls.Add(this.txt_scan);
            this.Controls.Add(this.lb_code);
            this.Controls.Add(this.label1);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Form_Replace";
            this.Text = "替换作业";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form_Replace_Load);
            this.Activated += new System.EventHandler(this.Form_Replace_Activated);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form_Replace_KeyUp);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// 已扫描的旧条码，为空时等待扫描旧条码
        /// </summary>
        private string old_code = "";

        /// <summary>
        /// 箱头码、物料条码、托盘码包含的字母
        /// </summary>
        public string box_f = string.Join("", LormeLor.box_flag);
        public string material_f = string.Join("", LormeLor.material_flag_all);
        public string tray_f = string.Join("", LormeLor.tray_flag);

        /// <summary>
        /// 初始化画面
        /// </summary>
        public Form_Replace()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        private void Form_Replace_Load(object sender, System.EventArgs e)
        {
            this.txt_scan.Focus();
        }

        /// <summary>
        /// 条码类型：1物料，2箱码，3托盘
        /// </summary>
        private int code_type(string code)
        {
            // Substring(0, 1) needs a non-empty code, and both callers only pass codes that passed
            // the check for at least seven characters. Tray letters are tested first, then box,
            // then material, so a letter found in both tray_f and material_f gives 3. A letter
            // found in none gives 0, and two such codes still count as the same type.
            string f = code.Substring(0, 1);
            if (tray_f.IndexOf(f) > -1)
            {
                return 3;
            }
            if (box_f.IndexOf(f) > -1)
            {
                return 2;
            }
            if (material_f.IndexOf(f) > -1)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// 条码是否已有绑定关系
        /// </summary>
        private bool is_bound(string code)
        {
            // select turns a table with no matching rows into null, so any non-null entry means at
            // least one binding. Database errors are not caught here and reach the catch in
            // txt_scan_KeyPress.
            foreach (DataTable dt in new Public_Fuc().query(code))
            {
                if (dt != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 扫描旧条码、新条码
        /// </summary>
        private void txt_scan_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Only Enter starts processing. The first failing check shows its message and leaves
            // old_code as it was.
            if (e.KeyChar == (char)Keys.Enter)
            {
                string scan_code = this.txt_scan.Text.Trim();
                // The label shows the raw, untrimmed text of the latest scan, even a rejected one,
                // while the box is emptied for the next scan.
                this.lb_code.Text = this.txt_scan.Text;
                this.txt_scan.Text = "";
                if (scan_code.Length < 7)
                {
                    MessageBox.Show("未扫描条码或条码异常");
                }
                else if (!LormeLor.SatisfyIdentifierLength(scan_code))
                {
                    MessageBox.Show("条码格式不正确");
                }
                else if (!Public_Fuc.ISNumDigit(scan_code))
                {
                    MessageBox.Show("条码包含非法字符");
                }
                else
                {
                    try
                    {
                        if (old_code == "")
                        {
                            if (is_bound(scan_code))
                            {
                                old_code = scan_code;
                                this.label1.Text = "新条码:";
                            }
                            else
                            {
                                MessageBox.Show("此条码无信息");
                            }
                        }
                        else if (code_type(scan_code) != code_type(old_code))
                        {
                            // Rejections in the second step do not call clear(), so old_code is
                            // kept and another new code can be scanned straight away.
                            MessageBox.Show("新旧条码类型不一致");
                        }
                        else if (is_bound(scan_code))
                        {
                            // Scanning the old code again as the new one also ends here, since it
                            // is already bound.
                            MessageBox.Show("此编码已存在绑定关系");
                        }
                        else
                        {
                            // clear() runs after the dialog whatever the answer, so choosing No
                            // also drops old_code. ReplaceCollection gives false when no stored
                            // row still holds old_code.
                            if (MessageBox.Show("确认替换此条码？", "替换", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                            {
                                if (new Public_Fuc().ReplaceCollection(old_code, scan_code))
                                {
                                    MessageBox.Show("替换成功");
                                }
                                else
                                {
                                    MessageBox.Show("替换失败");
                                }
                            }
                            clear();
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception, including one from is_bound in either step, is reported
                        // the same way and returns the form to the first step.
                        MessageBox.Show("操作本地数据库失败");
                        clear();
                    }
                }
                this.txt_scan.Focus();
            }
        }

        private void clear()
        {
            old_code = "";
            this.label1.Text = "旧条码:";
            this.lb_code.Text = "";
            this.txt_scan.Text = "";
        }

        private void bt_exit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void Form_Replace_Activated(object sender, System.EventArgs e)
        {
            this.txt_scan.Focus();
        }

        private void Form_Replace_KeyUp(object sender, KeyEventArgs e)
        {
            if (Keys.F7 == e.KeyCode)
            {
                this.Close();
            }
        }
    }
}
