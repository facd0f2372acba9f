/*
 * Shows a start screen whose two buttons either open Form_Menu as a modal dialog or end the
 * application, and number keys 1 and 2 do the same through KeyUp. Closing the form goes through a
 * confirmation prompt that keeps the form open unless the user answers OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PDA_Bind
{
    /// <summary>
    /// Form_Login 的摘要说明。
    /// </summary>
    public class Form_Login : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button bt_login;
        private System.Windows.Forms.Label lb_ver;
        private System.Windows.Forms.Button bt_exit;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.bt_login = new System.Windows.Forms.Button();
            this.lb_ver = new System.Windows.Forms.Label();
            this.bt_exit = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // bt_login
            // 
            this.bt_login.Location = new System.Drawing.Point(36, 91);
            this.bt_login.Name = "bt_login";
            this.bt_login.Size = new System.Drawing.Size(176, 25);
            this.bt_login.TabIndex = 2;
            this.bt_login.Text = "01.采集";
            this.bt_login.Click += new System.EventHandler(this.bt_login_Click);
            // 
            // lb_ver
            // 
            this.lb_ver.Location = new System.Drawing.Point(151, 300);
            this.lb_ver.Name = "lb_ver";
            this.lb_ver.Size = new System.Drawing.Size(89, 20);
            this.lb_ver.Text = "Ver.20151026";
            // 
            // bt_exit
            // 
            this.bt_exit.Location = new System.Drawing.Point(36, 142);
            this.bt_exit.Name = "bt_exit";
            this.bt_exit.Size = new System.Drawing.Size(176, 25);
            this.bt_exit.TabIndex = 3;
            this.bt_exit.Text = "02.退出";
            this.bt_exit.Click += new System.EventHandler(this.bt_exit_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(78, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 40);
            this.label1.Text = "离线版";
            // 
            // Form_Login
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lb_ver);
            this.Controls.Add(this.bt_exit);
            this.Controls.Add(this.bt_login);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.MinimizeBox = false;
            this.Name = "Form_Login";
            this.Text = "登录";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form_Login_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Login_Closing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form_Login_KeyUp);
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public Form_Login()
        {
            InitializeComponent();
        }

        private void Form_Login_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// KeyPreview is set in InitializeComponent, so the form sees KeyUp before the focused
        /// button does. D1 repeats bt_login_Click, and D2 calls Close, which still raises the
        /// Closing prompt.
        /// </summary>
        private void Form_Login_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (Keys.D1 == e.KeyCode)
            {
                Form_Menu form_Menu = new Form_Menu();
                // ShowDialog blocks until the menu closes. A form shown with ShowDialog is hidden
                // rather than disposed when it closes, so it is disposed explicitly right after.
                form_Menu.ShowDialog();
                form_Menu.Dispose();
                
            }
            else if (Keys.D2 == e.KeyCode)
            {
                this.Close();
            }
        }

        private void Form_Login_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only an OK answer lets the close go ahead; Cancel or any other result sets e.Cancel
            // and keeps the form open.
            if (System.Windows.Forms.MessageBox.Show("你确定要关闭吗！", "提示信息", MessageBoxButtons.OKCancel, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1) == DialogResult.OK)
            {
                e.Cancel = false;
                return;
            }
            e.Cancel = true;
        }

        private void bt_login_Click(object sender, System.EventArgs e)
        {
            Form_Menu form_Menu = new Form_Menu();
            form_Menu.ShowDialog();
            form_Menu.Dispose();
        }

        private void bt_exit_Click(object sender, System.EventArgs e)
        {
            // Ends the application directly instead of calling this.Close, so this handler does
            // not go through Form_Login_Closing.
            Application.Exit();
        }
    }
}
