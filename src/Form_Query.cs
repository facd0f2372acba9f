/*
 * Looks up the binding relations of one scanned barcode and shows them in a list. A scan ends on
 * Enter in the scan box. The handler clears the previous result, validates the code, classifies it
 * by its first character and passes code and type to query. query fetches three tables through
 * Public_Fuc.query and fills the list and the tray and box labels according to the type. The scan
 * box regains focus on load, after each clear and whenever the form is activated.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace PDA_Bind
{
    public partial class Form_Query : Form
    {
        public bool is_mix = false;
        public string mix_tray = "N";
        public string before_material = "";

        /// <summary>
        /// Each flag array is joined into one string so that IndexOf on the scanned code's first
        /// character tests membership in that set.
        /// </summary>
        public string box_f = String.Join("",LormeLor.box_flag);
        public string material_f = String.Join("", LormeLor.material_flag_all);
        public string tray_f =String.Join("", LormeLor.tray_flag);
        public System.Windows.Forms.Timer tm = null;

        public DataTable material_box = null;

        public Form_Query()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 退出关系查询
        /// </summary>
        private void bt_exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 扫码查询条码关系
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_scan_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Acts only on Enter, which ends each scan.
            if (e.KeyChar == (char)Keys.Enter)
            {
                int type = 0;
                string code = this.txt_scan.Text;
                int res = 2;
                // Clearing happens before validation, so even a rejected scan wipes the previous
                // result from the screen.
                this.clear_All();
                // Checks run in order and stop at the first failure: a code shorter than 7
                // characters, then one failing LormeLor.SatisfyIdentifierLength, then one failing
                // Public_Fuc.ISNumDigit. Each failure shows its message and empties the box.
                if (code.Length < 7)
                {
                    MessageBox.Show("未扫描条码或条码异常");
                    this.txt_scan.Text = "";
                    return;
                }
                else if (!LormeLor.SatisfyIdentifierLength(code))
                {
                    MessageBox.Show("条码格式不正确");
                    this.txt_scan.Text = "";
                    return;
                }
                else if (!Public_Fuc.ISNumDigit(code))
                {
                    MessageBox.Show("条码包含非法字符");
                    this.txt_scan.Text = "";
                    return;
                }
                else
                {
                    // Tray flags are tested before box and material flags, so a first character
                    // present in more than one set takes the earliest match. A code whose first
                    // character is in no set keeps type 0 and is still queried. No branch in query
                    // fills the list for type 0, but query still returns 1 if any table came back.
                    if (this.tray_f.IndexOf(code.Substring(0,1)) > -1)
                    {
                        type = 3;
                        this.lb_tray_code.Text = code;
                    }
                    else if (this.box_f.IndexOf(code.Substring(0, 1)) > -1)
                    {
                        type = 2;
                        this.lb_box_code.Text = code;
                    }
                    else if (this.material_f.IndexOf(code.Substring(0, 1)) > -1)
                    {
                        type = 1;
                    }

                    res = this.query(code, type);
                    // Only result 0 gets the no-information message, because result 2 has already
                    // shown its own error inside query. Both cases then go on to empty the box and
                    // recount.
                    if (res == 0)
                    {
                        MessageBox.Show("此条码无信息");
                        this.clear_All();
                    }

                    this.txt_scan.Text = "";

                    this.set_total_num();
                }
            }
        }

        /// <summary>
        /// 关系查询
        /// </summary>
        /// <param name="code">条码</param>
        /// <param name="type">1:物料；2：箱；3：托盘</param>
        /// <returns>0：未查找到关系 1：找到关系 2：查询出错</returns>
        private int query(string code,int type) 
        {
            DataTable dt_tray = null;
            DataTable dt_box = null;
            DataTable dt_arr = null;

            Public_Fuc pf = new Public_Fuc();
            try
            {
                // Index 0 is read as the box table (ctb_ columns), index 1 as the arr table (cth_
                // columns) and index 2 as the tray table (bth_ columns). Any exception here,
                // including a missing column or a short array, is caught below and reported as
                // result 2.
                DataTable[] res = pf.query(code);
                dt_box = res[0];
                dt_arr = res[1];
                dt_tray = res[2];

                // Any non-null table counts as a hit and yields 1, even if it has no rows or holds
                // nothing that the scanned type displays.
                if (dt_tray != null || dt_box != null || dt_arr != null)
                {
                    if (type == 3)
                    {
                        if (dt_tray != null)
                        {
                            foreach (DataRow dr in dt_tray.Rows)
                            {
                                ListViewItem lvi = new ListViewItem();
                                lvi.Text = dr["bth_box_code"].ToString();
                                lvi.SubItems.Add(dr["bth_count"].ToString());
                                this.lv_tray_detail.Items.Add(lvi);
                            }
                        }
                        if (dt_arr != null)
                        {
                            foreach (DataRow dr in dt_arr.Rows)
                            {
                                ListViewItem lvi = new ListViewItem();
                                lvi.Text = dr["cth_code"].ToString();
                                lvi.SubItems.Add(dr["cth_count"].ToString());
                                this.lv_tray_detail.Items.Add(lvi);
                            }
                        }
                    }

                    if (type == 2)
                    {
                        if (dt_box != null)
                        {
                            foreach (DataRow dr in dt_box.Rows)
                            {
                                ListViewItem lvi = new ListViewItem();
                                lvi.Text = dr["ctb_code"].ToString();
                                lvi.SubItems.Add(dr["ctb_count"].ToString());
                                this.lv_tray_detail.Items.Add(lvi);
                            }
                        }
                        if (dt_tray != null)
                        {
                            // Rows[0] expects a non-empty table. An empty one throws, and the
                            // catch turns that into result 2.
                            this.lb_tray_code.Text = dt_tray.Rows[0]["bth_hu_code"].ToString();
                        }
                    }

                    if (type == 1)
                    {
                        if (dt_tray != null)
                        {
                            this.lb_tray_code.Text = dt_tray.Rows[0]["bth_hu_code"].ToString();
                        }

                        if (dt_box != null)
                        {
                            foreach (DataRow dr in dt_box.Rows)
                            {
                                ListViewItem lvi = new ListViewItem();
                                lvi.Text = dr["ctb_code"].ToString();
                                lvi.SubItems.Add(dr["ctb_count"].ToString());
                                this.lv_tray_detail.Items.Add(lvi);
                                // The box label is overwritten on every row, so it ends up showing
                                // the last row's ctb_box_code.
                                this.lb_box_code.Text = dr["ctb_box_code"].ToString();
                            }
                        }
                        else if (dt_arr != null)
                        {
                            // The arr rows are used only when the box table is null. Each row's
                            // cth_hu_code overwrites the tray label, so the last row wins over the
                            // value taken from the tray table above.
                            foreach (DataRow dr in dt_arr.Rows)
                            {
                                ListViewItem lvi = new ListViewItem();
                                lvi.Text = dr["cth_code"].ToString();
                                lvi.SubItems.Add(dr["cth_count"].ToString());
                                this.lv_tray_detail.Items.Add(lvi);
                                this.lb_tray_code.Text = dr["cth_hu_code"].ToString();
                            }
                        }
                        
                    }

                    return 1;
                }
                else
                {
                    return 0;
                }
                
            }
            catch(Exception e) 
            {
                MessageBox.Show("数据查询失败:" + e.Message);
                return 2;
            }
        }

        private void Form_Query_Load(object sender, EventArgs e)
        {
            this.clear_All();
        }

        /// <summary>
        /// Resets is_mix and before_material along with the visible fields, then refocuses the scan
        /// box so the next scan lands there.
        /// </summary>
        private void clear_All() 
        {
            this.is_mix = false;
            this.lb_box_code.Text = "";
            this.lb_tray_code.Text = "";
            this.txt_scan.Text = "";
            this.lv_tray_detail.Items.Clear();
            this.set_total_num();
            this.txt_scan.Focus();
            this.before_material = "";
        }

        /// <summary>
        /// Shows the number of list rows, not the sum of the quantity column: three rows with
        /// counts 5, 5 and 2 display 3.
        /// </summary>
        private void set_total_num() 
        {
            this.lb_num_total.Text = this.lv_tray_detail.Items.Count.ToString();
        }

        /// <summary>
        /// Refocuses the scan box each time the form becomes active again, for example after a
        /// message box closes.
        /// </summary>
        private void Form_Query_Activated(object sender, EventArgs e)
        {
            this.txt_scan.Focus();
        }

        private void Form_Query_KeyUp(object sender, KeyEventArgs e)
        {
            if(Keys.F9 == e.KeyCode)
            {
                this.Close();
            }
        }

    }
}
