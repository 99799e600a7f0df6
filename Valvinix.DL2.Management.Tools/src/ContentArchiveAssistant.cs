using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

using Valvinix.DL2.Tools;

using ICSharpCode.SharpZipLib.Zip;

namespace Valvinix.DL2.Management.Tools
{
    /// <summary>
    /// Summary description for ContentArchiveAssistant.
    /// </summary>
    public class ContentArchiveAssistant
    {
        #region Member Variables
        private readonly string contentRootPath = DEFAULT_CONTENT_ROOT;
        private readonly string publicFolder = DEFAULT_PUBLICFOLDER;
        private IContentArchiveProgress progress;
        #endregion

        #region Constants
        private const string DEFAULT_CONTENT_ROOT = @"D:\DigitalLight\ContentRoot";
        private const string DEFAULT_PUBLICFOLDER = "PublicFolder";
        private const string LOG_FILTER = "ContentArchiveAssistant";
        #endregion

        #region Constructors
        #region ContentArchiveAssistant()
        /// <summary>
        /// Creates a new Content Archive Assistant. 
        /// </summary>
        public ContentArchiveAssistant()
        {
            // The configured content root replaces the default given in the field initialiser. The
            // public folder name always stays at its default.
            this.contentRootPath = Config.Instance().GetConfigString("ContentRootPath", DEFAULT_CONTENT_ROOT);
        }
        #endregion

        #region ContentArchiveAssistant(IContentArchiveProgress)
        /// <summary>
        /// Creates a new Content Archive Assistant. 
        /// </summary>
        /// <param name="progressInterface">Progress Interface</param>
        public ContentArchiveAssistant(IContentArchiveProgress progressInterface)
        {
            this.contentRootPath = Config.Instance().GetConfigString("ContentRootPath", DEFAULT_CONTENT_ROOT);
            // The progress interface may be left null when the parameterless constructor is used.
            this.progress = progressInterface;
        }
        #endregion
        #endregion

        #region Public Methods
        #region CreateDL2ContentArchive(ZipOutputStream):void
        /// <summary>
        /// Creates a DL2 Content Archive
        /// </summary>
        /// <param name="zipOut">the zip output stream</param>
        public void CreateDL2ContentArchive(ZipOutputStream zipOut)
        {
            // Only ZipException is caught and logged. If any other error occurs, the archive is
            // left partly written.
            try
            {
                # region Save ContentDmx.xml to Archive
                //Write out the Content Dmx to the content archive.
                string contentDmx = FileSystem.GetAllPublicContentDmx();
                // The document is encoded as UTF-8, which matches Encoding.UTF8 when it is read
                // back during extraction.
                byte[] contentDmxBytes = (new UTF8Encoding()).GetBytes(contentDmx);
                ZipEntry zipEntry = new ZipEntry("ContentDmx.xml");
                zipOut.PutNextEntry(zipEntry);
                #endregion

                // ContentDmx.xml is always written as the first entry, ahead of any content file.
                zipOut.Write(contentDmxBytes, 0, contentDmxBytes.Length);

                //Write out each file to the content archice.
                FolderData[] publicFolders = FileSystem.GetFolderDataList(AccessType.Public);
                                                               
                // build up a list of all files under all public folders.
                SortedList allSortedFiles = new SortedList();

                foreach(FolderData folderData in publicFolders)
                {
                    FileData[] fileList = FileSystem.GetFileDataList(AccessType.Public, folderData.Name);
                    foreach(FileData curFile in fileList)
                    {
                        allSortedFiles.Add(string.Format("{0}/{1}/{2}", this.publicFolder, curFile.Folder, curFile.Name), curFile);
                    }
                }      


                foreach(string strZipEntryToWrite in allSortedFiles.Keys)
                {
                    FileData curFile = (FileData) allSortedFiles[strZipEntryToWrite];
                    ZipEntry newEntry = new ZipEntry(strZipEntryToWrite);
                    zipOut.PutNextEntry(newEntry);

                    // The file is copied in 2048-byte chunks, so no file is ever held whole in
                    // memory.
                    FileStream inStream = File.OpenRead(curFile.AbsolutePath);
                    byte[] buffer = new byte[2048];
                    int numBytesRead = 0;

                    while((numBytesRead = inStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        zipOut.Write(buffer, 0, numBytesRead);
                    }
                    
                    inStream.Close();
                }                
            }
            catch(ZipException ex)
            {
                MemoryLogger.LogWriteVerboseInfo(ex.Message, LOG_FILTER);
            }
 
        }
        #endregion

        #region ReplaceAllDL2PublicContent(ZipInputStream)
        /// <summary>
        /// Extracts all files from a given archive to the DL2 content root
        /// </summary>
        /// <param name="zipIn">The Zip archive from which to extract files</param>
        public void ReplaceAllDL2PublicContent(ZipInputStream zipIn)
        {
            // Cleaning runs first and throws PublicContentLockedException when any public file is
            // in use. In that case nothing is deleted or extracted.
            this.CleanExistingPublicContent();
            
            this.ExtractDL2ContentArchive(zipIn);
        }
        #endregion

        #region ExtractDL2ContentArchive(ZipInputStream):void
        /// <summary>
        /// Extracts the files and the ContentDmx.xml of a DL2 content archive.
        /// </summary>
        /// <param name="zipIn">The Zip archive from which to extract files</param>
        public void ExtractDL2ContentArchive(ZipInputStream zipIn)
        {
            // Only ZipException is caught and logged, so IO and other errors propagate to the
            // caller. Files already extracted stay in place.
            try
            {
                string contentXml = string.Empty;

                ZipEntry entry;
                string directoryPath = string.Empty;

                while((entry = zipIn.GetNextEntry()) != null)
                {
                    // The entry name must match exactly and is case-sensitive. Any other entry is
                    // treated as a content file.
                    if(entry.Name.Equals("ContentDmx.xml"))
                    {
                        // The description document is only held in memory at this point. It is
                        // stored after every file has been written, so the files exist before the
                        // document is saved.
                        contentXml = this.GetContentXmlAsString(zipIn);
                    }
                    else    // it is a file not the ContentDmx.xml
                    {
                        directoryPath = this.ValidateDirectoryStructure(entry.Name);
                        //create extracted file.
                        FileStream outStream = File.Create(directoryPath);
                        int size = 2048;
                        byte[] buffer = new byte[2048];
                        while(true)
                        {
                            size = zipIn.Read(buffer, 0, size);
                            if(size <= 0)
                            {
                                break;
                            }
                            outStream.Write(buffer, 0, size);
                        }
                        outStream.Close();
                    }
                }
                
                // If the archive has no ContentDmx.xml entry, an empty string is stored here.
                FileSystem.SetAllPublicContentDmx(contentXml);
            }
            catch(ZipException ex)
            {
                MemoryLogger.LogWriteVerboseInfo(ex.Message, LOG_FILTER);
            }
        }
        #endregion
        #endregion

        #region Member Functions
        #region ValidateContentArchive(ZipFile):bool
        /// <summary>
        /// Determines if the content archive is valid or not.
        /// </summary>
        /// <param name="zf">the zip file</param>
        /// <returns>Whether the content archive valid</returns>
        private bool ValidateContentArchive(ZipFile zf)
        {
            bool result = true;
            foreach(ZipEntry entry in zf)
            {
                // Entries other than ContentDmx.xml must begin with the public folder name. A
                // single entry that does not makes the whole archive invalid.
                if( (!entry.Name.Equals("ContentDmx.xml")) && (!entry.Name.StartsWith(this.publicFolder)))
                {
                    result = false;
                }
            }
            return result;
        }
        #endregion

        #region CleanExistingPublicContent
        /// <summary>
        /// Removes all files in the public folder before adding the new files to the public content.
        /// </summary>
        private void CleanExistingPublicContent()
        {            
            // A non-empty string names the locked files and becomes the exception message.
            string sLockedFiles = FileSystem.IsAnyPublicContentLocked();
            if (sLockedFiles.Length > 0)
            {
                throw new PublicContentLockedException(sLockedFiles);
            }

            // This deletion cannot be undone here. If the extraction that follows fails partway,
            // the public content is left incomplete.
            FileSystem.DeleteAllPublicFolders();
        }

        #endregion

        #region ValidateDirectoryStructure
        /// <summary>
        /// Ensures that the output file has a valid directory. THe directory will be created if it doesn't exist.
        /// </summary>
        /// <param name="fileName">the name of the archive entry</param>
        /// <returns>the path of the output file, or an empty string if the entry is not in the public folder</returns>
        private string ValidateDirectoryStructure(string fileName)
        {
            string outputFile = string.Empty;
            
            //confirm that the file is in the right folder.
            if(fileName.StartsWith(this.publicFolder))
            {
                // The folder group is lazy, so only the first segment after the public folder
                // becomes the folder. Any deeper segments stay in the file group. For example,
                // "PublicFolder/a/b/c.jpg" gives folder "a" and file "b/c.jpg".
                Regex fileRegex = new Regex(this.publicFolder + @"/(?<folder>.*?)/(?<file>.*)");
                string folderName = Valvinix.DL2.Tools.RegexTools.GetGroupItem(fileName, fileRegex, "folder", "");
                string fileNameFromArchive = Valvinix.DL2.Tools.RegexTools.GetGroupItem(fileName, fileRegex, "file", "");
                // The archive uses forward slashes, while the output path is built with the
                // system's separator under the configured content root.
                outputFile = Path.Combine(this.contentRootPath, this.publicFolder, folderName, fileNameFromArchive);
                string directoryPath = Path.Combine(this.contentRootPath, this.publicFolder, folderName);

                MemoryLogger.LogWriteVerboseInfo(outputFile, LOG_FILTER);                        
                MemoryLogger.LogWriteVerboseInfo(directoryPath, LOG_FILTER);                

                // the entry must resolve to a location within the public folder.
                if(!this.IsWithinPublicFolder(outputFile) || !this.IsWithinPublicFolder(directoryPath))
                {
                    return string.Empty;
                }

                // if directory doesn't exist, create it.
                if(! Directory.Exists(directoryPath))
                {                                
                    // A failure to create the directory is only logged here. The caller still gets
                    // the output path and fails later when it creates the file.
                    try
                    {
                        Directory.CreateDirectory(directoryPath);
                    }
                    catch(Exception ex)
                    {                                
                        MemoryLogger.LogWriteException(ex);
                    }
                }
            }

            return outputFile;            
        }

        /// <summary>
        /// Determines whether a path resolves to the public folder or a location below it.
        /// </summary>
        /// <param name="path">the path to check</param>
        /// <returns>Whether the path lies within the public folder</returns>
        private bool IsWithinPublicFolder(string path)
        {
            // GetFullPath resolves any ".." segments taken from the entry name before comparing,
            // so an entry such as "PublicFolder/../x/y" resolves outside the base and is rejected.
            // Trailing separators are trimmed so both forms of the base compare equal.
            string basePath = Path.GetFullPath(Path.Combine(this.contentRootPath, this.publicFolder)).TrimEnd('\\', '/');
            string fullPath = Path.GetFullPath(path).TrimEnd('\\', '/');
            // The base path plus a trailing separator is required so that a sibling such as
            // "PublicFolder2" is not accepted as lying inside "PublicFolder". The comparison
            // ignores case, as Windows paths do.
            return fullPath.Equals(basePath, StringComparison.OrdinalIgnoreCase)
                || fullPath.StartsWith(basePath + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }
        #endregion


        #region GetContentXmlAsString(ZipInputStream):string
        /// <summary>
        /// Gets the content of the ContentDmx.xml as a string.
        /// </summary>
        /// <param name="zipInStream">the Zip input stream</param>
        /// <returns>String containing the ContentDmx.xml contents</returns>
        private string GetContentXmlAsString(ZipInputStream zipInStream)
        {
            // store the content xml in memory, 
            // we'll write all the files out first.
            byte[] buffer = new byte[1024];
            // The entry's length is not known in advance, so it is read in 1024-byte chunks until
            // Read returns 0. The variable len totals the bytes read. For example, 2500 bytes
            // arrive as reads of 1024, 1024 and 452, then 0, which gives len 2500.
            int i = zipInStream.Read(buffer, 0, buffer.Length);
            int len = i;

            using(MemoryStream memoryStream = new MemoryStream())
            {
                memoryStream.Write(buffer, 0, i);
                
                while(i != 0)
                {
                    i = zipInStream.Read(buffer, 0, buffer.Length);
                    len += i;
                    memoryStream.Write(buffer, 0, i);
                }
            
                // convert it back to a string.
                byte[] bufferForFile = new byte[len];

                // The stream is rewound so its whole contents can be copied into a buffer of
                // exactly len bytes before decoding.
                memoryStream.Seek(0, SeekOrigin.Begin);
                memoryStream.Read(bufferForFile, 0, bufferForFile.Length);
            
                string contentXml = Encoding.UTF8.GetString(bufferForFile);

                return contentXml;
            }           
        }
        #endregion
        #endregion
    }

    public class PublicContentLockedException : ApplicationException
    {
        public PublicContentLockedException(string message) : base(message)
        {}
    }

    public class DeletePublicFoldersException : ApplicationException
    {
        public DeletePublicFoldersException(string message) : base(message)
        {}
    }

    /// <summary>
    /// This struct holds a level, a completion percentage and a message for progress reporting. The
    /// properties only store values and perform no range checks.
    /// </summary>
    public struct ContentArchiveStatus
    {
        int level;
        int percent;
        string status;

        public int Level
        {
            get
            {
                return this.level;
            }
            set
            {
                this.level = value;
            }
        }

        public int PercentComplete
        {
            get
            {
                return this.percent;
            }
            set
            {
                this.percent = value;
            }
        }
        public string StatusMessage
        {
            get
            {
                return this.status;
            }
            set
            {
                this.status = value;
            }
        }
    }
}
