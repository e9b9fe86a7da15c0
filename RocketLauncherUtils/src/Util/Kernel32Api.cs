/*
 * Declares the kernel32 entry points the library calls through P/Invoke, together with the
 * structure and the handle type that the Win32 file search needs. FindFirstFile returns a
 * SafeFindHandle, which FindNextFile then takes to step through further matches. The handle's
 * release calls the private FindClose, so a search is closed when the handle is disposed or
 * finalized, not through a public close call.
 */
using Microsoft.Win32.SafeHandles;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace RocketLauncher.Utils.Util
{
    /// <summary>
    /// kernel32 calls used for short paths, the system languages and the Win32 file search.
    /// </summary>
    public static class Kernel32Api
    {
        /// <summary>
        /// cchBuffer is the capacity of lpszShortPath in characters. FileUtils.GetShortPath passes
        /// 260 and ignores the returned count.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern uint GetShortPathName(string lpszLongPath, StringBuilder lpszShortPath, int cchBuffer);

        [DllImport("kernel32.dll")]
        public static extern ushort GetSystemDefaultUILanguage();

        [DllImport("kernel32.dll")]
        public static extern uint GetSystemDefaultLCID();

        /// <summary>
        /// Unicode is fixed here so the strings marshalled into WIN32_FIND_DATA use the same
        /// character set as the structure declares.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern SafeFindHandle FindFirstFile(string lpFileName, out WIN32_FIND_DATA lpFindFileData);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool FindNextFile(SafeFindHandle hFindFile, out WIN32_FIND_DATA lpFindFileData);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool FindClose(IntPtr hFindFile);

        /// <summary>
        /// One file or folder found by FindFirstFile/FindNextFile (Unicode layout).
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WIN32_FIND_DATA
        {
            public FileAttributes dwFileAttributes;
#pragma warning disable 618
            public System.Runtime.InteropServices.FILETIME ftCreationTime;
            public System.Runtime.InteropServices.FILETIME ftLastAccessTime;
            public System.Runtime.InteropServices.FILETIME ftLastWriteTime;
#pragma warning restore 618
            public uint nFileSizeHigh;
            public uint nFileSizeLow;
            public uint dwReserved0;
            public uint dwReserved1;
            /// <summary>
            /// The two fixed sizes, 260 and 14 characters, mirror the native arrays, so field order
            /// and sizes must stay exactly as declared for the layout to match.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string cFileName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
            public string cAlternateFileName;
        }

        /// <summary>
        /// Search handle from FindFirstFile, closed with FindClose.
        /// </summary>
        public sealed class SafeFindHandle : SafeHandleZeroOrMinusOneIsInvalid
        {
            /// <summary>
            /// The constructor is private because the marshaller creates the instance when
            /// FindFirstFile returns. base(true) makes the object own the native handle and release
            /// it.
            /// </summary>
            private SafeFindHandle() : base(true)
            {
            }

            /// <summary>
            /// SafeHandleZeroOrMinusOneIsInvalid calls ReleaseHandle only for a handle that is
            /// neither 0 nor -1, so a failed FindFirstFile never reaches FindClose.
            /// </summary>
            protected override bool ReleaseHandle()
            {
                return FindClose(handle);
            }
        }
    }
}
