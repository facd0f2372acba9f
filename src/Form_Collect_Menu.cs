/*
 * A menu form whose three buttons open Form_Main_Material_Box_Tray_Serial,
 * Form_Main_Material_Box_Serial or Form_Main_Material_Tray_Serial modally through ShowDialog, plus
 * a return button. On load it reads the shared Public_Fuc.permission dictionary and disables each
 * button whose permission entry is false. The shortcuts 1, 2 and 3 check the same Enabled flags,
 * so they obey the same permissions. F9 and the return button both close the menu. The keys work
 * wherever focus sits on the form because InitializeComponent sets KeyPreview.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDA_Bind
{
    /// <summary>
    /// 自动采集菜单(序列号物料)
    /// </summary>
    public class Form_Collect_Menu : Form
    {
        private System.Windows.Forms.Button bt_material_tray_serial;
        private System.Windows.Forms.Button bt_exit;
        private System.Windows.Forms.Button bt_material_box_serial;
        private System.Windows.Forms.Button bt_material_box_tray_serial;
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.IContainer components = null;

        public Form_Collect_Menu()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 物托采集界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_material_tray_serial_Click(object sender, EventArgs e)
        {
            Form_Main_Material_Tray_Serial form_Main_Material_Tray_Serial = new Form_Main_Material_Tray_Serial();
            // ShowDialog blocks until that form is closed, and only then does the menu get control
            // and input again.
            form_Main_Material_Tray_Serial.ShowDialog();
        }

        /// <summary>
        /// 物箱托采集界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_material_box_tray_serial_Click(object sender, EventArgs e)
        {
            Form_Main_Material_Box_Tray_Serial form_Main_Material_Box_Tray_Serial = new Form_Main_Material_Box_Tray_Serial();
            form_Main_Material_Box_Tray_Serial.ShowDialog();
        }

        /// <summary>
        /// 物箱采集界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_material_box_serial_Click(object sender, EventArgs e)
        {
            Form_Main_Material_Box_Serial form_Main_Material_Box_Serial = new Form_Main_Material_Box_Serial();
            form_Main_Material_Box_Serial.ShowDialog();
        }
        private void bt_exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region 键盘快捷键

        /// <summary>
        /// Only the top-row digit keys (Keys.D1 to D3) are matched, not the numeric keypad. Each
        /// digit follows the number in a button caption, e.g. 2 opens the same form as "02.装箱采集". A
        /// button disabled in Form_Collect_Menu_Load makes its digit do nothing.
        /// </summary>
        private void Form_Collect_Menu_KeyUp(object sender, KeyEventArgs e)
        {
            #region 键盘快捷键
            if (Keys.D1 == e.KeyCode && bt_material_box_tray_serial.Enabled)
            {
                Form_Main_Material_Box_Tray_Serial form_Main_Material_Box_Tray_Serial = new Form_Main_Material_Box_Tray_Serial();
                form_Main_Material_Box_Tray_Serial.ShowDialog();
            }
            else if (Keys.D2 == e.KeyCode && bt_material_box_serial.Enabled)
            {
                Form_Main_Material_Box_Serial form_Main_Material_Box_Serial = new Form_Main_Material_Box_Serial();
                form_Main_Material_Box_Serial.ShowDialog();
            }
            else if (Keys.D3 == e.KeyCode && bt_material_tray_serial.Enabled)
            {
                Form_Main_Material_Tray_Serial form_Main_Material_Tray_Serial = new Form_Main_Material_Tray_Serial();
                form_Main_Material_Tray_Serial.ShowDialog();
            }
            else if (Keys.F9 == e.KeyCode)
            {
                this.Close();
            }
            #endregion
        }

        #endregion

        /// <summary>
        /// Public_Fuc.permission must be set before this form loads, because a null dictionary
        /// makes the foreach throw. Only a false value disables a button. A key that is true or
        /// absent leaves its button enabled, and keys other than these three are ignored.
        /// </summary>
        private void Form_Collect_Menu_Load(object sender, EventArgs e)
        {
            foreach (var permission in Public_Fuc.permission)
            {
                if (permission.Key == "物箱托采集")
                {
                    if (!permission.Value)
                    {
                        bt_material_box_tray_serial.Enabled = false;
                    }
                }
                else if (permission.Key == "装箱采集")
                {
                    if (!permission.Value)
                    {
                        bt_material_box_serial.Enabled = false;
                    }
                }
                else if (permission.Key == "物托采集")
                {
                    if (!permission.Value)
                    {
                        bt_material_tray_serial.Enabled = false;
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

        /// <summary>
        /// KeyPreview = true below sends key presses to Form_Collect_Menu_KeyUp even while a button
        /// has focus.
        /// </summary>
        private void InitializeComponent()
        {
            this.bt_material_tray_serial = new System.Windows.Forms.Button();
            this.bt_exit = new System.Windows.Forms.Button();
            this.bt_material_box_serial = new System.Windows.Forms.Button();
            this.bt_material_box_tray_serial = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // bt_material_tray_serial
            // 
            this.bt_material_tray_serial.Location = new System.Drawing.Point(45, 172);
            this.bt_material_tray_serial.Name = "bt_material_tray_serial";
            this.bt_material_tray_serial.Size = new System.Drawing.Size(151, 24);
            this.bt_material_tray_serial.TabIndex = 10;
            this.bt_material_tray_serial.Text = "03.物托采集";
            this.bt_material_tray_serial.Click += new System.EventHandler(this.bt_material_tray_serial_Click);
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
            // bt_material_box_serial
            // 
            this.bt_material_box_serial.Location = new System.Drawing.Point(45, 114);
            this.bt_material_box_serial.Name = "bt_material_box_serial";
            this.bt_material_box_serial.Size = new System.Drawing.Size(151, 22);
            this.bt_material_box_serial.TabIndex = 9;
            this.bt_material_box_serial.Text = "02.装箱采集";
            this.bt_material_box_serial.Click += new System.EventHandler(this.bt_material_box_serial_Click);
            // 
            // bt_material_box_tray_serial
            // 
            this.bt_material_box_tray_serial.Location = new System.Drawing.Point(45, 52);
            this.bt_material_box_tray_serial.Name = "bt_material_box_tray_serial";
            this.bt_material_box_tray_serial.Size = new System.Drawing.Size(151, 24);
            this.bt_material_box_tray_serial.TabIndex = 7;
            this.bt_material_box_tray_serial.Text = "01.物箱托采集";
            this.bt_material_box_tray_serial.Click += new System.EventHandler(this.bt_material_box_tray_serial_Click);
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
            // Form_Collect_Menu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bt_material_tray_serial);
            this.Controls.Add(this.bt_exit);
            this.Controls.Add(this.bt_material_box_serial);
            this.Controls.Add(this.bt_material_box_tray_serial);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Form_Collect_Menu";
            this.Text = "自动采集菜单";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form_Collect_Menu_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form_Collect_Menu_KeyUp);
            this.ResumeLayout(false);
        }
    }
}
