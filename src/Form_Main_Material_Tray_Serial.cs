/*
 * Runs a scan screen that binds serial-numbered material barcodes to one tray. Scans arrive
 * through txt_scan on Enter. The field order steers each scan: at 0 only a tray code is accepted,
 * and query_is_exists checks it and loads any existing bindings into the list. At 1 each new
 * material code is shown in the list and passed to material_tray_array along with the tray code.
 * F4 or the end button uploads material_tray_array through upload_box_tray, and only a successful
 * upload resets the screen for the next tray.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

namespace PDA_Bind
{
    public class Form_Main_Material_Tray_Serial : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lb_tray_code;
        private System.Windows.Forms.Label lb_material_code;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button bt_submit;
        private System.Windows.Forms.Button bt_exit;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ListView lv_material_detail;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Label lb_material_num_total;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txt_scan;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Scan stage: 0 expects a tray code, 1 expects material codes. clear_All does not reset
        /// it, so only a successful upload returns it to 0.
        /// </summary>
        public int order = 0;
        public int tray_num = 0;
        public string before_material = "";
        /// <summary>
        /// Each of these joins a LormeLor flag collection into one string, so a barcode's first
        /// character is tested against them with IndexOf.
        /// </summary>
        public string box_f = String.Join("",LormeLor.box_flag);
        public string material_f = String.Join("",LormeLor.material_flag_auto);
        public string tray_f = String.Join("",LormeLor.tray_flag);
        public bool is_mix = false;
        public string mix_tray = "N";
        public int o_mix = 0;
        /// <summary>
        /// Reused scratch value: query_is_exists and each accepted scan overwrite its fields before
        /// it is handed on.
        /// </summary>
        public LormeLor.struct_material_tray material_tray_bind;
        /// <summary>
        /// Bindings scanned since the last upload. upload_box_tray empties it only when the upload
        /// succeeds.
        /// </summary>
        public ArrayList material_tray_array = new ArrayList();
        public Form_Main_Material_Tray_Serial()
        {
        	InitializeComponent();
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
            this.lb_tray_code = new System.Windows.Forms.Label();
            this.lb_material_code = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.bt_submit = new System.Windows.Forms.Button();
            this.bt_exit = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.lv_material_detail = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.lb_material_num_total = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.txt_scan = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lb_tray_code
            // 
            this.lb_tray_code.Location = new System.Drawing.Point(66, 25);
            this.lb_tray_code.Name = "lb_tray_code";
            this.lb_tray_code.Size = new System.Drawing.Size(107, 20);
            this.lb_tray_code.Text = "11";
            // 
            // lb_material_code
            // 
            this.lb_material_code.Location = new System.Drawing.Point(66, 5);
            this.lb_material_code.Name = "lb_material_code";
            this.lb_material_code.Size = new System.Drawing.Size(160, 20);
            this.lb_material_code.Text = "11";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(4, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 20);
            this.label1.Text = "物料条码:";
            // 
            // bt_submit
            // 
            this.bt_submit.Location = new System.Drawing.Point(5, 299);
            this.bt_submit.Name = "bt_submit";
            this.bt_submit.Size = new System.Drawing.Size(72, 18);
            this.bt_submit.TabIndex = 39;
            this.bt_submit.Text = "F4.托结束";
            this.bt_submit.Click += new System.EventHandler(this.bt_end_tray_Click);
            // 
            // bt_exit
            // 
            this.bt_exit.Location = new System.Drawing.Point(167, 297);
            this.bt_exit.Name = "bt_exit";
            this.bt_exit.Size = new System.Drawing.Size(72, 18);
            this.bt_exit.TabIndex = 40;
            this.bt_exit.Text = "F9.返回";
            this.bt_exit.Click += new System.EventHandler(this.bt_exit_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(5, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(68, 20);
            this.label3.Text = "托  盘 码:";
            // 
            // lv_material_detail
            // 
            this.lv_material_detail.Columns.Add(this.columnHeader2);
            this.lv_material_detail.FullRowSelect = true;
            this.lv_material_detail.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lv_material_detail.Location = new System.Drawing.Point(5, 48);
            this.lv_material_detail.Name = "lv_material_detail";
            this.lv_material_detail.Size = new System.Drawing.Size(232, 240);
            this.lv_material_detail.TabIndex = 51;
            this.lv_material_detail.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "物料条码";
            this.columnHeader2.Width = 225;
            // 
            // lb_material_num_total
            // 
            this.lb_material_num_total.Location = new System.Drawing.Point(214, 25);
            this.lb_material_num_total.Name = "lb_material_num_total";
            this.lb_material_num_total.Size = new System.Drawing.Size(25, 20);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(181, 25);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(36, 20);
            this.label8.Text = "合计:";
            // 
            // txt_scan
            // 
            this.txt_scan.Location = new System.Drawing.Point(173, 1);
            this.txt_scan.Name = "txt_scan";
            this.txt_scan.Size = new System.Drawing.Size(67, 21);
            this.txt_scan.TabIndex = 60;
            this.txt_scan.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_scan_KeyPress);
            // 
            // Form_Main_Material_Tray_Serial
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.txt_scan);
            this.Controls.Add(this.lb_material_num_total);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.lv_material_detail);
            this.Controls.Add(this.lb_tray_code);
            this.Controls.Add(this.lb_material_code);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bt_submit);
            this.Controls.Add(this.bt_exit);
            this.Controls.Add(this.label3);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Form_Main_Material_Tray_Serial";
            this.Text = "物托采集";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form_Main_Material_Tray_Serial_Load);
            this.Activated += new System.EventHandler(this.Form_Main_Material_Tray_Serial_Activated);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form_Main_Material_Tray_Serial_KeyUp);
            this.ResumeLayout(false);
        }

	    private void bt_exit_Click(object sender, System.EventArgs e)
	    {
	    	this.Close();
	    }
        private void bt_end_tray_Click(object sender, System.EventArgs e)
        {
            bt_end_tray_button();
        }

        /// <summary>
        /// With no tray scanned, the warning is shown and the screen is still cleared. If the
        /// upload fails, the method returns before clear_All, so the tray, the list and the pending
        /// array stay in place for another try.
        /// </summary>
        private void bt_end_tray_button() 
        {
            string material = lb_material_code.Text;
            string tray = lb_tray_code.Text;
            if (tray != "")
            {
                if (upload_box_tray() == false) 
                {
                    this.txt_scan.Focus();
                    return;
                }
                order = 0;
            }
            else
            {
                MessageBox.Show("尚未扫描托盘码!");
            }
            clear_All();
        }
      
        //3:托盘存在箱托关系
        //2:数据查询失败
        //1:存在，并包含相关数据
        //0:不存在
        private int query_is_exists(string code, int type)
        {
            Public_Fuc db = new Public_Fuc();
            try 
            {
				// The query returns three tables. A tray with box-to-tray rows (dt_box_tray) gives 3,
				// and the existing material-to-tray rows (dt_material_tray) are loaded.
				DataTable[] dts = db.query(code);
     			DataTable dt_material_box = dts[0];
                DataTable dt_material_tray = dts[1];
                DataTable dt_box_tray = dts[2];
                // Returns 1 whenever any of the three tables is non-null, even if dt_material_tray
                // is null and no rows are loaded.
                if (dt_box_tray != null || dt_material_tray != null || dt_material_box != null)
                {
                    // The box-to-tray check applies only when type is 3, the value the tray scan
                    // passes.
                    if (type == 3 && dt_box_tray != null)
                    {
                        return 3;
                    }
                    if (dt_material_tray != null)  //============================物托
					{
                    	// Every row overwrites the same struct fields, so only the last row's
                    	// values are left in material_tray_bind. Each row's code is also listed,
                    	// which makes later duplicate checks and the total include existing
                    	// bindings.
                    	foreach(DataRow dr in dt_material_tray.Rows)
                    	{
                    		material_tray_bind.traycode = dr["cth_hu_code"].ToString();
                        	material_tray_bind.material = dr["cth_code"].ToString();
                        	material_tray_bind.num = System.Convert.ToInt32(dr["cth_count"].ToString());
                        	ListViewItem lvi = new ListViewItem();
                        	lvi.Text = dr["cth_code"].ToString();
                        	lv_material_detail.Items.Add(lvi);
                    	}
                    }
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("数据查询失败:"+e.Message);
                return 2;
            }
        }

        #region 条码识别状态变更

        /// <summary>
        /// id is the barcode's first character. For a material scan, a character outside all
        /// material flags gives the general message. A material flag outside the serial subset
        /// gives the serial-specific message. Any order other than 0 or 1 is rejected without a
        /// message.
        /// </summary>
        private bool MessageInfoStep(int order, string id)
        {
            //0托->1物料
            if (order == 0)
            {
                if (tray_f.IndexOf(id)<0)
                {
                    MessageBox.Show("请扫托盘码");
                    return false;
                }
                else
                {
                    return true;
                } 
            }
            else if (order == 1)
            {
                string material_f_all = String.Join("",LormeLor.material_flag_all);
                if (material_f_all.IndexOf(id)<0)
                {
                    MessageBox.Show("请扫物料码");
                    return false;
                }
                else
                {
                    if (material_f.IndexOf(id)<0)
                    {
                        MessageBox.Show("请扫序列号物料码");
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            else
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// On failure the array is kept, so the caller can retry with the same pending bindings.
        /// </summary>
        private bool upload_box_tray() 
        {
        	Public_Fuc db = new Public_Fuc();
        	if(db.CollectMaterialTray(material_tray_array))
			{
        		MessageBox.Show("保存物托绑定成功");
        		material_tray_array.Clear();
        		return true;
			}
        	else 
			{
        		MessageBox.Show("保存物托绑定失败");
        		return false;
			}
        }

        private void clear_All()
        {
            // material_tray_array and order are not touched here. Their reset depends on
            // upload_box_tray and bt_end_tray_button.
            tray_num = 0;
            is_mix = false;
            o_mix = 0;
            lb_tray_code.Text = "";
            lb_material_code.Text = "";
            lb_material_num_total.Text = "0";
            txt_scan.Text = "";
            lv_material_detail.Items.Clear();
            // The list was just cleared, so this rewrites the total as "0" from the item count.
            set_total_num();
            txt_scan.Focus();
            before_material = "";
        }

        private void txt_scan_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
			// Only Enter triggers processing: the checks run in order, and every rejection clears
			// the input before returning.
			if (e.KeyChar == '\r')
			{
				string id = this.txt_scan.Text.Trim();
				// Read before the tray branch below, so on a material scan this holds the tray
				// accepted on an earlier scan.
				string tray = lb_tray_code.Text;
				//1、确认条码长度是否满足该客户限制
				if (id.Length < 7)
				{
					MessageBox.Show("未扫描条码或条码异常");
                    this.txt_scan.Text = "";
					return;
				}
				//2、是否符合id的编码规则，根据id的长度等参数规则
                if (LormeLor.SatisfyIdentifierLength(id) != true)
				{
					MessageBox.Show("条码格式不正确");
                    this.txt_scan.Text = "";
					return;
				}
				//3、是否带有非法字符
				if (Public_Fuc.ISNumDigit(id) == false)
				{
					MessageBox.Show("条码包含非法字符");
                    this.txt_scan.Text = "";
					return;
				}
				// Rejects a barcode whose first character does not fit the current stage, before
				// the tray and material branches run.
				if (MessageInfoStep(this.order, id.Substring(0, 1)) == false)
				{
                    this.txt_scan.Text = "";
					return;
				}
				
				//托盘码
				if (tray_f.IndexOf(id.Substring(0, 1)) > -1)
				{
					if (order == 0)
					{
                        // Passing 3 makes a tray that already holds boxes come back as 3 instead
                        // of 1.
                        int query_tray = query_is_exists(id, 3);
						// Both 0 (new tray) and 1 (tray already has bindings) accept the tray and
						// move to material scanning. 2 means the query failed, and its message has
						// already been shown. 3 means the tray holds boxes.
						if (query_tray < 2)
						{
                            lb_tray_code.Text = id;
							order = 1;
						}
						else
						{
							if (query_tray == 3)//存在箱托关系，不可在插入
							{ 
								MessageBox.Show("该托盘存在箱托关系");
							}
							txt_scan.Text = "";
							txt_scan.Focus();
							return;
						}
					}
				}
				if (material_f.IndexOf(id.Substring(0, 1)) > -1)
				{
				    if (order == 1)
					{
						// Example: a 20-character code starting with "J" whose 18th and 19th
						// characters (indexes 17 and 18) are both "Z" is refused, and the
						// split-box code must be scanned instead.
						if (id.Length == 20 && id.Substring(0, 1) == "J")
						{
							string split_flag1 = id.Substring(17, 1);
							string split_flag2 = id.Substring(18, 1);
							if (split_flag1 == "Z" && split_flag2 == "Z")
							{
								MessageBox.Show("该物料有分箱码，请扫分箱码");
								txt_scan.Text = "";
								txt_scan.Focus();
								return;
							}
						}
						// Compares the scan against the listed codes, which include bindings
						// loaded for this tray, so rescanning a known code is refused.
						if (Public_Fuc.lv_is_exist(lv_material_detail, id))
						{
							MessageBox.Show("此编码已存在绑定关系");
							txt_scan.Text = "";
							txt_scan.Focus();
							return;
						}
						// Newest scan goes to the top and is highlighted. Its binding always
						// carries a count of 1.
						lv_material_detail.Items.Insert(0, new ListViewItem(id));
						Public_Fuc.SetFirstRowBgColor2ListView(lv_material_detail, Color.Yellow);
						material_tray_bind.material = id;
						material_tray_bind.traycode = tray;
						material_tray_bind.num = 1;
						Public_Fuc.AddMaterialToTrayArray(material_tray_array, material_tray_bind);
						lb_material_code.Text = id;
						set_total_num();
						txt_scan.Focus();
					}
                }
				this.txt_scan.Text = "";
			}
        }

        private void set_total_num()
        {
            // The total counts list rows, so it covers both loaded and newly scanned codes.
            lb_material_num_total.Text = lv_material_detail.Items.Count.ToString();
        }
        
        void Form_Main_Material_Tray_Serial_Load(object sender, System.EventArgs e)
        {
        	clear_All();
        	// Runs after clear_All, so the struct is fresh before the first scan.
        	material_tray_bind = new LormeLor.struct_material_tray();
        }
        
        void Form_Main_Material_Tray_Serial_Activated(object sender, System.EventArgs e)
        {
        	this.txt_scan.Focus();
        }
        
        /// <summary>
        /// KeyPreview is set, so the form receives these keys even while txt_scan has focus. F4 and
        /// F9 do the same as the two buttons.
        /// </summary>
        void Form_Main_Material_Tray_Serial_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
        	if(Keys.F4 == e.KeyCode)
        	{
        		bt_end_tray_button();
        	}
        	else if(Keys.F9 == e.KeyCode)
        	{
        		this.Close();
        	}
        }
       
	}
}
