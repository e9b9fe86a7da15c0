using RocketLauncher.Utils.GhostScript.Settings;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace RocketLauncher.Utils.GhostScript
{
    /// <summary>
    /// Renders a PDF (or PostScript) file through the Ghostscript library's API (gsdll32.dll or
    /// gsdll64.dll, by the bitness of the process).
    /// </summary>
    public static class GhostscriptWrapper
    {
        // gsapi_init_with_args returns this after a normal "quit".
        private const int e_Quit = -101;

        /// <summary>
        /// Renders inputPath with the given settings into outputPath. A "%d" in outputPath is
        /// replaced by the page number, so each page gets its own file.
        /// </summary>
        public static void GenerateOutput(string inputPath, string outputPath, GhostscriptSettings settings)
        {
            List<string> args = new List<string>();
            // The first argument stands for the program name and is not read.
            args.Add("gs");
            args.Add("-q");
            args.Add("-dQUIET");
            args.Add("-dSAFER");
            args.Add("-dBATCH");
            args.Add("-dNOPAUSE");
            args.Add("-dNOPROMPT");
            args.Add("-dTextAlphaBits=4");
            args.Add("-dGraphicsAlphaBits=4");
            args.Add("-sDEVICE=" + settings.Device.ToString());

            if (settings.Page.Start > 0)
            {
                args.Add("-dFirstPage=" + settings.Page.Start);
            }
            if (settings.Page.End >= settings.Page.Start && settings.Page.End > 0)
            {
                args.Add("-dLastPage=" + settings.Page.End);
            }

            args.Add(String.Format("-r{0}x{1}", settings.Resolution.Width, settings.Resolution.Height));

            if (!settings.Size.Manual.IsEmpty)
            {
                // A fixed device size in pixels; the page is scaled to fit it.
                args.Add(String.Format("-g{0}x{1}", settings.Size.Manual.Width, settings.Size.Manual.Height));
                args.Add("-dPDFFitPage");
            }

            if (settings.useCropBox)
            {
                args.Add("-dUseCropBox");
            }

            args.Add("-sOutputFile=" + toNativePath(outputPath));
            args.Add(toNativePath(inputPath));

            callAPI(args.ToArray());
        }

        /// <summary>
        /// Callers build Windows paths. Where '\' is no separator (Mono), the runtime maps such paths
        /// only for its own file calls, so the native library gets them with this system's separator.
        /// </summary>
        private static string toNativePath(string path)
        {
            return Path.DirectorySeparatorChar == '\\' ? path : path.Replace('\\', Path.DirectorySeparatorChar);
        }

        private static void callAPI(string[] args)
        {
            IntPtr instance;
            int result = Environment.Is64BitProcess ? Gs64.gsapi_new_instance(out instance, IntPtr.Zero)
                                                    : Gs32.gsapi_new_instance(out instance, IntPtr.Zero);
            if (result < 0)
            {
                throw new ExternalException("Ghostscript instance could not be created", result);
            }

            try
            {
                result = Environment.Is64BitProcess ? Gs64.gsapi_init_with_args(instance, args.Length, args)
                                                    : Gs32.gsapi_init_with_args(instance, args.Length, args);
                if (result < 0 && result != e_Quit)
                {
                    throw new ExternalException("Ghostscript conversion error", result);
                }
            }
            finally
            {
                if (Environment.Is64BitProcess)
                {
                    Gs64.gsapi_exit(instance);
                    Gs64.gsapi_delete_instance(instance);
                }
                else
                {
                    Gs32.gsapi_exit(instance);
                    Gs32.gsapi_delete_instance(instance);
                }
            }
        }

        private static class Gs32
        {
            [DllImport("gsdll32.dll")]
            public static extern int gsapi_new_instance(out IntPtr pinstance, IntPtr caller_handle);

            [DllImport("gsdll32.dll")]
            public static extern int gsapi_init_with_args(IntPtr instance, int argc, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStr)] string[] argv);

            [DllImport("gsdll32.dll")]
            public static extern int gsapi_exit(IntPtr instance);

            [DllImport("gsdll32.dll")]
            public static extern void gsapi_delete_instance(IntPtr instance);
        }

        private static class Gs64
        {
            [DllImport("gsdll64.dll")]
            public static extern int gsapi_new_instance(out IntPtr pinstance, IntPtr caller_handle);

            [DllImport("gsdll64.dll")]
            public static extern int gsapi_init_with_args(IntPtr instance, int argc, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStr)] string[] argv);

            [DllImport("gsdll64.dll")]
            public static extern int gsapi_exit(IntPtr instance);

            [DllImport("gsdll64.dll")]
            public static extern void gsapi_delete_instance(IntPtr instance);
        }
    }
}
