/*
 * Main menu that opens each work screen as a modal dialog, either from its button or from the
 * matching number key 1 to 6. On load, entries in Public_Fuc.permission can switch off the
 * replace, export and query buttons. The key handler checks Enabled, so a disabled entry is also
 * blocked from the keyboard. Export runs Public_Fuc.ExportData2Files directly and reports the
 * result in a message box; F9 or the return button closes the menu.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SQLite;

namespace PDA_Bind
{
	/// <summary>
	/// 菜单
	/// </summary>
	public class Form_Menu : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button bt_collect_menu;
		private System.Windows.Forms.Button bt_change_menu;
		private System.Windows.Forms.Button bt_exit;
		private System.Windows.Forms.Button bt_replace_menu;
		private System.Windows.Forms.Button bt_collect_menu_batch;
		private System.Windows.Forms.Button bt_export;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button bt_query;
 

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
            this.bt_collect_menu = new System.Windows.Forms.Button();
            this.bt_change_menu = new System.Windows.Forms.Button();
            this.bt_exit = new System.Windows.Forms.Button();
            this.bt_replace_menu = new System.Windows.Forms.Button();
            this.bt_collect_menu_batch = new System.Windows.Forms.Button();
            this.bt_export = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.bt_query = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // bt_collect_menu
            // 
            this.bt_collect_menu.Location = new System.Drawing.Point(45, 39);
            this.bt_collect_menu.Name = "bt_collect_menu";
            this.bt_collect_menu.Size = new System.Drawing.Size(150, 25);
            this.bt_collect_menu.TabIndex = 0;
            this.bt_collect_menu.Text = "01.自动采集作业";
            this.bt_collect_menu.Click += new System.EventHandler(this.bt_collect_menu_Click);
            // 
            // bt_change_menu
            // 
            this.bt_change_menu.Location = new System.Drawing.Point(45, 113);
            this.bt_change_menu.Name = "bt_change_menu";
            this.bt_change_menu.Size = new System.Drawing.Size(150, 25);
            this.bt_change_menu.TabIndex = 1;
            this.bt_change_menu.Text = "03.解绑作业";
            this.bt_change_menu.Click += new System.EventHandler(this.bt_change_menu_Click);
            // 
            // bt_exit
            // 
            this.bt_exit.Location = new System.Drawing.Point(45, 279);
            this.bt_exit.Name = "bt_exit";
            this.bt_exit.Size = new System.Drawing.Size(150, 25);
            this.bt_exit.TabIndex = 2;
            this.bt_exit.Text = "F9.返回";
            this.bt_exit.Click += new System.EventHandler(this.bt_exit_Click);
            // 
            // bt_replace_menu
            // 
            this.bt_replace_menu.Location = new System.Drawing.Point(45, 150);
            this.bt_replace_menu.Name = "bt_replace_menu";
            this.bt_replace_menu.Size = new System.Drawing.Size(150, 25);
            this.bt_replace_menu.TabIndex = 2;
            this.bt_replace_menu.Text = "04.替换作业";
            this.bt_replace_menu.Click += new System.EventHandler(this.bt_replace_menu_Click);
            // 
            // bt_collect_menu_batch
            // 
            this.bt_collect_menu_batch.Location = new System.Drawing.Point(45, 76);
            this.bt_collect_menu_batch.Name = "bt_collect_menu_batch";
            this.bt_collect_menu_batch.Size = new System.Drawing.Size(150, 25);
            this.bt_collect_menu_batch.TabIndex = 0;
            this.bt_collect_menu_batch.Text = "02.手工采集作业";
            this.bt_collect_menu_batch.Click += new System.EventHandler(this.bt_collect_menu_batch_Click);
            // 
            // bt_export
            // 
            this.bt_export.Location = new System.Drawing.Point(45, 187);
            this.bt_export.Name = "bt_export";
            this.bt_export.Size = new System.Drawing.Size(150, 25);
            this.bt_export.TabIndex = 3;
            this.bt_export.Text = "05.导出数据文件";
            this.bt_export.Click += new System.EventHandler(this.bt_export_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(78, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 36);
            this.label1.Text = "离线版";
            // 
            // bt_query
            // 
            this.bt_query.Location = new System.Drawing.Point(45, 224);
            this.bt_query.Name = "bt_query";
            this.bt_query.Size = new System.Drawing.Size(150, 25);
            this.bt_query.TabIndex = 4;
            this.bt_query.Text = "06.关系查询";
            this.bt_query.Click += new System.EventHandler(this.bt_query_Click);
            // 
            // Form_Menu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.bt_query);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bt_export);
            this.Controls.Add(this.bt_exit);
            this.Controls.Add(this.bt_replace_menu);
            this.Controls.Add(this.bt_change_menu);
            this.Controls.Add(this.bt_collect_menu_batch);
            this.Controls.Add(this.bt_collect_menu);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Form_Menu";
            this.Text = " 菜单";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form_Menu_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form_Menu_KeyUp);
            this.ResumeLayout(false);

        }
		#endregion
		/// <summary>
		/// 菜单
		/// </summary>
		public Form_Menu()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}
 

 
 

		private void bt_exit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void bt_collect_menu_Click(object sender, System.EventArgs e)
		{
			Form_Collect_Menu form_Collect_Menu = new Form_Collect_Menu();

				form_Collect_Menu.ShowDialog();
				// ShowDialog returns only after the dialog closes, so disposing here releases it
				// once the user is done with it.
				form_Collect_Menu.Dispose();
 
			
		}

		private void bt_change_menu_Click(object sender, System.EventArgs e)
		{
			Form_Change_Menu form_Change_Menu = new Form_Change_Menu ();

				form_Change_Menu.ShowDialog();
 
			
		}


		private void bt_query_menu_Click(object sender, System.EventArgs e)
		{
			Form_Query form_Query = new Form_Query ();
            form_Query.ShowDialog();


		}

		private void bt_replace_menu_Click(object sender, System.EventArgs e)
		{
			Form_Replace form_Replace = new Form_Replace ();

                form_Replace.ShowDialog();



		}

		/// <summary>
		/// 菜单初始化
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Form_Menu_Load(object sender, System.EventArgs e)
		{
		
			// Only three keys are looked at and any other entry is ignored. A permission that is
			// absent or true leaves its button enabled as designed. Example: an entry "替换作业" with
			// false disables only the replace button.
			foreach (KeyValuePair<string, bool> kp in Public_Fuc.permission)
			{
				if (kp.Key=="替换作业")
				{
					if (!kp.Value)
					{
						bt_replace_menu.Enabled=false;
					}	
				}
				else if (kp.Key=="导出数据文件")
				{
					if (!kp.Value)
					{
						bt_export.Enabled=false;
					}
				  
				}
				else if (kp.Key=="关系查询")
				{
					if (!kp.Value)
					{
						bt_query.Enabled=false;
					}	 
				}
			}
 
			 
		}

		private void bt_collect_menu_batch_Click(object sender, System.EventArgs e)
		{
			Form_Collect_Menu_Batch form_Collect_Menu_Batch = new Form_Collect_Menu_Batch();

				form_Collect_Menu_Batch.ShowDialog();
 
		}

		/// <summary>
		/// 退出事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Form_Menu_KeyUp(object sender, KeyEventArgs e)
		{
			// D1 to D6 are the top-row digit keys. Each branch repeats what the matching button's
			// click does, gated on that button's Enabled state, and nothing in this class disables
			// the first three buttons.
			if (Keys.D1 == e.KeyCode && this.bt_collect_menu.Enabled)
			{
				Form_Collect_Menu form_Collect_Menu = new Form_Collect_Menu();
                form_Collect_Menu.ShowDialog();
			}
			else if (Keys.D2 == e.KeyCode && this.bt_collect_menu_batch.Enabled)
			{
				Form_Collect_Menu_Batch form_Collect_Menu_Batch = new Form_Collect_Menu_Batch();
                form_Collect_Menu_Batch.ShowDialog();
			}
			else if (Keys.D3 == e.KeyCode && this.bt_change_menu.Enabled)
			{
				Form_Change_Menu form_Change_Menu = new Form_Change_Menu ();
                form_Change_Menu.ShowDialog();
			}
			else if (Keys.D4 == e.KeyCode && this.bt_replace_menu.Enabled)
			{
				Form_Replace form_Replace = new Form_Replace ();
                form_Replace.ShowDialog();
			}
			else if (Keys.D5 == e.KeyCode && this.bt_export.Enabled)
			{
                Public_Fuc publicFunc = new Public_Fuc();
                
                    // A false result shows the failure message; on success the message points to
                    // the data folder in the install directory.
                    bool res = publicFunc.ExportData2Files();
                    if (res)
                    {
                        MessageBox.Show("导出文件成功，文件存放在安装目录data文件夹下");
                    }
                    else
                    {
                        MessageBox.Show("导出文件失败");
                    }
			}
            else if (Keys.D6 == e.KeyCode && this.bt_query.Enabled)
            {
                Form_Query form_Query = new Form_Query();
                form_Query.ShowDialog();
                form_Query.Dispose();
            }
			else if (Keys.F9 == e.KeyCode)
			{
				// KeyPreview lets the form see F9 whichever control has focus.
				this.Close();
			}
		}

		private void bt_export_Click(object sender, System.EventArgs e)
		{
			Public_Fuc publicFunc = new Public_Fuc();
            
                bool res = publicFunc.ExportData2Files();
                if (res)
                {
                    MessageBox.Show("导出文件成功，文件存放在安装目录下的data文件夹下");
                }
                else
                {
                    MessageBox.Show("导出文件失败");
                }
		}

        private void bt_query_Click(object sender, EventArgs e)
        {
            Form_Query form_Query = new Form_Query ();

                form_Query.ShowDialog();
                form_Query.Dispose();
        }
	}
}
