/*
 * Covers the serial screens, where each scan of a material code counts as one. Bindings are saved
 * with F4 and F3. Each test starts from empty tables and checks both what is written and the
 * refusals for a different material, a box already on another pallet, and a pallet that already
 * holds boxes.
 */
using System.Windows.Forms;
using Xunit;
using static PDA_Bind.Tests.Db;

namespace PDA_Bind.Tests
{
    /// <summary>01.自动采集作业: serial-numbered materials, one count a scan.</summary>
    public class SerialCollectTests
    {
        public SerialCollectTests()
        {
            Clear();
        }

        [Fact]
        public void SerialBoxSavesEachCodeAndRefusesAnotherMaterial()
        {
            using (Worker w = new Worker(new Form_Main_Material_Box_Serial()))
            {
                // J1 and J2 share their leading characters and J3 does not. Only J3 is refused,
                // and the other two are saved with a count of 1 each.
                w.Scan(B1, J1, J2, J3);
                w.Press(Keys.F4);
                Assert.Equal(new[] { "同箱中不能放置不同物料", "保存物箱绑定成功" }, w.Said);
            }
            Assert.Equal(new[] { J1 + "," + B1 + ",1", J2 + "," + B1 + ",1" }, Rows("pck_material_box"));
        }

        [Fact]
        public void SerialBoxPalletSavesAndRefusesABoxOnAnotherPallet()
        {
            using (Worker w = new Worker(new Form_Main_Material_Box_Tray_Serial()))
            {
                w.Scan(T1, B1, J1, J2);
                // F4 saves the material-box rows and F3 the box-pallet row, matching the order of
                // the two success messages.
                w.Press(Keys.F4);
                w.Press(Keys.F3);
                w.Scan(T2, B1);
                Assert.Equal(new[] { "保存物箱绑定成功", "保存箱托绑定成功", "该箱已与其他托盘绑定" }, w.Said);
            }
            Assert.Equal(new[] { J1 + "," + B1 + ",1", J2 + "," + B1 + ",1" }, Rows("pck_material_box"));
            Assert.Equal(new[] { B1 + "," + T1 + ",1" }, Rows("pck_box_hu"));
        }

        [Fact]
        public void SerialPalletSavesAndRefusesACodeThatHasSplitBoxCodesAndAPalletHoldingBoxes()
        {
            BoxOnPallet(B1, T2);
            using (Worker w = new Worker(new Form_Main_Material_Tray_Serial()))
            {
                // The third code has letters where J1 and J2 have digits. It is refused with a
                // request to scan another code, so only J1 and J2 reach the pallet.
                w.Scan(T1, J1, "J1234560000000000ZZ1", J2);
                w.Press(Keys.F4);
                // T2 already holds B1, so it is refused and the pallet label is cleared.
                w.Scan(T2);
                Assert.Equal(new[] { "该物料有分箱码，请扫分箱码", "保存物托绑定成功", "该托盘存在箱托关系" }, w.Said);
                Assert.Equal("", w.Get<Label>("lb_tray_code").Text);
            }
            Assert.Equal(new[] { J1 + "," + T1 + ",1", J2 + "," + T1 + ",1" }, Rows("pck_material_hu"));
        }
    }
}
