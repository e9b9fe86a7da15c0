using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace RocketLauncher.UI.Util
{
    /// <summary>
    /// Raises OnClipboardChange each time the clipboard content changes, with the first format
    /// (in ClipboardFormat order) the new content has and the data in that format. The event comes
    /// on the monitor's own thread, so handlers must marshal to their UI thread.
    /// </summary>
    public static class ClipboardMonitor
    {
        public delegate void OnClipboardChangeEventHandler(ClipboardFormat format, object data);
        public static event OnClipboardChangeEventHandler OnClipboardChange;

        public static void Start()
        {
            ClipboardWatcher.Start();
        }

        /// <summary>
        /// Stops watching and drops every handler, so a later Start begins with none.
        /// </summary>
        public static void Stop()
        {
            OnClipboardChange = null;
            ClipboardWatcher.Stop();
        }

        private static void clipboardChanged(ClipboardFormat format, object data)
        {
            OnClipboardChange?.Invoke(format, data);
        }

        /// <summary>
        /// Hidden message-only window, run by its own STA thread (the clipboard needs STA), that
        /// is registered as a clipboard format listener.
        /// </summary>
        private class ClipboardWatcher : Form
        {
            // static instance of this form
            private static ClipboardWatcher mInstance;

            private const int WM_CLIPBOARDUPDATE = 0x031D;
            private static IntPtr HWND_MESSAGE = new IntPtr(-3);

            [DllImport("user32.dll", SetLastError = true)]
            [return: MarshalAs(UnmanagedType.Bool)]
            private static extern bool AddClipboardFormatListener(IntPtr hwnd);

            [DllImport("user32.dll", SetLastError = true)]
            [return: MarshalAs(UnmanagedType.Bool)]
            private static extern bool RemoveClipboardFormatListener(IntPtr hwnd);

            [DllImport("user32.dll", SetLastError = true)]
            private static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

            private static readonly string[] formats = Enum.GetNames(typeof(ClipboardFormat));

            // start listening
            public static void Start()
            {
                // we can only have one instance if this class
                if (mInstance != null)
                    return;

                Thread t = new Thread(() => System.Windows.Forms.Application.Run(new ClipboardWatcher()));
                t.SetApartmentState(ApartmentState.STA);
                t.IsBackground = true;
                t.Start();
            }

            // stop listening (dispose form)
            public static void Stop()
            {
                if (mInstance == null)
                    return;

                // Closing the form ends Application.Run, and with it the watcher's thread.
                mInstance.Invoke(new MethodInvoker(() =>
                {
                    RemoveClipboardFormatListener(mInstance.Handle);
                    mInstance.Close();
                }));
                mInstance = null;
            }

            // on load: (hide this window)
            protected override void SetVisibleCore(bool value)
            {
                CreateHandle();

                mInstance = this;

                SetParent(Handle, HWND_MESSAGE);
                AddClipboardFormatListener(Handle);

                base.SetVisibleCore(false);
            }

            protected override void WndProc(ref Message m)
            {
                if (m.Msg == WM_CLIPBOARDUPDATE)
                {
                    ClipChanged();
                }

                base.WndProc(ref m);
            }

            private void ClipChanged()
            {
                IDataObject iData = Clipboard.GetDataObject();
                if (iData == null)
                    return;

                foreach (string f in formats)
                {
                    if (iData.GetDataPresent(f))
                    {
                        object data = iData.GetData(f);
                        // An emptied clipboard has no format, so nothing is reported for it.
                        if (data != null)
                            clipboardChanged((ClipboardFormat)Enum.Parse(typeof(ClipboardFormat), f), data);
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The clipboard formats ClipboardMonitor reports, named as in System.Windows.Forms.DataFormats.
    /// </summary>
    public enum ClipboardFormat : byte
    {
        Text,
        UnicodeText,
        Dib,
        Bitmap,
        EnhancedMetafile,
        MetafilePict,
        SymbolicLink,
        Dif,
        Tiff,
        OemText,
        Palette,
        PenData,
        Riff,
        WaveAudio,
        FileDrop,
        Locale,
        Html,
        Rtf,
        CommaSeparatedValue,
        StringFormat,
        Serializable
    }
}
