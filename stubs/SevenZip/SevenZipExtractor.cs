// STAND-IN for the SevenZipSharp library (namespace SevenZip); see SevenZipBase.cs.
using SharpCompress.Archives;
using SharpCompress.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;

namespace SevenZip
{
    /// <summary>
    /// Reads an archive (7z, rar, zip and the other formats SharpCompress opens). The entry list is
    /// read once in the constructor and the file is closed again; extraction opens it anew.
    /// </summary>
    public class SevenZipExtractor : SevenZipBase
    {
        private readonly string archiveFullName;

        public event EventHandler<FileInfoEventArgs> FileExtractionStarted;
        public event EventHandler<FileInfoEventArgs> FileExtractionFinished;
        public event EventHandler<ProgressEventArgs> Extracting;
        public event EventHandler<EventArgs> ExtractionFinished;

        public SevenZipExtractor(string archiveFullName)
        {
            this.archiveFullName = archiveFullName;
            List<ArchiveFileInfo> entries = new List<ArchiveFileInfo>();
            using (IArchive archive = ArchiveFactory.Open(archiveFullName))
            {
                foreach (IArchiveEntry entry in archive.Entries)
                {
                    entries.Add(ToFileInfo(entry));
                }
            }
            ArchiveFileData = new ReadOnlyCollection<ArchiveFileInfo>(entries);
            PackedSize = new FileInfo(archiveFullName).Length;
        }

        /// <summary>
        /// The entries of the archive, folders included.
        /// </summary>
        public ReadOnlyCollection<ArchiveFileInfo> ArchiveFileData { get; private set; }

        /// <summary>
        /// Size of the archive file in bytes.
        /// </summary>
        public long PackedSize { get; private set; }

        /// <summary>
        /// Extracts every entry, with its folders, into directory on a background thread. The events
        /// are raised on that thread; ExtractionFinished comes last, also when extraction failed.
        /// </summary>
        public void BeginExtractArchive(string directory)
        {
            Thread worker = new Thread(() => ExtractArchive(directory));
            worker.IsBackground = true;
            worker.Start();
        }

        private void ExtractArchive(string directory)
        {
            try
            {
                using (IArchive archive = ArchiveFactory.Open(archiveFullName))
                {
                    long totalSize = 0;
                    foreach (IArchiveEntry entry in archive.Entries)
                    {
                        totalSize += entry.Size;
                    }

                    ExtractionOptions options = new ExtractionOptions();
                    options.ExtractFullPath = true;
                    options.Overwrite = true;

                    long doneSize = 0;
                    byte percentDone = 0;
                    Directory.CreateDirectory(directory);
                    foreach (IArchiveEntry entry in archive.Entries)
                    {
                        ArchiveFileInfo info = ToFileInfo(entry);
                        FileExtractionStarted?.Invoke(this, new FileInfoEventArgs(info));
                        if (entry.IsDirectory)
                        {
                            Directory.CreateDirectory(Path.Combine(directory, entry.Key));
                        }
                        else
                        {
                            entry.WriteToDirectory(directory, options);
                        }
                        FileExtractionFinished?.Invoke(this, new FileInfoEventArgs(info));

                        doneSize += entry.Size;
                        byte newPercent = (byte)(totalSize == 0 ? 100 : doneSize * 100 / totalSize);
                        Extracting?.Invoke(this, new ProgressEventArgs(newPercent, (byte)(newPercent - percentDone)));
                        percentDone = newPercent;
                    }
                }
            }
            catch (Exception)
            {
                // A damaged archive ends the extraction as a failed one; the worker thread must not end the host.
            }
            finally
            {
                ExtractionFinished?.Invoke(this, EventArgs.Empty);
            }
        }

        private static ArchiveFileInfo ToFileInfo(IArchiveEntry entry)
        {
            ArchiveFileInfo info = new ArchiveFileInfo();
            info.FileName = entry.Key.Replace('/', '\\').TrimEnd('\\');
            info.IsDirectory = entry.IsDirectory;
            // 7-Zip calls stored entries "Copy"; the other names are SharpCompress' own.
            info.Method = entry.CompressionType == CompressionType.None ? "Copy" : entry.CompressionType.ToString();
            info.Size = (ulong)entry.Size;
            return info;
        }
    }
}
