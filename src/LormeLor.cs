/*
 * Holds static settings and helpers shared by the app: barcode prefix groups with their expected
 * lengths, server address and serial port names, reply separators, coredll imports and message-box
 * wrappers. Server replies split into string arrays go either to getResult, which turns typed
 * elements into a dictionary, or to errEnd, which shows them as error text. The static constructor
 * fills identifierLenTable before any member is used, and SatisfyIdentifierLength depends on it.
 * GetUrl prefers a host read from url.ini beside the executable over SITE_ADDRESS.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;

namespace PDA_Bind
{
    public class LormeLor
    {
        private const int ERROR_NOT_SUPPORTED = 50;
        private const int ERROR_INSUFFICIENT_BUFFER = 122;

        


        public struct struct_box_tray
        {
            public string boxcode;
            public string traycode;
            public int num;
            public int is_mix;//0 未知，1，多物料，2单物料
            public string material_sap;
        }
        public struct struct_material_box
        {
            public string boxcode;
            public string material;
            public string material_sap;
            public int num;
        }
        public struct struct_material_tray
        {
            public string material;
            public string traycode;
            public int num;
            public int is_mix; //0 未知，1，多物料，2单物料
            public string material_sap;
        }
       
        /// <summary>
        /// Prefix letters classify a scanned code by its first character. material_flag_all is
        /// exactly the auto list plus the manual list, and every letter in these arrays has an
        /// entry in identifierLenTable.
        /// </summary>
        public static string[] tray_flag = { "T" };
        public static string[] box_flag = { "B", "Z" };
        public static string[] material_flag_all = { "J", "P", "E", "C", "D", "F", "K"};
        public static string[] material_flag_auto = { "J", "E" };
        public static string[] material_flag_manual = { "P", "C", "D", "F", "K"};

        /// <summary>
        /// 摩托罗拉手持数据采集设备专用ReadDeviceID
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool KernelIoControl(int dwIoControlCode, IntPtr lpInBuf, int nInBufSize, byte[] lpOutBuf, int nOutBufSize, ref int lpBytesReturned);

        private static int METHOD_BUFFERED = 0;
        //  Access types
        private static int FILE_ANY_ACCESS = 0;

        //  Device types
        private static int FILE_DEVICE_HAL = 0x00000101;

        //  Macro definition for defining IOCTL and FSCTL function control codes.  Note
        //  that function codes 0-2047 are reserved for Microsoft Corporation, and
        //  2048-4095 are reserved for customers. All device IoControl function codes
        //  for "well known" device types (i.e. FILE_DEVICE_XXX values) are reserved
        //  for Microsoft Corporation.
        private static int IOCTL_HAL_GET_DEVICEID = ((FILE_DEVICE_HAL) << 16) | ((FILE_ANY_ACCESS) << 14) | ((21) << 2) | (METHOD_BUFFERED);

        //测试
        public static string LoginName = "testname";
        public static string LoginPwd = "testpassword";
        public static string LoginArea = "testarea";
        public static string LoginAreaCode = "21";
        public static string VERSION_SITE_ADDRESS = "";
        public static string SITE_ADDRESS = "http://172.18.19.70:7000/xpas/filter.do?";
        public static string ID_COMM_PORT = "COM9";
        public static string RFID_COMM_PORT = "COM5";

        public static string PDA_NO = "";

        /// <summary>
        /// Server replies nest segment, record and field with these control characters.
        /// </summary>
        public static char[] SEPARATOR_OF_SEGMENT = { '\x001' };
        public static char[] SEPARATOR_OF_RECORD = { '\x002' };
        public static char[] SEPARATOR_OF_FIELD = { '\x003' };
        public static char[] CHAR6 = { '\x006' };
        /// <summary>
        /// errEnd and getResult split each reply element on CHAR7 to get its parts.
        /// </summary>
        public static char[] CHAR7 = { '\x007' };
        public static string RETURN_OK = "ok";

        private static Dictionary<string, int> identifierLenTable;

        /// <summary>
        /// Runs once, before the first use of any static member. The field has no initializer, so
        /// the null check always passes here. The "J" entry is stored, but SatisfyIdentifierLength
        /// handles "J" with its own rule.
        /// </summary>
        static LormeLor()
        {
            if (identifierLenTable == null)
            {
                identifierLenTable = new Dictionary<string, int>();
                identifierLenTable.Add("J", 20);
                identifierLenTable.Add("K", 20);
                identifierLenTable.Add("E", 19);
                identifierLenTable.Add("P", 19);
                identifierLenTable.Add("D", 7);
                identifierLenTable.Add("F", 7);
                identifierLenTable.Add("C", 7);
                identifierLenTable.Add("B", 13);
                identifierLenTable.Add("Z", 13);
                identifierLenTable.Add("T", 10);
            }
        }

        /// <summary>
        /// Input-method and soft-input-panel imports from coredll; window and context handles are
        /// passed as int.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        public static extern int ImmGetContext(int hWnd);
        [DllImport("coredll.dll", SetLastError = true)]
        public static extern int ImmReleaseContext(int hWnd, int hIMC);
        [DllImport("coredll.dll", SetLastError = true)]
        public static extern int ImmSetOpenStatus(int hIMC, int fOpen);
        [DllImport("coredll.dll", SetLastError = true)]
        public static extern int ImmAssociateContext(int hWnd, int hIMC);

        [DllImport("coredll")]
        public static extern bool SipShowIM(uint flags);

       public static string GetAppPath()
        {
            string s = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
            // Removes the module file name from its full path and keeps the trailing separator,
            // e.g. "\Apps\x.exe" minus "x.exe" gives "\Apps\".
            return s.Substring(0, s.Length - System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].Name.Length);
        }
       public static DialogResult ShowMessage(string message)
        {
            return MessageBox.Show(message,"提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information,MessageBoxDefaultButton.Button1);
        }
       public static DialogResult Alert(string message)
       {
           return MessageBox.Show(message, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
       }
       /// <summary>
       /// A one-element reply is a plain message, and "notLogin" becomes the session-timeout text.
       /// Otherwise element 0 is skipped and the rest are shown last to first. Each element must
       /// split on CHAR7 into at least two parts.
       /// </summary>
       public static void errEnd(string[] arrReturn)
       {
           string[] arrErrText = null;
           // A one-element reply is shown as it is, apart from the "notLogin" mapping.
           if (arrReturn.Length == 1)
           {
               if (arrReturn[0].Equals("notLogin"))
               {
                   MessageBox.Show("未登录或会话超时，请重新登录。");
               }
               else
               {
                   MessageBox.Show(arrReturn[0]);
               }
           }
           else
           {
               string strShowMsg = "";
               // Stops at i > 0, so element 0 is never shown.
               for (int i = arrReturn.Length - 1; i > 0; i--)
               {
                   arrErrText = arrReturn[i].Split(CHAR7);
                   strShowMsg += "\n" + arrErrText[0];

                   // The second part is added only when it is non-empty, and each element's text
                   // ends with a blank line.
                   if (arrErrText[1] != "")
                   {
                       strShowMsg += "\n" + arrErrText[1];
                   }
                   strShowMsg += "\n";
               }
               // Drops the "\n" written before the first message. The length check matters because
               // Substring(1) on an empty string throws, and the string stays empty when arrReturn
               // holds no elements past index 0.
               if (strShowMsg.Length > 0)
               {
                   strShowMsg = strShowMsg.Substring(1);
               }
               MessageBox.Show(strShowMsg);
           }
       }

       public static bool SatisfyIdentifierLength(string code)
       {
           // code must be non-empty, since Substring(0,1) throws on an empty string. Only the
           // first letter selects the rule. For example, "B" plus 12 more characters gives 13 and
           // returns true, while a letter missing from the table returns false.
           string header = code.Substring(0, 1);
           int len = code.Length;
           if (header == "J")
           {
               // "J" accepts 20 or 22 characters, while every other letter must match its table
               // length exactly.
               if (len == 20 || len == 22) return true;
               else return false;
           }
           else
           {
               if (identifierLenTable.ContainsKey(header))
               {
                   if (len == identifierLenTable[header])
                   {
                       return true;
                   }
                   else
                   {
                       return false;
                   }
               }
               else return false;
           }
       }

       public static string GetUrl()
       {
           string url = "" ;
           // GetDirectoryName drops the trailing separator, so one is added back before the file
           // name.
           string FILENAME = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName) + "\\";
           if (File.Exists(FILENAME + "url.ini"))
           {
               System.IO.StreamReader sr = new System.IO.StreamReader(FILENAME + "url.ini");
               string localurl = sr.ReadLine();
               url = "http://" + localurl + "/xpas/filter.do?";
               sr.Close();
           }
           else 
           {
               url = SITE_ADDRESS;
           }
           return url;
       }

       public static Dictionary<string, object> getResult(string[] returnText)
       {
           string[] arrData = null;
           Dictionary<string, object> dictResult = new Dictionary<string, object>();
           // Starts at 1, skipping element 0 as errEnd does. Each element splits on CHAR7 into
           // kind, key and value parts, and Dictionary.Add throws if the same key appears twice.
           for (int i = 1; i < returnText.Length; i++)
           {
               arrData = returnText[i].Split(CHAR7);
               if (arrData[0].Equals("text"))
               {
                   dictResult.Add(arrData[1], arrData[2]);
               }
                   // return integer
               else if (arrData[0].Equals("int"))
               {
                   // Convert.ToInt32 throws FormatException when the third part is not numeric.
                   dictResult.Add(arrData[1], Convert.ToInt32(arrData[2]));
               }
                   // return dataTable
               else if (arrData[0].Equals("DataTable"))
               {
                   // Parts 2 and 3 are passed to InitDataTable, and the filled object is stored
                   // under the key in part 1.
                   Garvedor.XDataTable xdt = new Garvedor.XDataTable();
                   xdt.InitDataTable(arrData[2], arrData[3]);
                   dictResult.Add(arrData[1], xdt);
               }
               else
               {
                   // An unknown kind only shows a message; the loop goes on, and that element is
                   // missing from the result.
                   MessageBox.Show("unknown return data type: " + arrData[0]);
               }
           }
           return dictResult;
       }

    }
}
