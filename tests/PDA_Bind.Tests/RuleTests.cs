/*
 * Checks three rules the scan screens share. A code with an illegal character is refused, a serial
 * material can't be bound into a second box, and a save with a bad element writes no rows at all.
 * Each test starts from empty tables.
 */
using System.Collections;
using System.Windows.Forms;
using Xunit;
using static PDA_Bind.Tests.Db;

namespace PDA_Bind.Tests
{
    /// <summary>Rules every scan screen rests on.</summary>
    public class RuleTests
    {
        public RuleTests()
        {
            Clear();
        }

        [Fact]
        public void CodeWithAnIllegalCharacterIsRefused()
        {
            using (Worker w = new Worker(new Form_Query()))
            {
                // Same length as P1, but it ends in a hyphen.
                w.Scan("P12345600000000000-");
                Assert.Equal(new[] { "条码包含非法字符" }, w.Said);
            }
        }

        [Fact]
        public void SerialMaterialAlreadyInAnotherBoxIsRefused()
        {
            using (Worker w = new Worker(new Form_Main_Material_Box_Serial()))
            {
                w.Scan(B1, J1);
                w.Press(Keys.F4);
                w.Scan(B2, J1);
                Assert.Equal(new[] { "保存物箱绑定成功", "该物料已与其他箱绑定" }, w.Said);
            }
        }

        [Fact]
        public void FailedSaveKeepsNothing()
        {
            // The second element is a string, not a binding struct, so the save returns false and
            // the valid first row must not be kept either.
            ArrayList array = new ArrayList { new LormeLor.struct_material_box { material = J1, boxcode = B1, num = 1 }, "not a binding" };
            Assert.False(new Public_Fuc().CollectMaterialBox(array));
            Assert.Empty(Rows("pck_material_box"));
        }
    }
}
