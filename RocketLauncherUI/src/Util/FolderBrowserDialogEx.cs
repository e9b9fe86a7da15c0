using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace RocketLauncher.UI.Util
{
    /// <summary>
    /// Folder browser (shell SHBrowseForFolder) that, unlike FolderBrowserDialog, can show an edit
    /// box for typing the path and can list files as well as folders, so a file may be picked
    /// too. SelectedPath is both the starting selection and the result.
    /// </summary>
    public class FolderBrowserDialogEx : CommonDialog
    {
        private const int MAX_PATH = 260;

        // BROWSEINFO.ulFlags
        private const uint BIF_RETURNONLYFSDIRS = 0x0001;
        private const uint BIF_EDITBOX = 0x0010;
        private const uint BIF_NEWDIALOGSTYLE = 0x0040;
        private const uint BIF_NONEWFOLDERBUTTON = 0x0200;
        private const uint BIF_BROWSEINCLUDEFILES = 0x4000;

        // Messages to and from the dialog
        private const int BFFM_INITIALIZED = 1;
        private const int BFFM_SELCHANGED = 2;
        private const int WM_USER = 0x0400;
        private const int BFFM_SETSELECTIONW = WM_USER + 103;

        private delegate int BrowseCallbackProc(IntPtr hwnd, int uMsg, IntPtr lParam, IntPtr lpData);

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct BROWSEINFO
        {
            public IntPtr hwndOwner;
            public IntPtr pidlRoot;
            public IntPtr pszDisplayName;
            public string lpszTitle;
            public uint ulFlags;
            public BrowseCallbackProc lpfn;
            public IntPtr lParam;
            public int iImage;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SHBrowseForFolder(ref BROWSEINFO lpbi);

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool SHGetPathFromIDList(IntPtr pidl, StringBuilder pszPath);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, string lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool SetWindowText(IntPtr hWnd, string lpString);

        public bool ShowNewFolderButton { get; set; }
        public bool ShowEditBox { get; set; }
        public bool ShowFullPathInEditBox { get; set; }
        public bool ShowBothFilesAndFolders { get; set; }
        public string SelectedPath { get; set; }

        public FolderBrowserDialogEx()
        {
            Reset();
        }

        public override void Reset()
        {
            ShowNewFolderButton = true;
            ShowEditBox = false;
            ShowFullPathInEditBox = false;
            ShowBothFilesAndFolders = false;
            SelectedPath = "";
        }

        protected override bool RunDialog(IntPtr hwndOwner)
        {
            IntPtr displayName = Marshal.AllocCoTaskMem((MAX_PATH + 1) * sizeof(char));
            // Kept in a local so the delegate stays alive while the dialog calls it.
            BrowseCallbackProc callback = new BrowseCallbackProc(browseCallback);
            try
            {
                BROWSEINFO bi = new BROWSEINFO();
                bi.hwndOwner = hwndOwner;
                bi.pidlRoot = IntPtr.Zero;
                bi.pszDisplayName = displayName;
                bi.ulFlags = BIF_RETURNONLYFSDIRS | BIF_NEWDIALOGSTYLE;
                if (!ShowNewFolderButton) bi.ulFlags |= BIF_NONEWFOLDERBUTTON;
                if (ShowEditBox) bi.ulFlags |= BIF_EDITBOX;
                if (ShowBothFilesAndFolders) bi.ulFlags |= BIF_BROWSEINCLUDEFILES;
                bi.lpfn = callback;

                IntPtr pidl = SHBrowseForFolder(ref bi);
                GC.KeepAlive(callback);

                // A null item list means the user cancelled.
                if (pidl == IntPtr.Zero)
                    return false;

                try
                {
                    StringBuilder path = new StringBuilder(MAX_PATH + 1);
                    if (!SHGetPathFromIDList(pidl, path))
                        return false;

                    SelectedPath = path.ToString();
                    return true;
                }
                finally
                {
                    Marshal.FreeCoTaskMem(pidl);
                }
            }
            finally
            {
                Marshal.FreeCoTaskMem(displayName);
            }
        }

        /// <summary>
        /// Selects SelectedPath when the dialog opens and, with ShowFullPathInEditBox, puts the
        /// full path of each new selection in the edit box (the dialog itself shows only the
        /// name).
        /// </summary>
        private int browseCallback(IntPtr hwnd, int uMsg, IntPtr lParam, IntPtr lpData)
        {
            switch (uMsg)
            {
                case BFFM_INITIALIZED:
                    if (SelectedPath != null && SelectedPath.Length > 0)
                        SendMessage(hwnd, BFFM_SETSELECTIONW, new IntPtr(1), SelectedPath);
                    break;

                case BFFM_SELCHANGED:
                    if (ShowEditBox && ShowFullPathInEditBox)
                    {
                        StringBuilder path = new StringBuilder(MAX_PATH + 1);
                        if (SHGetPathFromIDList(lParam, path))
                        {
                            IntPtr edit = FindWindowEx(hwnd, IntPtr.Zero, "Edit", null);
                            if (edit != IntPtr.Zero)
                                SetWindowText(edit, path.ToString());
                        }
                    }
                    break;
            }

            return 0;
        }
    }
}
