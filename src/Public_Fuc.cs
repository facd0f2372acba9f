/*
 * Keeps barcode bindings in a local SQLite file: material-to-box, material-to-tray and
 * box-to-tray, in three tables that each have a count column. Every public database method opens
 * its own connection through open_db, which first creates any missing table. The writing methods
 * run all their statements in one transaction. The Collect methods take ArrayLists of LormeLor
 * structs, while query, DelCollection and ReplaceCollection work on a single code, and
 * ExportData2Files writes each table to a text file. The static permission dictionary and the
 * validation and ListView helpers are read by the forms.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PDA_Bind
{
    /// <summary>
    /// 公共函数：本地数据库(离线版)及各画面共用的方法
    /// </summary>
    public class Public_Fuc
    {
        /// <summary>
        /// 权限(access.ini)
        /// </summary>
        public static Dictionary<string, bool> permission;

        /// <summary>
        /// 本地数据库文件，放在安装目录下
        /// </summary>
        private static string DbFile
        {
            // The path is rebuilt from LormeLor.GetAppPath() on each access, so every connection
            // uses PDA_Bind.db in that folder.
            get { return Path.Combine(LormeLor.GetAppPath(), "PDA_Bind.db"); }
        }

        /// <summary>
        /// 物箱、物托、箱托三张绑定关系表
        /// </summary>
        private static readonly string[] tables = { "pck_material_box", "pck_material_hu", "pck_box_hu" };

        /// <summary>
        /// 打开本地数据库，第一次使用时建表
        /// </summary>
        private static SQLiteConnection open_db()
        {
            SQLiteConnection conn = new SQLiteConnection("Data Source=" + DbFile);
            conn.Open();
            // These run on every open: a new file gets empty tables and an existing one keeps its
            // data. The tables have no keys or unique constraints, so duplicate pairs are avoided
            // only through the delete-then-insert and update-then-insert steps in the Collect
            // methods.
            execute(conn, null, "CREATE TABLE IF NOT EXISTS pck_material_box (ctb_code TEXT, ctb_box_code TEXT, ctb_count INTEGER)");
            execute(conn, null, "CREATE TABLE IF NOT EXISTS pck_material_hu (cth_code TEXT, cth_hu_code TEXT, cth_count INTEGER)");
            execute(conn, null, "CREATE TABLE IF NOT EXISTS pck_box_hu (bth_box_code TEXT, bth_hu_code TEXT, bth_count INTEGER)");
            return conn;
        }

        /// <summary>
        /// 执行SQL，参数依次为@p0、@p1…，返回影响的行数
        /// </summary>
        private static int execute(SQLiteConnection conn, SQLiteTransaction tran, string sql, params object[] values)
        {
            // tran is null for the schema statements in open_db. Values bind by position, so
            // execute(conn, tran, sql, "M1", "B1") sets @p0 to "M1" and @p1 to "B1".
            using (SQLiteCommand cmd = new SQLiteCommand(sql, conn, tran))
            {
                for (int i = 0; i < values.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                }
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 查询，无记录时返回null
        /// </summary>
        private static DataTable select(SQLiteConnection conn, string sql, string code)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
            {
                cmd.Parameters.AddWithValue("@p0", code);
                DataTable dt = new DataTable();
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    dt.Load(reader);
                }
                return dt.Rows.Count > 0 ? dt : null;
            }
        }

        /// <summary>
        /// 条码只能包含字母和数字
        /// </summary>
        public static bool ISNumDigit(string code)
        {
            foreach (char c in code)
            {
                // Only ASCII digits and letters pass, e.g. "AB12" gives true and "AB-12" gives
                // false. An empty string gives true because the loop never runs.
                if (!((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z')))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 数量是否为数字
        /// </summary>
        public static bool IsNumeric(string s)
        {
            int n;
            // The length test is needed because ISNumDigit accepts an empty string. Letters pass
            // ISNumDigit but fail int.TryParse, as does a value above int.MaxValue: "12" is true,
            // while "A1" and "2147483648" are false.
            return s.Length > 0 && ISNumDigit(s) && int.TryParse(s, out n);
        }

        /// <summary>
        /// Each helper adds only its own struct type, which matches the cast in the Collect method
        /// that reads the list. An element of another type makes that cast throw, and collect then
        /// returns false.
        /// </summary>
        public static void AddMaterialToBoxArray(ArrayList array, LormeLor.struct_material_box bind)
        {
            array.Add(bind);
        }

        public static void AddBoxToTrayArray(ArrayList array, LormeLor.struct_box_tray bind)
        {
            array.Add(bind);
        }

        public static void AddMaterialToTrayArray(ArrayList array, LormeLor.struct_material_tray bind)
        {
            array.Add(bind);
        }

        /// <summary>
        /// 首行设置背景色，其余行恢复列表背景色
        /// </summary>
        public static void SetFirstRowBgColor2ListView(ListView lv, Color color)
        {
            // Every other row is set back to the list's BackColor, so calling this again after a
            // new first row is added moves the highlight. An empty list is left unchanged.
            for (int i = 0; i < lv.Items.Count; i++)
            {
                lv.Items[i].BackColor = i == 0 ? color : lv.BackColor;
            }
        }

        /// <summary>
        /// 判断列表中是否已有该值
        /// </summary>
        public static bool lv_is_exist(ListView lv, string value)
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
        /// 物料是否已装在其他箱中
        /// </summary>
        /// <returns>0:没有，1：在其他箱中，2：查询失败</returns>
        public static int HaveMaterialInOtherBox(string box, string material)
        {
            // Only a row with the same material and a different box counts, so material M stored
            // in box B1 gives 1 when asked with B2 and 0 with B1. Any exception, including one
            // from opening the database, shows a message and gives 2.
            try
            {
                using (SQLiteConnection conn = open_db())
                using (SQLiteCommand cmd = new SQLiteCommand("SELECT COUNT(*) FROM pck_material_box WHERE ctb_code = @p0 AND ctb_box_code <> @p1", conn))
                {
                    cmd.Parameters.AddWithValue("@p0", material);
                    cmd.Parameters.AddWithValue("@p1", box);
                    return Convert.ToInt32(cmd.ExecuteScalar()) > 0 ? 1 : 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("数据查询失败:" + ex.Message);
                return 2;
            }
        }

        /// <summary>
        /// 查询条码的绑定关系
        /// </summary>
        /// <returns>[0]物箱，[1]物托，[2]箱托；无记录为null</returns>
        public DataTable[] query(string code)
        {
            // Errors are not caught here. The third query also takes the box-tray rows of each box
            // that holds the code as a material. With M in box B and B on tray T, query("M")
            // returns (M, B) in [0] and (B, T) in [2].
            using (SQLiteConnection conn = open_db())
            {
                DataTable[] dts = new DataTable[3];
                dts[0] = select(conn, "SELECT ctb_code, ctb_box_code, ctb_count FROM pck_material_box WHERE ctb_code = @p0 OR ctb_box_code = @p0", code);
                dts[1] = select(conn, "SELECT cth_code, cth_hu_code, cth_count FROM pck_material_hu WHERE cth_code = @p0 OR cth_hu_code = @p0", code);
                dts[2] = select(conn, "SELECT bth_box_code, bth_hu_code, bth_count FROM pck_box_hu WHERE bth_box_code = @p0 OR bth_hu_code = @p0"
                    + " OR bth_box_code IN (SELECT ctb_box_code FROM pck_material_box WHERE ctb_code = @p0)", code);
                return dts;
            }
        }

        /// <summary>
        /// 在一个事务中执行，失败时全部回滚
        /// </summary>
        private delegate void work(SQLiteConnection conn, SQLiteTransaction tran, object bind);

        /// <summary>
        /// The commit runs only after every item is saved. If open_db or any save throws, the
        /// transaction is disposed without a commit, nothing is written, and false is returned. An
        /// empty list commits nothing and gives true.
        /// </summary>
        private bool collect(ArrayList array, work save)
        {
            try
            {
                using (SQLiteConnection conn = open_db())
                using (SQLiteTransaction tran = conn.BeginTransaction())
                {
                    foreach (object bind in array)
                    {
                        save(conn, tran, bind);
                    }
                    tran.Commit();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 保存物箱绑定，数量为该物料在箱中的总数
        /// </summary>
        public bool CollectMaterialBox(ArrayList material_box_array)
        {
            return collect(material_box_array, delegate(SQLiteConnection conn, SQLiteTransaction tran, object bind)
            {
                LormeLor.struct_material_box b = (LormeLor.struct_material_box)bind;
                // Delete then insert makes the new count replace the stored one: saving (M, B, 5)
                // and then (M, B, 3) leaves one row with 3.
                execute(conn, tran, "DELETE FROM pck_material_box WHERE ctb_code = @p0 AND ctb_box_code = @p1", b.material, b.boxcode);
                execute(conn, tran, "INSERT INTO pck_material_box (ctb_code, ctb_box_code, ctb_count) VALUES (@p0, @p1, @p2)", b.material, b.boxcode, b.num);
            });
        }

        /// <summary>
        /// 保存箱托绑定，一个箱只在一个托盘上
        /// </summary>
        public bool CollectBoxTray(ArrayList box_tray_array)
        {
            return collect(box_tray_array, delegate(SQLiteConnection conn, SQLiteTransaction tran, object bind)
            {
                LormeLor.struct_box_tray b = (LormeLor.struct_box_tray)bind;
                // Deleting by box alone drops the box's row for any tray, so saving B on T2 after
                // T1 leaves only (B, T2).
                execute(conn, tran, "DELETE FROM pck_box_hu WHERE bth_box_code = @p0", b.boxcode);
                execute(conn, tran, "INSERT INTO pck_box_hu (bth_box_code, bth_hu_code, bth_count) VALUES (@p0, @p1, @p2)", b.boxcode, b.traycode, b.num);
            });
        }

        /// <summary>
        /// 保存物托绑定，数量累加到已有的记录上
        /// </summary>
        public bool CollectMaterialTray(ArrayList material_tray_array)
        {
            return collect(material_tray_array, delegate(SQLiteConnection conn, SQLiteTransaction tran, object bind)
            {
                LormeLor.struct_material_tray b = (LormeLor.struct_material_tray)bind;
                // ExecuteNonQuery gives 0 when no row matched, and only then is a row inserted.
                // Otherwise the counts add up, so (M, T, 5) followed by (M, T, 3) leaves 8.
                if (execute(conn, tran, "UPDATE pck_material_hu SET cth_count = cth_count + @p2 WHERE cth_code = @p0 AND cth_hu_code = @p1", b.material, b.traycode, b.num) == 0)
                {
                    execute(conn, tran, "INSERT INTO pck_material_hu (cth_code, cth_hu_code, cth_count) VALUES (@p0, @p1, @p2)", b.material, b.traycode, b.num);
                }
            });
        }

        /// <summary>
        /// 解绑
        /// </summary>
        /// <param name="type">1物料，2箱码，3托盘，4全部，5箱码托盘</param>
        /// <returns>有记录被解绑时为true</returns>
        public bool DelCollection(string code, int type)
        {
            // Exceptions are not caught here. Type 1 removes a material from boxes and trays, 2
            // empties a box, 5 takes a box off its tray, and 3 clears a tray's box and material
            // rows. Any other type deletes nothing and gives false.
            int rows = 0;
            using (SQLiteConnection conn = open_db())
            using (SQLiteTransaction tran = conn.BeginTransaction())
            {
                if (type == 1)
                {
                    rows += execute(conn, tran, "DELETE FROM pck_material_box WHERE ctb_code = @p0", code);
                    rows += execute(conn, tran, "DELETE FROM pck_material_hu WHERE cth_code = @p0", code);
                }
                else if (type == 2)
                {
                    rows += execute(conn, tran, "DELETE FROM pck_material_box WHERE ctb_box_code = @p0", code);
                }
                else if (type == 5)
                {
                    rows += execute(conn, tran, "DELETE FROM pck_box_hu WHERE bth_box_code = @p0", code);
                }
                else if (type == 3 || type == 4)
                {
                    if (type == 4)
                    {
                        // For type 4 the contents of the tray's boxes are deleted first, because
                        // this subquery needs the pck_box_hu rows that the next statement removes.
                        rows += execute(conn, tran, "DELETE FROM pck_material_box WHERE ctb_box_code IN (SELECT bth_box_code FROM pck_box_hu WHERE bth_hu_code = @p0)", code);
                    }
                    rows += execute(conn, tran, "DELETE FROM pck_box_hu WHERE bth_hu_code = @p0", code);
                    rows += execute(conn, tran, "DELETE FROM pck_material_hu WHERE cth_hu_code = @p0", code);
                }
                tran.Commit();
            }
            return rows > 0;
        }

        /// <summary>
        /// 新条码替换旧条码的所有绑定关系
        /// </summary>
        /// <returns>有记录被替换时为true</returns>
        public bool ReplaceCollection(string oldCode, string newCode)
        {
            string[] columns = { "pck_material_box.ctb_code", "pck_material_box.ctb_box_code", "pck_material_hu.cth_code",
                                 "pck_material_hu.cth_hu_code", "pck_box_hu.bth_box_code", "pck_box_hu.bth_hu_code" };
            int rows = 0;
            using (SQLiteConnection conn = open_db())
            using (SQLiteTransaction tran = conn.BeginTransaction())
            {
                foreach (string column in columns)
                {
                    string[] part = column.Split('.');
                    // Table and column names come from the fixed list, and only the values are
                    // parameters. Each UPDATE changes exact matches only, and the counts add up:
                    // an old box code in two material-box rows and one box-tray row gives 3 and
                    // true. A code found nowhere gives false, and the codes' types are not checked
                    // here.
                    rows += execute(conn, tran, "UPDATE " + part[0] + " SET " + part[1] + " = @p1 WHERE " + part[1] + " = @p0", oldCode, newCode);
                }
                tran.Commit();
            }
            return rows > 0;
        }

        /// <summary>
        /// 导出三张绑定关系表到安装目录data文件夹，每行一条记录，字段以逗号分隔
        /// </summary>
        public bool ExportData2Files()
        {
            try
            {
                string dir = Path.Combine(LormeLor.GetAppPath(), "data");
                // CreateDirectory does nothing when the folder exists, and each StreamWriter
                // overwrites its table's file. An error on a later table still leaves the earlier
                // files written, and false is returned.
                Directory.CreateDirectory(dir);
                using (SQLiteConnection conn = open_db())
                {
                    foreach (string table in tables)
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM " + table, conn))
                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        using (StreamWriter sw = new StreamWriter(Path.Combine(dir, table + ".txt")))
                        {
                            while (reader.Read())
                            {
                                object[] fields = new object[reader.FieldCount];
                                reader.GetValues(fields);
                                // Values are joined with commas in column order, so a
                                // pck_material_box row gives "M1,B1,5". A NULL value becomes an
                                // empty field.
                                sw.WriteLine(string.Join(",", fields));
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
