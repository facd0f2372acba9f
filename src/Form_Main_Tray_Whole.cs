/*
 * Drives a handheld screen where an operator binds materials to a pallet by hand: scan a pallet
 * code, scan a material code, type its quantity and confirm, repeat, then end the pallet to upload
 * the pending bindings. The integer field order carries the stage (0 awaiting a pallet, 1 awaiting
 * a material, 2 awaiting a quantity) and gates the scan handler and both button methods. Each
 * confirmed quantity is merged per material into the detail list and queued in
 * material_tray_array. Ending the pallet sends the queue through Public_Fuc.CollectMaterialTray
 * and, on success, moves the pallet with its quantity sum into the history list. The buttons and
 * the F3, F4 and F9 keys route to the same methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PDA_Bind
{
    public partial class Form_Main_Tray_Whole : Form      //物托采集手工
    {
        /// <summary>
        /// Stage of the entry cycle: 0 expects a pallet scan, 1 a material scan and 2 a quantity
        /// confirmation. Scans move it from 0 to 1 to 2, a confirm returns it to 1, and a
        /// successful pallet end returns it to 0.
        /// </summary>
        public int order = 0;
        public int tray_num = 0;
        public string before_material = "";
        public string box_f = string.Join("", LormeLor.box_flag);
        /// <summary>
        /// Joined prefix strings. A barcode's first character is searched in them with IndexOf, so
        /// it matches if it occurs anywhere in the joined text. material_f holds the manual
        /// material prefixes checked in stage 1, and tray_f holds the pallet prefixes checked in
        /// stage 0.
        /// </summary>
        public string material_f = string.Join("", LormeLor.material_flag_manual);
        public string tray_f = string.Join("", LormeLor.tray_flag);
        public bool is_mix = false;
        public string mix_tray = "N";
        /// <summary>
        /// Copied into is_mix of each binding. Within this class it is set only here and in
        /// clear_All, which Load runs, so it is 1 by the time a binding is made.
        /// </summary>
        public int o_mix = 0;
        /// <summary>
        /// Bindings confirmed for the current pallet but not yet uploaded. They are cleared only
        /// after a successful upload, so a failed upload keeps them for a retry.
        /// </summary>
        public System.Collections.ArrayList material_tray_array = new System.Collections.ArrayList();
        /// <summary>
        /// One struct reused for each confirmation: its fields are overwritten, then it is passed
        /// to AddMaterialToTrayArray. Load creates it.
        /// </summary>
        public LormeLor.struct_material_tray material_tray_bind;

        public Form_Main_Tray_Whole()
        {
            InitializeComponent();
        }
        private void bt_exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <param name="type">1物料2箱3托</param>
        /// <returns>0不存在对应条码，1正常返回 2异常 3托盘存在箱托关系</returns>
        private int query_is_exists(string code, int type)
        {
            // Runs Public_Fuc.query once and classifies the result. As a side effect it appends
            // the pallet's existing material rows (cth_code, cth_count) to the detail list, so a
            // pallet that already has bindings resumes with its earlier quantities shown.
            DataTable dt_box_tray, dt_packbox, dt_traycode;
            Public_Fuc f = new Public_Fuc();
            try
            {
                // The result array is read in a fixed order: packing box, tray code, then box to
                // tray.
                DataTable[] dt_query = f.query(code);
                dt_packbox = dt_query[0];
                dt_traycode = dt_query[1];
                dt_box_tray = dt_query[2];
                // A table counts as found when it is non-null, even with zero rows; the method
                // returns 0 only when all three are null.
                if (dt_box_tray != null || dt_packbox != null || dt_traycode != null)
                {
                    // With type 3 the box-to-pallet check comes first, so a pallet that holds
                    // boxes returns 3 before any detail rows are added.
                    if (type == 3 && dt_box_tray != null)
                    {
                        return 3;
                    }
                    if (dt_traycode != null)
                    {
                        foreach (DataRow r in dt_traycode.Rows)
                        {
                            ListViewItem lvitem1 = new ListViewItem();
                            lvitem1.Text = r["cth_code"].ToString();
                            lvitem1.SubItems.Add(r["cth_count"].ToString());
                            lv_tray_detail.Items.Add(lvitem1);
                        }
                    }
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception e1)
            {
                // Any exception from the query or from reading rows is shown and reported as 2,
                // which the caller treats as a rejection.
                MessageBox.Show("数据查询失败:" + e1.Message);
                return 2;
            }
        }

        private bool MessageInfoStep(int order, string id)
        {
            // Checks the barcode's first character, passed as id, against what the current stage
            // expects, and shows the prompt for the wrong kind of scan.
            string material_flag;
            switch (order)
            {
                case 0:   //当order为0时，代表要扫托盘
                    {
                        if (this.tray_f.IndexOf(id) < 0)
                        {
                            MessageBox.Show("请扫托盘码");
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                case 1:  //当order为1时，代表要扫物料码
                    material_flag = string.Join("", LormeLor.material_flag_all);   //将物料码的集合转化为字符
                    if (material_flag.IndexOf(id) < 0)
                    {
                        MessageBox.Show("请扫物料码");
                        return false;
                    }
                    else
                    {
                        // A material scan must pass two prefix checks: first it must be a material
                        // prefix at all, then a manual one. A prefix found only in
                        // material_flag_all gets the non-serial prompt.
                        if (material_f.IndexOf(id) < 0)
                        {
                            MessageBox.Show("请扫非序列号物料码");
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                // While a quantity is pending every scan is refused, so the operator must confirm
                // with F3 first.
                case 2:
                    MessageBox.Show("请先确认数量");
                    return false;
                default:
                    return false;
            }
        }

        private void txt_scan_KeyPress(object sender, KeyPressEventArgs e)
        {
            // A carriage return ends a scan; other keys type into the box as usual.
            if (e.KeyChar == '\r')
            {
                string s_f;
                string barcode = this.txt_scan.Text.Trim();
                string trayCode = this.lb_tray_code.Text;
                // Checks run in this order, and each failure clears the box and stops: minimum
                // length 7, then LormeLor.SatisfyIdentifierLength, then Public_Fuc.ISNumDigit,
                // then the stage check on the first character.
                if (barcode.Length < 7)
                {
                    MessageBox.Show("未扫描条码或条码异常");
                    this.txt_scan.Text = "";
                    return;
                }
                if (!LormeLor.SatisfyIdentifierLength(barcode))
                {
                    MessageBox.Show("条码格式不正确");
                    this.txt_scan.Text = "";
                    return;
                }
                if (!Public_Fuc.ISNumDigit(barcode))
                {
                    MessageBox.Show("条码包含非法字符");
                    this.txt_scan.Text = "";
                    return;
                }
                // s_f is assigned inside the call and reused below to route the barcode to the
                // pallet or material branch.
                if (!MessageInfoStep(this.order, s_f = barcode.Substring(0, 1)))
                {
                    this.txt_scan.Text = "";
                    return;
                }
                if (this.tray_f.IndexOf(s_f) > -1 && this.order == 0)
                {
                    int i = 0;
                    i = this.query_is_exists(barcode, 3);
                    // 2 (query failed) and 3 (the pallet holds boxes) stop here. Both 0 (pallet
                    // unknown) and 1 (found) accept the pallet, so a new, empty pallet can be started.
                    if (i >= 2)
                    {
                        if (i == 3)
                        {
                            MessageBox.Show("该托盘存在箱托关系");
                            this.txt_scan.Text = "";
                            this.txt_scan.Focus();
                            return;
                        }
                        this.txt_scan.Text = "";
                        this.txt_scan.Focus();
                        return;
                    }
                    // The accepted pallet is shown and the stage moves to 1, awaiting materials.
                    this.lb_tray_code.Text = barcode;
                    order = 1;
                    this.txt_scan.Text = "";
                    this.txt_scan.Focus();
                }
                if (this.material_f.IndexOf(s_f) > -1 && this.order == 1)
                {
                    // Rejects a barcode that already appears as a row text in the history list
                    // lv_tray_his.
                    if (this.lv_is_exist(this.lv_tray_his, barcode))
                    {
                        MessageBox.Show("此编码已存在绑定关系");
                        this.txt_scan.Text = "";
                        this.txt_scan.Focus();
                        return;
                    }
                    this.lb_material_code.Text = barcode;
                    // Stage 2: focus moves to the quantity box, and further scans are refused
                    // until F3 confirms.
                    order = 2;
                    this.txt_scan.Text = "";
                    this.txt_material_num.Focus();
                }
                // Refreshes both counters after each Enter, including the pallet branch, where
                // query_is_exists may have added rows.
                set_total_num();
            }
        }
        private void set_total_num()
        {
            // Counts rows, not quantities: two detail rows holding 5 and 3 show 2.
            this.lb_material_num_total.Text = this.lv_tray_detail.Items.Count.ToString();
            this.lb_tray_num_total.Text = this.lv_tray_his.Items.Count.ToString();
        }

        private bool lv_is_exist(ListView lv, string value)
        {
            // Linear, exact, case-sensitive comparison of each item's first-column text.
            foreach (ListViewItem item in lv.Items)
            {
                if (item.Text == value)
                {
                    return true;
                }
            }
            return false;
        }

        private bool upload_material_tray()
        {

            Public_Fuc f = new Public_Fuc();
            // Sends the whole pending list in one call; the list is cleared only on success.
            if (f.CollectMaterialTray(this.material_tray_array))
            {
                MessageBox.Show("保存物托绑定成功");
                this.material_tray_array.Clear();
                return true;
            }
            else
            {
                MessageBox.Show("保存物托绑定失败");
                return false;
            }


        }
        private void clear_All()
        {     //清空界面数据
            // Resets per-pallet state and the detail list. It leaves lv_tray_his,
            // material_tray_array and order untouched, so the pallet history accumulates for the
            // life of the form.
            this.tray_num = 0;
            this.mix_tray = "N";
            this.is_mix = false;
            this.o_mix = 1;
            this.lb_tray_code.Text = "";
            this.lb_material_code.Text = "";
            this.lb_material_num_total.Text = "0";
            this.lb_tray_code.Text = "";
            this.txt_scan.Text = "";
            this.lv_tray_detail.Items.Clear();
            set_total_num();
            this.txt_scan.Focus();
            this.before_material = "";
        }

        private void bt_submit_Click(object sender, EventArgs e)
        {
            bt_submit_button();
        }
        private void bt_submit_button()
        {
            string material_code = this.lb_material_code.Text;   //扫描的物料码
            string tray_code = this.lb_tray_code.Text;    //扫描的托盘码
            string material_num = this.txt_material_num.Text;    //就是我们输入的物料数量
            int NumSum = 0;
            // Confirm does nothing outside stage 2. Non-numeric quantity input keeps the stage and
            // refocuses the quantity box.
            if (order == 2)
            {
                if (material_code == "")
                {
                    MessageBox.Show("请先扫描物料条码");
                }

                if (Public_Fuc.IsNumeric(material_num))
                {

                }
                else
                {
                    MessageBox.Show("请填写正确的数字");
                    this.txt_material_num.Focus();
                    return;
                }

                // NumSum totals the quantities already shown for this material. Example: an
                // existing row X with 5 and a new entry of 3 give NumSum 5.
                for (int i = 0; i < this.lv_tray_detail.Items.Count; i++)
                {
                    ListViewItem item = this.lv_tray_detail.Items[i];
                    if (item.Text == material_code)
                    {
                        NumSum += Int32.Parse(item.SubItems[1].Text);
                    }
                }

                // The queued binding carries only the newly entered quantity (3 in the example),
                // while the list below shows the running total.
                this.material_tray_bind.material = material_code;
                this.material_tray_bind.traycode = tray_code;
                this.material_tray_bind.num = Convert.ToInt32(Int32.Parse(material_num));
                this.material_tray_bind.is_mix = this.o_mix;
                Public_Fuc.AddMaterialToTrayArray(this.material_tray_array, this.material_tray_bind);

                this.lv_tray_detail.BeginUpdate();
                // The merged row replaces the first row with the same code and goes to the top,
                // highlighted yellow: X 5 becomes X 8 at row 0. Both branches insert the same way;
                // only the non-empty branch scans for a row to remove.
                if (this.lv_tray_detail.Items.Count > 0)
                {
                    for (int i = 0; i < this.lv_tray_detail.Items.Count; i++)
                    {
                        ListViewItem item = this.lv_tray_detail.Items[i];
                        if (item.Text == material_code)
                        {
                            this.lv_tray_detail.Items.Remove(item);
                            break;
                        }
                    }

                    ListViewItem lvitem1 = new ListViewItem();
                    lvitem1.Text = material_code;
                    lvitem1.SubItems.Add((Int32.Parse(material_num) + NumSum).ToString());
                    this.lv_tray_detail.Items.Insert(0, lvitem1);
                    Public_Fuc.SetFirstRowBgColor2ListView(this.lv_tray_detail, Color.Yellow);
                }
                else
                {
                    ListViewItem lvitem1 = new ListViewItem();
                    lvitem1.Text = material_code;
                    lvitem1.SubItems.Add((Int32.Parse(material_num) + NumSum).ToString());
                    this.lv_tray_detail.Items.Insert(0, lvitem1);
                    Public_Fuc.SetFirstRowBgColor2ListView(this.lv_tray_detail, Color.Yellow);
                }
                this.lv_tray_detail.EndUpdate();

                // Clearing the material and quantity and returning to stage 1 lets the next
                // material be scanned onto the same pallet.
                this.lb_material_code.Text = "";
                this.txt_material_num.Text = "";
                order = 1;
                tray_num = 0;
                set_total_num();
                this.txt_scan.Focus();
            }
        }

        private void Form_Main_Tray_Whole_Load(object sender, EventArgs e)
        {
            // The binding struct is created before clear_All runs, and clear_All sets o_mix to 1
            // before any binding can be made.
            this.material_tray_bind = new LormeLor.struct_material_tray();
            clear_All();
        }

        private void Form_Main_Tray_Whole_Activated(object sender, EventArgs e)
        {
            // Each activation returns focus to the scan box so scanner input lands there.
            this.txt_scan.Focus();
        }

        private void bt_end_tray_Click(object sender, EventArgs e)
        {
            bt_end_tray_button();
        }
        private void bt_end_tray_button()
        {
            string material_code = this.lb_material_code.Text;    //扫描的物料码
            string tray_code = this.lb_tray_code.Text;    //扫描的托盘码
            string material_num = this.txt_material_num.Text;    //就是我们输入的物料数量
            // Ending a pallet needs stage 1: stage 0 has no pallet, and stage 2 has an unconfirmed
            // quantity.
            if (order == 0)
            {
                MessageBox.Show("当前无托盘");
                this.txt_scan.Text = "";
                this.txt_scan.Focus();
            }
            else if (order == 2)
            {
                MessageBox.Show("请先结束当前物料的输入");
                this.txt_scan.Text = "";
                this.txt_scan.Focus();
            }
            else
            {
                // On upload failure nothing is cleared, so the same pallet and its pending
                // bindings can be sent again with F4.
                if (upload_material_tray())
                {
                    int sum = 0;
                    // The sum covers every detail row, including rows added by query_is_exists
                    // when the pallet was scanned: a loaded A 10 plus a new B 4 give 14.
                    for (int i = 0; i < this.lv_tray_detail.Items.Count; i++)
                    {
                        ListViewItem item = this.lv_tray_detail.Items[i];
                        sum = sum + Int32.Parse(item.SubItems[1].Text);

                    }

                    this.lv_tray_his.BeginUpdate();
                    // The pallet goes to the top of the history with that sum, replacing its first
                    // earlier row if it was ended before.
                    if (this.lv_tray_his.Items.Count > 0)
                    {
                        for (int i = 0; i < this.lv_tray_his.Items.Count; i++)
                        {
                            ListViewItem item = this.lv_tray_his.Items[i];
                            if (item.Text == tray_code)
                            {
                                this.lv_tray_his.Items.Remove(item);
                                break;
                            }
                        }

                        ListViewItem lvitem1 = new ListViewItem();
                        lvitem1.Text = tray_code;
                        lvitem1.SubItems.Add(sum.ToString());
                        this.lv_tray_his.Items.Insert(0, lvitem1);
                        Public_Fuc.SetFirstRowBgColor2ListView(this.lv_tray_his, Color.Yellow);
                    }
                    else
                    {
                        ListViewItem lvitem1 = new ListViewItem();
                        lvitem1.Text = tray_code;
                        lvitem1.SubItems.Add(sum.ToString());
                        this.lv_tray_his.Items.Insert(0, lvitem1);
                        Public_Fuc.SetFirstRowBgColor2ListView(this.lv_tray_his, Color.Yellow);
                    }
                    this.lv_tray_his.EndUpdate();

                    this.lv_tray_detail.Items.Clear();
                    this.lb_tray_code.Text = "";
                    this.lb_material_num_total.Text = "0";
                    // clear_All resets the remaining state; order is set to 0 afterwards because
                    // clear_All does not change it.
                    clear_All();
                    order = 0;
                }
                else
                {
                    this.txt_scan.Focus();
                    this.txt_scan.Text = "";
                }
            }
        }
        /// <summary>
        /// KeyPreview is true in the designer, so these keys reach the form even while a text box
        /// has focus. They call the same methods as the buttons.
        /// </summary>
        private void Form_Main_Tray_Whole_KeyUp(object sender, KeyEventArgs e)
        {
            if (Keys.F3 == e.KeyCode)
            {
                bt_submit_button();
            }
            else if (Keys.F4 == e.KeyCode)
            {
                bt_end_tray_button();
            }
            else if (Keys.F9 == e.KeyCode)
            {
                this.Close();
            }
        }
    }
}
