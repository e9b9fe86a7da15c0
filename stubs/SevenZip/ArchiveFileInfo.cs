// STAND-IN for the SevenZipSharp library (namespace SevenZip); see SevenZipBase.cs.
namespace SevenZip
{
    /// <summary>
    /// One entry of an archive. FileName uses '\' between folders, as 7-Zip reports it on Windows.
    /// </summary>
    public struct ArchiveFileInfo
    {
        public string FileName { get; set; }
        public bool IsDirectory { get; set; }
        public string Method { get; set; }
        public ulong Size { get; set; }
    }
}
