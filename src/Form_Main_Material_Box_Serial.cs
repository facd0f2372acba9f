/*
 * Runs a handheld scanning screen that binds serial material codes to one box and saves the
 * bindings in a batch. The field order drives the flow: at 0 only a box code is accepted, and once
 * query_is_exists succeeds the box is shown and order becomes 1. At 1 each material code is
 * checked, listed at the top of lv_box_detail and added to material_box_array. Ending the box with
 * the button or F4 uploads material_box_array through Public_Fuc and, on success, resets the
 * screen for the next box. before_material holds the last material so that all codes in a box
 * share one product segment.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Data.SQLite;

namespace PDA_Bind
{
    public class Form_Main_Material_Box_Serial : Form
    {
        /// <summary>
        /// 0 means waiting for a box code and 1 means a box is set and materials are being scanned;
        /// MessageInfoStep rejects any other value.
        /// </summary>
        public int order = 0;
        public int box_num = 0;
        /// <summary>
        /// Reused for every binding; its fields are overwritten before each AddMaterialToBoxArray
        /// call and while existing rows load.
        /// </summary>
        public LormeLor.struct_material_box material_box_bind;
        public string before_material = "";
        /// <summary>
        /// The flag arrays are joined into strings so that a code's first character can be tested
        /// with IndexOf.
        /// </summary>
        public string box_f = string.Join("", LormeLor.box_flag);
        public string material_f = string.Join("", LormeLor.material_flag_auto);
        /// <summary>
        /// Holds only materials scanned on this screen; it is cleared after a successful upload and
        /// kept after a failed one so the upload can be retried.
        /// </summary>
        public ArrayList material_box_array = new ArrayList();
        private System.ComponentModel.IContainer components = null;
        public Form_Main_Material_Box_Serial()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns 0 when pf.query finds nothing for the code and 1 when any of its three tables
        /// holds data. It returns 2 after an exception, which also clears the screen. The caller
        /// accepts both 0 and 1.
        /// </summary>
        private int query_is_exists(string code, int type)
        {
            try
            {
                Public_Fuc pf = new Public_Fuc();

                DataTable dt_h, dt_m, dt_c;
                //查询资料
                DataTable[] otherdt = pf.query(code);
                dt_m = otherdt[0];
                dt_c = otherdt[1];
                dt_h = otherdt[2];

                

                //查询为空的情况
                if (dt_h != null || dt_m != null || dt_c != null )
                {
                    //判断物料条码表是否存在该箱码
                    if (dt_m != null)
                    {
                        // Rows already bound to this box go into the list view and before_material
                        // but not into material_box_array, so an upload sends only new scans; the
                        // last row's values stay in material_box_bind.
                        foreach (DataRow dr in dt_m.Rows)
                        {
                            material_box_bind.boxcode = dr["ctb_box_code"].ToString();
                            material_box_bind.material = dr["ctb_code"].ToString();
                            // A non-numeric ctb_count throws here, and the method then clears the
                            // rows already loaded and returns 2.
                            material_box_bind.num = Convert.ToInt32(dr["ctb_count"].ToString());
                            lv_box_detail.Items.Add(new ListViewItem(dr["ctb_code"].ToString()));
                            before_material = dr["ctb_code"].ToString();
                        }
                    }
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception er)
            {
                MessageBox.Show("数据查询失败:" + er.Message);
                clear_All();
                return 2;
            }
        }


        /// <summary>
        /// Checks that the first character of a scan fits the current step. At order 0 it must be a
        /// box flag. At order 1 it must be a material flag and also a serial (auto) material flag.
        /// Each miss shows its own message.
        /// </summary>
        private bool MessageInfoStep(int order,string id)
        {
            if (order==0)
            {
                if (box_f.IndexOf(id) < 0)
                {
                    MessageBox.Show("请扫箱码"); return false;
                }
                
            }
            else if(order==1)
            {
                string all = string.Join("", LormeLor.material_flag_all);
                
                if (all.IndexOf(id) < 0)
                {
                    MessageBox.Show("请扫物料码"); return false;
                }
                if (material_f.IndexOf(id) < 0)
                {
                    MessageBox.Show("请扫序列号物料码"); return false;
                }
            }
            else
            {
                return false;
            }
            
            return true;
        }

        private void txt_scan_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')//判断是否为回车键ASCII码是13
            {
                string str = txt_scan.Text.Trim();

                string box = lb_box_code.Text;

                #region 数据校验1、长度校验+2、物料选择校验
                // The checks run in order and each one clears the input on failure; the
                // 7-character minimum also keeps the Substring(1, 6) call below in range.
                if (str.Length < 7)
                {
                    MessageBox.Show("未扫描条码或条码异常");
                    txt_scan.Text = "";
                    return;
                }
                else if (!LormeLor.SatisfyIdentifierLength(str))
                {
                    MessageBox.Show("条码格式有误");
                    txt_scan.Text = "";
                    return;
                }
                else if (!Public_Fuc.ISNumDigit(str))
                {
                    MessageBox.Show("条码包含非法字符");
                    txt_scan.Text = "";
                    return;
                }

                //根据扫描编码判断流程
                else if (!MessageInfoStep(order, str.Substring(0, 1)))
                {
                    txt_scan.Text = "";
                    return;
                }
                #endregion
                #region 箱绑定
                // A box scan at order 0 is accepted only when query_is_exists returns 0 or 1. At
                // order 1, MessageInfoStep stops a box code earlier unless its flag is also a
                // material flag.
                if (box_f.IndexOf(str.Substring(0, 1)) > -1)
                {
                    if(order==0)
                    {
                        if (query_is_exists(str, 2) < 2)
                        {
                            lb_box_code.Text = str;
                            order = 1;
                        }
                        else
                        {
                            txt_scan.Text = "";
                            txt_scan.Focus();
                            return;
                        }
                        
                    }
                    
                }
                #endregion

                #region 物料绑定
                if (material_f.IndexOf(str.Substring(0, 1)) > -1)
                {

                    if (order == 1)//有箱码是才开始绑定物料
                    {
                        // Duplicates are checked against every list row, including rows loaded
                        // from the database.
                        if (lv_is_exist(lv_box_detail, str))
                        {
                            MessageBox.Show("此编码已存在绑定关系");
                        }
                        else
                        {
                            //判断本物料是否在其他箱中
                            int intHaveFlag = Public_Fuc.HaveMaterialInOtherBox(lb_box_code.Text.Trim(), str);
                            if (intHaveFlag == 1)//该物料已经存在于其他箱中
                            {
                                MessageBox.Show("该物料已与其他箱绑定");
                                txt_scan.Text = "";
                                txt_scan.Focus();
                                return;
                            }
                            else if (intHaveFlag == 2)
                            {
                                txt_scan.Text = "";
                                txt_scan.Focus();
                                return;
                            }
                            lb_material_code.Text = str;

                            // Compares characters 1 to 6 with the previous material: "S123456001"
                            // and "S123456002" match, but "S123457001" is refused. An empty
                            // before_material lets the first code through.
                            if (before_material != "")
                            {
                                if (before_material.Substring(1, 6) != str.Substring(1, 6))
                                {
                                    MessageBox.Show("同箱中不能放置不同物料");
                                    txt_scan.Text = "";
                                    return;
                                }
                            }
                            
                                //物料(子条码)数据添加入listview
                         
                            lv_box_detail.Items.Insert(0,new ListViewItem(str));
                            Public_Fuc.SetFirstRowBgColor2ListView(lv_box_detail, Color.Yellow);

                            material_box_bind.material = str;
                            material_box_bind.boxcode = box;
                            material_box_bind.num = 1;
                            // box was read from lb_box_code before this scan; num is 1 for each
                            // serial code.
                            Public_Fuc.AddMaterialToBoxArray(material_box_array, material_box_bind);
                            before_material = str;
                        }

                    }


                }
                #endregion

                txt_scan.Text = "";

                // The total counts list rows, including loaded ones, not the entries in
                // material_box_array.
                set_total_num();

            }
        }
        private void bt_end_box_Click(object sender, EventArgs e)
        {
            bt_end_box_button();
        }

        /// <summary>
        /// Requires a box code and at least one listed item. A failed upload leaves order, the list
        /// and the array untouched so the same box can be retried.
        /// </summary>
        private void bt_end_box_button()
        {
            string txt = txt_scan.Text;
            
            string parent = lb_box_code.Text;
            if (parent == "")
            {
                MessageBox.Show("未扫描到箱码");
                return;
            }
            if (lv_box_detail.Items.Count == 0)
            {
                MessageBox.Show("箱中无物料");
                return;
            }
            else
            {
                if (!upload_material_box())
                {
                    txt_scan.Focus();
                    return;
                }
                // After a successful upload the form returns to order 0; clear_All repeats some of
                // these resets and also clears before_material and the material label.
                order = 0;
                lv_box_detail.Items.Clear();
                lb_box_code.Text = "";
                box_num = 0;
                txt_scan.Text = "";
                set_total_num();

                clear_All();
            }
            txt_scan.Focus();
        }

        private void Form_Main_Material_Box_Serial_Load(object sender, EventArgs e)
        {
            // clear_All replaces the designer's placeholder label texts before the first scan, and
            // material_box_bind starts out empty.
            clear_All();
            material_box_bind = new LormeLor.struct_material_box();
        }

        

       
        private void set_total_num()
        {
            lb_material_num_total.Text = (lv_box_detail.Items.Count).ToString();
        }
        private bool lv_is_exist(ListView lv, string value)
        {
            foreach (ListViewItem li in lv.Items)
            {
                if (li.Text == value)
                {
                    return true;
                }
            }
            return false;
        }
        private bool upload_material_box()
        {
            Public_Fuc pf = new Public_Fuc();
            bool result = false;

            // CollectMaterialBox receives the whole batch, and the array is emptied only when it
            // reports success.
            result = pf.CollectMaterialBox(material_box_array);
            if (result == true)
            {
                MessageBox.Show("保存物箱绑定成功");
                material_box_array.Clear();
                return true;
            }
            else
            {
                MessageBox.Show("保存物箱绑定失败");
                return false;
            }
        }
        private void clear_All()
        {
            // Resets the display and before_material but not order or material_box_array. In the
            // query_is_exists error path order is still 0, so the next scan must be a box code.
            box_num=0;
            lb_box_code.Text = "";
            lb_material_code.Text = "";
            lb_material_num_total.Text = "0";
            txt_scan.Text = "";
            lv_box_detail.Items.Clear();
            set_total_num();
            txt_scan.Focus();
            before_material = "";
        }

        private void bt_exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Form_Main_Material_Box_Serial_Activated(object sender, EventArgs e)
        {
            // Returning to the screen puts focus back on the scan box so the next scan lands
            // there.
            txt_scan.Focus();
        }

        private void Form_Main_Material_Box_Serial_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so F4 and F9 reach the form even while
            // txt_scan has focus.
            if (Keys.F4 == e.KeyCode) //箱结束
            {
                bt_end_box_button();
            }
            else if (Keys.F9 == e.KeyCode)//退出
            {
                this.Close();
            }
        }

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
            this.lb_box_code = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.lb_material_code = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.bt_end_box = new System.Windows.Forms.Button();
            this.bt_exit = new System.Windows.Forms.Button();
            this.lv_box_detail = new System.Windows.Forms.ListView();
            this.lb_material_num_total = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.txt_scan = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lb_box_code
            // 
            this.lb_box_code.Location = new System.Drawing.Point(69, 35);
            this.lb_box_code.Name = "lb_box_code";
            this.lb_box_code.Size = new System.Drawing.Size(107, 20);
            this.lb_box_code.Text = "33";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(4, 35);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(68, 20);
            this.label3.Text = "箱       码:";
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "物料条码";
            this.columnHeader1.Width = 231;
            // 
            // lb_material_code
            // 
            this.lb_material_code.Location = new System.Drawing.Point(68, 5);
            this.lb_material_code.Name = "lb_material_code";
            this.lb_material_code.Size = new System.Drawing.Size(160, 20);
            this.lb_material_code.Text = "33";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(4, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 20);
            this.label1.Text = "物料条码:";
            // 
            // bt_end_box
            // 
            this.bt_end_box.Location = new System.Drawing.Point(4, 297);
            this.bt_end_box.Name = "bt_end_box";
            this.bt_end_box.Size = new System.Drawing.Size(72, 18);
            this.bt_end_box.TabIndex=27;
            this.bt_end_box.Text = "F4.箱结束";
            this.bt_end_box.Click += new System.EventHandler(this.bt_end_box_Click);
            // 
            // bt_exit
            // 
            this.bt_exit.Location = new System.Drawing.Point(166, 297);
            this.bt_exit.Name = "bt_exit";
            this.bt_exit.Size = new System.Drawing.Size(72, 18);
            this.bt_exit.TabIndex=28;
            this.bt_exit.Text = "F9.返回";
            this.bt_exit.Click += new System.EventHandler(this.bt_exit_Click);
            // 
            // lv_box_detail
            // 
            this.lv_box_detail.Columns.Add(this.columnHeader1);
            this.lv_box_detail.FullRowSelect = true;
            this.lv_box_detail.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lv_box_detail.Location = new System.Drawing.Point(3, 58);
            this.lv_box_detail.Name = "lv_box_detail";
            this.lv_box_detail.Size = new System.Drawing.Size(234, 230);
            this.lv_box_detail.TabIndex=21;
            this.lv_box_detail.View = System.Windows.Forms.View.Details;
            // 
            // lb_material_num_total
            // 
            this.lb_material_num_total.Location = new System.Drawing.Point(215, 35);
            this.lb_material_num_total.Name = "lb_material_num_total";
            this.lb_material_num_total.Size = new System.Drawing.Size(25, 20);
            this.lb_material_num_total.Text = "20";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(182, 35);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(36, 20);
            this.label8.Text = "合计:";
            // 
            // txt_scan
            // 
            this.txt_scan.Location = new System.Drawing.Point(162, 3);
            this.txt_scan.Name = "txt_scan";
            this.txt_scan.Size = new System.Drawing.Size(78, 21);
            this.txt_scan.TabIndex=29;
            this.txt_scan.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_scan_KeyPress);
            // 
            // Form_Main_Material_Box_Serial
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.txt_scan);
            this.Controls.Add(this.lb_material_num_total);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.lb_box_code);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lb_material_code);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bt_end_box);
            this.Controls.Add(this.bt_exit);
            this.Controls.Add(this.lv_box_detail);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Form_Main_Material_Box_Serial";
            this.Text = "物箱采集";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form_Main_Material_Box_Serial_Load);
            this.Activated += new System.EventHandler(this.Form_Main_Material_Box_Serial_Activated);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form_Main_Material_Box_Serial_KeyUp);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// These controls are created and laid out in InitializeComponent; clear_All resets the
        /// labels that carry placeholder text.
        /// </summary>
        private System.Windows.Forms.Label lb_box_code;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Label lb_material_code;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button bt_end_box;
        private System.Windows.Forms.Button bt_exit;
        private System.Windows.Forms.ListView lv_box_detail;
        private System.Windows.Forms.Label lb_material_num_total;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txt_scan;

    }
}
