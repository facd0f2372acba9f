/*
 * Runs a three-step scan workflow on a handheld form: a tray code, then a box code, then serial
 * material codes for that box. The expected step is held in the order field (0, 1 or 2). Each
 * Enter in the scan box is checked for length, format and digits, and the code's first character
 * is then matched against the tray, box and material prefix strings to pick a branch. Scanned
 * materials collect in material_box_array and are saved when the box is ended (F4), which also
 * queues a box-to-tray record in box_tray_array. Ending the tray (F3) saves those records and
 * resets the form. Bindings already stored and read through Public_Fuc.query are loaded into the
 * lists, so a resumed tray or box shows what it already holds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PDA_Bind
{
    /// <summary>
    /// The labels show the current tray, box and last material. lv_box_detail lists the materials
    /// of the open box, and lv_tray_Detail lists the boxes with their material counts.
    /// </summary>
    public class Form_Main_Material_Box_Tray_Serial : Form
    {
        private System.Windows.Forms.ListView lv_box_detail;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ListView lv_tray_Detail;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Button bt_exit;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lb_material_code;
        private System.Windows.Forms.Button bt_end_box;
        private System.Windows.Forms.Button bt_end_tray;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label dfasdf;
        private System.Windows.Forms.Label lb_box_code;
        private System.Windows.Forms.Label lb_tray_code;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lb_material_num_total;
        private System.Windows.Forms.Label lb_box_num_total;
        private System.Windows.Forms.Label lb_mix;
        private System.Windows.Forms.TextBox txt_scan;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Current scan step: 0 waits for a tray code, 1 for a box code and 2 for material codes.
        /// txt_scan_KeyPress advances it, and the end-box and end-tray actions set it back to 1 and
        /// 0.
        /// </summary>
        public int order = 0;
        public int box_num = 0;
        public int tray_num = 0;
        public bool is_mix = false;
        public string mix_tray = "N";
        public int o_mix = 0;
        /// <summary>
        /// Last material code accepted into the open box. Empty means the box has no material yet,
        /// so the first scan sets the product that later scans must match.
        /// </summary>
        public string before_material = "";
        /// <summary>
        /// Each prefix array from LormeLor is joined into one string, so a single-character IndexOf
        /// tells whether a code's first character belongs to that set.
        /// </summary>
        public string box_f = String.Join("", LormeLor.box_flag);
        public string material_f = String.Join("", LormeLor.material_flag_auto);
        public string tray_f = String.Join("", LormeLor.tray_flag);
        public System.Data.DataTable material_box = null;
        /// <summary>
        /// Material-to-box records waiting to be saved by upload_material_box; the list is cleared
        /// only when that save succeeds.
        /// </summary>
        public System.Collections.ArrayList material_box_array = new System.Collections.ArrayList();
        /// <summary>
        /// Box-to-tray records waiting to be saved by upload_box_tray when the tray is ended.
        /// </summary>
        public System.Collections.ArrayList box_tray_array = new System.Collections.ArrayList();
        /// <summary>
        /// Working records whose fields are overwritten before each add to the arrays above.
        /// </summary>
        public LormeLor.struct_box_tray box_tray_bind;
        public LormeLor.struct_material_box material_box_bind;

        public Form_Main_Material_Box_Tray_Serial()
        {
            this.InitializeComponent();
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
        /// Lays out the controls for a 240x320 screen. KeyPreview lets the form's KeyUp see F3, F4
        /// and F9 even while the scan box holds focus.
        /// </summary>
        private void InitializeComponent()
        {
            this.lv_box_detail = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.lv_tray_Detail = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.bt_exit = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lb_material_code = new System.Windows.Forms.Label();
            this.bt_end_box = new System.Windows.Forms.Button();
            this.bt_end_tray = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.dfasdf = new System.Windows.Forms.Label();
            this.lb_box_code = new System.Windows.Forms.Label();
            this.lb_tray_code = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lb_material_num_total = new System.Windows.Forms.Label();
            this.lb_box_num_total = new System.Windows.Forms.Label();
            this.lb_mix = new System.Windows.Forms.Label();
            this.txt_scan = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lv_box_detail
            // 
            this.lv_box_detail.Columns.Add(this.columnHeader1);
            this.lv_box_detail.FullRowSelect = true;
            this.lv_box_detail.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lv_box_detail.Location = new System.Drawing.Point(3, 56);
            this.lv_box_detail.Name = "lv_box_detail";
            this.lv_box_detail.Size = new System.Drawing.Size(234, 83);
            this.lv_box_detail.TabIndex = 0;
            this.lv_box_detail.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "物料编码";
            this.columnHeader1.Width = 231;
            // 
            // lv_tray_Detail
            // 
            this.lv_tray_Detail.Columns.Add(this.columnHeader2);
            this.lv_tray_Detail.Columns.Add(this.columnHeader3);
            this.lv_tray_Detail.FullRowSelect = true;
            this.lv_tray_Detail.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lv_tray_Detail.Location = new System.Drawing.Point(3, 165);
            this.lv_tray_Detail.Name = "lv_tray_Detail";
            this.lv_tray_Detail.Size = new System.Drawing.Size(234, 124);
            this.lv_tray_Detail.TabIndex = 0;
            this.lv_tray_Detail.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "箱码";
            this.columnHeader2.Width = 149;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "数量";
            this.columnHeader3.Width = 82;
            // 
            // bt_exit
            // 
            this.bt_exit.Location = new System.Drawing.Point(165, 299);
            this.bt_exit.Name = "bt_exit";
            this.bt_exit.Size = new System.Drawing.Size(72, 18);
            this.bt_exit.TabIndex = 7;
            this.bt_exit.Text = "F9.返回";
            this.bt_exit.Click += new System.EventHandler(this.bt_exit_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 20);
            this.label1.Text = "物料条码:";
            // 
            // lb_material_code
            // 
            this.lb_material_code.Location = new System.Drawing.Point(77, 7);
            this.lb_material_code.Name = "lb_material_code";
            this.lb_material_code.Size = new System.Drawing.Size(160, 20);
            // 
            // bt_end_box
            // 
            this.bt_end_box.Location = new System.Drawing.Point(86, 299);
            this.bt_end_box.Name = "bt_end_box";
            this.bt_end_box.Size = new System.Drawing.Size(72, 18);
            this.bt_end_box.TabIndex = 7;
            this.bt_end_box.Text = "F4.箱结束";
            this.bt_end_box.Click += new System.EventHandler(this.bt_end_box_Click);
            // 
            // bt_end_tray
            // 
            this.bt_end_tray.Location = new System.Drawing.Point(3, 299);
            this.bt_end_tray.Name = "bt_end_tray";
            this.bt_end_tray.Size = new System.Drawing.Size(72, 18);
            this.bt_end_tray.TabIndex = 7;
            this.bt_end_tray.Text = "F3.托结束";
            this.bt_end_tray.Click += new System.EventHandler(this.bt_end_tray_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(2, 33);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 20);
            this.label3.Text = "箱       码:";
            // 
            // dfasdf
            // 
            this.dfasdf.Location = new System.Drawing.Point(2, 143);
            this.dfasdf.Name = "dfasdf";
            this.dfasdf.Size = new System.Drawing.Size(73, 20);
            this.dfasdf.Text = "托  盘  码:";
            // 
            // lb_box_code
            // 
            this.lb_box_code.Location = new System.Drawing.Point(77, 34);
            this.lb_box_code.Name = "lb_box_code";
            this.lb_box_code.Size = new System.Drawing.Size(82, 20);
            // 
            // lb_tray_code
            // 
            this.lb_tray_code.Location = new System.Drawing.Point(77, 142);
            this.lb_tray_code.Name = "lb_tray_code";
            this.lb_tray_code.Size = new System.Drawing.Size(82, 20);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(165, 36);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(38, 20);
            this.label5.Text = "合计:";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(165, 144);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(38, 20);
            this.label7.Text = "合计:";
            // 
            // lb_material_num_total
            // 
            this.lb_material_num_total.Location = new System.Drawing.Point(201, 36);
            this.lb_material_num_total.Name = "lb_material_num_total";
            this.lb_material_num_total.Size = new System.Drawing.Size(36, 20);
            // 
            // lb_box_num_total
            // 
            this.lb_box_num_total.Location = new System.Drawing.Point(199, 144);
            this.lb_box_num_total.Name = "lb_box_num_total";
            this.lb_box_num_total.Size = new System.Drawing.Size(38, 20);
            // 
            // lb_mix
            // 
            this.lb_mix.Location = new System.Drawing.Point(202, 0);
            this.lb_mix.Name = "lb_mix";
            this.lb_mix.Size = new System.Drawing.Size(38, 20);
            this.lb_mix.Visible = false;
            // 
            // txt_scan
            // 
            this.txt_scan.Location = new System.Drawing.Point(137, 3);
            this.txt_scan.Name = "txt_scan";
            this.txt_scan.Size = new System.Drawing.Size(100, 21);
            this.txt_scan.TabIndex = 15;
            this.txt_scan.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_scan_KeyPress);
            // 
            // Form_Main_Material_Box_Tray_Serial
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.txt_scan);
            this.Controls.Add(this.lb_box_num_total);
            this.Controls.Add(this.lb_mix);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.lb_material_num_total);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.dfasdf);
            this.Controls.Add(this.lb_tray_code);
            this.Controls.Add(this.lb_box_code);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lb_material_code);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bt_end_tray);
            this.Controls.Add(this.bt_end_box);
            this.Controls.Add(this.bt_exit);
            this.Controls.Add(this.lv_tray_Detail);
            this.Controls.Add(this.lv_box_detail);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Form_Main_Material_Box_Tray_Serial";
            this.Text = "物箱托采集";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form_Main_Material_Box_Tray_Serial_Load);
            this.Activated += new System.EventHandler(this.Form_Main_Material_Box_Tray_Serial_Activated);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form_Main_Material_Box_Tray_Serial_KeyUp);
            this.ResumeLayout(false);
        }

        private void bt_exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Form_Main_Material_Box_Tray_Serial_Load(object sender, EventArgs e)
        {
            // clear_All runs before the table and records are created, so the labels and lists
            // start empty and the totals show 0.
            this.clear_All();
            this.material_box = new System.Data.DataTable();
            this.box_tray_bind = new LormeLor.struct_box_tray();
            this.txt_scan.Focus();
            this.material_box_bind = new LormeLor.struct_material_box();
        }

        /// <summary>
        /// Looks up a tray code. Public_Fuc.query returns three tables, used here as material-box
        /// (index 0), material-tray (index 1) and box-tray (index 2). Returns 1 when any table is
        /// non-null, even one with no rows, and 0 when all are null. Returns 2 after an exception,
        /// by which point the form has already been cleared. Each stored box-tray row is added to
        /// lv_tray_Detail as box code and count, and the bind fields keep only the last row's
        /// values.
        /// </summary>
        private int query_is_exists(string code, int type)
        {
            try
            {
                Public_Fuc pFuc = new Public_Fuc();
                DataTable[] pDts = pFuc.query(code);
                DataTable dt_pck_material_box = pDts[0];
                DataTable dt_pck_material_hu = pDts[1];
                DataTable dt_pck_box_hu = pDts[2];
                if (dt_pck_box_hu != null || dt_pck_material_box != null || dt_pck_material_hu != null)
                {
                    if (dt_pck_material_box != null)
                    {
                        foreach (DataRow row in dt_pck_material_box.Rows)
                        {
                            this.material_box_bind.boxcode = row["ctb_box_code"].ToString();
                            this.material_box_bind.material = row["ctb_code"].ToString();
                            this.material_box_bind.num = Convert.ToInt32(row["ctb_count"]);
                        }
                    }
                    if (dt_pck_box_hu != null)
                    {
                        foreach (DataRow row in dt_pck_box_hu.Rows)
                        {
                            this.box_tray_bind.boxcode = row["bth_box_code"].ToString();
                            this.box_tray_bind.traycode = row["bth_hu_code"].ToString();
                            this.box_tray_bind.num = Convert.ToInt32(row["bth_count"]);
                            ListViewItem listitem = new ListViewItem();
                            listitem.Text = row["bth_box_code"].ToString();
                            listitem.SubItems.Add(row["bth_count"].ToString());
                            this.lv_tray_Detail.Items.Add(listitem);
                        }
                    }
                    return 1;
                }
                return 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show("数据查询失败:" + ex.Message);
                this.clear_All();
                this.txt_scan.Text = "";
                this.txt_scan.Focus();
                return 2;
            }
        }

        /// <summary>
        /// Looks up a box code with the same three-table query. Returns 3 when a stored box-tray
        /// row names a tray other than the one on screen; only the first row is checked. Otherwise
        /// it returns 1 when any table is non-null, 0 when none is, and 2 after an exception.
        /// Stored material rows go into material_box_array and lv_box_detail, and before_material
        /// ends as the last row's code, so new scans must match the material already in the box.
        /// </summary>
        private int query_is_exists_box(string code, int type)
        {
            try
            {
                Public_Fuc pFuc = new Public_Fuc();
                DataTable[] pDts = pFuc.query(code);
                DataTable dt_pck_material_box = pDts[0];
                DataTable dt_pck_material_hu = pDts[1];
                DataTable dt_pck_box_hu = pDts[2];
                if (dt_pck_box_hu != null || dt_pck_material_box != null || dt_pck_material_hu != null)
                {
                    if (dt_pck_box_hu != null)
                    {
                        string allow_tray = "";
                        foreach (DataRow row in dt_pck_box_hu.Rows)
                        {
                            allow_tray = row["bth_hu_code"].ToString();
                            break;
                        }
                        // Example: a box scanned while tray T1 is on screen but stored against T2
                        // gives 3. A box stored against T1 falls through and its materials are
                        // reloaded.
                        if (allow_tray != lb_tray_code.Text)
                        {
                            return 3;
                        }
                    }
                    if (dt_pck_material_box != null)
                    {
                        foreach (DataRow row in dt_pck_material_box.Rows)
                        {
                            this.material_box_bind.boxcode = row["ctb_box_code"].ToString();
                            this.material_box_bind.material = row["ctb_code"].ToString();
                            this.material_box_bind.num = Convert.ToInt32(row["ctb_count"]);
                            Public_Fuc.AddMaterialToBoxArray(this.material_box_array, this.material_box_bind);
                            ListViewItem listitem = new ListViewItem();
                            listitem.Text = row["ctb_code"].ToString();
                            lv_box_detail.Items.Add(listitem);
                            before_material = row["ctb_code"].ToString();
                        }
                    }
                    return 1;
                }
                return 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show("数据查询失败:" + ex.Message);
                return 2;
            }
        }

        /// <summary>
        /// Checks the first character of a scan against the current step and shows a prompt naming
        /// the expected code. Step 2 applies two sets. A character outside material_flag_all is not
        /// a material at all. A character inside it but outside material_f is a material without
        /// serial numbers. Any other order value returns false.
        /// </summary>
        private bool MessageInfoStep(int order, string id)
        {
            string allow;
            if (order == 0)
            {
                if (tray_f.IndexOf(id) < 0)
                {
                    MessageBox.Show("请扫托盘码");
                    return false;
                }
                return true;
            }
            else if (order == 1)
            {
                if (box_f.IndexOf(id) < 0)
                {
                    MessageBox.Show("请扫箱码");
                    return false;
                }
                return true;
            }
            else if (order == 2)
            {
                allow = String.Join("", LormeLor.material_flag_all);
                if (allow.IndexOf(id) < 0)
                {
                    MessageBox.Show("请扫物料码");
                    return false;
                }
                if (material_f.IndexOf(id) < 0)
                {
                    MessageBox.Show("请扫序列号物料码");
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Enter runs the checks in order: at least 7 characters, LormeLor's length rule,
        /// Public_Fuc.ISNumDigit, then the step check. Each failure clears the scan box and stops.
        /// A branch runs only when its prefix set holds the first character and its step equals
        /// order. Each branch advances order, so one scan moves at most one step.
        /// </summary>
        private void txt_scan_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                string id = this.txt_scan.Text.Trim();
                string box = this.lb_box_code.Text;
                string tray = this.lb_tray_code.Text;
                if (id.Length < 7)
                {
                    MessageBox.Show("未扫描条码或条码异常");
                    this.txt_scan.Text = "";
                    return;
                }
                if (!LormeLor.SatisfyIdentifierLength(id))
                {
                    MessageBox.Show("条码格式不正确");
                    this.txt_scan.Text = "";
                    return;
                }
                if (!Public_Fuc.ISNumDigit(id))
                {
                    MessageBox.Show("条码含有非法字符");
                    this.txt_scan.Text = "";
                    return;
                }
                if (!this.MessageInfoStep(this.order, id.Substring(0, 1)))
                {
                    this.txt_scan.Text = "";
                    return;
                }
                #region tray
                if (tray_f.IndexOf(id.Substring(0, 1)) > -1)
                {
                    if (order == 0)
                    {
                        int istray = this.query_is_exists(id, 3);
                        // Both 0 (new tray) and 1 (tray with stored boxes) are accepted. 2 means
                        // the query failed, and query_is_exists has already cleared the form.
                        if (istray < 2)
                        {
                            this.lb_tray_code.Text = id;
                            order = 1;
                        }
                        else
                        {
                            if (istray == 3)
                            {
                                MessageBox.Show("托盘存在物托关系");
                                this.txt_scan.Text = "";
                                this.txt_scan.Focus();
                                return;
                            }
                            this.txt_scan.Text = "";
                            this.txt_scan.Focus();
                            return;
                        }
                    }
                }
                #endregion
                #region box
                if (box_f.IndexOf(id.Substring(0, 1)) > -1)
                {
                    if (order == 1)
                    {
                        // Rejects a box already listed for this tray, whether it was loaded from
                        // storage or ended in this session.
                        if (lv_is_exist(this.lv_tray_Detail, id))
                        {
                            MessageBox.Show("此编码已存在绑定关系");
                            this.txt_scan.Text = "";
                            this.txt_scan.Focus();
                            return;
                        }
                        int isbox = this.query_is_exists_box(id, 3);
                        // As with trays, 0 and 1 accept the box and move on to material scanning;
                        // 3 marks a box bound to another tray.
                        if (isbox < 2)
                        {
                            this.lb_box_code.Text = id;
                            order = 2;
                        }
                        else
                        {
                            if (isbox == 3)
                            {
                                MessageBox.Show("该箱已与其他托盘绑定");
                                this.txt_scan.Text = "";
                                this.txt_scan.Focus();
                                return;
                            }
                            this.txt_scan.Text = "";
                            this.txt_scan.Focus();
                            return;
                        }
                    }
                }
                #endregion
                #region material
                if (material_f.IndexOf(id.Substring(0, 1)) > -1)
                {
                    if (order == 2)
                    {
                        // Rejects a serial already in the open box. HaveMaterialInOtherBox then
                        // checks storage: 1 means another box holds the serial, and 2 stops
                        // without a message here.
                        if (Public_Fuc.lv_is_exist(this.lv_box_detail, id))
                        {
                            MessageBox.Show("此编码已存在绑定关系");
                            this.txt_scan.Text = "";
                            this.txt_scan.Focus();
                            return;
                        }
                        int ismaterial = Public_Fuc.HaveMaterialInOtherBox(this.lb_box_code.Text.Trim(), id);
                        if (ismaterial == 1)
                        {
                            MessageBox.Show("该物料已与其他箱绑定");
                            this.txt_scan.Text = "";
                            this.txt_scan.Focus();
                            return;
                        }
                        if (ismaterial == 2)
                        {
                            this.txt_scan.Text = "";
                            this.txt_scan.Focus();
                            return;
                        }
                        if (this.before_material != "")
                        {
                            // The six characters after the prefix must match the previous code.
                            // For example, x123456001 followed by x123456002 both give 123456 and
                            // are accepted, while x654321001 is rejected. The new code is at least
                            // 7 characters long because of the length check above.
                            if (this.before_material.Substring(1, 6) != id.Substring(1, 6))
                            {
                                MessageBox.Show("同箱中不能放置不同物料");
                                txt_scan.Text = "";
                                txt_scan.Focus();
                                return;
                            }
                        }
                        this.before_material = id;
                        this.lb_material_code.Text = id;
                        // The newest serial goes on top and is highlighted. It is queued with
                        // count 1 against the box label read when Enter was pressed.
                        this.lv_box_detail.Items.Insert(0, new ListViewItem(id));
                        Public_Fuc.SetFirstRowBgColor2ListView(this.lv_box_detail, Color.Yellow);
                        this.material_box_bind.material = id;
                        this.material_box_bind.boxcode = box;
                        this.material_box_bind.num = 1;
                        Public_Fuc.AddMaterialToBoxArray(this.material_box_array, this.material_box_bind);
                    }
                }
                #endregion
                // Reached after any scan that passed the step check. Empties the scan box and
                // recomputes both totals from the lists.
                this.txt_scan.Text = "";
                this.set_total_num();
            }
        }

        private void bt_end_tray_Click(object sender, EventArgs e)
        {
            bt_end_tray_button();
        }

        /// <summary>
        /// Ending a tray needs a scanned tray and no open box, so every box has already been
        /// queued. A failed save keeps the screen and the queued records for another try. After a
        /// save, or when no tray was scanned, clear_All empties the form; order returns to 0 only
        /// after a save.
        /// </summary>
        private void bt_end_tray_button()
        {
            string box = this.lb_box_code.Text;
            string tray = this.lb_tray_code.Text;
            if (tray != "")
            {
                if (box != "")
                {
                    MessageBox.Show("请先完成箱绑定");
                    this.txt_scan.Focus();
                    return;
                }
                bool flag = this.upload_box_tray();
                if (!flag)
                {
                    this.txt_scan.Focus(); ;
                    return;
                }
                order = 0;
            }
            else
            {
                MessageBox.Show("尚未扫描托盘码!");
            }
            this.clear_All();
        }

        private void bt_end_box_Click(object sender, EventArgs e)
        {
            bt_end_box_button();
        }

        /// <summary>
        /// Ending a box needs at least one listed material. The queued material records are saved
        /// first, and a failed save leaves the box open. On success it queues a box-to-tray record
        /// with count 1 and an empty material_sap. It then removes rows already listed for that box
        /// and puts the box on top of the tray list with its material count. For example, a box
        /// reloaded with 3 stored serials plus 2 new ones shows 5.
        /// </summary>
        private void bt_end_box_button()
        {
            if (this.lv_box_detail.Items.Count > 0)
            {
                string box = this.lb_box_code.Text;
                string tray = this.lb_tray_code.Text;
                string sap = "";
                bool flag = this.upload_material_box();
                if (!flag)
                {
                    this.txt_scan.Focus();
                    return;
                }
                this.box_tray_bind.boxcode = box;
                this.box_tray_bind.traycode = tray;
                this.box_tray_bind.num = 1;
                this.box_tray_bind.material_sap = sap;
                Public_Fuc.AddBoxToTrayArray(this.box_tray_array, this.box_tray_bind);
                lv_tray_Detail.BeginUpdate();
                if (this.lv_tray_Detail.Items.Count > 0)
                {
                    for (int i = 0; i < this.lv_tray_Detail.Items.Count; i++)
                    {
                        ListViewItem lvitem = this.lv_tray_Detail.Items[i];
                        if (lvitem.Text == box)
                        {
                            lv_tray_Detail.Items.Remove(lvitem);
                        }
                    }
                    ListViewItem listitem = new ListViewItem();
                    listitem.Text = box;
                    listitem.SubItems.Add(lv_box_detail.Items.Count.ToString());
                    this.lv_tray_Detail.Items.Insert(0, listitem);
                    Public_Fuc.SetFirstRowBgColor2ListView(this.lv_tray_Detail, Color.Yellow);
                }
                else
                {
                    ListViewItem listitem = new ListViewItem();
                    listitem.Text = box;
                    listitem.SubItems.Add(lv_box_detail.Items.Count.ToString());
                    this.lv_tray_Detail.Items.Insert(0, listitem);
                    Public_Fuc.SetFirstRowBgColor2ListView(this.lv_tray_Detail, Color.Yellow);
                }
                lv_tray_Detail.EndUpdate();
                // Clearing the box fields and setting order to 1 lets the next scan open another
                // box on the same tray.
                this.lv_box_detail.Items.Clear();
                this.lb_box_code.Text = "";
                this.lb_material_code.Text = "";
                order = 1;
                before_material = "";
                box_num = 0;
                this.set_total_num();
            }
            else
            {
                MessageBox.Show("尚未采集任何物料编码!无法结束");
            }
            this.txt_scan.Focus();
        }

        private void add_to_txt()
        {

        }
        /// <summary>
        /// Returns focus to the scan box whenever the form is activated, so scanner input lands
        /// there.
        /// </summary>
        private void Form_Main_Material_Box_Tray_Serial_Activated(object sender, EventArgs e)
        {
            this.txt_scan.Focus();
        }

        private void lv_box_detail_MouseUp(object sender, MouseEventArgs e)
        {
            this.txt_scan.Focus();
        }

        private void lv_box_detail_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            this.txt_scan.Focus();
        }

        /// <summary>
        /// Totals are the list counts: materials in the open box and boxes on the tray.
        /// </summary>
        private void set_total_num()
        {
            this.lb_material_num_total.Text = this.lv_box_detail.Items.Count.ToString();
            this.lb_box_num_total.Text = this.lv_tray_Detail.Items.Count.ToString();
        }

        /// <summary>
        /// Matches the first column's text exactly; only lv_tray_Detail is passed here.
        /// </summary>
        private bool lv_is_exist(ListView lv, string value)
        {
            foreach (ListViewItem item in lv.Items)
            {
                if (item.Text == value)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Saves every queued material-box record through Public_Fuc.CollectMaterialBox and reports
        /// the result in a message box.
        /// </summary>
        private bool upload_material_box()
        {
            Public_Fuc pFuc = new Public_Fuc();
            bool ok = pFuc.CollectMaterialBox(this.material_box_array);
            if (ok)
            {
                MessageBox.Show("保存物箱绑定成功");
                // Clearing only after a successful save keeps the records for a retry when the
                // save fails.
                this.material_box_array.Clear();
                return true;
            }
            else
            {
                MessageBox.Show("保存物箱绑定失败");
                return false;
            }
        }

        /// <summary>
        /// Saves the queued box-tray records through CollectBoxTray and reports the result in a
        /// message box.
        /// </summary>
        private bool upload_box_tray()
        {
            Public_Fuc pFuc = new Public_Fuc();
            bool ok = pFuc.CollectBoxTray(this.box_tray_array);
            if (ok)
            {
                MessageBox.Show("保存箱托绑定成功");
                // Same rule for box-to-tray bindings.
                this.box_tray_array.Clear();
                return true;
            }
            else
            {
                MessageBox.Show("保存箱托绑定失败");
                return false;
            }
        }

        /// <summary>
        /// Resets labels, lists and counters. The "0/0" placeholders are replaced at once by
        /// set_total_num, so the totals show 0. order is not changed here.
        /// </summary>
        private void clear_All()
        {
            tray_num = 0;
            box_num = 0;
            mix_tray = "N";
            is_mix = false;
            o_mix = 0;
            this.lb_box_code.Text = "";
            this.lb_material_code.Text = "";
            this.lb_material_num_total.Text = "0/0";
            this.lb_box_num_total.Text = "0/0";
            this.lb_tray_code.Text = "";
            this.lb_mix.Text = "";
            this.txt_scan.Text = "";
            this.lv_box_detail.Items.Clear();
            this.lv_tray_Detail.Items.Clear();
            this.set_total_num();
            this.txt_scan.Focus();
            before_material = "";
        }

        /// <summary>
        /// Function keys mirror the buttons: F3 ends the tray, F4 ends the box and F9 closes the
        /// form.
        /// </summary>
        private void Form_Main_Material_Box_Tray_Serial_KeyUp(object sender, KeyEventArgs e)
        {
            if (Keys.F3 == e.KeyCode)
            {
                this.bt_end_tray_button();
            }
            else
            {
                if (Keys.F4 == e.KeyCode)
                {
                    this.bt_end_box_button();
                }
                else
                {
                    if (Keys.F9 == e.KeyCode)
                    {
                        this.Close();
                    }
                }
            }
        }
    }
}
