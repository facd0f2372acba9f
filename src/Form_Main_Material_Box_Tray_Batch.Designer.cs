namespace PDA_Bind
{
    partial class Form_Main_Material_Box_Tray_Batch
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this.lbsadf = new System.Windows.Forms.Label();
            this.lb_tray_code = new System.Windows.Forms.Label();
            this.lb_box_code = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lb_material_code = new System.Windows.Forms.Label();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.bt_end_tray = new System.Windows.Forms.Button();
            this.bt_exit = new System.Windows.Forms.Button();
            this.lv_tray_detail = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.txt_material_num = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.bt_submit = new System.Windows.Forms.Button();
            this.lb_box_num_total = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.txt_scan = new System.Windows.Forms.TextBox();
            this.lb_mix = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbsadf
            // 
            this.lbsadf.Location = new System.Drawing.Point(4, 93);
            this.lbsadf.Name = "lbsadf";
            this.lbsadf.Size = new System.Drawing.Size(68, 20);
            this.lbsadf.Text = "托  盘 码:";
            // 
            // lb_tray_code
            // 
            this.lb_tray_code.Location = new System.Drawing.Point(78, 93);
            this.lb_tray_code.Name = "lb_tray_code";
            this.lb_tray_code.Size = new System.Drawing.Size(104, 20);
            this.lb_tray_code.Text = "44";
            // 
            // lb_box_code
            // 
            this.lb_box_code.Location = new System.Drawing.Point(78, 40);
            this.lb_box_code.Name = "lb_box_code";
            this.lb_box_code.Size = new System.Drawing.Size(160, 20);
            this.lb_box_code.Text = "44";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(69, 20);
            this.label3.Text = "箱       码:";
            // 
            // lb_material_code
            // 
            this.lb_material_code.Location = new System.Drawing.Point(78, 5);
            this.lb_material_code.Name = "lb_material_code";
            this.lb_material_code.Size = new System.Drawing.Size(160, 20);
            this.lb_material_code.Text = "44";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "箱码";
            this.columnHeader2.Width = 191;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(4, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 20);
            this.label1.Text = "物料条码:";
            // 
            // bt_end_tray
            // 
            this.bt_end_tray.Location = new System.Drawing.Point(86, 297);
            this.bt_end_tray.Name = "bt_end_tray";
            this.bt_end_tray.Size = new System.Drawing.Size(72, 18);
            this.bt_end_tray.TabIndex = 29;
            this.bt_end_tray.Text = "F4.托结束";
            this.bt_end_tray.Click += new System.EventHandler(this.bt_end_tray_Click);
            // 
            // bt_exit
            // 
            this.bt_exit.Location = new System.Drawing.Point(166, 297);
            this.bt_exit.Name = "bt_exit";
            this.bt_exit.Size = new System.Drawing.Size(72, 18);
            this.bt_exit.TabIndex = 28;
            this.bt_exit.Text = "F9.返回";
            this.bt_exit.Click += new System.EventHandler(this.bt_exit_Click);
            // 
            // lv_tray_detail
            // 
            this.lv_tray_detail.Columns.Add(this.columnHeader2);
            this.lv_tray_detail.Columns.Add(this.columnHeader3);
            this.lv_tray_detail.FullRowSelect = true;
            this.lv_tray_detail.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lv_tray_detail.Location = new System.Drawing.Point(4, 116);
            this.lv_tray_detail.Name = "lv_tray_detail";
            this.lv_tray_detail.Size = new System.Drawing.Size(234, 173);
            this.lv_tray_detail.TabIndex = 22;
            this.lv_tray_detail.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "数量";
            this.columnHeader3.Width = 40;
            // 
            // txt_material_num
            // 
            this.txt_material_num.Location = new System.Drawing.Point(78, 66);
            this.txt_material_num.Name = "txt_material_num";
            this.txt_material_num.Size = new System.Drawing.Size(35, 21);
            this.txt_material_num.TabIndex = 41;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(4, 67);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(68, 20);
            this.label8.Text = "数       量:";
            // 
            // bt_submit
            // 
            this.bt_submit.Location = new System.Drawing.Point(4, 297);
            this.bt_submit.Name = "bt_submit";
            this.bt_submit.Size = new System.Drawing.Size(72, 18);
            this.bt_submit.TabIndex = 45;
            this.bt_submit.Text = "F3.确认";
            this.bt_submit.Click += new System.EventHandler(this.bt_submit_Click);
            // 
            // lb_box_num_total
            // 
            this.lb_box_num_total.Location = new System.Drawing.Point(212, 93);
            this.lb_box_num_total.Name = "lb_box_num_total";
            this.lb_box_num_total.Size = new System.Drawing.Size(25, 20);
            this.lb_box_num_total.Text = "20";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(179, 93);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(36, 20);
            this.label10.Text = "合计:";
            // 
            // txt_scan
            // 
            this.txt_scan.Location = new System.Drawing.Point(135, 3);
            this.txt_scan.Name = "txt_scan";
            this.txt_scan.Size = new System.Drawing.Size(102, 21);
            this.txt_scan.TabIndex = 59;
            this.txt_scan.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_scan_KeyPress);
            // 
            // lb_mix
            // 
            this.lb_mix.Location = new System.Drawing.Point(208, 66);
            this.lb_mix.Name = "lb_mix";
            this.lb_mix.Size = new System.Drawing.Size(29, 20);
            // 
            // Form_Main_Material_Box_Tray_Batch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.txt_scan);
            this.Controls.Add(this.lb_box_num_total);
            this.Controls.Add(this.lb_mix);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.bt_submit);
            this.Controls.Add(this.txt_material_num);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.lbsadf);
            this.Controls.Add(this.lb_tray_code);
            this.Controls.Add(this.lb_box_code);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lb_material_code);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bt_end_tray);
            this.Controls.Add(this.bt_exit);
            this.Controls.Add(this.lv_tray_detail);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Form_Main_Material_Box_Tray_Batch";
            this.Text = "物箱托采集手工";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form_Main_Material_Box_Tray_Batch_Load);
            this.Activated += new System.EventHandler(this.Form_Main_Material_Box_Tray_Batch_Activated);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form_Main_Material_Box_Tray_Batch_KeyUp);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lbsadf;
        private System.Windows.Forms.Label lb_tray_code;
        private System.Windows.Forms.Label lb_box_code;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lb_material_code;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button bt_end_tray;
        private System.Windows.Forms.Button bt_exit;
        private System.Windows.Forms.ListView lv_tray_detail;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.TextBox txt_material_num;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button bt_submit;
        private System.Windows.Forms.Label lb_box_num_total;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txt_scan;



        private System.Windows.Forms.Label lb_mix;



    }
}
