/*
 * Drives the three manual collection screens, where each material scan is followed by a typed
 * quantity and F3 or F4 saves. Each test checks both the dialog texts and the rows written. The
 * constructor empties the tables, so every test starts with none.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static PDA_Bind.Tests.Db;

namespace PDA_Bind.Tests
{
    /// <summary>02.手工采集作业: the three manual screens, quantities typed by the worker.</summary>
    public class ManualCollectTests
    {
        public ManualCollectTests()
        {
            Clear();
        }

        [Fact]
        public void MaterialBoxPalletSavesBothBindingsAndTheNextBoxMayHoldAnotherMaterial()
        {
            using (Worker w = new Worker(new Form_Main_Material_Box_Tray_Batch()))
            {
                // The pallet is scanned first, then a box and a material. The typed 12 becomes
                // that material-box row's count. F3 saves the box binding, and the final F4 saves
                // the box-pallet rows with a count of 1 each.
                w.Scan(T1, B1, P1);
                w.Type("12");
                w.Press(Keys.F3);
                // The pallet is kept from the first round, so only a new box and material are
                // scanned. B2 holding P2 shows that the second box may take a different material.
                w.Scan(B2, P2);
                w.Type("6");
                w.Press(Keys.F3);
                w.Press(Keys.F4);
                Assert.Equal(new[] { "保存物箱绑定成功", "保存物箱绑定成功", "保存箱托绑定成功" }, w.Said);
            }
            Assert.Equal(new[] { P1 + "," + B1 + ",12", P2 + "," + B2 + ",6" }, Rows("pck_material_box"));
            Assert.Equal(new[] { B1 + "," + T1 + ",1", B2 + "," + T1 + ",1" }, Rows("pck_box_hu"));
        }

        [Fact]
        public void BoxScannedAgainHoldsTheSumAndIsListedOnce()
        {
            using (Worker w = new Worker(new Form_Main_Box_Batch()))
            {
                w.Scan(B1, P1);
                w.Type("5");
                w.Press(Keys.F4);
                // Same box and material again, so the stored count is 5 plus 3, giving 8. The list
                // still shows a single line for B1.
                w.Scan(B1, P1);
                w.Type("3");
                w.Press(Keys.F4);
                Assert.Equal(new[] { "保存物箱绑定成功", "保存物箱绑定成功" }, w.Said);
                ListViewItem listed = Assert.Single(w.Get<ListView>("lv_box_detail").Items.Cast<ListViewItem>());
                Assert.Equal(B1 + ",8", listed.Text + "," + listed.SubItems[1].Text);
            }
            Assert.Equal(new[] { P1 + "," + B1 + ",8" }, Rows("pck_material_box"));
        }

        [Fact]
        public void PalletAddsQuantitiesAndRefusesLettersAndAPalletHoldingBoxes()
        {
            // Binds B1 to T2 beforehand, so that scanning T2 later meets an existing box-pallet
            // binding.
            BoxOnPallet(B1, T2);
            using (Worker w = new Worker(new Form_Main_Tray_Whole()))
            {
                w.Scan(T1, P1);
                w.Type("5");
                w.Press(Keys.F3);
                // Same material again. The letters give one message and write no row, and the
                // quantity is then retyped without scanning again.
                w.Scan(P1);
                w.Type("abc");
                w.Press(Keys.F3);
                Assert.Equal(new[] { "请填写正确的数字" }, w.Said);
                Assert.Empty(Rows("pck_material_hu"));
                // 3 is added to the earlier 5 for P1, which gives the 8 in the final check.
                w.Type("3");
                w.Press(Keys.F3);
                w.Scan(P2);
                w.Type("2");
                w.Press(Keys.F3);
                // The label reads 2 here, although the quantities typed come to 10.
                Assert.Equal("2", w.Get<Label>("lb_material_num_total").Text);
                w.Press(Keys.F4);
                Assert.Equal("保存物托绑定成功", w.Said[1]);
                w.Scan(T2);
                // T2 holds B1, so it is refused and the pallet label stays empty.
                Assert.Equal("该托盘存在箱托关系", w.Said[2]);
                Assert.Equal("", w.Get<Label>("lb_tray_code").Text);
            }
            Assert.Equal(new[] { P1 + "," + T1 + ",8", P2 + "," + T1 + ",2" }, Rows("pck_material_hu"));
        }
    }
}
