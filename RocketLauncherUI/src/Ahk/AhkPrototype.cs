/*
 * Exposes three exported functions of the native AutoHotkey.dll to managed code as static P/Invoke
 * declarations, each using the cdecl calling convention with every string passed as a UTF-16
 * wide-character pointer. Callers use the public ahkFunction method, which forwards a function
 * name and ten string arguments to the private native entry point and converts the pointer it
 * returns into a managed string.
 */
using System;
using System.Runtime.InteropServices;

namespace RocketLauncher.UI.Ahk
{
    public class AhkPrototype
    {
        [DllImport("AutoHotkey.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, EntryPoint = "ahkdll")]
        static public extern int ahkdll([MarshalAs(UnmanagedType.LPWStr)]String scriptName, [MarshalAs(UnmanagedType.LPWStr)] String options, [MarshalAs(UnmanagedType.LPWStr)] String parameters);

        [DllImport("AutoHotkey.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, EntryPoint = "ahktextdll")]
        public static extern int ahktextdll([MarshalAs(UnmanagedType.LPWStr)] String scriptName);

        /// <summary>
        /// The native import returns a raw IntPtr, so this wrapper reads it as a UTF-16 string;
        /// PtrToStringUni gives null when that pointer is zero.
        /// </summary>
        public static String ahkFunction(String functionName, String p1, String p2, String p3, String p4, String p5, String p6, String p7, String p8, String p9, String p10)
        {
            return Marshal.PtrToStringUni(ahkFunctionPtr(functionName, p1, p2, p3, p4, p5, p6, p7, p8, p9, p10));
        }

        [DllImport("AutoHotkey.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, EntryPoint = "ahkFunction")]
        private static extern IntPtr ahkFunctionPtr([MarshalAs(UnmanagedType.LPWStr)] String functionName, [MarshalAs(UnmanagedType.LPWStr)]String p1, [MarshalAs(UnmanagedType.LPWStr)] String p2, [MarshalAs(UnmanagedType.LPWStr)] String p3, [MarshalAs(UnmanagedType.LPWStr)] String p4, [MarshalAs(UnmanagedType.LPWStr)] String p5, [MarshalAs(UnmanagedType.LPWStr)] String p6, [MarshalAs(UnmanagedType.LPWStr)] String p7, [MarshalAs(UnmanagedType.LPWStr)] String p8, [MarshalAs(UnmanagedType.LPWStr)] String p9, [MarshalAs(UnmanagedType.LPWStr)] String p10);
    }
}
