/*
 * Lets tests drive the real forms without a person. Worker shows a screen, sets text in its fields
 * and calls its protected key handlers by reflection. Meanwhile a 20 ms WinForms timer closes
 * every other open form and records what it said. Db opens the program's SQLite file to empty or
 * read the three binding tables. Parallel runs are off for the assembly, so tests that share this
 * file, the static permission dictionary and Application.OpenForms never overlap.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PDA_Bind.Tests
{
    /// <summary>
    /// Works a screen as a worker would: scans a code into its scan box and presses Enter, types
    /// a quantity, presses function keys, and answers every dialog that opens (Yes or No to a
    /// question, OK otherwise), keeping what each one said. A screen that a key opens is recorded
    /// by its title and closed.
    /// </summary>
    public sealed class Worker : IDisposable
    {
        /// <summary>
        /// Covers non-public members too, since controls are read from the forms by field name.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        public readonly Form Screen;
        public readonly List<string> Said = new List<string>();
        /// <summary>
        /// Public so a test could answer No; every test here keeps Yes.
        /// </summary>
        public DialogResult Answer = DialogResult.Yes;
        /// <summary>
        /// A WinForms timer ticks on the UI thread even while a modal dialog runs its own message
        /// loop. That is how dialogs opened by a scan or key get answered before Scan or Press
        /// returns.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 20 };

        public Worker(Form screen)
        {
            Screen = screen;
            screen.Show();
            timer.Tick += Tick;
            timer.Start();
        }

        private void Tick(object sender, EventArgs e)
        {
            // Copied with ToList because closing forms changes Application.OpenForms during the
            // loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != Screen).ToList())
            {
                // A form with a msgbox_text field is taken as the program's message box. Any other
                // form is a screen opened from a menu and is logged by its title.
                FieldInfo text = form.GetType().GetField("msgbox_text", Any);
                if (text != null)
                {
                    Said.Add((string)text.GetValue(form));
                    bool question = (MessageBoxButtons)form.GetType().GetField("msgbox_buttons", Any).GetValue(form) == MessageBoxButtons.YesNo;
                    // Setting DialogResult ends the modal loop with that answer. Yes/No dialogs
                    // get Answer, and every other dialog gets OK.
                    form.DialogResult = question ? Answer : DialogResult.OK;
                }
                else
                {
                    Said.Add(form.Text);
                    form.DialogResult = DialogResult.Cancel;
                }
                form.Close();
            }
        }

        public T Get<T>(string field)
        {
            // If the screen has no field of that name, GetField returns null and the call throws,
            // which fails the test.
            return (T)Screen.GetType().GetField(field, Any).GetValue(Screen);
        }

        public void Scan(params string[] codes)
        {
            foreach (string code in codes)
            {
                TextBox box = Get<TextBox>("txt_scan");
                box.Text = code;
                // Calls the protected OnKeyPress with a carriage return, so the screen's KeyPress
                // handling runs as if Enter had been pressed in the box.
                typeof(Control).GetMethod("OnKeyPress", Any).Invoke(box, new object[] { new KeyPressEventArgs('\r') });
            }
        }

        public void Type(string quantity)
        {
            // Only sets the text and raises no key event, so the quantity is used when a key is
            // pressed next.
            Get<TextBox>("txt_material_num").Text = quantity;
        }

        public void Press(Keys key)
        {
            // Raises KeyUp on the form itself, so it reaches handlers on the screen, not on any
            // focused control.
            typeof(Control).GetMethod("OnKeyUp", Any).Invoke(Screen, new object[] { new KeyEventArgs(key) });
        }

        public void Dispose()
        {
            // The timer is stopped before the screen is closed and disposed.
            timer.Stop();
            timer.Dispose();
            Screen.Close();
            Screen.Dispose();
        }
    }

    /// <summary>
    /// Reads and empties the program's local database file.
    /// </summary>
    public static class Db
    {
        /// <summary>
        /// Fixed codes shared by all tests; B3 begins with Z rather than B.
        /// </summary>
        public const string T1 = "T000000001", T2 = "T000000002";
        public const string B1 = "B000000000001", B2 = "B000000000002", B3 = "Z000000000003";
        public const string P1 = "P123456000000000001", P2 = "P654321000000000002";
        public const string J1 = "J1234560000000000001", J2 = "J1234560000000000002", J3 = "J6543210000000000003";

        private static SQLiteConnection Open()
        {
            // Runs a program query before the file is opened directly, so the program's own code
            // touches the database first.
            new Public_Fuc().query(T1);
            SQLiteConnection conn = new SQLiteConnection("Data Source=" + Path.Combine(LormeLor.GetAppPath(), "PDA_Bind.db"));
            conn.Open();
            return conn;
        }

        public static void Clear()
        {
            // One command deletes every row from all three tables and leaves the tables in place.
            using (SQLiteConnection conn = Open())
            using (SQLiteCommand cmd = new SQLiteCommand("DELETE FROM pck_material_box; DELETE FROM pck_material_hu; DELETE FROM pck_box_hu", conn))
            {
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>Saves a box on a pallet as the box-pallet screens do.</summary>
        public static void BoxOnPallet(string box, string pallet)
        {
            new Public_Fuc().CollectBoxTray(new System.Collections.ArrayList { new LormeLor.struct_box_tray { boxcode = box, traycode = pallet, num = 1 } });
        }

        /// <summary>Every row of a table as "a,b,count", sorted.</summary>
        public static List<string> Rows(string table)
        {
            List<string> rows = new List<string>();
            using (SQLiteConnection conn = Open())
            using (SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM " + table, conn))
            using (SQLiteDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    // Reads only the first three columns, in column order.
                    rows.Add(reader.GetValue(0) + "," + reader.GetValue(1) + "," + reader.GetValue(2));
                }
            }
            // Ordinal sorting makes the expected arrays independent of the order in which rows are
            // stored.
            rows.Sort(StringComparer.Ordinal);
            return rows;
        }
    }
}
