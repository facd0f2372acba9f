/*
 * Runs a handheld screen that binds a typed quantity of one non-serial material to a box. Control
 * moves through `order`: a box scan (1) lists the box's existing bindings, a material scan (0) is
 * checked against the material type already in that box, and the quantity is then confirmed with
 * the button or F4 (2). On confirmation the box's cumulative count is uploaded through
 * `Public_Fuc`, the list row is updated and moved to the top, and the state resets to wait for a
 * box. `order`, `currentBoxTypecode` and `material_box_array` are the shared state that the scan,
 * submit and reset methods read and change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

namespace PDA_Bind
{
    /// <summary>
    /// 物箱作业手工(2016.4.14)
    /// </summary>
    public class Form_Main_Box_Batch : System.Windows.Forms.Form
    {
        #region 变量声明

        private System.Windows.Forms.Label lb_box_num_total;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Step values: 1 waits for a box code, 0 waits for a material code, and 2 waits for the
        /// quantity to be confirmed; `clear_All` and a successful submit set it back to 1.
        /// </summary>
        public int order = 1;      //启动状态为扫箱
        public int box_num = 0;    //箱码已经装箱的物料数量

        /// <summary>
        /// Each flag array is joined into one string, so `IndexOf` on a barcode's first character
        /// tests whether that character is one of the flags; `material_f` uses the manual flag set
        /// only.
        /// </summary>
        public string box_f = string.Join("", LormeLor.box_flag);
        public string material_f = string.Join("", LormeLor.material_flag_manual);
        public string tray_f = string.Join("", LormeLor.tray_flag);
        /// <summary>
        /// Bindings waiting to be uploaded; `upload_material_box` sends the whole list and clears
        /// it only when the upload succeeds.
        /// </summary>
        public ArrayList material_box_array = new ArrayList();

        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lb_box_code;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lb_material_code;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button bt_submit;
        private System.Windows.Forms.Button bt_exit;
        private System.Windows.Forms.ListView lv_box_detail;

        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txt_material_num;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        /// <summary>
        /// First seven characters of a material code already bound to the scanned box, taken from
        /// query results; while it is empty, a material scan is not matched against any type.
        /// </summary>
        private string currentBoxTypecode = "";
        private System.Windows.Forms.TextBox txt_scan;
        #endregion

        /// <summary>
        /// `components` is never assigned in `InitializeComponent`, so the null check normally
        /// skips it and only the base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗体设计器生成的代码
        // 必需的设计器变量。

        //组件设计器必需的方法 -不要使用代码编辑器修改
        //这个方法的内容。
        private void InitializeComponent()
        {
            this.lb_box_num_total = new System.Windows.Forms.Label();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.label8 = new System.Windows.Forms.Label();
            this.lb_box_code = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lb_material_code = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.bt_submit = new System.Windows.Forms.Button();
            this.bt_exit = new System.Windows.Forms.Button();
            this.lv_box_detail = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txt_material_num = new System.Windows.Forms.TextBox();
            this.txt_scan = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lb_box_num_total
            // 
            this.lb_box_num_total.Location = new System.Drawing.Point(164, 82);
            this.lb_box_num_total.Name = "lb_box_num_total";
            this.lb_box_num_total.Size = new System.Drawing.Size(56, 20);
            this.lb_box_num_total.Text = "20";
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "箱码";
            this.columnHeader1.Width = 174;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(122, 82);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(36, 20);
            this.label8.Text = "合计:";
            // 
            // lb_box_code
            // 
            this.lb_box_code.Location = new System.Drawing.Point(78, 28);
            this.lb_box_code.Name = "lb_box_code";
            this.lb_box_code.Size = new System.Drawing.Size(159, 20);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(4, 28);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(68, 20);
            this.label3.Text = "箱       码:";
            // 
            // lb_material_code
            // 
            this.lb_material_code.Location = new System.Drawing.Point(78, 5);
            this.lb_material_code.Name = "lb_material_code";
            this.lb_material_code.Size = new System.Drawing.Size(160, 20);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(4, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 20);
            this.label1.Text = "物料条码:";
            // 
            // bt_submit
            // 
            this.bt_submit.Location = new System.Drawing.Point(3, 299);
            this.bt_submit.Name = "bt_submit";
            this.bt_submit.Size = new System.Drawing.Size(72, 18);
            this.bt_submit.TabIndex = 40;
            this.bt_submit.Text = "F4.确认";
            this.bt_submit.Click += new System.EventHandler(this.bt_submit_Click);
            // 
            // bt_exit
            // 
            this.bt_exit.Location = new System.Drawing.Point(165, 299);
            this.bt_exit.Name = "bt_exit";
            this.bt_exit.Size = new System.Drawing.Size(72, 18);
            this.bt_exit.TabIndex = 41;
            this.bt_exit.Text = "F9.返回";
            this.bt_exit.Click += new System.EventHandler(this.bt_exit_Click);
            // 
            // lv_box_detail
            // 
            this.lv_box_detail.Columns.Add(this.columnHeader1);
            this.lv_box_detail.Columns.Add(this.columnHeader2);
            this.lv_box_detail.FullRowSelect = true;
            this.lv_box_detail.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lv_box_detail.Location = new System.Drawing.Point(4, 105);
            this.lv_box_detail.Name = "lv_box_detail";
            this.lv_box_detail.Size = new System.Drawing.Size(234, 188);
            this.lv_box_detail.TabIndex = 39;
            this.lv_box_detail.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "数量";
            this.columnHeader2.Width = 56;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(4, 82);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(68, 20);
            this.label5.Text = "箱码清单:";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(4, 54);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(68, 20);
            this.label6.Text = "数       量:";
            // 
            // txt_material_num
            // 
            this.txt_material_num.Location = new System.Drawing.Point(78, 54);
            this.txt_material_num.Name = "txt_material_num";
            this.txt_material_num.Size = new System.Drawing.Size(33, 21);
            this.txt_material_num.TabIndex = 44;
            // 
            // txt_scan
            // 
            this.txt_scan.Location = new System.Drawing.Point(136, 4);
            this.txt_scan.Name = "txt_scan";
            this.txt_scan.Size = new System.Drawing.Size(84, 21);
            this.txt_scan.TabIndex = 57;
            this.txt_scan.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_scan_KeyPress);
            // 
            // Form_Main_Box_Batch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.txt_scan);
            this.Controls.Add(this.txt_material_num);
            this.Controls.Add(this.lb_box_num_total);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.lb_box_code);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lb_material_code);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bt_submit);
            this.Controls.Add(this.bt_exit);
            this.Controls.Add(this.lv_box_detail);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Form_Main_Box_Batch";
            this.Text = "物箱作业手工";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form_Main_Box_Batch_Load);
            this.Activated += new System.EventHandler(this.Form_Main_Box_Batch_Activated);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form_Main_Box_Batch_KeyUp);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Reused on every submit: Load gives it a fresh value, and each submit sets all three
        /// fields before adding it to `material_box_array`.
        /// </summary>
        public LormeLor.struct_material_box material_box_bind;
        public Form_Main_Box_Batch()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();        
        }

        /// <summary>
        /// 退出按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 物料绑定到箱码中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_submit_Click(object sender, EventArgs e)
        {
            bt_submit_button();
        }

        /// <summary>
        /// 单击事件函数
        /// </summary>
        private void bt_submit_button()
        {
            string num = txt_material_num.Text;       //数量
            string mat_code = lb_material_code.Text;  //物料条码

            // An empty quantity or exactly "0" ends the submit silently and leaves every label and
            // the step as they are; any other text, "00" included, goes on to the checks below.
            if (num != "0" && num.Length > 0)//有物料数量时
            {
                string code = lb_box_code.Text;  //箱码

                // Submitting is only accepted after a material scan has moved the step to 2.
                if (order != 2)
                {
                    MessageBox.Show("请扫物料码");
                    return;
                }

                if (code == "")
                {
                    MessageBox.Show("请先扫描箱码");
                    txt_scan.Text = "";
                    return;
                }

                if (!Public_Fuc.IsNumeric(num))
                {
                    MessageBox.Show("请填写正确的数字");
                    txt_material_num.Focus();
                    return;
                }

                // `n` is the count already shown for this box. For example, if the row shows 5 and
                // 3 is typed, the binding carries 8, so the uploaded number is the box's running
                // total, not the amount just added.
                int n = 0;
                if (lv_box_detail.Items.Count > 0)  //列表中已有该箱码时累加原数量
                {
                    for (int i = 0; i < lv_box_detail.Items.Count; i++)
                    {
                        ListViewItem item = lv_box_detail.Items[i];
                        if (item.Text == code)
                        {
                            n += int.Parse(item.SubItems[1].Text);
                            break;
                        }
                    }
                }
                   
                material_box_bind.material = mat_code;
                material_box_bind.boxcode = code;
                material_box_bind.num = Convert.ToInt32((int.Parse(num) + n).ToString());
                Public_Fuc.AddMaterialToBoxArray(material_box_array, material_box_bind);

                // On failure the labels, the quantity and step 2 are kept, so pressing F4 again
                // repeats the whole submit.
                if (!upload_material_box())
                {
                    txt_scan.Focus();
                    return;
                }

                ListViewItem li_add = null;
                lv_box_detail.BeginUpdate();
                // This search finds the same row as the first loop, so `num2` ends equal to the
                // uploaded total (5 + 3 = 8). The old row is removed and the new one is inserted
                // at index 0, so the latest box stays on top.
                if (lv_box_detail.Items.Count > 0)  //列表中已有该箱码时移到首行并累加数量
                {
                    int num2 = 0;
                    for (int i = 0; i < lv_box_detail.Items.Count; i++)
                    {
                        ListViewItem item = lv_box_detail.Items[i];
                        if (item.Text == code)
                        {
                            lv_box_detail.Items.Remove(item);
                            num2 = int.Parse(item.SubItems[1].Text);
                            break;
                        }
                    }
                    li_add = new System.Windows.Forms.ListViewItem();
                    li_add.Text = code;
                    num2 += int.Parse(num);
                    li_add.SubItems.Add(num2.ToString());
                    lv_box_detail.Items.Insert(0, li_add);
                    Public_Fuc.SetFirstRowBgColor2ListView(lv_box_detail, Color.Yellow);
                }
                else
                {
                    li_add = new System.Windows.Forms.ListViewItem();
                    li_add.Text = code;
                    li_add.SubItems.Add(num);
                    lv_box_detail.Items.Insert(0, li_add);
                    Public_Fuc.SetFirstRowBgColor2ListView(lv_box_detail, Color.Yellow);
                }
                lv_box_detail.EndUpdate();

                lb_box_code.Text = "";
                lb_material_code.Text = "";
                txt_material_num.Text = "";
                // `clear_All` also empties `currentBoxTypecode`, so the next box starts without a
                // material type until its own query sets one.
                clear_All();
                order = 1;
            }
            else
            {
                return;
            }
            // Reached only after a successful submit, because every other path returns earlier.
            txt_scan.Text = "";
            // The total shows the number of listed boxes, which changes here only when a new box
            // code was added.
            set_total_num();
            txt_scan.Focus();
        }

        /// <summary>
        /// 物料匹配物箱窗口载入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_Main_Box_Batch_Load(object sender, System.EventArgs e)
        {
            // Runs once before any scan, so the binding and the step start from a known state.
            material_box_bind = new LormeLor.struct_material_box();
            clear_All();
        }

        /// <summary>
        /// 根据条码判断这个箱子是否绑定了
        /// </summary>
        /// <param name="code">箱码</param>
        /// <param name="type">条码类型</param>
        /// <returns>0:没有绑定，1：查到绑定记录，2：查询失败</returns>
        private int query_is_exists(string code, int type)
        {
            Public_Fuc m_fun = new Public_Fuc();
            try
            {
                DataTable dt_material_box;
                DataTable dt_material_tray;
                DataTable dt_box_tray;
                // Only the first three tables of the result are read; a shorter array throws and
                // is handled by the catch as a failed query.
                DataTable[] dt_all = m_fun.query(code);
               
                dt_material_box = dt_all[0];
                dt_material_tray = dt_all[1];
                dt_box_tray = dt_all[2];
                
                // A non-null value in any of the three tables counts as bound, but only
                // material-box rows are added to the list.
                if (dt_material_box != null || dt_material_tray != null || dt_box_tray != null)
                {
                    if (dt_material_box != null)      //此物箱已绑定,列出已绑定的数量
                    {
                        foreach (DataRow dr in dt_material_box.Rows)
                        {
                            ListViewItem li_add = new System.Windows.Forms.ListViewItem();
                            // Each row overwrites the type, so the last row's first seven
                            // characters win. A `ctb_code` shorter than seven characters throws,
                            // and the method then returns 2.
                            currentBoxTypecode = dr["ctb_code"].ToString().Substring(0, 7);
                            li_add.Text = dr["ctb_box_code"].ToString();
                            li_add.SubItems.Add(dr["ctb_count"].ToString());
                            // A box already in the list is not added again.
                            if (!lv_is_exist(this.lv_box_detail, li_add.Text))
                            {
                                // The existing count from the database is shown, so a later submit
                                // for this box adds to it.
                                this.lv_box_detail.Items.Add(li_add);
                            }
                        }
                    }

                    return 1;
                }
                else
                {
                    return 0;   //没有绑定
                }
            }
            catch (Exception ex)
            {
                // Any exception, whether from the query or from reading rows, is reported and
                // mapped to 2, which the scan handler treats as "do not accept the box".
                MessageBox.Show("数据查询失败:" + ex.Message);
                return 2;
            }
        }

        /// <summary>
        /// 根据当前步骤校验扫描到的条码类型
        /// </summary>
        /// <param name="order">当前步骤</param>
        /// <param name="id">条码首位标识</param>
        /// <returns>条码类型是否符合当前步骤</returns>
        private bool MessageInfoStep(int order, string id)
        {
            // In step 0 a material code is checked in two stages, any material flag first and then
            // the manual flags, so a serial material gets its own message.
            if (order == 0)
            {
                string all_f = string.Join("", LormeLor.material_flag_all);
                if (all_f.IndexOf(id) < 0)
                {
                    MessageBox.Show("请扫物料码");
                    return false;
                }
                if (material_f.IndexOf(id) < 0)
                {
                    MessageBox.Show("请扫非序列号物料码");
                    return false;
                }
                return true;
            }
            if (order == 1)
            {
                if (box_f.IndexOf(id) < 0)
                {
                    MessageBox.Show("请扫箱码");
                    return false;
                }
                return true;
            }
            // In step 2 every scan is refused until the quantity is submitted.
            if (order == 2)
            {
                MessageBox.Show("请先确认数量");
                return false;
            }
            return false;
        }

        /// <summary>
        /// 扫描事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_scan_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter triggers processing, because the scanner's input is taken as finished
            // when Enter arrives.
            if (e.KeyChar == (char)Keys.Enter)
            {
                string id = txt_scan.Text.Trim();
                string boxCode = lb_box_code.Text;

                // Seven characters are needed both here and for the type comparison, which uses
                // `Substring(0, 7)`.
                if (id.Length < 7)
                {
                    MessageBox.Show("未扫描条码或条码异常");
                    txt_scan.Text = "";
                    return;
                }
                if (!LormeLor.SatisfyIdentifierLength(id))
                {
                    MessageBox.Show("条码格式不正确");
                    txt_scan.Text = "";
                    return;
                }
                if (!Public_Fuc.ISNumDigit(id))
                {
                    MessageBox.Show("条码包含非法字符");
                    txt_scan.Text = "";
                    return;
                }
                // The step check runs on the first character before any lookup, so a code of the
                // wrong kind never reaches the database.
                if(!MessageInfoStep(order, id.Substring(0, 1))){
                    //如果条码类型不符合当前步骤则对扫描条码文本框清空
                    txt_scan.Text = "";
                }else{

                    if (box_f.IndexOf(id.Substring(0, 1)) > -1)
                    {
                        //如果扫到的是箱码
                        if (order == 1)
                        {
                            // Results 0 (not bound) and 1 (bound) are both accepted and move to
                            // step 0; only 2 (query failed) rejects the box and keeps step 1.
                            int is_old = query_is_exists(id, 2);

                            if (is_old >= 2)
                            {
                                txt_scan.Text = "";
                                txt_scan.Focus();
                                return;
                            }
                            else
                            {
                                lb_box_code.Text = id;
                                order = 0;
                            }
                        }      
                    }
                    
                    if (material_f.IndexOf(id.Substring(0,1)) > -1)
                    {
                        //如果扫到的是物料条码 确保已扫描好物箱
                        if (order == 0)
                        {
                            if (currentBoxTypecode != "")
                            {
                                // The first seven characters identify the material type; a box
                                // that already holds another type refuses this material, and the
                                // step stays 0.
                                if (currentBoxTypecode != id.Substring(0, 7))
                                {
                                    MessageBox.Show("同箱中不能装不同物料");
                                    txt_scan.Text = "";
                                    return;
                                }
                            }
                            else
                            {
                                currentBoxTypecode = "";
                            }

                            lb_material_code.Text = id;
                            // The quantity box gets focus, so the next action is typing a number
                            // and confirming with F4.
                            order = 2;
                            txt_material_num.Focus();
                        }
                    }
                    // The scan box is cleared on every accepted path so that the next scan starts
                    // empty.
                    txt_scan.Text = "";
                }
            }
        }

        /// <summary>
        /// 文本框和状态的清除
        /// </summary>
        private void clear_All()
        {
            // Resets the screen for a new box; the box list itself is kept, so bindings made on
            // this screen stay visible.
            box_num = 0;
            lb_box_code.Text = "";
            lb_material_code.Text = "";
            lb_box_num_total.Text = "0";
            txt_scan.Text = "";
            // This replaces the "0" set above with the current row count, because the list is not
            // cleared.
            set_total_num();
            txt_scan.Text = "";
            txt_scan.Focus();
            currentBoxTypecode = "";
            order = 1;
        }


        /// <summary>
        /// 合计数量显示
        /// </summary>
        private void set_total_num()
        {
            // Counts rows, which are distinct box codes, not quantities: two boxes holding 5 and 3
            // show 2.
            lb_box_num_total.Text = lv_box_detail.Items.Count.ToString();
        }

        /// <summary>
        /// 判断列表中是否已有该值
        /// </summary>
        /// <param name="lv">列表</param>
        /// <param name="value">要查找的值</param>
        /// <returns>是否存在</returns>
        private bool lv_is_exist(ListView lv, string value)
        {
            // Matches on the item text, the box-code column, with an exact string comparison.
            foreach (ListViewItem it in lv.Items)
            {
                if (it.Text == value)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 活动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_Main_Box_Batch_Activated(object sender, System.EventArgs e)
        {
            // Focus goes back to the scan box whenever the form is activated, so scanner input
            // lands in the box that handles Enter.
            txt_scan.Focus();
        }

        /// <summary>
        /// 向数据库上传物箱绑定
        /// </summary>
        /// <returns>上传物箱绑定是否成功</returns>
        private bool upload_material_box()
        {
            Public_Fuc m_fun = new Public_Fuc();

            // On success the pending list is emptied so the same bindings are not sent again; on
            // failure it is kept.
            if (m_fun.CollectMaterialBox(material_box_array) == true)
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

        /// <summary>
        /// `KeyPreview` is set, so the form sees F4 and F9 even while a text box has focus; F4 runs
        /// the same path as the confirm button.
        /// </summary>
        private void Form_Main_Box_Batch_KeyUp(object sender, KeyEventArgs e)
        {
            if (Keys.F4 == e.KeyCode)
            {
                bt_submit_button();
            }
            else if (Keys.F9 == e.KeyCode)
            {

                this.Close();
            }
        }
    }
}
