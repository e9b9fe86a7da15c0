/*
 * Unpacks an archive through the SevenZip library, backed by a native 7z.dll, and exposes the
 * progress of the extraction through instance state. extract resets that state, points the library
 * at the DLL path, attaches four event handlers and starts extraction with BeginExtractArchive.
 * FileExtractionStarted records the file in progress, and ExtractionFinished sets the flag that
 * callers poll through isExtractionFinished. set7zdllPath takes effect only when it is called
 * before extract, which applies the path.
 */
using System;
using System.IO;
using SevenZip;

namespace RocketLauncher.Utils.Zip
{
    public class ZipExtractor
    {   
        private bool extractionFinished = false;
        /// <summary>
        /// Resolved from the working directory when the object is constructed, not when extract
        /// runs.
        /// </summary>
        private string sevenzdllPath = Directory.GetCurrentDirectory() + "\\lib\\7z.dll";
        /// <summary>
        /// Current extracting file name.
        /// </summary>
        public string currentExtractingFile { get; private set; }

        /// <summary>
        /// Extracts given file to given target folder.
        /// </summary>
        /// <param name="filename">File to unpack.</param>
        /// <param name="targetFolder">Where to unpack.</param>
        public void extract(string filename, string targetFolder)
        {
	        // Resetting these lets one instance extract several archives in turn.
	        extractionFinished = false;
	        currentExtractingFile = null;
	        SevenZipCompressor.SetLibraryPath(sevenzdllPath);
	        SevenZipExtractor extractor = new SevenZipExtractor(filename);

	        extractor.FileExtractionFinished += new EventHandler<FileInfoEventArgs>(FileExtractionFinished);
	        extractor.Extracting += new EventHandler<ProgressEventArgs>(Extracting);
	        extractor.FileExtractionStarted += new EventHandler<FileInfoEventArgs>(FileExtractionStarted);
	        extractor.ExtractionFinished += new EventHandler<EventArgs>(ExtractionFinished);

	        extractor.BeginExtractArchive(targetFolder);
        }

        /// <summary>
        /// Sets the path to 7z.dll
        /// </summary>
        /// <param name="sevenzdllPath">Path to 7z.dll</param>
        public void set7zdllPath(string sevenzdllPath)
        {
	        this.sevenzdllPath = sevenzdllPath;
        }

        /// <summary>
        /// Checks if extraction has finished.
        /// </summary>
        /// <returns>TRUE if finished.</returns>
        public bool isExtractionFinished()
        {
	        return extractionFinished;
        }

        public void FileExtractionStarted(Object s, EventArgs e)
        {
	        // The handler takes plain EventArgs to fit the generic handler, so it casts back to
	        // the concrete type raised for this event.
	        FileInfoEventArgs evt = (FileInfoEventArgs)e;
	        currentExtractingFile = evt.FileInfo.FileName;
        }
        public void FileExtractionFinished(Object s, EventArgs e)
        {
	        FileInfoEventArgs evt = (FileInfoEventArgs)e;
	        string fName = evt.FileInfo.FileName;
        }
        public void Extracting(Object s, EventArgs e)
        {
	        ProgressEventArgs evt = (ProgressEventArgs)e;
	        int done = evt.PercentDone;
	        int delta = evt.PercentDelta;
        }
        public void ExtractionFinished(Object s, EventArgs e)
        {
	        // Set from the library's completion event; this flag is the only signal that
	        // extraction has ended.
	        extractionFinished = true;
        }
    }
}
