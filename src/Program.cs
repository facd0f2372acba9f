/*
 * Loads a table of names mapped to true or false from access.ini in the program's folder, puts it
 * in Public_Fuc.permission, and then runs the login form. Any exception along the way shows a
 * message, and the application exits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Reflection;

namespace PDA_Bind
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [MTAThread]
        static void Main()
        {
            FileStream fs = null;
            StreamReader sr = null;
            try
            {

                String appDir = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
                fs = new FileStream(appDir + "\\access.ini", FileMode.Open, FileAccess.Read);
                sr = new StreamReader(fs);
                string line = null;
                Dictionary<string, bool> permission = new Dictionary<string, bool>();
                while ((line = sr.ReadLine()) != null)
                {
                    if (line.IndexOf("=") > -1)
                    {
                        string[] arry = line.Trim().Split('=');
                        // Only lines containing '=' count, so "edit = True" stores edit as true. A
                        // repeated name makes Dictionary.Add throw, and a value that Boolean.Parse
                        // cannot read also throws; either one stops startup.
                        permission.Add(arry[0].Trim(), Boolean.Parse(arry[1].Trim()));
                    }
                }
                sr.Close();
                Public_Fuc.permission = permission;
                Application.Run(new Form_Login());
            }
            catch (Exception ex)
            {
                MessageBox.Show("初始化权限失败: " + ex.Message);
            }

            finally
            {
               
                if (fs != null)
                    fs.Close();
                if (sr != null)
                    sr.Close();
                
                // Exit runs whether the login form closed normally or startup failed.
                Application.Exit();
            }

            
            
        }
    }
}
