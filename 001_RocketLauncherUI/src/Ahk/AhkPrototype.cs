using System;
using System.Runtime.InteropServices;

namespace RocketLauncher.UI.Ahk
{
    public class AhkPrototype
    {
        /// <summary>
        /// All three imports use Cdecl and UTF-16 strings. These must match the DLL's exports, or
        /// the arguments and the stack get corrupted.
        /// </summary>
        [DllImport("AutoHotkey.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, EntryPoint = "ahkdll")]
        static public extern int ahkdll([MarshalAs(UnmanagedType.LPWStr)]String scriptName, [MarshalAs(UnmanagedType.LPWStr)] String options, [MarshalAs(UnmanagedType.LPWStr)] String parameters);

        [DllImport("AutoHotkey.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, EntryPoint = "ahktextdll")]
        public static extern int ahktextdll([MarshalAs(UnmanagedType.LPWStr)] String scriptName);

        /// <summary>
        /// The signature fixes ten string arguments, so every caller must pass all ten. The
        /// function's result comes back as a string.
        /// </summary>
        [DllImport("AutoHotkey.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, EntryPoint = "ahkFunction")]
        public static extern String ahkFunction([MarshalAs(UnmanagedType.LPWStr)] String functionName, [MarshalAs(UnmanagedType.LPWStr)]String p1, [MarshalAs(UnmanagedType.LPWStr)] String p2, [MarshalAs(UnmanagedType.LPWStr)] String p3, [MarshalAs(UnmanagedType.LPWStr)] String p4, [MarshalAs(UnmanagedType.LPWStr)] String p5, [MarshalAs(UnmanagedType.LPWStr)] String p6, [MarshalAs(UnmanagedType.LPWStr)] String p7, [MarshalAs(UnmanagedType.LPWStr)] String p8, [MarshalAs(UnmanagedType.LPWStr)] String p9, [MarshalAs(UnmanagedType.LPWStr)] String p10);
    }
}
