/*
 * Lets the operator scan a barcode and remove its binding after a confirmation. The int passed to
 * the constructor chooses the barcode kind and prefixes the label text. It later decides which
 * letter set the scanned code's first character must belong to. Pressing Enter in the text box
 * runs checks in order: length, LormeLor.SatisfyIdentifierLength, Public_Fuc.ISNumDigit and the
 * forbidden letters. Then come the kind check, a Yes/No prompt and Public_Fuc.DelCollection with
 * the code and the type. Load and Activated keep focus on the text box, and F7 or the exit button
 * closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
 

namespace PDA_Bind
{
    /// <summary>
    /// 关系解绑
    /// </summary>
    public class Form_Del : System.Windows.Forms.Form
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
            this.label1.Size = new System.Drawing.Size(75, 23);
            this.label1.Text = "条码:";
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
            // Form_Del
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
            this.Name = "Form_Del";
            this.Text = "关系解绑";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form_Del_Load);
            this.Activated += new System.EventHandler(this.Form_Del_Activated);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form_Del_KeyUp);
            this.ResumeLayout(false);

        }
        #endregion
 

        /// <summary>
        /// Stays 0 when the parameterless constructor is used; no branch in txt_scan_KeyPress
        /// matches 0, so such a form only clears the scanned text after the general checks pass.
        /// </summary>
        private int m_type = 0;

        /// <summary>
        /// 箱头码包含的字母
        /// </summary>
        public string box_f = string.Join("", LormeLor.box_flag);

        /// <summary>
        /// 物料条码包含的字母
        /// </summary>
        public string material_f = string.Join("", LormeLor.material_flag_all);

        /// <summary>
        /// 托盘码包含的字母
        /// </summary>
        public string tray_f = string.Join("", LormeLor.tray_flag);

        /// <summary>
        /// 型号管控禁刷包含的字母
        /// </summary>
        public string forbid_material = "DFCPK";

        /// <summary>
        /// 初始化画面
        /// </summary>
        public Form_Del()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// 初始化画面
        /// </summary>
        /// <param name="type">type=1,删除物料条码,type=2,删除箱头条码,type=3,删除托盘条码</param>
        public Form_Del(int type)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Types 2 and 5 share the box label, while type 4 gets no prefix and keeps the plain
            // label text.
            if (type == 1)
            {
                this.label1.Text = "物料" + this.label1.Text;
            }
            else if (type == 2 || type == 5)
            {
                this.label1.Text = "箱码" + this.label1.Text;
            }
            else if (type == 3)
            {
                this.label1.Text = "托盘" + this.label1.Text;
            }
            // This value alone decides which branch txt_scan_KeyPress takes after the general
            // checks.
            m_type = type;
        }

       
        /// <summary>
        /// 画面初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_Del_Load(object sender, System.EventArgs e)
        {
            // Focus goes to the text box so scanner input, which ends with Enter, lands there.
            this.txt_scan.Focus();
        }

        /// <summary>
        /// 绑定扫描枪匹配到关系码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_scan_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            //取扫描到的数据
            if (e.KeyChar == (char)Keys.Enter)
            {
                // The trimmed text is what gets checked and deleted, while lb_code shows the text
                // as typed, surrounding spaces included. Example: "  ABC  " trims to "ABC", whose
                // length 3 is refused by the first check.
                string scan_code = this.txt_scan.Text.Trim();
                this.lb_code.Text = this.txt_scan.Text;
                // Passing this check also guarantees that Substring(0, 1) below has a character to
                // take.
                if (scan_code.Length < 7)
                {
                    MessageBox.Show("未扫描条码或条码异常");
                    this.txt_scan.Text = "";
                }
                else if (!LormeLor.SatisfyIdentifierLength(scan_code))
                {
                    MessageBox.Show("条码格式不正确");
                    this.txt_scan.Text = "";
                }
                else if (!Public_Fuc.ISNumDigit(scan_code))
                {
                    MessageBox.Show("条码包含非法字符");
                    this.txt_scan.Text = "";
                }
                    //控制型号管控禁刷条码绑定
                else if (forbid_material.IndexOf(scan_code.Substring(0, 1)) > -1)
                {
                    // Example: a code beginning with "D" that passed the earlier checks is found
                    // at index 0 of "DFCPK" and refused here before its type is looked at. Among
                    // the refusals, only this one also puts focus back on the text box.
                    MessageBox.Show("型号批次管控条码不允许解绑");
                    this.txt_scan.Text = "";
                    this.txt_scan.Focus();
                  
                }
                else
                {
                    // The code has passed all four general checks. For types 1 to 5 exactly one
                    // branch below runs: the confirm-and-delete branch when the first character is
                    // in that type's set, and the "not this kind of code" message otherwise.
                    var publicFunc = new Public_Fuc();
                    if (m_type == 1 && material_f.IndexOf(scan_code.Substring(0, 1)) > -1)
                    {
                        // Button1 is the default, so Yes is preselected. DelCollection runs only
                        // after Yes; a No answer goes straight to clearing the text box.
                        if (MessageBox.Show("确认解绑此物料条码？", "此删除不可恢复", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            try
                            {
                                // DelCollection reports with its return value whether the
                                // unbinding worked. Any exception it throws is shown as a local
                                // database failure and not passed on.
                                if (publicFunc.DelCollection(scan_code, m_type))
                                {
                                    MessageBox.Show("解绑成功");
                                }
                                else
                                {
                                    MessageBox.Show("解绑失败");
                                }
                            }
                            catch (Exception)
                            {
                                MessageBox.Show("操作本地数据库失败");
                            }
                        }
                    }
                    else if (m_type == 1 && material_f.IndexOf(scan_code.Substring(0, 1)) <= -1)
                    {
                        MessageBox.Show("该条码不是物料条码!");
                    }
                    else if (m_type == 2 && box_f.IndexOf(scan_code.Substring(0, 1)) > -1)
                    {
                        if (MessageBox.Show("确认解绑此箱码？", "此删除不可恢复", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            try
                            {
                                if (publicFunc.DelCollection(scan_code, m_type))
                                {
                                    MessageBox.Show("解绑成功");
                                }
                                else
                                {
                                    MessageBox.Show("解绑失败");
                                }
                            }
                            catch (Exception)
                            {
                                MessageBox.Show("操作本地数据库失败");
                            }
                        }
                    }
                    else if (m_type == 2 && box_f.IndexOf(scan_code.Substring(0, 1)) <= -1)
                    {
                        MessageBox.Show("该条码不是箱码!");
                    }
                    else if (m_type == 5 && box_f.IndexOf(scan_code.Substring(0, 1)) > -1)
                    {
                        if (MessageBox.Show("确认解绑此箱码？", "此删除不可恢复", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            try
                            {
                                if (publicFunc.DelCollection(scan_code, m_type))
                                {
                                    MessageBox.Show("解绑成功");
                                }
                                else
                                {
                                    MessageBox.Show("解绑失败");
                                }
                            }
                            catch (Exception)
                            {
                                MessageBox.Show("操作本地数据库失败");
                            }
                        }
                    }
                    else if (m_type == 5 && box_f.IndexOf(scan_code.Substring(0, 1)) <= -1)
                    {
                        MessageBox.Show("该条码不是箱码!");
                    }
                    else if (m_type == 3 && tray_f.IndexOf(scan_code.Substring(0, 1)) > -1)
                    {
                        if (MessageBox.Show("确认解绑此托盘码？", "此删除不可恢复", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            try
                            {
                                if (publicFunc.DelCollection(scan_code, m_type))
                                {
                                    MessageBox.Show("解绑成功");
                                }
                                else
                                {
                                    MessageBox.Show("解绑失败");
                                }
                            }
                            catch (Exception)
                            {
                                MessageBox.Show("操作本地数据库失败");
                            }
                        }
                    }
                    else if (m_type == 3 && tray_f.IndexOf(scan_code.Substring(0, 1)) <= -1)
                    {
                        MessageBox.Show("该条码不是托盘码!");
                    }
                    else if (m_type == 4 && tray_f.IndexOf(scan_code.Substring(0, 1))>-1)
                    {
                        if (MessageBox.Show("确定解绑?", "解绑", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            try
                            {
                                if (publicFunc.DelCollection(scan_code, m_type))
                                {
                                    MessageBox.Show("解绑成功");
                                }
                                else
                                {
                                    MessageBox.Show("解绑失败");
                                }
                            }
                            catch (Exception)
                            {
                                MessageBox.Show("操作本地数据库失败");
                            }
                        }
                    }
                    else if (m_type == 4 && tray_f.IndexOf(scan_code.Substring(0, 1))<=-1)
                    {
                        MessageBox.Show("该条码不是托盘码!");
                    }
                    // Runs after every branch in this block, including refusals and a No answer,
                    // so the box is ready for the next scan while lb_code still shows the last
                    // code.
                    this.txt_scan.Text = "";
                    this.txt_scan.Focus();
                }
            }
        }

        /// <summary>
        /// Unlike the Enter path, this also blanks lb_code.
        /// </summary>
        private void clear()
        {
            this.lb_code.Text = "";
            this.txt_scan.Text = "";
            this.txt_scan.Focus();
        }

        private void unbind(string scan_code)
        {
            MessageBox.Show("解绑成功");
        }

        private void bt_exit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void Form_Del_Activated(object sender, System.EventArgs e)
        {
            // Brings focus back whenever the form becomes active again, such as after another
            // window closes.
            this.txt_scan.Focus();
        }

        /// <summary>
        /// 退出事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_Del_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyPreview is set, so the form receives F7 even while the text box has focus.
            if (Keys.F7 == e.KeyCode)
            {
                this.Close();
            }
        }
    }
}
