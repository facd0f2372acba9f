/*
 * Presents the unbind menu as a launcher. Each button, and the matching number key, opens a modal
 * Form_Del built with an operation code, and F9 or the return button closes the menu. On load, the
 * shared Public_Fuc.permission entries disable any button whose operation is marked false. The key
 * handler checks each button's Enabled flag, so a disabled operation cannot be reached through the
 * keyboard either. The codes passed to Form_Del do not follow the on-screen numbering: entries 01
 * to 05 map to codes 1, 2, 5, 3 and 4.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PDA_Bind
{
    public partial class Form_Change_Menu : Form
    {
        public Form_Change_Menu()
        {
            InitializeComponent();
        }

        private void bt_exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 物料解绑作业
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_del_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks here until the unbind form closes, so the menu stays behind it and
            // resumes afterward.
            Form_Del fd = new Form_Del(1);
            fd.ShowDialog();
        }

        /// <summary>
        /// 箱码解绑作业
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_del_box_Click(object sender, EventArgs e)
        {
            Form_Del fd = new Form_Del(2);
            fd.ShowDialog();
        }

        /// <summary>
        /// 托盘解绑作业
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_del_tray_Click(object sender, EventArgs e)
        {
            Form_Del fd = new Form_Del(3);
            fd.ShowDialog();
        }

        /// <summary>
        /// 全部解绑作业
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_del_all_Click(object sender, EventArgs e)
        {
            Form_Del fd = new Form_Del(4);
            fd.ShowDialog();
        }

        /// <summary>
        /// Keys are handled at form level because KeyPreview is set in the designer. D1 to D5
        /// follow the button labels, so D3 opens code 5 and D4 opens code 3, while F9 closes the
        /// menu without any permission check.
        /// </summary>
        private void Form_Change_Menu_KeyUp(object sender, KeyEventArgs e)
        {
            if (Keys.D1 == e.KeyCode&&this.bt_del.Enabled)
            {
                Form_Del fd = new Form_Del(1);
                fd.ShowDialog();
            }
            else if (Keys.D2 == e.KeyCode && this.bt_del_box.Enabled)
            {
                Form_Del fd = new Form_Del(2);
                fd.ShowDialog();
            }
            else if (Keys.D3 == e.KeyCode && this.bt_box_tray_del.Enabled)
            {
                Form_Del fd = new Form_Del(5);
                fd.ShowDialog();
            }
            else if (Keys.D4 == e.KeyCode && this.bt_del_tray.Enabled)
            {
                Form_Del fd = new Form_Del(3);
                fd.ShowDialog();
            }
            else if (Keys.D5 == e.KeyCode && this.bt_del_all.Enabled)
            {
                Form_Del fd = new Form_Del(4);
                fd.ShowDialog();
            }
            else if (Keys.F9 == e.KeyCode)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Screen entry 03 passes code 5, the same code the D3 key uses, so keep the two in step
        /// when changing either.
        /// </summary>
        private void bt_box_tray_del_Click(object sender, EventArgs e)
        {
            Form_Del fd = new Form_Del(5);
            fd.ShowDialog();
        }

        /// <summary>
        /// Permissions can only disable. An operation absent from the dictionary, or mapped to
        /// true, leaves its button enabled as the designer set it, and entries that match no
        /// operation name are ignored. Names are compared exactly, so a key spelled differently has
        /// no effect.
        /// </summary>
        private void Form_Change_Menu_Load(object sender, EventArgs e)
        {
            foreach (KeyValuePair<string, bool> permi in Public_Fuc.permission) 
            {
                if (permi.Key == "物料解绑作业")
                {
                    if (!permi.Value)
                    {
                        this.bt_del.Enabled = false;
                    }
                }
                else if (permi.Key == "箱码解绑作业")
                {
                    if (!permi.Value)
                    {
                        this.bt_del_box.Enabled = false;
                    }
                }
                else if (permi.Key == "箱码托盘解绑作业")
                {
                    if (!permi.Value)
                    {
                        this.bt_box_tray_del.Enabled = false;
                    }
                }
                else if (permi.Key == "托盘解绑作业")
                {
                    if (!permi.Value)
                    {
                        this.bt_del_tray.Enabled = false;
                    }
                }
                else if (permi.Key == "全部解绑作业")
                {
                    if (!permi.Value)
                    {
                        this.bt_del_all.Enabled = false;
                    }
                }
            }
        }
    }
}
