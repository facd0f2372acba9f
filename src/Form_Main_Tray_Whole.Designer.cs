namespace PDA_Bind
{
    partial class Form_Main_Tray_Whole
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.txt_material_num = new System.Windows.Forms.TextBox();
            this.lable10 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lb_material_code = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lv_tray_his = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.bt_submit = new System.Windows.Forms.Button();
            this.bt_exit = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lv_tray_detail = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.lb_material_num_total = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.lb_tray_num_total = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.bt_end_tray = new System.Windows.Forms.Button();
            this.lb_tray_code = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txt_scan = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txt_material_num
            // 
            this.txt_material_num.Location = new System.Drawing.Point(52, 54);
            this.txt_material_num.Name = "txt_material_num";
            this.txt_material_num.Size = new System.Drawing.Size(35, 21);
            this.txt_material_num.TabIndex = 54;
            // 
            // lable10
            // 
            this.lable10.Location = new System.Drawing.Point(4, 123);
            this.lable10.Name = "lable10";
            this.lable10.Size = new System.Drawing.Size(69, 20);
            this.lable10.Text = "托盘明细:";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(2, 56);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(44, 20);
            this.label5.Text = "数量:";
            // 
            // lb_material_code
            // 
            this.lb_material_code.Location = new System.Drawing.Point(77, 4);
            this.lb_material_code.Name = "lb_material_code";
            this.lb_material_code.Size = new System.Drawing.Size(160, 20);
            this.lb_material_code.Text = "11";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 20);
            this.label1.Text = "物料条码:";
            // 
            // lv_tray_his
            // 
            this.lv_tray_his.Columns.Add(this.columnHeader2);
            this.lv_tray_his.Columns.Add(this.columnHeader3);
            this.lv_tray_his.FullRowSelect = true;
            this.lv_tray_his.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lv_tray_his.Location = new System.Drawing.Point(4, 208);
            this.lv_tray_his.Name = "lv_tray_his";
            this.lv_tray_his.Size = new System.Drawing.Size(233, 85);
            this.lv_tray_his.TabIndex = 50;
            this.lv_tray_his.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "托盘码";
            this.columnHeader2.Width = 153;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "数量";
            this.columnHeader3.Width = 77;
            // 
            // bt_submit
            // 
            this.bt_submit.Location = new System.Drawing.Point(4, 299);
            this.bt_submit.Name = "bt_submit";
            this.bt_submit.Size = new System.Drawing.Size(72, 18);
            this.bt_submit.TabIndex = 51;
            this.bt_submit.Text = "F3.确认";
            this.bt_submit.Click += new System.EventHandler(this.bt_submit_Click);
            // 
            // bt_exit
            // 
            this.bt_exit.Location = new System.Drawing.Point(167, 299);
            this.bt_exit.Name = "bt_exit";
            this.bt_exit.Size = new System.Drawing.Size(72, 18);
            this.bt_exit.TabIndex = 52;
            this.bt_exit.Text = "F9.返回";
            this.bt_exit.Click += new System.EventHandler(this.bt_exit_Click);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(214, 123);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(25, 20);
            this.label9.Text = "20";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(181, 123);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(36, 20);
            this.label8.Text = "合计:";
            // 
            // lv_tray_detail
            // 
            this.lv_tray_detail.Columns.Add(this.columnHeader4);
            this.lv_tray_detail.Columns.Add(this.columnHeader5);
            this.lv_tray_detail.FullRowSelect = true;
            this.lv_tray_detail.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lv_tray_detail.Location = new System.Drawing.Point(4, 79);
            this.lv_tray_detail.Name = "lv_tray_detail";
            this.lv_tray_detail.Size = new System.Drawing.Size(233, 99);
            this.lv_tray_detail.TabIndex = 70;
            this.lv_tray_detail.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "物料条码";
            this.columnHeader4.Width = 196;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "数量";
            this.columnHeader5.Width = 40;
            // 
            // lb_material_num_total
            // 
            this.lb_material_num_total.Location = new System.Drawing.Point(198, 55);
            this.lb_material_num_total.Name = "lb_material_num_total";
            this.lb_material_num_total.Size = new System.Drawing.Size(39, 20);
            this.lb_material_num_total.Text = "20";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(167, 55);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(36, 20);
            this.label12.Text = "合计:";
            // 
            // lb_tray_num_total
            // 
            this.lb_tray_num_total.Location = new System.Drawing.Point(198, 185);
            this.lb_tray_num_total.Name = "lb_tray_num_total";
            this.lb_tray_num_total.Size = new System.Drawing.Size(25, 20);
            this.lb_tray_num_total.Text = "20";
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(167, 181);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(36, 20);
            this.label14.Text = "合计:";
            // 
            // bt_end_tray
            // 
            this.bt_end_tray.Location = new System.Drawing.Point(86, 299);
            this.bt_end_tray.Name = "bt_end_tray";
            this.bt_end_tray.Size = new System.Drawing.Size(72, 18);
            this.bt_end_tray.TabIndex = 51;
            this.bt_end_tray.Text = "F4.托结束";
            this.bt_end_tray.Click += new System.EventHandler(this.bt_end_tray_Click);
            // 
            // lb_tray_code
            // 
            this.lb_tray_code.Location = new System.Drawing.Point(76, 31);
            this.lb_tray_code.Name = "lb_tray_code";
            this.lb_tray_code.Size = new System.Drawing.Size(161, 20);
            this.lb_tray_code.Text = "11";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(3, 32);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(65, 20);
            this.label15.Text = "托 盘  码:";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(0, 185);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(88, 20);
            this.label3.Text = "托盘码清单:";
            // 
            // txt_scan
            // 
            this.txt_scan.Location = new System.Drawing.Point(176, 0);
            this.txt_scan.Name = "txt_scan";
            this.txt_scan.Size = new System.Drawing.Size(64, 21);
            this.txt_scan.TabIndex = 84;
            this.txt_scan.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_scan_KeyPress);
            // 
            // Form_Main_Tray_Whole
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.txt_scan);
            this.Controls.Add(this.lb_tray_code);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.lb_tray_num_total);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.lb_material_num_total);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.lv_tray_detail);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txt_material_num);
            this.Controls.Add(this.lable10);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lb_material_code);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lv_tray_his);
            this.Controls.Add(this.bt_end_tray);
            this.Controls.Add(this.bt_submit);
            this.Controls.Add(this.bt_exit);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Form_Main_Tray_Whole";
            this.Text = "物托采集手工";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form_Main_Tray_Whole_Load);
            this.Activated += new System.EventHandler(this.Form_Main_Tray_Whole_Activated);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form_Main_Tray_Whole_KeyUp);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TextBox txt_material_num;
        private System.Windows.Forms.Label lable10;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lb_material_code;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView lv_tray_his;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Button bt_submit;
        private System.Windows.Forms.Button bt_exit;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ListView lv_tray_detail;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.Label lb_material_num_total;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label lb_tray_num_total;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Button bt_end_tray;
        private System.Windows.Forms.Label lb_tray_code;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.TextBox txt_scan;
    }
}
