/*
 * A handheld scanning screen that binds material to boxes and boxes to a tray in a fixed order:
 * tray barcode, then box barcode, then a non-serial material barcode, then a typed quantity. The
 * public field order is the step tracker, and txt_scan_KeyPress only acts on a scan after
 * MessageInfoStep has matched the barcode's first character to the current step. Box–tray pairs
 * build up in box_tray_array as materials are scanned and are uploaded together when the tray is
 * ended (F4). Material–box pairs are uploaded per box on confirm (F3). The F3, F4 and F9 keys call
 * the same methods as the three buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

namespace PDA_Bind
{
    public partial class Form_Main_Material_Box_Tray_Batch : Form
    {

        /// <summary>
        /// Step values: 0 waits for a tray, 1 for a box, 2 for a material, 3 for the quantity to be
        /// confirmed. Confirm sets it back to 1, and ending the tray or clear_All sets it to 0.
        /// </summary>
        public int order = 0; // 扫描顺序
        public bool is_mix = false; //是否混托
        public string mix_tray = "";//混托号        
        public int o_mix = 0;
        /// <summary>
        /// Material barcode of the current box. It is filled from an existing binding in
        /// query_is_exists_box or from the first material scan, and cleared on confirm, when a box
        /// is rejected, and in clear_All.
        /// </summary>
        public string before_material = "";
        /// <summary>
        /// Each flag set is joined into one string, so IndexOf on a one-character prefix tests
        /// whether that prefix is in the set.
        /// </summary>
        public string box_f = string.Join("", LormeLor.box_flag);
        public string material_f = string.Join("", LormeLor.material_flag_manual);
        public string tray_f = string.Join("", LormeLor.tray_flag);

        //绑关系集合
        public ArrayList material_box_array = new ArrayList();
        /// <summary>
        /// Grows across all boxes of the current tray and is cleared only after upload_box_tray
        /// succeeds. material_box_array, by contrast, is cleared after each successful per-box
        /// upload.
        /// </summary>
        public ArrayList box_tray_array = new ArrayList();
        /// <summary>
        /// Reused working records: their fields are overwritten before each Add call, and the query
        /// methods also write into them.
        /// </summary>
        public LormeLor.struct_box_tray box_tray_bind;
        public LormeLor.struct_material_box material_box_bind;



        /// <summary>
        /// Only builds the controls; working state is set up in Load.
        /// </summary>
        public Form_Main_Material_Box_Tray_Batch()
        {
            InitializeComponent();
        }

        private void Form_Main_Material_Box_Tray_Batch_Load(object sender, EventArgs e)
        {
            // Fresh records are created here, then clear_All sets every label, the list and the
            // step state back to a new tray.
            box_tray_bind = new LormeLor.struct_box_tray();
            material_box_bind = new LormeLor.struct_material_box();
            
            
            clear_All();
            
        }

        private void Form_Main_Material_Box_Tray_Batch_Activated(object sender, EventArgs e)
        {
            // Focus returns to the scan box whenever the form becomes active, so scanner input
            // lands there.
            txt_scan.Focus();
        }



        // <summary>
        /// 根据type不同查询绑定关系
        /// 物箱(3)
        /// 箱托(2)
        /// </summary>
        ///

        
        private int query_is_exists(string code, int type)
        {
            // Returns 1 when at least one of the three tables is non-null, even if it has no rows;
            // 0 when all are null; and 2 after showing the error when the query or table access
            // throws.
            DataTable material_box,box_tray, queryTrayInfo; // 存储查询后的结果

            Public_Fuc express = new Public_Fuc();


            try
            {
                // [物箱] [托盘信息] [箱托] 
                DataTable[] queryResult = express.query(code);


                // If the result array is shorter than three, the exception is caught below and
                // reported as result 2.
                material_box = queryResult[0];
                queryTrayInfo = queryResult[1];
                box_tray = queryResult[2];

                if (material_box != null || box_tray != null || queryTrayInfo != null)
                {
                    if(material_box != null)
                    {
                        foreach (DataRow r in material_box.Rows)
                        {
                            // With several rows, the record ends up holding the last row's values.
                            material_box_bind.boxcode = r["ctb_box_code"].ToString();
                            material_box_bind.material = r["ctb_code"].ToString();
                            material_box_bind.num = System.Convert.ToInt32(r["ctb_count"]);
                        }                        
                    }

                    if(box_tray != null)
                    {
                        foreach(DataRow r in box_tray.Rows)
                        {
                            box_tray_bind.boxcode = r["bth_box_code"].ToString();
                            box_tray_bind.traycode = r["bth_hu_code"].ToString();
                            box_tray_bind.num = System.Convert.ToInt32(r["bth_count"]);
                            

                            // Each returned box–tray row is added to the list view, so boxes
                            // already on the tray count in the total and are caught by the
                            // lv_is_exist check in the box step. The list is not cleared here;
                            // clear_All empties it between trays.
                            ListViewItem item = new ListViewItem();
                            item.Text = r["bth_box_code"].ToString();
                            item.SubItems.Add(r["bth_count"].ToString());

                            lv_tray_detail.Items.Add(item);                            
                        }

                    }


                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception err)
            {
                MessageBox.Show("数据查询失败:" + err.Message);
                return 2;
            }
        }

        private int query_is_exists_box(string code,int type)
        {
            // Returns 3 when the box is already bound to a tray other than the one on screen, 1
            // when some binding exists, 0 when none, and 2 on error.
            DataTable material_box, box_tray, queryTrayInfo; // 存储查询后的结果

            Public_Fuc express = new Public_Fuc();


            try
            {
                // [物箱] [托盘信息] [箱托] 
                DataTable[] queryResult = express.query(code);


                material_box = queryResult[0];
                queryTrayInfo = queryResult[1];
                box_tray = queryResult[2];

                if (material_box != null || box_tray != null || queryTrayInfo != null)
                {
                    // 已存在绑定关系

                    // 不能存在于其他托盘
                    if(box_tray != null)
                    {
                        // Only the first row's tray is compared. A box already on the displayed
                        // tray passes. If box_tray is non-null but empty, temp_tray stays "",
                        // differs from any scanned tray code, and gives 3.
                        string temp_tray = "";

                        foreach (DataRow row in box_tray.Rows)
                        {
                            temp_tray = row["bth_hu_code"].ToString();
                            break;
                        }
                        

                        // 不相同
                        if (temp_tray != lb_tray_code.Text)
                        {
                            // 该箱和其他托盘有绑定关系
                            return 3;
                        }
                        
                    }

                    if (material_box != null)
                    {
                        foreach (DataRow r in material_box.Rows)
                        {
                            // An existing material binding becomes before_material, so the
                            // material scanned next must match it. Each row is also passed to
                            // AddMaterialToBoxArray with material_box_array, to go out with the
                            // next confirm upload.
                            before_material = r["ctb_code"].ToString();
                            material_box_bind.boxcode = r["ctb_box_code"].ToString();
                            material_box_bind.material = r["ctb_code"].ToString();
                            material_box_bind.num = System.Convert.ToInt32(r["ctb_count"]);
                            Public_Fuc.AddMaterialToBoxArray(material_box_array, material_box_bind);
                        }
                    }

                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception err)
            {
                MessageBox.Show("数据查询失败:" + err.Message);
                return 2;
            }
        }

        // 扫描顺序提示
        private Boolean MessageInfoStep(int order,string id)
        {

            // id is the barcode's first character, and each step accepts only prefixes from its
            // own flag set.
            if (order == 0)
            {

                if (tray_f.IndexOf(id) < 0)
                {
                    MessageBox.Show("请扫托盘码");
                    return false;
                }
                
                return true;
            }else if(order == 1)
            {                
                if (box_f.IndexOf(id) < 0)
                {

                    MessageBox.Show("请扫箱码");

                    return false;
                }                
                return true;
            }else if(order == 2)
            {

                // Two checks give two messages: a prefix that is no material at all asks for a
                // material code, while a material prefix outside material_flag_manual is refused
                // as not a non-serial material.
                string all_material = string.Join("", LormeLor.material_flag_all);
                if (all_material.IndexOf(id) < 0)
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
            }else if(order == 3)
            {
                // 等待用户点击输入数量
                MessageBox.Show("请先确认数量");
                // While the quantity is pending, every scan is refused until F3 confirms it.
                return false;
            } else
            {
                // Any other step value refuses silently.
                return false;
            }               
            
        }

        private void txt_scan_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter, which the scanner sends after the code, triggers processing. Every key
            // press still refreshes the total at the end.
            if (e.KeyChar == '\r')
            {
                // 采集的物料码
                string id = txt_scan.Text.Trim();

                // Read before any label changes, so the material step binds the box and tray that
                // were on screen before this scan.
                string temp_box = lb_box_code.Text;
                string temp_tray = lb_tray_code.Text;


                // At least 7 characters are needed, because the material step reads
                // Substring(1,6), which is indices 1 to 6.
                if (id.Length >= 7)
                {
                    if (!LormeLor.SatisfyIdentifierLength(id))
                    {
                        MessageBox.Show("条码格式不正确");
                        txt_scan.Text = "";
                        txt_scan.Focus();
                        return;
                    }
                    else
                    {
                        if(!Public_Fuc.ISNumDigit(id))
                        {
                            MessageBox.Show("条码包含非法字符");
                            txt_scan.Text = "";
                            txt_scan.Focus();
                            return;
                        }
                    }

                    // Example: at step 1, a code is accepted only if its first character is in
                    // box_f.
                    bool is_next_scan = MessageInfoStep(order, id.Substring(0, 1));
                    if (!is_next_scan)
                    {
                        txt_scan.Text = "";
                        txt_scan.Focus();
                        return;
                    }
                    

                    if (tray_f.IndexOf(id.Substring(0, 1)) > -1)
                    {
                        if (order == 0)
                        {
                            // Results 0 and 1 both accept the tray, whether new or already known,
                            // and move on to boxes. Result 2 keeps the step at 0.
                            int query_result = query_is_exists(id, 3);
                            if(query_result < 2)
                            {
                                lb_tray_code.Text = id;

                                order = 1;
                            }                            
                            else if(query_result == 3)
                            {
                                MessageBox.Show("该托盘存在物托关系");

                                txt_scan.Focus();
                                return;
                            }
                            else
                            {
                                txt_scan.Focus();
                                return;
                            }
                            txt_scan.Focus();
                        }
                    }

                    if (box_f.IndexOf(id.Substring(0, 1)) > -1)
                    {

                        if (order == 1)
                        {


                            // A box already in the list for this tray is refused before any server
                            // query.
                            if (Public_Fuc.lv_is_exist(lv_tray_detail, id))
                            {
                                MessageBox.Show("此编码已存在绑定关系");
                                txt_scan.Text = "";
                                txt_scan.Focus();
                                return;
                            }

                            // Results 0 and 1 accept the box. Results 3 and 2 keep the step at 1
                            // so another box can be scanned.
                            int query_result = query_is_exists_box(id, 2);
                            if (query_result == 3)
                            {
                                MessageBox.Show("该箱已与其他托盘绑定，请先解绑");
                                before_material = "";
                                txt_scan.Text = "";
                                txt_scan.Focus();
                                return;
                            }
                            else if(query_result == 2)
                            {
                                txt_scan.Text = "";
                                txt_scan.Focus();                                
                                return;
                            }

                            lb_box_code.Text = id;
                            order = 2;
                            txt_scan.Focus();
                        }
                    }

                    if (material_f.IndexOf(id.Substring(0, 1)) > -1)  //如果是物料编码
                    {
                        // Materials count as the same when characters 1 to 6 are equal. For
                        // example, 1234567001 and 1234567002 pass, while 1234568001 after them
                        // fails.
                        if (order == 2)
                        {
                            //如果不空
                            if(before_material != "")
                            {
                                // 采集物品和上一次采集物品不相同
                                if(before_material.Substring(1,6) != id.Substring(1,6) )
                                {
                                    MessageBox.Show("同箱中不能放置不同物料");
                                    txt_scan.Text = "";
                                    txt_scan.Focus();
                                    return;
                                }
                            }

                            before_material = id;
                            lb_material_code.Text = id;                                                        
                            

                            // The box–tray pair is queued here at material scan, not at confirm,
                            // with a count of 1 per box and the labels captured on entry.
                            box_tray_bind.boxcode = temp_box;
                            box_tray_bind.traycode = temp_tray;
                            box_tray_bind.num = 1;
                            Public_Fuc.AddBoxToTrayArray(box_tray_array,box_tray_bind);
                            

                            lb_material_code.Text = id;
                            order = 3;


                            // Focus moves to the quantity box; further scans are refused at step 3
                            // until confirm.
                            txt_material_num.Focus();
                            
                        }
                    }

                    // Reached after any accepted scan, including a valid prefix whose block did
                    // not act at this step.
                    txt_scan.Text = "";
                }
                else
                {
                    MessageBox.Show("未扫描条码或条码异常");
                    txt_scan.Text = "";
                    txt_scan.Focus();
                    return;
                }
            }

            set_total_num();            
        }

        private void bt_submit_Click(object sender, EventArgs e)
        {
            bt_submit_button();
            
        }

        private void bt_submit_button()
        {
            string num = txt_material_num.Text;
            string material = lb_material_code.Text;
            string box = lb_box_code.Text;
            string tray = lb_tray_code.Text;

            // Outside step 3 this only clears the scan box, refreshes the total and refocuses.
            if (order == 3)
            {

                if (Public_Fuc.IsNumeric(num))
                {

                }
                else
                {
                    MessageBox.Show("请填写正确的数字");
                    txt_material_num.Focus();
                    return;
                }

                material_box_bind.material = material;
                material_box_bind.boxcode = box;
                material_box_bind.num = System.Convert.ToInt32(num);

                
                // 向物箱ArrayList中添加
                Public_Fuc.AddMaterialToBoxArray(material_box_array, material_box_bind);


                // On upload failure the step stays at 3 and nothing is reset, so the operator can
                // confirm again.
                bool is_complete = upload_material_box();
                if (!is_complete)
                {
                    txt_scan.Focus();
                    return;
                }

                
                lv_tray_detail.BeginUpdate();

                //提示有重复关系，直接覆盖
                if (lv_tray_detail.Items.Count > 0)
                {
                    // The first row for the same box is removed and the new one is inserted on
                    // top. For example, rows [B2, B1] become [B1, B2] when B1 is confirmed again.
                    for (int i = 0; i < lv_tray_detail.Items.Count; i++)
                    {
                        ListViewItem evi = lv_tray_detail.Items[i];
                        if (evi.Text == box)
                        {
                            lv_tray_detail.Items.Remove(evi);
                            break;
                        }
                    }

                    ListViewItem item = new ListViewItem();
                    item.Text = box;
                    item.SubItems.Add(num);
                    lv_tray_detail.Items.Insert(0, item);
                    // The newest row, at index 0, is the one passed for highlighting.
                    Public_Fuc.SetFirstRowBgColor2ListView(lv_tray_detail, Color.Yellow);
                }
                else
                {
                    ListViewItem item = new ListViewItem();
                    item.Text = box;
                    item.SubItems.Add(num);
                    lv_tray_detail.Items.Insert(0, item);
                    Public_Fuc.SetFirstRowBgColor2ListView(lv_tray_detail, Color.Yellow);
                }

                lv_tray_detail.EndUpdate();
                

                // before_material is reset so the next box on the same pallet may hold a different
                // material.
                order = 1; //可以进行下一箱的扫描
                before_material = "";
                // An empty box label lets bt_end_tray_button pass its mid-box check.
                lb_box_code.Text = "";
                lb_material_code.Text = "";
                txt_material_num.Text = "";



            }
            txt_scan.Text = "";
            set_total_num();
            txt_scan.Focus();
        }

        private void bt_end_tray_Click(object sender, EventArgs e)
        {
            bt_end_tray_button();
            
        }


        private void bt_end_tray_button()
        {
            string num = txt_material_num.Text;
            string material = lb_material_code.Text;
            string box = lb_box_code.Text;
            string tray = lb_tray_code.Text;

            if (tray != "")
            {
                if (box != "")
                {
                    // Ending is blocked only mid-box, when a box is shown and a material or
                    // quantity is still pending. After a confirm the box label is empty, so this
                    // passes.
                    if(order >= 2)
                    {
                        MessageBox.Show("请完成箱码的绑定,然后完成托盘绑定");
                        txt_scan.Focus();
                        return;
                    }
                }



                // Uploads every box–tray pair queued for the tray. On failure the array and screen
                // are kept, so a retry resends them.
                bool is_complete = upload_box_tray();
                
                if(!is_complete)
                {
                    txt_scan.Focus();
                    return;
                }
                order = 0;
            }
            else
            {
                MessageBox.Show("尚未扫描托盘码!");
                txt_scan.Focus();
            }

            // Also reached when no tray was scanned, after the warning, which resets the screen
            // anyway.
            clear_All();
        }

        private void clear_All()
        {
            lb_box_code.Text = "";
            lb_material_code.Text = "";
            // Overwritten by set_total_num below with the list count, "0".
            lb_box_num_total.Text = "0/0";
            lb_tray_code.Text = "";


            lb_mix.Text = "";

            txt_scan.Text = "";
            lv_tray_detail.Items.Clear();
            txt_material_num.Text = "";
            set_total_num();
            txt_scan.Text = "";
            txt_scan.Focus();

            order = 0;

            // These three fields are only reset here in the code shown.
            mix_tray = "N";
            is_mix = false;
            o_mix = 0;
            before_material = "";
        }

        private void set_total_num()
        {
            // Shows the number of list rows; each row is one box on the current tray.
            lb_box_num_total.Text = lv_tray_detail.Items.Count.ToString();
        }



        // 箱物绑定扫描完成后调用
        private Boolean upload_material_box()
        {

            Public_Fuc express = new Public_Fuc();



            // The array is cleared only on success, so failed pairs stay queued for the next
            // attempt.
            if(express.CollectMaterialBox(material_box_array))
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

        // 箱托采集完后调用，保存托盘采集信息
        private Boolean upload_box_tray()
        {

            Public_Fuc express = new Public_Fuc();

            // Same pattern: box_tray_array is kept on failure for a retry.
            if(express.CollectBoxTray(box_tray_array))
            {
                MessageBox.Show("保存箱托绑定成功");
                box_tray_array.Clear();
                return true;
            }
            else
            {
                MessageBox.Show("保存箱托绑定失败");
                return false;
            }
            
        }        
        


        private void bt_exit_Click(object sender, EventArgs e) {
            this.Close();
        }

        private void Form_Main_Material_Box_Tray_Batch_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in the designer, so the form receives these keys even while a text
            // box has focus.
            if (Keys.F3 == e.KeyCode) {
                bt_submit_button();
            } else if (Keys.F4 == e.KeyCode) {
                bt_end_tray_button();
            } else if (Keys.F9 == e.KeyCode) {
                this.Close();
            }
        }
    }
}
