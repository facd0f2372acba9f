namespace PDA_Bind
{
    partial class Form_Change_Menu
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.bt_del = new System.Windows.Forms.Button();
            this.bt_exit = new System.Windows.Forms.Button();
            this.bt_del_box = new System.Windows.Forms.Button();
            this.bt_del_tray = new System.Windows.Forms.Button();
            this.bt_del_all = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.bt_box_tray_del = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // bt_del
            // 
            this.bt_del.Location = new System.Drawing.Point(48, 34);
            this.bt_del.Name = "bt_del";
            this.bt_del.Size = new System.Drawing.Size(150, 25);
            this.bt_del.TabIndex = 4;
            this.bt_del.Text = "01.物料解绑作业";
            this.bt_del.Click += new System.EventHandler(this.bt_del_Click);
            // 
            // bt_exit
            // 
            this.bt_exit.Location = new System.Drawing.Point(48, 270);
            this.bt_exit.Name = "bt_exit";
            this.bt_exit.Size = new System.Drawing.Size(150, 25);
            this.bt_exit.TabIndex = 5;
            this.bt_exit.Text = "F9.返回";
            this.bt_exit.Click += new System.EventHandler(this.bt_exit_Click);
            // 
            // bt_del_box
            // 
            this.bt_del_box.Location = new System.Drawing.Point(48, 74);
            this.bt_del_box.Name = "bt_del_box";
            this.bt_del_box.Size = new System.Drawing.Size(150, 25);
            this.bt_del_box.TabIndex = 4;
            this.bt_del_box.Text = "02.箱码解绑作业";
            this.bt_del_box.Click += new System.EventHandler(this.bt_del_box_Click);
            // 
            // bt_del_tray
            // 
            this.bt_del_tray.Location = new System.Drawing.Point(48, 154);
            this.bt_del_tray.Name = "bt_del_tray";
            this.bt_del_tray.Size = new System.Drawing.Size(150, 25);
            this.bt_del_tray.TabIndex = 4;
            this.bt_del_tray.Text = "04.托盘解绑作业";
            this.bt_del_tray.Click += new System.EventHandler(this.bt_del_tray_Click);
            // 
            // bt_del_all
            // 
            this.bt_del_all.Location = new System.Drawing.Point(48, 194);
            this.bt_del_all.Name = "bt_del_all";
            this.bt_del_all.Size = new System.Drawing.Size(150, 25);
            this.bt_del_all.TabIndex = 4;
            this.bt_del_all.Text = "05.全部解绑作业";
            this.bt_del_all.Click += new System.EventHandler(this.bt_del_all_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(86, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 31);
            this.label1.Text = "离线版";
            // 
            // bt_box_tray_del
            // 
            this.bt_box_tray_del.Location = new System.Drawing.Point(48, 114);
            this.bt_box_tray_del.Name = "bt_box_tray_del";
            this.bt_box_tray_del.Size = new System.Drawing.Size(150, 25);
            this.bt_box_tray_del.TabIndex = 6;
            this.bt_box_tray_del.Text = "03.箱码托盘解绑作业";
            this.bt_box_tray_del.Click += new System.EventHandler(this.bt_box_tray_del_Click);
            // 
            // Form_Change_Menu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.bt_box_tray_del);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bt_del_all);
            this.Controls.Add(this.bt_del_tray);
            this.Controls.Add(this.bt_del_box);
            this.Controls.Add(this.bt_del);
            this.Controls.Add(this.bt_exit);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Form_Change_Menu";
            this.Text = "解绑作业菜单";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form_Change_Menu_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form_Change_Menu_KeyUp);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button bt_del;
        private System.Windows.Forms.Button bt_exit;
        private System.Windows.Forms.Button bt_del_box;
        private System.Windows.Forms.Button bt_del_tray;
        private System.Windows.Forms.Button bt_del_all;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button bt_box_tray_del;
    }
}
