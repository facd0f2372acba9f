namespace PDA_Bind
{
    partial class Form_Query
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
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.bt_exit = new System.Windows.Forms.Button();
            this.lb_tray_code = new System.Windows.Forms.Label();
            this.lb_box_code = new System.Windows.Forms.Label();
            this.lb_num_total = new System.Windows.Forms.Label();
            this.lv_tray_detail = new System.Windows.Forms.ListView();
            this.lv_col_code = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.txt_scan = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(52, 20);
            this.label2.Text = "托盘码:";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 52);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(62, 20);
            this.label3.Text = "箱码:";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(166, 52);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(37, 20);
            this.label4.Text = "合计:";
            // 
            // bt_exit
            // 
            this.bt_exit.Location = new System.Drawing.Point(165, 295);
            this.bt_exit.Name = "bt_exit";
            this.bt_exit.Size = new System.Drawing.Size(72, 20);
            this.bt_exit.TabIndex = 9;
            this.bt_exit.Text = "F9.返回";
            this.bt_exit.Click += new System.EventHandler(this.bt_exit_Click);
            // 
            // lb_tray_code
            // 
            this.lb_tray_code.Location = new System.Drawing.Point(61, 18);
            this.lb_tray_code.Name = "lb_tray_code";
            this.lb_tray_code.Size = new System.Drawing.Size(159, 20);
            this.lb_tray_code.Text = "11111";
            // 
            // lb_box_code
            // 
            this.lb_box_code.Location = new System.Drawing.Point(43, 52);
            this.lb_box_code.Name = "lb_box_code";
            this.lb_box_code.Size = new System.Drawing.Size(126, 20);
            this.lb_box_code.Text = "22222";
            // 
            // lb_num_total
            // 
            this.lb_num_total.Location = new System.Drawing.Point(204, 52);
            this.lb_num_total.Name = "lb_num_total";
            this.lb_num_total.Size = new System.Drawing.Size(31, 20);
            this.lb_num_total.Text = "0";
            // 
            // lv_tray_detail
            // 
            this.lv_tray_detail.Columns.Add(this.lv_col_code);
            this.lv_tray_detail.Columns.Add(this.columnHeader3);
            this.lv_tray_detail.FullRowSelect = true;
            this.lv_tray_detail.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lv_tray_detail.Location = new System.Drawing.Point(0, 75);
            this.lv_tray_detail.Name = "lv_tray_detail";
            this.lv_tray_detail.Size = new System.Drawing.Size(240, 213);
            this.lv_tray_detail.TabIndex = 52;
            this.lv_tray_detail.View = System.Windows.Forms.View.Details;
            // 
            // lv_col_code
            // 
            this.lv_col_code.Text = "条码";
            this.lv_col_code.Width = 191;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "数量";
            this.columnHeader3.Width = 45;
            // 
            // txt_scan
            // 
            this.txt_scan.Location = new System.Drawing.Point(3, 296);
            this.txt_scan.Name = "txt_scan";
            this.txt_scan.Size = new System.Drawing.Size(79, 21);
            this.txt_scan.TabIndex = 61;
            this.txt_scan.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_scan_KeyPress);
            // 
            // Form_Query
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.txt_scan);
            this.Controls.Add(this.lv_tray_detail);
            this.Controls.Add(this.lb_num_total);
            this.Controls.Add(this.lb_box_code);
            this.Controls.Add(this.lb_tray_code);
            this.Controls.Add(this.bt_exit);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Form_Query";
            this.Text = "关系查询";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form_Query_Load);
            this.Activated += new System.EventHandler(this.Form_Query_Activated);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form_Query_KeyUp);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button bt_exit;
        private System.Windows.Forms.Label lb_tray_code;
        private System.Windows.Forms.Label lb_box_code;
        private System.Windows.Forms.Label lb_num_total;
        private System.Windows.Forms.ListView lv_tray_detail;
        private System.Windows.Forms.ColumnHeader lv_col_code;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.TextBox txt_scan;
    }
}
