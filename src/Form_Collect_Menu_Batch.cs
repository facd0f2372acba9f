/*
 * Shows the offline manual-collection menu, which opens one of three collection screens as a modal
 * dialog from a button click or a number key. On load it reads the shared permission list in
 * Public_Fuc and disables each button whose permission is false. The key handler checks the same
 * Enabled flags, so a disabled entry can't be reached by its shortcut either. F9 or the exit
 * button closes the menu and returns to whatever opened it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDA_Bind
{
    public class Form_Collect_Menu_Batch : Form
    {
        private System.Windows.Forms.Button bt_tray_whole;
        private System.Windows.Forms.Button bt_exit;
        private System.Windows.Forms.Button bt_box_batch;
        private System.Windows.Forms.Button bt_material_box_tray_batch;
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.IContainer components = null;

        public Form_Collect_Menu_Batch()
        {
            // Creates the controls and attaches the Click, Load and KeyUp handlers; none of them
            // fire until this has run.
            InitializeComponent();
        }

        /// <summary>
        /// 物托采集界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_tray_whole_Click(object sender, EventArgs e)
        {
            Form_Main_Tray_Whole form_Main_Tray_Whole = new Form_Main_Tray_Whole();
            // ShowDialog blocks until the opened screen closes, and control then returns to this
            // menu; the other two buttons and the key shortcuts follow the same pattern.
            form_Main_Tray_Whole.ShowDialog();
        }

        /// <summary>
        /// 物料采集界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_material_box_tray_batch_Click(object sender, EventArgs e)
        {
            Form_Main_Material_Box_Tray_Batch form_Main_Material_Box_Tray_Batch = new Form_Main_Material_Box_Tray_Batch();
            form_Main_Material_Box_Tray_Batch.ShowDialog();
        }

        /// <summary>
        /// 装箱采集界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_box_batch_Click(object sender, EventArgs e)
        {
            Form_Main_Box_Batch form_Main_Box_Batch = new Form_Main_Box_Batch();
            form_Main_Box_Batch.ShowDialog();
        }
        private void bt_exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region 键盘快捷键

        /// <summary>
        /// Receives keys from anywhere on the form because KeyPreview is set in
        /// InitializeComponent. D1, D2 and D3 match the 01, 02 and 03 button labels, and each opens
        /// its screen only if the matching button is still enabled after the Load permission check.
        /// </summary>
        private void Form_Collect_Menu_Batch_KeyUp(object sender, KeyEventArgs e)
        {
            #region 键盘快捷键
            if (Keys.D1 == e.KeyCode && bt_material_box_tray_batch.Enabled)
            {
                Form_Main_Material_Box_Tray_Batch form_Main_Material_Box_Tray_Batch = new Form_Main_Material_Box_Tray_Batch();
                form_Main_Material_Box_Tray_Batch.ShowDialog();
            }
            else if (Keys.D2 == e.KeyCode && bt_box_batch.Enabled)
            {
                Form_Main_Box_Batch form_Main_Box_Batch = new Form_Main_Box_Batch();
                form_Main_Box_Batch.ShowDialog();
            }
            else if (Keys.D3 == e.KeyCode && bt_tray_whole.Enabled)
            {
                Form_Main_Tray_Whole form_Main_Tray_Whole = new Form_Main_Tray_Whole();
                form_Main_Tray_Whole.ShowDialog();
            }
            else if (Keys.F9 == e.KeyCode)
            {
                this.Close();
            }
            #endregion
        }

        #endregion

        /// <summary>
        /// Permission entries with other names are ignored, and a name that is missing leaves its
        /// button enabled. A true value never re-enables a button, so once any entry for a name is
        /// false that button stays disabled.
        /// </summary>
        private void Form_Collect_Menu_Batch_Load(object sender, EventArgs e)
        {
            foreach (var permission in Public_Fuc.permission)
            {
                if (permission.Key == "物箱托采集手工")
                {
                    if (!permission.Value)
                    {
                        bt_material_box_tray_batch.Enabled = false;
                    }
                }
                else if (permission.Key == "装箱采集手工")
                {
                    if (!permission.Value)
                    {
                        bt_box_batch.Enabled = false;
                    }
                }
                else if (permission.Key == "物托采集手工")
                {
                    if (!permission.Value)
                    {
                        bt_tray_whole.Enabled = false;
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.bt_tray_whole = new System.Windows.Forms.Button();
            this.bt_exit = new System.Windows.Forms.Button();
            this.bt_box_batch = new System.Windows.Forms.Button();
            this.bt_material_box_tray_batch = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // bt_tray_whole
            // 
            this.bt_tray_whole.Location = new System.Drawing.Point(45, 172);
            this.bt_tray_whole.Name = "bt_tray_whole";
            this.bt_tray_whole.Size = new System.Drawing.Size(151, 24);
            this.bt_tray_whole.TabIndex = 10;
            this.bt_tray_whole.Text = "03.物托采集手工";
            this.bt_tray_whole.Click += new System.EventHandler(this.bt_tray_whole_Click);
            // 
            // bt_exit
            // 
            this.bt_exit.Location = new System.Drawing.Point(45, 267);
            this.bt_exit.Name = "bt_exit";
            this.bt_exit.Size = new System.Drawing.Size(151, 24);
            this.bt_exit.TabIndex = 8;
            this.bt_exit.Text = "F9.返回";
            this.bt_exit.Click += new System.EventHandler(this.bt_exit_Click);
            // 
            // bt_box_batch
            // 
            this.bt_box_batch.Location = new System.Drawing.Point(45, 114);
            this.bt_box_batch.Name = "bt_box_batch";
            this.bt_box_batch.Size = new System.Drawing.Size(151, 22);
            this.bt_box_batch.TabIndex = 9;
            this.bt_box_batch.Text = "02.装箱采集手工";
            this.bt_box_batch.Click += new System.EventHandler(this.bt_box_batch_Click);
            // 
            // bt_material_box_tray_batch
            // 
            this.bt_material_box_tray_batch.Location = new System.Drawing.Point(45, 52);
            this.bt_material_box_tray_batch.Name = "bt_material_box_tray_batch";
            this.bt_material_box_tray_batch.Size = new System.Drawing.Size(151, 24);
            this.bt_material_box_tray_batch.TabIndex = 7;
            this.bt_material_box_tray_batch.Text = "01.物箱托采集手工";
            this.bt_material_box_tray_batch.Click += new System.EventHandler(this.bt_material_box_tray_batch_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(84, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 27);
            this.label1.Text = "离线版";
            // 
            // Form_Collect_Menu_Batch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bt_tray_whole);
            this.Controls.Add(this.bt_exit);
            this.Controls.Add(this.bt_box_batch);
            this.Controls.Add(this.bt_material_box_tray_batch);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Form_Collect_Menu_Batch";
            this.Text = "手工采集菜单";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form_Collect_Menu_Batch_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form_Collect_Menu_Batch_KeyUp);
            this.ResumeLayout(false);
        }
    }
}
