/*
 * Sets the static Public_Fuc.permission dictionary before opening a menu. A right set to false
 * disables its button and makes its number key do nothing, while a right set to true or left out
 * keeps the entry working. Worker records each opened screen by its title.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace PDA_Bind.Tests
{
    /// <summary>Rights from access.ini turn menu entries off, for the button and its key alike.</summary>
    public class MenuTests
    {
        [Fact]
        public void MainMenuRightTurnsQueryOffAndLeavesAnAbsentRightOn()
        {
            Public_Fuc.permission = new Dictionary<string, bool> { { "关系查询", false }, { "导出数据文件", true } };
            using (Worker w = new Worker(new Form_Menu()))
            {
                Assert.False(w.Get<Button>("bt_query").Enabled);
                Assert.True(w.Get<Button>("bt_replace_menu").Enabled);
                // Of the two keys pressed, only D4 opens a screen, which is recorded by its title.
                w.Press(Keys.D6);
                w.Press(Keys.D4);
                Assert.Equal(new[] { "替换作业" }, w.Said);
            }
        }

        [Fact]
        public void CollectMenuRightTurnsSerialBoxOff()
        {
            Public_Fuc.permission = new Dictionary<string, bool> { { "物箱托采集", true }, { "装箱采集", false }, { "物托采集", true } };
            using (Worker w = new Worker(new Form_Collect_Menu()))
            {
                Assert.False(w.Get<Button>("bt_material_box_serial").Enabled);
                // D2 opens nothing. D1 and D3 open the two allowed screens, and their titles are
                // recorded in that order.
                w.Press(Keys.D2);
                w.Press(Keys.D1);
                w.Press(Keys.D3);
                Assert.Equal(new[] { "物箱托采集", "物托采集" }, w.Said);
            }
        }
    }
}
