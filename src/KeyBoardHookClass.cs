/*
 * Wraps the Windows CE low-level keyboard hook. StartHook installs KeyboardHookProc through
 * coredll.dll, and StopHook removes it using the handle kept in hKeyboardHook. Every key message
 * passes through KeyboardHookProc, which forwards it to the next hook in the chain.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace PDA_Bind
{
    public class KeyBoardHookClass
    {
        public delegate int HookProc(int nCode, int wParam, ref KeyMSG lParam);

        public enum HookType : int
        {
            WH_KEYBOARD = 2,
            WH_KEYBOARD_LL = 20
        }

        public enum KeyValueMap : int
        {
            VK_ESCAPE = 27,     //退格键
            VK_RETURN = 13,     //回车
            VK_APP1 = 0xC1,     //HOME  HOT_KEY1="PageDown"; HOT_KEY1_CODE=193;
            VK_APP2 = 0xC2,     //OK    HOT_KEY2="PageUp"; HOT_KEY2_CODE=194;
            VK_APP5 = 0xC5,     //BACK HOT_KEY3="ViewDeskTop"; HOT_KEY3_CODE=197;
            VK_TEND = 115,      //挂机键,CE设置菜单中可以设置，真正的按键有可能会收到别的键的消息
            VK_TTALK = 114,     //发送键，CE设置菜单中可以设置，真正的按键有可能会收到别的键的消息
            VK_TVOLUMEUP = 117,//音量+键  HOT_KEY4="VolumUp"; HOT_KEY4_CODE=117;
            VK_TVOLUMEDOWN = 118,//音量-键  HOT_KEY5="VolumDown"; HOT_KEY5_CODE=118;  
            VK_BACK = 8,        //拨打键
            VK_SHIFT = 16,      //SHIFT建
            VK_TAB = 9,         //Tab键
            VK_TSTAR = 119,     //*键
            VK_TPOUND = 120,    //#键
            WM_KEYDOWN = 0x100,// KEY_DOWN
            WM_KEYUP = 0x101, //KEY_UP
            WM_SYSKEYDOWN = 0x104,//SYS_KEY_DOWN
            WM_SYSKEYUP =0x105,//SYS_KEY_UP
        }

        /// <summary>
        /// Static, so the handle is shared by all instances; calling StartHook on a second instance
        /// overwrites the first handle, and StopHook then removes only the latest hook.
        /// </summary>
        static int hKeyboardHook = 0;
        /// <summary>
        /// Holding the delegate in a field keeps it reachable by the garbage collector while native
        /// code still calls through it.
        /// </summary>
        HookProc KeyboardHookProcedure;
        /// <summary>
        /// Field order and int sizes must match the native structure the hook passes by reference,
        /// since it is marshaled field by field.
        /// </summary>
        public struct KeyMSG
        {
            public int vkCode;
            public int scanCode;
            public int flags;
            public int time;
            public int dwExtraInfo;
        }

        [DllImport("coredll.dll")]
        public static extern int SetWindowsHookEx(HookType idHook, HookProc lpfn, IntPtr hInstance, int threadId);

        [DllImport("coredll.dll")]
        public static extern bool UnhookWindowsHookEx(int idHook);

        [DllImport("coredll.dll")]
        public static extern IntPtr GetModuleHandle(string name);

        [DllImport("coredll.dll")]
        public static extern int CallNextHookEx(int idHook, int nCode, int wParam, ref KeyMSG lParam);

        public void StartHook()
        {
            try
            {
                KeyboardHookProcedure = new HookProc(KeyboardHookProc);
                // A zero module handle and thread id 0 ask for a hook on all threads rather than
                // on one thread.
                hKeyboardHook = SetWindowsHookEx(HookType.WH_KEYBOARD_LL, KeyboardHookProcedure, IntPtr.Zero, 0);
            }
            catch (Exception ex)
            {
                // Removes any hook that was partly installed before rethrowing with the original
                // exception text.
                StopHook();
                throw new Exception(ex.ToString() + "安装钩子失败.");
            }
        }

        public void StopHook()
        {
            try
            {
                UnhookWindowsHookEx(hKeyboardHook);
            }
            catch (Exception Ax)
            {
                throw new Exception(Ax.ToString() + "卸下钩子失败.");
            }
        }
        private int KeyboardHookProc(int nCode, int wParam, ref KeyMSG lParam)
        {
            // A negative nCode means the message must not be processed here, only passed on.
            if (nCode >= 0)
            {
                KeyMSG keyMsg = lParam;
                if (wParam == (int)KeyValueMap.WM_KEYDOWN || wParam == (int)KeyValueMap.WM_KEYUP || wParam == (int)KeyValueMap.WM_SYSKEYDOWN || wParam == (int)KeyValueMap.WM_SYSKEYUP)
                {
                  
                }
            }
            
            // Always forwards to the next hook, so other hooks and the focused window still
            // receive every key.
            return CallNextHookEx(hKeyboardHook, nCode, wParam, ref lParam);
        }
    }

}
