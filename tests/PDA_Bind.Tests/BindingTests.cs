/*
 * Checks unbinding, querying, exporting and code replacement against the same saved bindings.
 * xUnit builds a new instance for each test, so the constructor empties the tables and refills
 * them every time. Each test drives one screen through Worker and compares the dialog texts it
 * collected, in order. It then reads the tables back through Db.Rows, which returns sorted
 * "a,b,count" strings, so expected arrays are written in that sorted order.
 */
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;
using static PDA_Bind.Tests.Db;

namespace PDA_Bind.Tests
{
    /// <summary>Unbind, query, export and replace, on bindings saved beforehand.</summary>
    public class BindingTests
    {
        /// <summary>J1 in B1 and J2 in B2, both boxes on T1, and J3 straight on T1.</summary>
        public BindingTests()
        {
            // Clear runs first so rows left by an earlier test can't change the counts. The three
            // saves leave two material-box rows, two box-pallet rows and one material-pallet row
            // with a count of 4.
            Clear();
            Public_Fuc pf = new Public_Fuc();
            pf.CollectMaterialBox(new ArrayList
            {
                new LormeLor.struct_material_box { material = J1, boxcode = B1, num = 1 },
                new LormeLor.struct_material_box { material = J2, boxcode = B2, num = 1 },
            });
            pf.CollectBoxTray(new ArrayList
            {
                new LormeLor.struct_box_tray { boxcode = B1, traycode = T1, num = 1 },
                new LormeLor.struct_box_tray { boxcode = B2, traycode = T1, num = 1 },
            });
            pf.CollectMaterialTray(new ArrayList { new LormeLor.struct_material_tray { material = J3, traycode = T1, num = 4 } });
        }

        [Fact]
        public void BoxUnbindRemovesOnlyItsMaterialRowsAndAnUnboundCodeFails()
        {
            // Form_Del is built with 2 here and with 4 in the next test. Here B1 is unbound, and
            // B3, which has no binding, gets the confirmation and then the failure message.
            using (Worker w = new Worker(new Form_Del(2)))
            {
                w.Scan(B1, B3);
                Assert.Equal(new[] { "确认解绑此箱码？", "解绑成功", "确认解绑此箱码？", "解绑失败" }, w.Said);
            }
            // Only J2's row is left, while both box-pallet rows and J3's pallet row stay. So
            // unbinding B1 removes its material rows but keeps B1's own row in pck_box_hu.
            Assert.Equal(new[] { J2 + "," + B2 + ",1" }, Rows("pck_material_box"));
            Assert.Equal(2, Rows("pck_box_hu").Count);
            Assert.Single(Rows("pck_material_hu"));
        }

        [Fact]
        public void AllUnbindEmptiesThePalletAndItsBoxes()
        {
            using (Worker w = new Worker(new Form_Del(4)))
            {
                // Scanning the pallet alone also removes the material rows of its boxes, which the
                // three empty tables below confirm.
                w.Scan(T1);
                Assert.Equal(new[] { "确定解绑?", "解绑成功" }, w.Said);
            }
            Assert.Empty(Rows("pck_material_box"));
            Assert.Empty(Rows("pck_box_hu"));
            Assert.Empty(Rows("pck_material_hu"));
        }

        [Fact]
        public void QueryListsAPalletAndPlacesAMaterial()
        {
            using (Worker w = new Worker(new Form_Query()))
            {
                // The ListView is fetched before the scan, and that same object is read
                // afterwards. It lists the pallet's two boxes, then the loose material J3.
                ListView list = w.Get<ListView>("lv_tray_detail");
                w.Scan(T1);
                Assert.Equal(new[] { B1, B2, J3 }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                w.Scan(J1);
                Assert.Equal(B1, w.Get<Label>("lb_box_code").Text);
                Assert.Equal(T1, w.Get<Label>("lb_tray_code").Text);
                // T2 was never saved, so it yields the only message said in this whole test.
                w.Scan(T2);
                Assert.Equal(new[] { "此条码无信息" }, w.Said);
            }
        }

        [Fact]
        public void ExportWritesEveryTable()
        {
            // permission is static, so it is reset here. An empty dictionary leaves every entry
            // on, just as an absent right stays on in MenuTests, so key 5 reaches export.
            Public_Fuc.permission = new Dictionary<string, bool>();
            using (Worker w = new Worker(new Form_Menu()))
            {
                w.Press(Keys.D5);
                Assert.Equal(new[] { "导出文件成功，文件存放在安装目录data文件夹下" }, w.Said);
            }
            // Export writes one text file per table under data, next to the app path, with one
            // line per row in the same "a,b,count" shape that Rows gives.
            string dir = Path.Combine(LormeLor.GetAppPath(), "data");
            Assert.Equal(new[] { J1 + "," + B1 + ",1", J2 + "," + B2 + ",1" }, File.ReadAllLines(Path.Combine(dir, "pck_material_box.txt")));
            Assert.Equal(new[] { B1 + "," + T1 + ",1", B2 + "," + T1 + ",1" }, File.ReadAllLines(Path.Combine(dir, "pck_box_hu.txt")));
            Assert.Equal(new[] { J3 + "," + T1 + ",4" }, File.ReadAllLines(Path.Combine(dir, "pck_material_hu.txt")));
        }

        [Fact]
        public void ReplacedBoxCodeTakesOverItsBindings()
        {
            // Puts J3 into B1 as well, so the replacement has to move two material rows, J1 and
            // J3.
            new Public_Fuc().CollectMaterialBox(new ArrayList { new LormeLor.struct_material_box { material = J3, boxcode = B1, num = 1 } });
            using (Worker w = new Worker(new Form_Replace()))
            {
                w.Scan(B1, B3);
                Assert.Equal(new[] { "确认替换此条码？", "替换成功" }, w.Said);
            }
            // query returns an array of tables. Index 0 holds the material-box rows and index 2
            // the box-pallet row, and after the replacement every entry for B1 is null.
            DataTable[] found = new Public_Fuc().query(B3);
            // Sorted so the check doesn't depend on the order in which query returns rows.
            Assert.Equal(new[] { J1, J3 }, found[0].Rows.Cast<DataRow>().Select(r => (string)r["ctb_code"]).OrderBy(c => c));
            Assert.Equal(T1, found[2].Rows[0]["bth_hu_code"]);
            Assert.All(new Public_Fuc().query(B1), Assert.Null);
        }

        [Fact]
        public void ReplaceRefusesANewCodeOfAnotherKindOrAlreadyBound()
        {
            // Snapshot of both box tables, so the final check proves that none of the refused
            // scans wrote anything.
            List<string> before = Rows("pck_material_box").Concat(Rows("pck_box_hu")).ToList();
            using (Worker w = new Worker(new Form_Replace()))
            {
                // Four scans give three messages. T2 as the old code has no bindings. T2 as the
                // new code for B1 is of another kind. B2 is already bound.
                w.Scan(T2, B1, T2, B2);
                Assert.Equal(new[] { "此条码无信息", "新旧条码类型不一致", "此编码已存在绑定关系" }, w.Said);
            }
            Assert.Equal(before, Rows("pck_material_box").Concat(Rows("pck_box_hu")));
        }
    }
}
