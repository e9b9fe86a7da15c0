// STAND-IN for the SevenZipSharp library (namespace SevenZip); see SevenZipBase.cs.
using System;

namespace SevenZip
{
    /// <summary>
    /// Tells which archive entry an extraction event is about.
    /// </summary>
    public class FileInfoEventArgs : EventArgs
    {
        public FileInfoEventArgs(ArchiveFileInfo fileInfo)
        {
            FileInfo = fileInfo;
        }

        public ArchiveFileInfo FileInfo { get; private set; }
    }

    /// <summary>
    /// Extraction progress: the percent done so far and the change since the last event.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(byte percentDone, byte percentDelta)
        {
            PercentDone = percentDone;
            PercentDelta = percentDelta;
        }

        public byte PercentDone { get; private set; }
        public byte PercentDelta { get; private set; }
    }
}
