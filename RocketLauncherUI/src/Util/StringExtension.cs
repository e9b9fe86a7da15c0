using System.IO;

namespace RocketLauncher.UI.Util
{
    public static class StringExtension
    {
        /// <summary>
        /// The string as a rewound stream (FileUtils.ToStream).
        /// </summary>
        public static Stream ToStream(this string str)
        {
            return FileUtils.ToStream(str);
        }
    }
}
