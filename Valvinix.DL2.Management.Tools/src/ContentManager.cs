/*
 * Keeps a registry tree under the ContentRoot key of HKEY_LOCAL_MACHINE in step with the media,
 * gobo, object and iris folders on disk, and forwards media edits and thumbnail work to a graphics
 * engine. The constructor first picks working paths, falling back from D: to C: folder by folder,
 * and then calls WriteDefaultMediaObjectValuesInRegistry. That call seeds missing category keys
 * with Dmx values parsed from a template file, fills missing CitpSerialNumber, CITPLevel and Root
 * values, and stores analysis results for movies and sizes for stills. The static path fields are
 * shared by all instances and by these static methods, so the fallback chosen once holds for the
 * whole process. Engine-backed methods do nothing until InitializeContentManager supplies the
 * engine, and the object renews its own remoting lease one day at a time.
 */
namespace Valvinix.DL2.Management.Tools
{
    using Valvinix.DL2.Tools;
    using Microsoft.Win32;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Management;
    using System.Runtime.Remoting.Lifetime;

    /// <summary>
    /// Provides access to the registry - primarily to maintain content root.
    /// <remarks>
    /// Notes to Implementors: Hopefully can use generic code to get data (dmx, thumbnail, path, etc.) from a folder/media file
    ///                        This may be more difficult for 3D files - in that case a specific implementation 
    ///                        may be required to make this code work properly.
    /// </remarks>
    /// </summary>
    public class ContentManager : MarshalByRefObject, ISponsor, ConfigSetChangeNotificationClient
    {
        #region Private Data Members

        /// <summary>
        /// The name of the file containing the User Registry Template
        /// </summary>
        public static readonly String REGISTRY_TEMPLATE = "AxonHDContentClean.ger";

        /// <summary>
        /// Display keys
        /// </summary>
        public static readonly String PUBLIC_FOLDER_KEY = "PublicFolder";
        public static readonly String PRIVATE_FOLDER_KEY = "PrivateFolder";
        public static readonly String PRIVATE_GOBO_KEY = "PrivateGobo";
        public static readonly String PRIVATE_OBJECT_KEY = "PrivateObject";
        public static readonly String PRIVATE_IRIS_KEY = "PrivateIris";
        public static readonly String PRIVATE_EFFECT_KEY = "PrivateEffect";
        /// <summary>
        /// Joins the ContentRoot path to a category name to form a full subkey path under
        /// LocalMachine, for example the ContentRoot path, then "\", then "PrivateGobo".
        /// </summary>
        public static readonly String REG_KEY_SEPARATOR = "\\";

        /// <summary>
        /// Citpleveladd Values to be applied to each folder in the registry
        /// </summary>
        public static readonly String NO_SELECTION_CITP_LEVEL = "0";
        /// <summary>
        /// Category levels 1 to 7 are written onto the category keys by
        /// WriteDefaultFolderCITPLevelStrings. Media, package and object keys that have no Dmx
        /// value get the literal "0" written instead, and private packages get "1".
        /// </summary>
        public static readonly String PRIVATE_FOLDER_CITP_LEVEL = "1";
        public static readonly String PUBLIC_FOLDER_CITP_LEVEL = "2";
        public static readonly String PRIVATE_OBJECT_CITP_LEVEL = "3";
        public static readonly String PUBLIC_OBJECT_CITP_LEVEL = "4";
        public static readonly String PRIVATE_IRIS_CITP_LEVEL = "5";
        public static readonly String PRIVATE_EFFECT_CITP_LEVEL = "6";
        public static readonly String PRIVATE_GOBO_CITP_LEVEL = "7";
        /// <summary>
        /// These three reuse the numbers 1 to 3. They are written only onto the VisualModes,
        /// LayerEffects and GlobalEffects keys under PrivateEffect, so the same number means
        /// something different depending on the parent key.
        /// </summary>
        public static readonly String VISUAL_MODES_CITP_LEVEL = "1";
        public static readonly String LAYER_EFFECTS_CITP_LEVEL = "2";
        public static readonly String GLOBAL_EFFECTS_CITP_LEVEL = "3";

        /// <summary>
        /// The default serial number that we use is all files within the content root
        /// </summary>
        public static readonly String CITP_DEFAULT_SERIAL_NUMBER = "1";

        // Backup Locations For the code to locate because Windows will mess up the reg file paths
        public static readonly String USER_MEDIA_BACKUP_LOCATION = @"D:\userMedia.reg";
        public static readonly String USER_OBJECT_BACKUP_LOCATION = @"D:\userObjects.reg";
        public static readonly String DEV_USER_MEDIA_BACKUP_LOCATION = @"C:\userMedia.reg";
        public static readonly String DEV_USER_OBJECT_BACKUP_LOCATION = @"C:\userObjects.reg";
        /// <summary>
        /// Mutable statics that start at the D: values. Because they are static, a fallback chosen
        /// by any constructor call holds for every instance in the process.
        /// </summary>
        private static String userMediaBackupLocation = USER_MEDIA_BACKUP_LOCATION;
        private static String userObjectBackupLocation = USER_OBJECT_BACKUP_LOCATION;

       

        /// <summary>
        /// Absolute Paths to the files
        /// </summary>
        public static readonly String CONTENT_ROOT = @"D:\DigitalLight\ContentRoot";
        public static readonly String PUBLIC_FOLDER_ROOT_FULL_PATH = CONTENT_ROOT + @"\PublicFolder";
        public static readonly String PRIVATE_OBJECT_ROOT_FULL_PATH = CONTENT_ROOT + @"\PrivateObject";
        public static readonly String PRIVATE_FOLDER_ROOT_FULL_PATH = CONTENT_ROOT + @"\PrivateFolder";
        public static readonly String PRIVATE_GOBO_ROOT_FULL_PATH = CONTENT_ROOT + @"\PrivateGobo";
        public static readonly String PRIVATE_IRIS_ROOT_FULL_PATH = CONTENT_ROOT + @"\PrivateIris";


        /// <summary>
        /// Cached versions of user databases (no goboes are cached on the system)
        /// </summary>
        public static readonly String CONTENT_ROOT_CACHE = @"D:\DigitalLight\ContentRootCache";
        public static readonly String PUBLIC_FOLDER_ROOT_CACHE_FULL_PATH = CONTENT_ROOT_CACHE + @"\PublicFolder";
        public static readonly String PRIVATE_OBJECT_ROOT_CACHE_FULL_PATH = CONTENT_ROOT_CACHE + @"\PrivateObject";
        public static readonly String PRIVATE_FOLDER_ROOT_CACHE_FULL_PATH = CONTENT_ROOT_CACHE + @"\PrivateFolder";
        public static readonly String PRIVATE_GOBO_ROOT_CACHE_FULL_PATH = CONTENT_ROOT_CACHE + @"\PrivateGobo";


        /// <summary>
        /// Same as above, but for when content is played off of C:
        /// </summary>
        public static readonly String DEV_CONTENT_ROOT = @"c:\DigitalLight\ContentRoot";
        public static readonly String DEV_PUBLIC_FOLDER_ROOT_FULL_PATH = DEV_CONTENT_ROOT + @"\PublicFolder";
        public static readonly String DEV_PRIVATE_OBJECT_ROOT_FULL_PATH = DEV_CONTENT_ROOT + @"\PrivateObject";
        public static readonly String DEV_PRIVATE_FOLDER_ROOT_FULL_PATH = DEV_CONTENT_ROOT + @"\PrivateFolder";
        public static readonly String DEV_PRIVATE_GOBO_ROOT_FULL_PATH = DEV_CONTENT_ROOT + @"\PrivateGobo";
        public static readonly String DEV_PRIVATE_IRIS_ROOT_FULL_PATH = DEV_CONTENT_ROOT + @"\PrivateIris";

        /// <summary>
        /// Each working root is switched to its C: variant on its own, so a mix is possible. For
        /// example, if the D: PublicFolder is missing but the D: PrivateFolder exists, public
        /// content is read from C: and private content from D:. LoadDefaultPaths has no step for
        /// privateGoboRootFullPath, so it keeps the D: value.
        /// </summary>
        private static String publicFolderRootFullPath = PUBLIC_FOLDER_ROOT_FULL_PATH;
        private static String privateObjectRootFullPath = PRIVATE_OBJECT_ROOT_FULL_PATH;
        private static String privateFolderRootFullPath = PRIVATE_FOLDER_ROOT_FULL_PATH;
        private static String privateGoboRootFullPath = PRIVATE_GOBO_ROOT_FULL_PATH;
        private static String privateIrisRootFullPath = PRIVATE_IRIS_ROOT_FULL_PATH;


        /// <summary>
        /// Thumbnail folder locations
        /// </summary>
        public static readonly String THUMBNAIL_FOLDER_ROOT_FULL_PATH = @"D:\DigitalLight\Thumbnails";
        public static readonly String PUBLIC_FOLDER_THUMBNAIL_FULL_PATH = THUMBNAIL_FOLDER_ROOT_FULL_PATH + @"\PublicFolder\";
        public static readonly String PRIVATE_FOLDER_THUMBNAIL_FULL_PATH = THUMBNAIL_FOLDER_ROOT_FULL_PATH + @"\PrivateFolder\";
        public static readonly String PRIVATE_GOBO_THUMBNAIL_FULL_PATH = THUMBNAIL_FOLDER_ROOT_FULL_PATH + @"\PrivateGobo\";
        public static readonly String PRIVATE_OBJECT_THUMBNAIL_FULL_PATH = THUMBNAIL_FOLDER_ROOT_FULL_PATH + @"\PrivateObject\";
        public static readonly String PRIVATE_IRIS_THUMBNAIL_FULL_PATH = THUMBNAIL_FOLDER_ROOT_FULL_PATH + @"\PrivateIris\";

        /// <summary>
        /// LoadDefaultPaths does not change these working copies; they keep the D: values.
        /// </summary>
        private static String publicFolderThumbnailFullPath = PUBLIC_FOLDER_THUMBNAIL_FULL_PATH;
        private static String privateFolderThumbnailFullPath = PRIVATE_FOLDER_THUMBNAIL_FULL_PATH;
        private static String privateGoboThumbnailFullPath = PRIVATE_GOBO_THUMBNAIL_FULL_PATH;
        private static String privateObjectThumbnailFullPath = PRIVATE_OBJECT_THUMBNAIL_FULL_PATH;
        private static String privateIrisThumbnailFullPath = PRIVATE_IRIS_THUMBNAIL_FULL_PATH;

        /// <summary>
        /// Stays null until InitializeContentManager runs. The forwarding methods check for null
        /// and then return without doing anything; GenerateThumbnail logs and returns false in that
        /// case.
        /// </summary>
        private IGraphicsEngine graphicsEngine;

        /// <summary>
        /// Handler for config set changes
        /// </summary>
        private ContentManagerConfigSetChangeHandler configSetChangeHandler;
        /// <summary>
        /// Fetched in InitializeContentManager. Until then Notify only logs that it is missing.
        /// </summary>
        private ConfigSetManager configSetManager;



        #endregion

        #region Constructors & Destructors
        /// <summary>
        /// Constructor
        /// </summary>
        public ContentManager()
        {
            // Load Default Paths
            LoadDefaultPaths();

            // Initialize the Message Handler
            configSetChangeHandler = new ContentManagerConfigSetChangeHandler(this);

            // Write out all the registry keys - Note this may fail if we don't run with administrative
            // privileges
            WriteDefaultMediaObjectValuesInRegistry();

        }
        #endregion

        #region ConfigSetChangeNotificationClient Interface Members
        /// <summary>
        /// Returns the config set keys ContentManager watches (currently none)
        /// </summary>
        /// <returns></returns>
        public ArrayList GetConfigSetKeysToWatch()
        {
            // An empty list, whatever the capacity, means no config keys are watched, which is why
            // InitializeContentManager does not register for notifications.
            ArrayList keysToWatch = new ArrayList(1);

            return keysToWatch;
        }

        /// <summary>
        /// Handle notification from ConfigServer
        /// </summary>
        /// <param name="configSetKey"></param>
        /// <param name="configSetValue"></param>
        public void Notify(String configSetKey, String configSetValue)
        {
            // Apart from logging when the manager has not been fetched yet, the key and value
            // passed in are not acted on here. Any exception is logged rather than returned to the
            // remote caller.
            try
            {
                if (this.configSetManager == null)
                {
                    MemoryLogger.LogWriteError("configSetManager is null");
                    return;
                }
            }
            catch (Exception e)
            {
                MemoryLogger.LogWriteException(e);
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Test
        /// </summary>
        /// <returns></returns>
        public bool Test()
        {
            // Always returns true and has no side effects, so a successful call shows only that
            // the object can be reached.
            return true;
        }

        /// <summary>
        /// Intialises Content Mangaer
        /// </summary>
        /// <param name="graphicsEngine">IGraphicsEngine</param>
        public void InitializeContentManager(IGraphicsEngine graphicsEngine)
        {
            // Rejecting null here means the later null checks on graphicsEngine only cover calls
            // made before initialisation.
            if (graphicsEngine == null)
            {
                throw new ArgumentNullException("Graphics Engine Shouldn't be NULL");
            }
            this.graphicsEngine = graphicsEngine;
            configSetManager = ConfigSetManagerClient.GetConfigSetManager();
            // This object watches no keys (GetConfigSetKeysToWatch), so it is not registered for
            // notifications: under Mono, handing a well-known singleton to another remote object
            // unregisters it ("No receiver for uri /ContentManager.rem").
        }


        /// <summary>
        /// Creates new registry entry for the media. Does no check to determine whether we already have a preregistry entryObjects
        /// </summary>
        public static void WriteDefaultMediaObjectValuesInRegistry()
        {
            // CreateSubKey opens the key, or creates it if it is missing, and needs write access
            // to HKEY_LOCAL_MACHINE. Nothing in this method catches the exception thrown when
            // access is denied, so it propagates out of the constructor.
            RegistryKey contentRootKey = Registry.LocalMachine.CreateSubKey(@"Software\Valvinix\ContentRoot",
                RegistryKeyPermissionCheck.ReadWriteSubTree);

            // Open the registry key
            RegistryKey privateFolderKey = contentRootKey.OpenSubKey(ContentManager.PRIVATE_FOLDER_KEY, true);

            // The seeding method called here creates and fills the PrivateGobo key, not
            // PrivateFolder. Whether seeding runs therefore depends on the PrivateFolder key being
            // absent, and it runs again on every call while that key stays absent.
            if (privateFolderKey == null)
            {
                ReadPrivateMediaFoldersAndAutoDmxRegistry(contentRootKey);
            }
            else
            {
                // An existing key is left as it is here. VerifyCitpSerialNumbers later fills in
                // its serial numbers.
                privateFolderKey.Close();
            }


            RegistryKey privateObjectFolderKey = contentRootKey.OpenSubKey(ContentManager.PRIVATE_OBJECT_KEY, true);

            if (privateObjectFolderKey == null)
            {
                // Seeds PrivateObject from the template only when the key does not exist yet. An
                // existing key is not reseeded, so Dmx values from the template never overwrite
                // edited ones.
                ReadPrivateObjectFoldersAndAutoDmxRegistry(contentRootKey);
            }
            else
            {
                privateObjectFolderKey.Close();
            }

            RegistryKey privateIrisFolderKey = contentRootKey.OpenSubKey(ContentManager.PRIVATE_IRIS_KEY, true);

            if (privateIrisFolderKey == null)
            {
                // Same rule for PrivateIris: seed from the template only on first creation.
                ReadIrisFoldersAndAutoDmxRegistry(contentRootKey);
            }
            else
            {
                privateIrisFolderKey.Close();
            }


            RegistryKey publicFolderKey = contentRootKey.OpenSubKey(ContentManager.PUBLIC_FOLDER_KEY, true);

            if (publicFolderKey == null)
            {
                // PublicFolder is created empty, with no template seeding. Its packages gain keys
                // only by other means.
                publicFolderKey = contentRootKey.CreateSubKey(ContentManager.PUBLIC_FOLDER_KEY);

                if (publicFolderKey == null)
                {
                    MemoryLogger.LogWriteError("ContentManager::WriteDefaultMediaObjectValuesInRegistry:  could not create public folder registry key");
                }
                else
                {
                    // Close the key
                    publicFolderKey.Close();
                }
            }
            else
            {
                // Close the key
                publicFolderKey.Close();
            }


            // Runs after seeding, so keys created a moment ago also receive serial numbers.
            VerifyCitpSerialNumbers(contentRootKey);

            // Root is written only when absent. A stored value is kept even if the folders later
            // move between drives.
            if (contentRootKey.GetValue("Root") == null)
            {
                if (Directory.Exists(ContentManager.CONTENT_ROOT))
                {
                    contentRootKey.SetValue("Root", ContentManager.CONTENT_ROOT);
                }
                else
                {
                    contentRootKey.SetValue("Root", ContentManager.DEV_CONTENT_ROOT);
                }
            }

            // The parent key is opened read-only, but VerifyMediaFormats opens each package key
            // with writable=true, and writability is per handle. GetDirectories throws if the
            // public root exists on neither drive, and that exception leaves this method.
            VerifyMediaFormats(contentRootKey.OpenSubKey(ContentManager.PUBLIC_FOLDER_KEY), Directory.GetDirectories(publicFolderRootFullPath));


            // GatherMediaData opens the child of contentRootKey named after the last path segment.
            // The single entry must therefore end in "PrivateFolder", matching the registry key
            // name: for example, a path ending in ContentRoot\PrivateFolder opens
            // ContentRoot\PrivateFolder.
            String[] privateFolderDirs = { ContentManager.privateFolderRootFullPath };
            GatherMediaData(contentRootKey, privateFolderDirs);
            // Closed only after every child handle opened from it has been used.
            contentRootKey.Close();

        }

        /// <summary>
        /// Uses OpenSubKey rather than CreateSubKey, so a missing category key is left missing.
        /// CITPLevel is overwritten on every call, while the serial number is written only when
        /// absent.
        /// </summary>
        private static void SetRegistryFolderSubKey(string name, string citpLevel)
        {
            RegistryKey osfolder = Registry.LocalMachine.OpenSubKey(name, RegistryKeyPermissionCheck.ReadWriteSubTree);

            if (osfolder != null)
            {
                osfolder.SetValue("CITPLevel", citpLevel);
                if (osfolder.GetValue("CitpSerialNumber") == null)
                {
                    osfolder.SetValue("CitpSerialNumber", CITP_DEFAULT_SERIAL_NUMBER);
                }

                osfolder.Close();
            }
        }
        /// <summary>
        /// Writes the appropriate citplevel string in the key for the appropriate caterogy (i.e package 1, pkg 2, etc.). These
        /// must be ready by the server before the inputs are sent 
        /// </summary>
        public static void WriteDefaultFolderCITPLevelStrings()
        {
            // The five categories handled through SetRegistryFolderSubKey. PrivateEffect is
            // handled below because it is created when missing and carries three fixed children.
            SetRegistryFolderSubKey(@"Software\Valvinix\ContentRoot" +
                REG_KEY_SEPARATOR + PRIVATE_FOLDER_KEY, PRIVATE_FOLDER_CITP_LEVEL);
            SetRegistryFolderSubKey(@"Software\Valvinix\ContentRoot" +
                REG_KEY_SEPARATOR + PRIVATE_GOBO_KEY, PRIVATE_GOBO_CITP_LEVEL);
            SetRegistryFolderSubKey(@"Software\Valvinix\ContentRoot" +
                REG_KEY_SEPARATOR + PUBLIC_FOLDER_KEY, PUBLIC_FOLDER_CITP_LEVEL);
            SetRegistryFolderSubKey(@"Software\Valvinix\ContentRoot" +
                REG_KEY_SEPARATOR + PRIVATE_OBJECT_KEY, PRIVATE_OBJECT_CITP_LEVEL);
            SetRegistryFolderSubKey(@"Software\Valvinix\ContentRoot" +
                REG_KEY_SEPARATOR + PRIVATE_IRIS_KEY, PRIVATE_IRIS_CITP_LEVEL);

            // Open the registry key (will create it if it does not exist)
            RegistryKey effectsFolderKey = Registry.LocalMachine.CreateSubKey(@"Software\Valvinix\ContentRoot" +
                REG_KEY_SEPARATOR + PRIVATE_EFFECT_KEY, RegistryKeyPermissionCheck.ReadWriteSubTree);

            // Unlike the other categories, the effect key is created when missing, so its
            // CITPLevel and children are always present after this call, provided access is
            // granted.
            if (effectsFolderKey != null)
            {
                effectsFolderKey.SetValue("CITPLevel", PRIVATE_EFFECT_CITP_LEVEL);
                if (effectsFolderKey.GetValue("CitpSerialNumber") == null)
                {
                    effectsFolderKey.SetValue("CitpSerialNumber", CITP_DEFAULT_SERIAL_NUMBER);
                }

                // CreateSubKey also opens an existing child, so running this again only refreshes
                // the level and keeps any existing serial.
                RegistryKey subKey = effectsFolderKey.CreateSubKey("VisualModes");
                if (subKey != null)
                {
                    subKey.SetValue("CITPLevel", VISUAL_MODES_CITP_LEVEL);
                    if (subKey.GetValue("CitpSerialNumber") == null)
                    {
                        subKey.SetValue("CitpSerialNumber", CITP_DEFAULT_SERIAL_NUMBER);
                    }
                    subKey.Close();
                }

                subKey = effectsFolderKey.CreateSubKey("LayerEffects");
                if (subKey != null)
                {
                    subKey.SetValue("CITPLevel", LAYER_EFFECTS_CITP_LEVEL);
                    if (subKey.GetValue("CitpSerialNumber") == null)
                    {
                        subKey.SetValue("CitpSerialNumber", CITP_DEFAULT_SERIAL_NUMBER);
                    }
                    subKey.Close();
                }

                subKey = effectsFolderKey.CreateSubKey("GlobalEffects");
                if (subKey != null)
                {
                    subKey.SetValue("CITPLevel", GLOBAL_EFFECTS_CITP_LEVEL);
                    if (subKey.GetValue("CitpSerialNumber") == null)
                    {
                        subKey.SetValue("CitpSerialNumber", CITP_DEFAULT_SERIAL_NUMBER);
                    }
                    subKey.Close();
                }
                // The parent is closed after its three children have been written.
                effectsFolderKey.Close();
            }

        }

        /// <summary>
        /// Gives names such as "Error0", "Error1", numbered in the order errors were found. The
        /// scan loop in VerifyMediaFormats builds the same names inline, so both must keep this
        /// format.
        /// </summary>
        private static String GetErrorKeyForIndex(int index)
        {
            return String.Format("Error{0}", index);
        }

        private static String GetWarningKeyForIndex(int index)
        {
            return String.Format("Warning{0}", index);
        }

        /// <summary>
        /// Maintains key integrity of the registry keys we support - puts them back to defaults if things
        /// went wrong
        /// </summary>
        /// <param name="rootFolderKey">the root folder of either the private folder clips or the public
        /// folder clips</param>
        /// <param name="mediaDirectories">the subfolders in either the private clip directory or the
        /// public clip directory, each folder represents a different package</param>
        private static void VerifyMediaFormats(RegistryKey rootFolderKey,
            String[] mediaDirectories)
        {

            // Loop through all Directories
            foreach (String directory in mediaDirectories)
            {
                // DirectoryInfo.Name is the last path segment: for a package folder PackA under
                // the public root, it yields "PackA", the name of the package's registry subkey.
                DirectoryInfo directoryInfo = new DirectoryInfo(directory);
                if (directoryInfo != null)
                {
                    // Packages without an existing registry key are skipped entirely. This method
                    // never creates keys for new folders on disk.
                    RegistryKey publicFolderKey = rootFolderKey.OpenSubKey(directoryInfo.Name.ToString(), true);

                    if (publicFolderKey != null)
                    {
                        // Get media files for that directory
                        String[] files = System.IO.Directory.GetFiles(directory);

                        // Loop through all media files
                        foreach (String file in files)
                        {
                            // The test matches ".db" anywhere in the full path. Any matching file
                            // is deleted from disk and skipped before any other check.
                            if (file.Contains(".db"))
                            {
                                File.Delete(file);
                                continue;
                            }

                            FileInfo fileInfo = new FileInfo(file);

                            // Only movie extensions are processed here; stills in public packages
                            // get no registry updates from this method.
                            if (IsMoviePath(file) == true)
                            {
                                // Media keys are named by file name with extension, for example
                                // "clip.mov", directly under the package key.
                                RegistryKey mediaFileKey = publicFolderKey.OpenSubKey(fileInfo.Name, true);

                                if (mediaFileKey != null)
                                {
                                    // Re-analysis is needed if any of the five values is missing.
                                    bool genFileAnalysis = mediaFileKey.GetValue("HasSound") == null ||
                                        mediaFileKey.GetValue("FrameCount") == null ||
                                        mediaFileKey.GetValue("FrameRate") == null ||
                                        mediaFileKey.GetValue("Width") == null ||
                                        mediaFileKey.GetValue("Height") == null;

                                    if (genFileAnalysis == false)
                                    {
                                        // The casts expect FrameCount, Width and Height stored as
                                        // integers and FrameRate stored as a string. A value of
                                        // another kind throws InvalidCastException, which nothing
                                        // in this call chain catches.
                                        int frameCount = (int)mediaFileKey.GetValue("FrameCount");
                                        String frameRateStr = (String)mediaFileKey.GetValue("FrameRate");
                                        int width = (int)mediaFileKey.GetValue("Width");
                                        int height = (int)mediaFileKey.GetValue("Height");
                                        // Zero values count as missing, so a key holding Width 0,
                                        // for example, is analysed again.
                                        genFileAnalysis = frameCount == 0 || frameRateStr == "0" || width == 0 || height == 0;
                                    }
                                    if (genFileAnalysis == true)
                                    {
                                        // Runs the media check on the full path, and its results
                                        // replace all five values.
                                        AnalysisResults analysisResult = MediaTools.MediaFileCheck(fileInfo.FullName);
                                        if (analysisResult.HasSound == true)
                                        {
                                            // HasSound is stored as the text "Yes" or "No". Only
                                            // its presence is tested above.
                                            mediaFileKey.SetValue("HasSound", "Yes");
                                        }
                                        else
                                        {
                                            mediaFileKey.SetValue("HasSound", "No");
                                        }
                                        // SetValue picks the registry kind from each value's
                                        // runtime type. The next pass casts these back, expecting
                                        // integers for the counts and sizes and a string for the
                                        // rate.
                                        mediaFileKey.SetValue("FrameCount", analysisResult.FrameCount);
                                        mediaFileKey.SetValue("FrameRate", analysisResult.FrameRate);
                                        mediaFileKey.SetValue("Width", analysisResult.HorizontalResolution);
                                        mediaFileKey.SetValue("Height", analysisResult.VerticalResolution);


                                        // Errors and warnings are numbered separately. Issues
                                        // [Warning, Error, Warning] become Warning0, Error0 and
                                        // Warning1. Older ErrorN or WarningN values at higher
                                        // indices are not removed; values at the same indices are
                                        // overwritten.
                                        int numIssues = analysisResult.GetNumberOfIssues;
                                        int numWarnings = 0;
                                        int numErrors = 0;
                                        for (int issueIndex = 0; issueIndex < numIssues; issueIndex++)
                                        {
                                            MediaIssue issue = analysisResult.GetIssue(issueIndex);
                                            if (issue.Severity == MediaIssueSeverity.Error)
                                            {
                                                // Any error-level issue forces Dmx to "0", and the
                                                // step below then copies it into CITPLevel.
                                                mediaFileKey.SetValue("Dmx", "0");
                                                mediaFileKey.SetValue(GetErrorKeyForIndex(numErrors), issue.Issue);
                                                numErrors++;
                                            }
                                            else if (issue.Severity == MediaIssueSeverity.Warning)
                                            {
                                                mediaFileKey.SetValue(GetWarningKeyForIndex(numWarnings), issue.Issue);
                                                numWarnings++;
                                            }
                                        }
                                    }

                                    // The file-level serial is filled only when missing.
                                    if (mediaFileKey.GetValue("CitpSerialNumber") == null)
                                    {
                                        mediaFileKey.SetValue("CitpSerialNumber", CITP_DEFAULT_SERIAL_NUMBER);
                                    }

                                    // CITPLevel always mirrors Dmx. A key with no Dmx gets "0" for
                                    // both.
                                    if (mediaFileKey.GetValue("Dmx") != null)
                                    {
                                        mediaFileKey.SetValue("CITPLevel", mediaFileKey.GetValue("Dmx"));
                                    }
                                    else
                                    {
                                        mediaFileKey.SetValue("Dmx", "0");
                                        mediaFileKey.SetValue("CITPLevel", "0");
                                    }

                                    // Set only once from the file's creation time. Later changes
                                    // to the file do not update it.
                                    if (mediaFileKey.GetValue("MediaVersionTimeStamp") == null)
                                    {
                                        DateTime date = fileInfo.CreationTime;
                                        uint seconds = SecondsSinceJan_1_1970(date);
                                        mediaFileKey.SetValue("MediaVersionTimeStamp", seconds.ToString());
                                    }


                                    // ValueCount serves only as an upper bound on iterations.
                                    // errorIndex advances only when ErrorN exists, so the loop
                                    // walks Error0, Error1 and so on until the first gap and then
                                    // keeps rechecking that missing name.
                                    int mediaPropertyCount = mediaFileKey.ValueCount;
                                    int errorIndex = 0;

                                    for (int valueIndex = 0; valueIndex < mediaPropertyCount; valueIndex++)
                                    {
                                        // Example: Error0 is "bad codec" and Error1 is a "failed
                                        // to find" message. The first pass skips Error0 and moves
                                        // to index 1; the second pass handles Error1 and stops.
                                        String currValueName = string.Format("Error{0}", errorIndex);

                                        Object currValueObj = mediaFileKey.GetValue(currValueName);

                                        if (currValueObj != null)
                                        {
                                            // Only the first "failed to find" message is handled
                                            // on each call; the loop breaks after it whatever the
                                            // outcome.
                                            String currValue = currValueObj as String;
                                            if (currValue.Contains("failed to find"))
                                            {
                                                // Takes everything from the first "D:" onward as a
                                                // file path, so the message must contain an
                                                // upper-case "D:". Without it, IndexOf returns -1
                                                // and Substring throws ArgumentOutOfRangeException.
                                                String cachedPath = currValue.Substring(currValue.IndexOf("D:"));
                                                // If the referenced file is still missing, the error
                                                // is kept. If it now exists, the error value is
                                                // deleted below.
                                                if (File.Exists(cachedPath) == false)
                                                {
                                                    // file no longer exists, stop validating file
                                                    break;
                                                }

                                                mediaFileKey.DeleteValue(currValueName);
                                                break;
                                            }
                                            errorIndex++;
                                        }
                                    }

                                    // Each media key is closed before moving on to the next file.
                                    mediaFileKey.Close();
                                }
                            }
                        }

                        // The package key follows the same serial and Dmx/CITPLevel rules as its
                        // files; a package with no Dmx gets "0" for both.
                        if (publicFolderKey.GetValue("CitpSerialNumber") == null)
                        {
                            publicFolderKey.SetValue("CitpSerialNumber", CITP_DEFAULT_SERIAL_NUMBER);
                        }
                        if (publicFolderKey.GetValue("Dmx") != null)
                        {
                            publicFolderKey.SetValue("CITPLevel", publicFolderKey.GetValue("Dmx"));
                        }
                        else
                        {
                            publicFolderKey.SetValue("Dmx", "0");
                            publicFolderKey.SetValue("CITPLevel", "0");
                        }

                        publicFolderKey.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Loops through all clip2d and clip 3d folders and makes sure information exists
        /// in the registry
        /// </summary>
        /// <param name="rootFolderKey">the root folder of either the private folder clips or the public
        /// folder clips</param>
        /// <param name="mediaDirectories">the subfolders in either the private clip directory or the
        /// public clip directory, each folder represents a different package</param>
        private static void GatherMediaData(RegistryKey rootFolderKey,
            String[] mediaDirectories)
        {

            // Loop through all Directories
            foreach (String directory in mediaDirectories)
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(directory);
                if (directoryInfo != null)
                {
                    RegistryKey publicFolderKey = rootFolderKey.OpenSubKey(directoryInfo.Name.ToString(), true);

                    if (publicFolderKey != null)
                    {
                        // Each subdirectory is a package. Only packages that already have a
                        // registry key are processed, and GetDirectories throws if the root folder
                        // is missing.
                        string[] subkeys = Directory.GetDirectories(directory);

                        foreach (String subkey in subkeys)
                        {
                            DirectoryInfo subdirInfo = new DirectoryInfo(subkey);
                            RegistryKey subKeyRegistry = publicFolderKey.OpenSubKey(subdirInfo.Name.ToString(), true);

                            if (subKeyRegistry != null)
                            {
                                // Get media files for that directory
                                String[] subDirFiles = System.IO.Directory.GetFiles(subkey);
                                // Unlike VerifyMediaFormats, this loop deletes nothing; every file
                                // is either a movie or is treated as a still.
                                foreach (String file in subDirFiles)
                                {
                                    // Loop through all media files
                                    if (IsMoviePath(file) == true)
                                    {
                                        FileInfo fileInfo = new FileInfo(file);
                                        RegistryKey mediaFileKey = subKeyRegistry.OpenSubKey(fileInfo.Name, true);

                                        if (mediaFileKey != null)
                                        {
                                            // Same re-analysis test as VerifyMediaFormats: any of
                                            // the five values missing, or, below, any of them
                                            // zero.
                                            bool genFileAnalysis = mediaFileKey.GetValue("HasSound") == null ||
                                                mediaFileKey.GetValue("FrameCount") == null ||
                                                mediaFileKey.GetValue("FrameRate") == null ||
                                                mediaFileKey.GetValue("Width") == null ||
                                                mediaFileKey.GetValue("Height") == null;

                                            if (genFileAnalysis == false)
                                            {
                                                // The casts carry the same type rules as
                                                // VerifyMediaFormats, and a mismatch throws out of
                                                // the caller.
                                                int frameCount = (int)mediaFileKey.GetValue("FrameCount");
                                                String frameRateStr = (String)mediaFileKey.GetValue("FrameRate");
                                                int width = (int)mediaFileKey.GetValue("Width");
                                                int height = (int)mediaFileKey.GetValue("Height");
                                                genFileAnalysis = frameCount == 0 || frameRateStr == "0" || width == 0 || height == 0;
                                            }

                                            if (genFileAnalysis == true)
                                            {
                                                // Logged at error level even though re-analysis is
                                                // the normal way missing data is filled.
                                                MemoryLogger.LogWriteError(String.Format("File analysis was not there for {0}, doing analysis", fileInfo.Name));
                                                AnalysisResults analysisResult = MediaTools.MediaFileCheck(fileInfo.FullName);
                                                // A null result leaves the values missing, so the
                                                // next run tries the analysis again.
                                                if (analysisResult != null)
                                                {
                                                    if (analysisResult.HasSound == true)
                                                    {
                                                        mediaFileKey.SetValue("HasSound", "Yes");
                                                    }
                                                    else
                                                    {
                                                        mediaFileKey.SetValue("HasSound", "No");
                                                    }
                                                    mediaFileKey.SetValue("FrameCount", analysisResult.FrameCount);
                                                    mediaFileKey.SetValue("FrameRate", analysisResult.FrameRate);
                                                    mediaFileKey.SetValue("Width", analysisResult.HorizontalResolution);
                                                    mediaFileKey.SetValue("Height", analysisResult.VerticalResolution);
                                                }
                                                else
                                                {
                                                    MemoryLogger.LogWriteError(String.Format("File analysis failed for {0}", fileInfo.Name));
                                                }
                                            }

                                            // Written once from the creation time, using the same
                                            // conversion as elsewhere.
                                            if (mediaFileKey.GetValue("MediaVersionTimeStamp") == null)
                                            {
                                                DateTime date = fileInfo.CreationTime;
                                                uint seconds = SecondsSinceJan_1_1970(date);
                                                mediaFileKey.SetValue("MediaVersionTimeStamp", seconds.ToString());
                                            }

                                            // Same mirroring rule: CITPLevel copies Dmx, or both
                                            // become "0".
                                            if (mediaFileKey.GetValue("Dmx") != null)
                                            {
                                                mediaFileKey.SetValue("CITPLevel", mediaFileKey.GetValue("Dmx"));
                                            }
                                            else
                                            {
                                                mediaFileKey.SetValue("Dmx", "0");
                                                mediaFileKey.SetValue("CITPLevel", "0");
                                            }


                                            mediaFileKey.Close();
                                        }
                                        else
                                        {
                                            // A movie without a key is logged. A still without a
                                            // key, handled below, is skipped silently.
                                            MemoryLogger.LogWriteError(String.Format("Failed to open registry key for movie: {0}", fileInfo.Name));
                                        }
                                    }
                                    else
                                    {
                                        // Any file not matched by IsMoviePath is loaded as an
                                        // image, whatever its extension.
                                        FileInfo fileInfo = new FileInfo(file);
                                        RegistryKey mediaFileKey = subKeyRegistry.OpenSubKey(fileInfo.Name, true);

                                        if (mediaFileKey != null)
                                        {
                                            // If any of the three values is missing, all three are
                                            // written again together, including the timestamp.
                                            if (mediaFileKey.GetValue("Width") == null ||
                                                mediaFileKey.GetValue("Height") == null ||
                                                mediaFileKey.GetValue("MediaVersionTimeStamp") == null)
                                            {
                                                try
                                                {
                                                    // DirectoryName plus Name rebuilds the full path. A
                                                    // file that is not an image throws here, and the
                                                    // catch below logs it so the loop goes on with the
                                                    // next file.
                                                    Image fileImage = Image.FromFile(fileInfo.DirectoryName + "\\" + fileInfo.Name);
                                                    if (fileImage != null)
                                                    {
                                                        int width = fileImage.Width;
                                                        int height = fileImage.Height;
                                                        // Still sizes are stored as strings, unlike movie
                                                        // sizes, which are stored with the analysis result's
                                                        // own type.
                                                        mediaFileKey.SetValue("Width", width.ToString());
                                                        mediaFileKey.SetValue("Height", height.ToString());
                                                        DateTime date = fileInfo.CreationTime;
                                                        uint seconds = SecondsSinceJan_1_1970(date);
                                                        mediaFileKey.SetValue("MediaVersionTimeStamp", seconds.ToString());
                                                        // Image.FromFile keeps the file open until the image
                                                        // is disposed, so disposing it releases the file.
                                                        fileImage.Dispose();
                                                    }
                                                }
                                                catch (Exception fileEx)
                                                {
                                                    MemoryLogger.LogWriteError(String.Format("Failed to open image file: {0} {1}", fileInfo.Name, fileEx.Message));
                                                }
                                            }

                                            if (mediaFileKey.GetValue("Dmx") != null)
                                            {
                                                mediaFileKey.SetValue("CITPLevel", mediaFileKey.GetValue("Dmx"));
                                            }
                                            else
                                            {
                                                mediaFileKey.SetValue("Dmx", "0");
                                                mediaFileKey.SetValue("CITPLevel", "0");
                                            }

                                            mediaFileKey.Close();
                                        }

                                    }
                                } // finished location all files in folder

                                // The package's serial number is filled only when missing.
                                if (subKeyRegistry.GetValue("CitpSerialNumber") == null)
                                {
                                    subKeyRegistry.SetValue("CitpSerialNumber", CITP_DEFAULT_SERIAL_NUMBER);
                                }

                                if (subKeyRegistry.GetValue("Dmx") != null)
                                {
                                    subKeyRegistry.SetValue("CITPLevel", subKeyRegistry.GetValue("Dmx"));
                                }
                                else
                                {
                                    // A package without a Dmx value gets CITPLevel "1", while
                                    // files and the root folder key get "0" in the same case.
                                    subKeyRegistry.SetValue("Dmx", "0");
                                    subKeyRegistry.SetValue("CITPLevel", "1");
                                }

                                subKeyRegistry.Close();
                            } // closed sub key
                        } // no more subdirs


                        // The category key itself, for example PrivateFolder, gets the same serial
                        // and Dmx/CITPLevel treatment once all its packages are done.
                        if (publicFolderKey.GetValue("CitpSerialNumber") == null)
                        {
                            publicFolderKey.SetValue("CitpSerialNumber", CITP_DEFAULT_SERIAL_NUMBER);
                        }
                        if (publicFolderKey.GetValue("Dmx") != null)
                        {
                            publicFolderKey.SetValue("CITPLevel", publicFolderKey.GetValue("Dmx"));
                        }
                        else
                        {
                            publicFolderKey.SetValue("Dmx", "0");
                            publicFolderKey.SetValue("CITPLevel", "0");
                        }

                        publicFolderKey.Close();
                    } // opened public folder key

                }
            }
        }

        /// <summary>
        /// Compares Extension to Determine if we are dealing with a Movie or a Still
        /// </summary>
        /// <param name="file">the file to compare</param>
        /// <returns>true for movie</returns>
        private static bool IsMoviePath(String file)
        {
            // EndsWith is case-sensitive here, so "CLIP.AVI" is not a movie and GatherMediaData
            // would try to load it as an image.
            return file.EndsWith(".avi") ||
                file.EndsWith(".mov") ||
                file.EndsWith(".mpg") ||
                file.EndsWith(".m2v") ||
                file.EndsWith(".mpv") ||
                file.EndsWith(".mpeg") ||
                file.EndsWith(".divx") ||
                file.EndsWith(".m2t") ||
                file.EndsWith(".mp4") ||
                file.EndsWith(".wmv") ||
                file.EndsWith(".mpe");
        }

        /// <summary>
        /// Loads Default Folder Locations. Uses the dev locations if the user locations
        /// don't exist
        /// </summary>
        private static void LoadDefaultPaths()
        {
            // Each path is checked on its own, so some working paths can end up on C: while others
            // stay on D:.
            if (Directory.Exists(userMediaBackupLocation) == false)
            {
                userMediaBackupLocation = DEV_USER_MEDIA_BACKUP_LOCATION;
            }
            if (Directory.Exists(userObjectBackupLocation) == false)
            {
                userObjectBackupLocation = DEV_USER_OBJECT_BACKUP_LOCATION;
            }

            // A missing D: public root switches publicFolderRootFullPath to the C: variant, which
            // VerifyMediaFormats and VerifyContentThumbnails then read.
            if (Directory.Exists(publicFolderRootFullPath) == false)
            {
                publicFolderRootFullPath = DEV_PUBLIC_FOLDER_ROOT_FULL_PATH;
            }

            if (Directory.Exists(privateObjectRootFullPath) == false)
            {
                privateObjectRootFullPath = DEV_PRIVATE_OBJECT_ROOT_FULL_PATH;
            }

            if (Directory.Exists(privateFolderRootFullPath) == false)
            {
                privateFolderRootFullPath = DEV_PRIVATE_FOLDER_ROOT_FULL_PATH;
            }

            if (Directory.Exists(privateIrisRootFullPath) == false)
            {
                privateIrisRootFullPath = DEV_PRIVATE_IRIS_ROOT_FULL_PATH;
            }

            // Check to see if the cache directory exists, if not create it
            if (Directory.Exists(CONTENT_ROOT_CACHE) == false) 
            {
                // CreateDirectory also creates missing parent folders and does nothing if the
                // folder exists. It throws if the drive is unavailable, and the constructor lets
                // that exception through.
                Directory.CreateDirectory(CONTENT_ROOT_CACHE);
            }

            // Check to see if the user media cache directory exists, if not create it
            if (Directory.Exists(PUBLIC_FOLDER_ROOT_CACHE_FULL_PATH) == false)
            {
                Directory.CreateDirectory(PUBLIC_FOLDER_ROOT_CACHE_FULL_PATH);
            }

            // Check to see if the user media cache directory exists, if not create it
            if (Directory.Exists(PRIVATE_OBJECT_ROOT_CACHE_FULL_PATH) == false)
            {
                Directory.CreateDirectory(PRIVATE_OBJECT_ROOT_CACHE_FULL_PATH);
            }

            // Check to see if the user media cache directory exists, if not create it
            if (Directory.Exists(PRIVATE_FOLDER_ROOT_CACHE_FULL_PATH) == false)
            {
                Directory.CreateDirectory(PRIVATE_FOLDER_ROOT_CACHE_FULL_PATH);
            }

            // Check to see if the user media cache directory exists, if not create it
            if (Directory.Exists(PRIVATE_GOBO_ROOT_CACHE_FULL_PATH) == false)
            {
                Directory.CreateDirectory(PRIVATE_GOBO_ROOT_CACHE_FULL_PATH);
            }
        }

        /// <summary>
        /// Makes sure that Object or Iris Registry Folder Key has CITP Information
        /// </summary>
        /// <param name="contentRootKey"></param>
        /// <param name="subkey"></param>
        private static void VerifyCitpSerialNumbersInMeshSubkeys(RegistryKey contentRootKey, String subkey)
        {

            // Open the registry key
            RegistryKey privateObjectFolderKey = contentRootKey.OpenSubKey(subkey, true);

            // Object and iris keys are flat: the category key holds one subkey per file and
            // nothing deeper, so only two levels are visited.
            if (privateObjectFolderKey != null)
            {

                // The category key's own serial is filled before its children's.
                if (privateObjectFolderKey.GetValue("CitpSerialNumber") == null)
                {
                    privateObjectFolderKey.SetValue("CitpSerialNumber", CITP_DEFAULT_SERIAL_NUMBER);
                }

                // The names come from the registry, not from disk, so only files that already have
                // keys are touched.
                String[] privateObjectFolders = privateObjectFolderKey.GetSubKeyNames();

                foreach (String file in privateObjectFolders)
                {
                    // FileInfo is used only for Name, which for a bare subkey name such as
                    // "cube.obj" returns the same string.
                    FileInfo fileInfo = new FileInfo(file);

                    if (fileInfo != null)
                    {
                        RegistryKey subKey = privateObjectFolderKey.OpenSubKey(fileInfo.Name, true);
                        if (subKey != null)
                        {

                            if (subKey.GetValue("CitpSerialNumber") == null)
                            {
                                subKey.SetValue("CitpSerialNumber",
                                    CITP_DEFAULT_SERIAL_NUMBER);
                            }

                            // Object and iris entries follow the same rule as media files:
                            // CITPLevel copies Dmx, or both become "0".
                            if (subKey.GetValue("Dmx") != null)
                            {
                                subKey.SetValue("CITPLevel", subKey.GetValue("Dmx"));
                            }
                            else
                            {
                                subKey.SetValue("Dmx", "0");
                                subKey.SetValue("CITPLevel", "0");
                            }

                            subKey.Close();
                        }
                    }
                }

                privateObjectFolderKey.Close();
            }
        }


        /// <summary>
        /// Ensures the CITP utility information extsts about the content
        /// </summary>
        private static void VerifyCitpSerialNumbersInContentSubkeys(RegistryKey contentRootKey, String subkey)
        {
            // Open the registry key
            RegistryKey privateFolderKey = contentRootKey.OpenSubKey(subkey, true);

            // Content keys have three levels (category, package, media), and only serial numbers
            // are filled here; Dmx and CITPLevel are left untouched.
            if (privateFolderKey != null)
            {

                if (privateFolderKey.GetValue("CitpSerialNumber") == null)
                {
                    privateFolderKey.SetValue("CitpSerialNumber", CITP_DEFAULT_SERIAL_NUMBER);
                }

                String[] privateFolders = privateFolderKey.GetSubKeyNames();

                foreach (String folder in privateFolders)
                {
                    // Packages are taken from the registry's subkey names, so packages that have
                    // keys but no folder on disk are still visited.
                    RegistryKey subKey = privateFolderKey.OpenSubKey(folder, true);

                    if (subKey != null)
                    {

                        if (subKey.GetValue("CitpSerialNumber") == null)
                        {
                            subKey.SetValue("CitpSerialNumber", CITP_DEFAULT_SERIAL_NUMBER);
                        }

                        String[] medias = subKey.GetSubKeyNames();
                        foreach (String media in medias)
                        {
                            // Each media key is guarded separately, so one failing key is logged
                            // while the rest are still processed. Failures at the package level
                            // are not caught here.
                            try
                            {

                                RegistryKey mencodedmedia = subKey.OpenSubKey(media, true);

                                if (mencodedmedia != null)
                                {
                                    if (mencodedmedia.GetValue("CitpSerialNumber") == null)
                                    {
                                        mencodedmedia.SetValue("CitpSerialNumber",
                                            CITP_DEFAULT_SERIAL_NUMBER);
                                    }

                                    mencodedmedia.Close();
                                }
                            }
                            catch (Exception mediaExc)
                            {
                                MemoryLogger.LogWriteException(mediaExc);
                            }
                        }



                        subKey.Close();
                    }
                }

                privateFolderKey.Close();
            }
        }
        /// <summary>
        /// Media and gobo categories use the three-level walk, and object and iris categories use
        /// the flat two-level walk.
        /// </summary>
        private static void VerifyCitpSerialNumbers(RegistryKey contentRootKey)
        {

            VerifyCitpSerialNumbersInContentSubkeys(contentRootKey, PRIVATE_FOLDER_KEY);
            VerifyCitpSerialNumbersInContentSubkeys(contentRootKey, PRIVATE_GOBO_KEY);
            VerifyCitpSerialNumbersInMeshSubkeys(contentRootKey, PRIVATE_OBJECT_KEY);
            VerifyCitpSerialNumbersInMeshSubkeys(contentRootKey, PRIVATE_IRIS_KEY);
        }


        /// <summary>
        /// Opens user back up area and finds the appropropriate Dmx Value
        /// </summary>
        /// <param name="regStreamList">the contents of the backup registry file</param>
        /// <param name="dir">the directory to find</param>
        /// <returns>-1 if no Dmx Value located - otherwise returns the dmx value</returns>
        private static int FindFolderDmxInRegFile(List<String> regStreamList, String dir)
        {
            // Returns -1 when no header matches, or when the matching header is not followed by a
            // Dmx line.
            int itemDmx = -1;
            int ptr = 0;

            // Loop through File Contents looking for our dir
            foreach (String line in regStreamList)
            {
                if (line.Contains(dir) == true)
                {
                    // A match needs dir to end exactly at the first ']'. For dir
                    // "PrivateGobo\Pack1", a header ending "PrivateGobo\Pack1]" matches, but one
                    // ending "PrivateGobo\Pack10]" does not, because the ']' comes one character
                    // later.
                    int registryPrefixLen = dir.Length;
                    int foundIndex = line.IndexOf(dir);
                    if ((line.IndexOf(']') == (foundIndex + registryPrefixLen)))
                    {
                        // This relies on the filtered list holding only header and Dmx lines, so
                        // the next entry is either this key's Dmx line or the next header. A
                        // matching header in last place makes ptr + 1 out of range and throws.
                        String dmxLine = regStreamList[ptr + 1];
                        if (dmxLine.Contains("Dmx"))
                        {
                            // Example: for the line "Dmx"="12", '=' is at index 5, the opening
                            // quote of the value at 6 and the closing quote at 9, so Substring(7,
                            // 2) gives "12", which converts to 12. Text that is not numeric throws
                            // FormatException.
                            int startIndex = dmxLine.IndexOf('=');
                            startIndex = dmxLine.IndexOf('"', startIndex + 1);
                            int endIndex = dmxLine.IndexOf('"', startIndex + 1);

                            String strValue = dmxLine.Substring(startIndex + 1, endIndex - startIndex - 1);
                            itemDmx = Convert.ToInt32(strValue);

                            // The Dmx line is removed before the header so that index ptr still
                            // points at the header. Removing both keeps later searches over the
                            // same list from matching this entry again.
                            regStreamList.RemoveAt(ptr + 1);
                        }
                        // The list is changed only just before the break, so the foreach
                        // enumerator is never advanced after the change.
                        regStreamList.RemoveAt(ptr);

                        // Break Out of Loop we found the match
                        break;
                    }
                }
                // ptr tracks the index of the current line so the following line can be read and
                // removed.
                ptr++;
            }

            return itemDmx;
        }

        /// <summary>
        /// Opens user back up area and finds the appropropriate Dmx Value
        /// </summary>
        /// <param name="regStreamList">the contents of the backup registry file</param>
        /// <param name="dir">the directory to find</param>
        /// <returns>-1 if no Dmx Value located - otherwise returns the dmx value</returns>
        private static int FindFileDmxInRegFile(List<String> regStreamList, String dir, String file)
        {
            // Same return rule as FindFolderDmxInRegFile.
            int itemDmx = -1;
            int ptr = 0;

            // Loop through File Contents looking for our dir
            foreach (String line in regStreamList)
            {
                // No ']' position is checked here: the first line containing both strings anywhere
                // wins. For dir "PrivateObject" and file "cube.obj", a header for that file's key
                // matches.
                if ((line.Contains(dir) == true) && (line.Contains(file) == true))
                {
                    // The same rules as the folder search apply: the next entry must be the Dmx
                    // line, and a matching last entry throws.
                    String dmxLine = regStreamList[ptr + 1];
                    if (dmxLine.Contains("Dmx"))
                    {
                        int startIndex = dmxLine.IndexOf('=');
                        startIndex = dmxLine.IndexOf('"', startIndex + 1);
                        int endIndex = dmxLine.IndexOf('"', startIndex + 1);

                        String strValue = dmxLine.Substring(startIndex + 1, endIndex - startIndex - 1);
                        itemDmx = Convert.ToInt32(strValue);
                        // Consumed lines are removed, so a second file with the same name finds
                        // the next matching header rather than this one.
                        regStreamList.RemoveAt(ptr + 1);
                    }
                    regStreamList.RemoveAt(ptr);

                    // Break Out of Loop we found the match
                    break;
                }
                ptr++;
            }

            return itemDmx;
        }

        private static void ReadPrivateMediaFoldersAndAutoDmxRegistry(RegistryKey contentRootKey)
        {
            // The template name is relative, so it resolves against the process's current
            // directory. A missing file throws FileNotFoundException out of the constructor's call
            // chain.
            StreamReader reader = new StreamReader(REGISTRY_TEMPLATE);

            List<String> regFileLineByLine = new List<String>();

            if (reader != null)
            {

                // Peek returns -1 at end of stream, which ends the loop.
                while (reader.Peek() > 0)
                {
                    String currLine = reader.ReadLine();

                    // Keeping only lines with "HKEY" or "Dmx" places each key header directly
                    // before its Dmx line, which both finder methods depend on.
                    if ((currLine.Contains("HKEY") == true) || (currLine.Contains("Dmx") == true))
                    {
                        regFileLineByLine.Add(currLine);
                    }
                }

                reader.Close();
            }

            // The key is created, or opened if present, and the gobo packages found on disk become
            // its children.
            RegistryKey privateFolderKey = contentRootKey.CreateSubKey(ContentManager.PRIVATE_GOBO_KEY);

            if (privateFolderKey != null)
            {

                // Gobo packages are the subfolders of the gobo root, which does not fall back to
                // C:. GetDirectories throws if that folder is missing.
                String[] privateGobos = Directory.GetDirectories(ContentManager.privateGoboRootFullPath);

                foreach (String subDir in privateGobos)
                {
                    DirectoryInfo directoryInfo = new DirectoryInfo(subDir);

                    if (directoryInfo != null)
                    {
                        RegistryKey folderKey = privateFolderKey.CreateSubKey(directoryInfo.Name.ToString());

                        if (folderKey != null)
                        {
                            // Keeps the path from "PrivateGobo" onward: a package folder Set1
                            // under the gobo root gives "PrivateGobo\Set1", which is what a
                            // template header ends with.
                            String workingString = subDir.Substring(subDir.IndexOf("PrivateGobo"));

                            int privatePackageItemDmx = FindFolderDmxInRegFile(regFileLineByLine, workingString);
                            // With no folder Dmx in the template, the package key stays created
                            // but empty and its files are not looked up.
                            if (privatePackageItemDmx != -1)
                            {
                                // Set Package Dmx
                                folderKey.SetValue("Dmx",
                                    privatePackageItemDmx.ToString());
                                // The package's CITPLevel starts out equal to its Dmx.
                                folderKey.SetValue("CITPLevel",
                                    privatePackageItemDmx.ToString());


                                // Get media files for that directory
                                String[] files1 = System.IO.Directory.GetFiles(subDir);

                                foreach (String file in files1)
                                {
                                    // Text after the last backslash: the bare file name, such as
                                    // "star.jpg".
                                    String shortFile = file.Substring(file.LastIndexOf('\\') + 1);

                                    // Searches for lines containing both the package path and the
                                    // file name.
                                    int privateItemDmx = FindFileDmxInRegFile(regFileLineByLine, workingString, shortFile);
                                    if (privateItemDmx != -1)
                                    {
                                        FileInfo fileInfo = new FileInfo(file);

                                        if (fileInfo != null)
                                        {
                                            // File keys are created only for files listed with a
                                            // Dmx in the template; other files get no key here.
                                            RegistryKey subKey = folderKey.CreateSubKey(fileInfo.Name);
                                            subKey.SetValue("Dmx", privateItemDmx.ToString());
                                            subKey.SetValue("CITPLevel", privateItemDmx.ToString());

                                            subKey.Close();
                                        }
                                    }
                                } // finished location all files in folder
                            }
                            // The package key is closed whether or not a folder Dmx was found.
                            folderKey.Close();
                        }
                    }
                }
                privateFolderKey.Close();
            }
        }

        private static void ReadPrivateObjectFoldersAndAutoDmxRegistry(RegistryKey contentRootKey)
        {
            // Each seeding method reads the template again, so each works on its own list and the
            // lines consumed by one do not affect the others.
            StreamReader reader = new StreamReader(REGISTRY_TEMPLATE);

            List<String> regFileLineByLine = new List<String>();

            if (reader != null)
            {

                while (reader.Peek() > 0)
                {
                    String currLine = reader.ReadLine();

                    if ((currLine.Contains("HKEY") == true) || (currLine.Contains("Dmx") == true))
                    {
                        regFileLineByLine.Add(currLine);
                    }
                }

                reader.Close();
            }

            RegistryKey privateFolderKey = contentRootKey.CreateSubKey(ContentManager.PRIVATE_OBJECT_KEY);

            if (privateFolderKey != null)
            {
                // Objects sit directly in the object root with no package level; GetFiles is not
                // recursive.
                String[] privateFiles = System.IO.Directory.GetFiles(ContentManager.privateObjectRootFullPath);

                foreach (String file in privateFiles)
                {
                    // Paths containing ".bobj" are skipped, so only the other files are matched
                    // against the template.
                    if (file.Contains(".bobj") == false)
                    {
                        String shortFile = file.Substring(file.LastIndexOf('\\') + 1);

                        // The category name stands in for the folder part, so any header
                        // containing both "PrivateObject" and the file name matches.
                        int privateItemDmx = FindFileDmxInRegFile(regFileLineByLine, ContentManager.PRIVATE_OBJECT_KEY, shortFile);
                        if (privateItemDmx != -1)
                        {

                            FileInfo fileInfo = new FileInfo(file);

                            if (fileInfo != null)
                            {
                                // Created only when the template gave a Dmx value; both Dmx and
                                // CITPLevel start equal to it.
                                RegistryKey subKey = privateFolderKey.CreateSubKey(fileInfo.Name);

                                if (subKey != null)
                                {

                                    subKey.SetValue("Dmx", privateItemDmx.ToString());
                                    subKey.SetValue("CITPLevel", privateItemDmx.ToString());
                                    subKey.Close();
                                }
                            }
                        }
                    }
                }
                privateFolderKey.Close();
            }
        }

        private static void ReadIrisFoldersAndAutoDmxRegistry(RegistryKey contentRootKey)
        {
            // Reads its own copy of the template, as the other seeding methods do.
            StreamReader reader = new StreamReader(REGISTRY_TEMPLATE);

            List<String> regFileLineByLine = new List<String>();

            if (reader != null)
            {

                while (reader.Peek() > 0)
                {
                    String currLine = reader.ReadLine();

                    if ((currLine.Contains("HKEY") == true) || (currLine.Contains("Dmx") == true))
                    {
                        regFileLineByLine.Add(currLine);
                    }
                }

                reader.Close();
            }


            RegistryKey privateFolderKey = contentRootKey.CreateSubKey(ContentManager.PRIVATE_IRIS_KEY);

            if (privateFolderKey != null)
            {
                // Iris files are flat under the iris root, which may be the C: variant after
                // LoadDefaultPaths.
                String[] privateFiles = System.IO.Directory.GetFiles(ContentManager.privateIrisRootFullPath);

                foreach (String file in privateFiles)
                {
                    // Same skip rule as for objects.
                    if (file.Contains(".bobj") == false)
                    {
                        String shortFile = file.Substring(file.LastIndexOf('\\') + 1);

                        // Matches headers containing both "PrivateIris" and the file name.
                        int privateItemDmx = FindFileDmxInRegFile(regFileLineByLine, ContentManager.PRIVATE_IRIS_KEY, shortFile);
                        if (privateItemDmx != -1)
                        {

                            FileInfo fileInfo = new FileInfo(file);

                            if (fileInfo != null)
                            {
                                RegistryKey subKey = privateFolderKey.CreateSubKey(fileInfo.Name);

                                if (subKey != null)
                                {

                                    // The iris key's CITPLevel starts equal to the template's Dmx
                                    // value.
                                    subKey.SetValue("Dmx", privateItemDmx.ToString());
                                    subKey.SetValue("CITPLevel", privateItemDmx.ToString());
                                    subKey.Close();
                                }
                            }
                        }
                    }
                }
                privateFolderKey.Close();
            }
        }

        /// <summary>
        /// Find the Seconds since Jan 1, 1970 of the passed in date time object
        /// </summary>
        /// <param name="date">the date we want to convert</param>
        /// <returns>the number of seconds from the passed in date from Jan 1 1970</returns>
        private static uint SecondsSinceJan_1_1970(DateTime date)
        {
            // Get Current Time Zone
            System.TimeZone localZone = System.TimeZone.CurrentTimeZone;
            // The UTC offset is the one in effect now, not the one at the given date.
            TimeSpan currentOffset = localZone.GetUtcOffset(DateTime.Now);

            // The epoch is built with an unspecified kind, so Subtract compares the raw clock
            // values.
            DateTime oldDate = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            TimeSpan difference = date.Subtract(oldDate);

            // Example: a local time of 02 Jan 1970 00:00 with a +01:00 offset gives 86400 + 3600 =
            // 90000.
            difference = difference.Add(currentOffset);

            // Floor drops fractional seconds. Convert.ToUInt32 throws OverflowException if the
            // total is negative or too large for a uint.
            return Convert.ToUInt32(Math.Floor(difference.TotalSeconds));
        }

        /// <summary>
        /// Edits the Dmx value of a Media File - will also update the registry
        /// </summary>
        /// <param name="dmxMediaFile">the FileData Associated with a Media File</param>
        /// <param name="newDmxValue">the new Dmx value of that File</param>
        public void EditMediaFile(FileData dmxMediaFile, int newDmxValue)
        {
            // Exceptions from the engine are logged and not rethrown, so a remote caller cannot
            // tell success from failure. Without an engine the call does nothing.
            try
            {
                if (graphicsEngine != null)
                {
                    graphicsEngine.EditMediaFile(dmxMediaFile, newDmxValue);
                }
            }
            catch (Exception e)
            {
                MemoryLogger.LogWriteException(e);
            }
        }

        /// <summary>
        /// Edits (renames) a Media File - will also update the registry
        /// </summary>
        /// <param name="dmxMediaFile">the FileData Associated with a Media File</param>
        /// <param name="newFileName">the new name of that File</param>
        public void EditMediaFile(FileData dmxMediaFile, string newFileName)
        {
            // The string overload renames the file through the engine, with the same logging and
            // null rules as the Dmx overload.
            try
            {
                if (graphicsEngine != null)
                {
                    graphicsEngine.EditMediaFile(dmxMediaFile, newFileName);
                }
            }
            catch (Exception e)
            {
                MemoryLogger.LogWriteException(e);
            }
        }

        /// <summary>
        /// Changes a folder's Dmx through the engine; exceptions are logged, and the call does
        /// nothing without an engine.
        /// </summary>
        public void EditMediaFolder(FolderData dmxMediaFolder, int newDmxValue)
        {
            try
            {
                if (graphicsEngine != null)
                {
                    graphicsEngine.EditMediaFolder(dmxMediaFolder, newDmxValue);
                }
            }
            catch (Exception e)
            {
                MemoryLogger.LogWriteException(e);
            }
        }
        /// <summary>
        /// Edits (renames) a Media Folder - will also update the registry
        /// </summary>
        /// <param name="dmxMediaFolder">FolderData associated with the folder we would like to edit</param>
        /// <param name="newFolderName">the new name of that Folder</param>
        public void EditMediaFolder(FolderData dmxMediaFolder, string newFolderName)
        {
            // Renames a folder through the engine under the same rules.
            try
            {
                if (graphicsEngine != null)
                {
                    graphicsEngine.EditMediaFolder(dmxMediaFolder, newFolderName);
                }
            }
            catch (Exception e)
            {
                MemoryLogger.LogWriteException(e);
            }
        }

        /// <summary>
        /// Generate a thumbnail out of passed in root
        /// </summary>
        /// <param name="filePath">full path of the file from which we want to generate a thumbnail</param>
        /// <returns>true if successfull</returns>
        public bool GenerateThumbnail(String filePath, String thumbNailPath)
        {
            try
            {
                if (graphicsEngine != null)
                {
                    return graphicsEngine.GenerateThumbnail(filePath, thumbNailPath);
                }

                // Thrown inside the try so that it goes through the same logging path. False
                // therefore means the engine was missing, the engine threw, or the engine itself
                // returned false.
                throw new NullReferenceException("Graphics Engine Shouldn't be NULL");
            }
            catch (Exception e)
            {
                MemoryLogger.LogWriteException(e);
            }
            return false;
        }

        /// <summary>
        /// Removes all Media Folders
        /// </summary>
        public void RemoveAllMediaFolders()
        {
            try
            {
                // Forwarded only when an engine is present; failures are logged, not returned.
                if (graphicsEngine != null)
                {
                    graphicsEngine.RemoveAllMediaFolders();
                }
            }
            catch (Exception e)
            {
                MemoryLogger.LogWriteException(e);
            }
        }

        /// <summary>
        /// Refreshes Content (will make sure all content is up to date for its state
        /// </summary>
        public void RefreshAllContent()
        {
            try
            {
                // Same forwarding rule as the other engine calls.
                if (graphicsEngine != null)
                {
                    graphicsEngine.RefreshAllContent();
                }
            }
            catch (Exception e)
            {
                MemoryLogger.LogWriteException(e);
            }
        }

        private void SetKeyThumbnailAttributes(RegistryKey key, String thumbnailPath)
        {
            // Every call overwrites all four values; format and size are fixed text.
            key.SetValue("ThumbnailPath", thumbnailPath);
            key.SetValue("ThumbnailFormat", "jpeg");
            key.SetValue("ThumbnailWidth", "180");
            key.SetValue("ThumbnailHeight", "180");
        }

        /// <summary>
        /// Generates Thumbnails associated with all folders, and files within those folders.
        /// Iterates through the item recursively, if it encounters a folder will enter the
        /// folder and re-iterat.
        /// </summary>
        public void VerifyContentThumbnails()
        {
            try
            {
                // Without an engine the whole method returns without touching the registry.
                if (graphicsEngine != null)
                {
                    // Opened or created. Each category below is handled only if its key already
                    // exists.
                    RegistryKey contentRootKey = Registry.LocalMachine.CreateSubKey(@"Software\Valvinix\ContentRoot",
                        RegistryKeyPermissionCheck.ReadWriteSubTree);

                    // Open the registry key
                    RegistryKey publicFolderKey = contentRootKey.OpenSubKey(ContentManager.PUBLIC_FOLDER_KEY, true);

                    // Verify the Thumbnail For the Source Node
                    if (publicFolderKey != null)
                    {
                        // Create Thumbnail Directory
                        if (Directory.Exists(publicFolderThumbnailFullPath) == false)
                        {
                            // The category-level thumbnail folder is created if missing. The image
                            // named on the category key is not generated here.
                            Directory.CreateDirectory(publicFolderThumbnailFullPath);
                        }

                        // Set Thumbnail Path and Attributes
                        SetKeyThumbnailAttributes(publicFolderKey, publicFolderThumbnailFullPath + "PublicFolder.jpg");

                        publicFolderKey.SetValue("CITPLibraryElement", "Library");
                        // Enumerates the packages on disk, using whichever drive LoadDefaultPaths
                        // chose.
                        String[] publicFolders = Directory.GetDirectories(publicFolderRootFullPath);

                        // Loop through All Sub folders
                        foreach (String directory in publicFolders)
                        {
                            try
                            {
                                // The last path segment is the package name and also the package's
                                // registry subkey name.
                                String directoryToLoop = directory.Substring(directory.LastIndexOf("\\") + 1);
                                // Open the registry key
                                RegistryKey folderKey = publicFolderKey.OpenSubKey(directoryToLoop, true);
                                if (folderKey != null)
                                {
                                    int lastSlashIndex = directory.LastIndexOf("\\");
                                    String folderAbbr = directory.Substring(directory.LastIndexOf("\\") + 1);

                                    // packageAbbr is the parent folder's name. For a package PackA
                                    // in the public root it is "PublicFolder", so the thumbnail
                                    // folder becomes the Thumbnails folder plus
                                    // "\PublicFolderPackA", with no separator between the two
                                    // names. This always uses the D: thumbnail root.
                                    int secondToLastSlashIndex = directory.LastIndexOf("\\", lastSlashIndex - 1);
                                    String packageAbbr = directory.Substring(secondToLastSlashIndex + 1, lastSlashIndex - secondToLastSlashIndex - 1);

                                    String fullThumbNailFolder = THUMBNAIL_FOLDER_ROOT_FULL_PATH + '\\' + packageAbbr + folderAbbr;
                                    // Set Thumbnail Path and Attributes
                                    SetKeyThumbnailAttributes(folderKey, PUBLIC_FOLDER_THUMBNAIL_FULL_PATH + "PublicFolder.jpg");

                                    folderKey.SetValue("CITPLibraryElement", "Library");

                                    // Create Thumbnail Directory if it Doesn't Exist
                                    if (Directory.Exists(fullThumbNailFolder) == false)
                                    {
                                        Directory.CreateDirectory(fullThumbNailFolder);
                                    }

                                    // A trailing separator lets thumbnail names be appended
                                    // directly.
                                    fullThumbNailFolder += "\\";

                                    String[] subkeys = Directory.GetFiles(directory);

                                    // Loop Through Media
                                    foreach (String file in subkeys)
                                    {
                                        try
                                        {
                                            String shortFile = file.Substring(file.LastIndexOf("\\") + 1);
                                            // The thumbnail name is the file name plus "_.jpg":
                                            // "clip.mov" becomes "clip.mov_.jpg". Existing
                                            // thumbnails are kept, and the engine's return value
                                            // is ignored.
                                            String fullThumbNailPath = fullThumbNailFolder + shortFile + "_.jpg";
                                            // Create Thumbnail for Clip
                                            if (File.Exists(fullThumbNailPath) == false)
                                            {
                                                graphicsEngine.GenerateThumbnail(file, fullThumbNailPath);
                                            }

                                            // The start index lands just after the second-to-last
                                            // backslash, so libraryName holds the last two
                                            // segments, such as "PackA\clip.mov".
                                            int lastFileSlashIndex = file.LastIndexOf("\\");
                                            int secondToLastFileSlashIndex = file.LastIndexOf("\\", lastFileSlashIndex - 1) + 1;

                                            String libraryName = file.Substring(secondToLastFileSlashIndex);

                                            // That two-segment name opens the nested file key
                                            // under the category key in one call.
                                            RegistryKey fileKey = publicFolderKey.OpenSubKey(libraryName, true);
                                            if (fileKey != null)
                                            {
                                                // Set File Path
                                                SetKeyThumbnailAttributes(fileKey, fullThumbNailPath);

                                                // Packages and categories are marked "Library" and
                                                // files "Element".
                                                fileKey.SetValue("CITPLibraryElement", "Element");

                                                fileKey.Close();
                                            }

                                        }
                                        catch (Exception fileExc)
                                        {
                                            // Report Exception - But Keep on Rolling. Not Great but Really don't want the app to crash
                                            MemoryLogger.LogWriteError(fileExc.Message);
                                        }
                                    }

                                    // The package key is closed after all its files are done.
                                    folderKey.Close();
                                }
                            }
                            catch (Exception dirExc)
                            {
                                // Report Exception - But Keep on Rolling. Not Great but Really don't want the app to crash
                                MemoryLogger.LogWriteError(dirExc.Message);
                            }
                        }

                        publicFolderKey.Close();
                    }


                    // Open the registry key
                    RegistryKey privateFolderKey = contentRootKey.OpenSubKey(ContentManager.PRIVATE_FOLDER_KEY, true);

                    // Verify the Thumbnail For the Source Node
                    if (privateFolderKey != null)
                    {
                        // Create Thumbnail Directory
                        if (Directory.Exists(privateFolderThumbnailFullPath) == false)
                        {
                            // Same pattern for private content, except that package keys get their
                            // own thumbnail path.
                            Directory.CreateDirectory(privateFolderThumbnailFullPath);
                        }

                        // Set Thumbnail Path and Attributes
                        SetKeyThumbnailAttributes(privateFolderKey, privateFolderThumbnailFullPath + "PrivateFolder.jpg");

                        privateFolderKey.SetValue("CITPLibraryElement", "Library");

                        String[] privateFolders = Directory.GetDirectories(privateFolderRootFullPath);


                        // The outer try covers failures outside the per-package catches, and the
                        // category key is still closed afterwards.
                        try
                        {
                            foreach (String directory in privateFolders)
                            {
                                try
                                {
                                    // The package key is opened by the folder's last path segment.
                                    RegistryKey folderKey = privateFolderKey.OpenSubKey(directory.Substring(directory.LastIndexOf("\\") + 1), true);
                                    // Set Thumbnail Path and Attributes

                                    if (folderKey != null)
                                    {

                                        int lastSlashIndex = directory.LastIndexOf("\\");
                                        String folderAbbr = directory.Substring(directory.LastIndexOf("\\") + 1);


                                        int secondToLastSlashIndex = directory.LastIndexOf("\\", lastSlashIndex - 1);
                                        String packageAbbr = directory.Substring(secondToLastSlashIndex + 1, lastSlashIndex - secondToLastSlashIndex - 1);

                                        String fullThumbNailFolder = THUMBNAIL_FOLDER_ROOT_FULL_PATH + '\\' + packageAbbr + folderAbbr;
                                        // The package thumbnail is named after the package, such
                                        // as "PrivateFolderPkg1\Pkg1.jpg" under the thumbnail
                                        // root. Only the path is recorded; no image is generated
                                        // for it here.
                                        String fullThumbNailPath = fullThumbNailFolder + "\\" + folderAbbr + ".jpg";
                                        SetKeyThumbnailAttributes(folderKey, fullThumbNailPath);

                                        folderKey.SetValue("CITPLibraryElement", "Library");

                                        // Create Thumbnail Directory if it Doesn't Exist
                                        if (Directory.Exists(fullThumbNailFolder) == false)
                                        {
                                            Directory.CreateDirectory(fullThumbNailFolder);
                                        }

                                        fullThumbNailFolder += "\\";

                                        String[] subkeys = Directory.GetFiles(directory);

                                        // Loop Through Media
                                        foreach (String file in subkeys)
                                        {
                                            try
                                            {
                                                String shortFile = file.Substring(file.LastIndexOf("\\") + 1);
                                                String fullThumbNailPathFile = fullThumbNailFolder + shortFile + "_.jpg";

                                                // Create Thumbnail for Clip
                                                if (File.Exists(fullThumbNailPathFile) == false)
                                                {
                                                    graphicsEngine.GenerateThumbnail(file, fullThumbNailPathFile);
                                                }

                                                int lastFileSlashIndex = file.LastIndexOf("\\");
                                                int secondToLastFileSlashIndex = file.LastIndexOf("\\", lastFileSlashIndex - 1) + 1;

                                                String libraryName = file.Substring(secondToLastFileSlashIndex);

                                                // As in the public section, the file key is reached
                                                // by the two-segment path "package\file".
                                                RegistryKey fileKey = privateFolderKey.OpenSubKey(libraryName, true);
                                                if (fileKey != null)
                                                {
                                                    // Set File Path
                                                    SetKeyThumbnailAttributes(fileKey, fullThumbNailPathFile);

                                                    fileKey.SetValue("CITPLibraryElement", "Element");
                                                    fileKey.Close();
                                                }
                                            }
                                            catch (Exception fileExc)
                                            {
                                                // Report Exception - But Keep on Rolling. Not Great but Really don't want the app to crash
                                                MemoryLogger.LogWriteError(fileExc.Message);
                                            }
                                        }

                                        folderKey.Close();
                                    }
                                }
                                catch (Exception dirExc)
                                {
                                    // Report Exception - But Keep on Rolling. Not Great but Really don't want the app to crash
                                    MemoryLogger.LogWriteError(dirExc.Message);
                                }
                            }
                        }
                        catch (Exception priFoldExc)
                        {
                            // Report Exception - But Keep on Rolling. Not Great but Really don't want the app to crash
                            MemoryLogger.LogWriteError(priFoldExc.Message);
                        }


                        privateFolderKey.Close();
                    }

                    // Open the registry key
                    RegistryKey privateGoboKey = contentRootKey.OpenSubKey(PRIVATE_GOBO_KEY, true);

                    // Verify the Thumbnail For the Source Node
                    if (privateGoboKey != null)
                    {
                        // Create Thumbnail Directory
                        String privateThumbNailFolder = privateGoboThumbnailFullPath;
                        // Gobo thumbnails go into one flat folder, with no per-package subfolders.
                        if (Directory.Exists(privateThumbNailFolder) == false)
                        {
                            Directory.CreateDirectory(privateThumbNailFolder);
                        }

                        // Set Thumbnail Path and Attributes
                        SetKeyThumbnailAttributes(privateGoboKey, privateThumbNailFolder + "PrivateGobo.jpg");
                        privateGoboKey.SetValue("CITPLibraryElement", "Library");

                        // GetFiles is not recursive, so only files directly in the gobo root are
                        // visited, not those in the package subfolders seeded from the template.
                        String[] allGobos = Directory.GetFiles(privateGoboRootFullPath);

                        // Loop Through Fils
                        foreach (String file in allGobos)
                        {
                            try
                            {
                                // Only paths containing ".jpg" are processed.
                                if (file.Contains(".jpg") == true)
                                {
                                    FileInfo fileInfo = new FileInfo(file);

                                    // Create File Thumbnail if it doesn't exist
                                    String fullThumbNailPath = privateThumbNailFolder + fileInfo.Name + "_.jpg";
                                    if (File.Exists(fullThumbNailPath) == false)
                                    {
                                        graphicsEngine.GenerateThumbnail(file, fullThumbNailPath);
                                    }

                                    // Open Key for File
                                    RegistryKey fileKey = privateGoboKey.OpenSubKey(fileInfo.Name, true);
                                    if (fileKey != null)
                                    {
                                        SetKeyThumbnailAttributes(fileKey, fullThumbNailPath);

                                        fileKey.SetValue("CITPLibraryElement", "Element");

                                        // When the key has no Dmx, dmxValue is null, SetValue
                                        // throws ArgumentNullException, and the per-file catch
                                        // logs it. The timestamp step is then skipped for that
                                        // file.
                                        String dmxValue = (String)fileKey.GetValue("Dmx");
                                        fileKey.SetValue("CITPLevel", dmxValue);

                                        // Written only when missing, from the creation time.
                                        if (fileKey.GetValue("MediaVersionTimeStamp") == null)
                                        {
                                            FileInfo fileInfoGobo = new FileInfo(file);

                                            if (fileInfoGobo != null)
                                            {
                                                DateTime date = fileInfoGobo.CreationTime;
                                                uint seconds = SecondsSinceJan_1_1970(date);
                                                fileKey.SetValue("MediaVersionTimeStamp", seconds.ToString());
                                            }
                                        }

                                        fileKey.Close();
                                    }
                                }
                            }
                            catch (Exception goboFalleExc)
                            {
                                // Report Exception - But Keep on Rolling. Not Great but Really don't want the app to crash
                                MemoryLogger.LogWriteError(goboFalleExc.Message);
                            }
                        }


                        privateGoboKey.Close();
                    }

                    // Open Registry key for Objects
                    RegistryKey objectKey = contentRootKey.OpenSubKey(PRIVATE_OBJECT_KEY, true);

                    // Verify the Thumbnail For the Source Node
                    if (objectKey != null)
                    {
                        // Create Thumbnail Directory
                        String fullThumbNailFolder = privateObjectThumbnailFullPath;
                        if (Directory.Exists(fullThumbNailFolder) == false)
                        {
                            Directory.CreateDirectory(fullThumbNailFolder);
                        }

                        // Set Thumbnail Path and Attributes
                        SetKeyThumbnailAttributes(objectKey, fullThumbNailFolder + "PrivateObject.jpg");
                        objectKey.SetValue("CITPLibraryElement", "Library");

                        // Object files are taken straight from the object root.
                        String[] allObjects = Directory.GetFiles(privateObjectRootFullPath);

                        // Loop Through Files
                        foreach (String file in allObjects)
                        {
                            try
                            {
                                // Only paths containing ".obj" get thumbnails and key updates.
                                if (file.Contains(".obj") == true)
                                {
                                    FileInfo fileInfo = new FileInfo(file);
                                    if (fileInfo != null)
                                    {
                                        // Create File Thumbnail if it doesn't exist
                                        String fullThumbNailPath = fullThumbNailFolder + fileInfo.Name + "_.jpg";
                                        if (File.Exists(fullThumbNailPath) == false)
                                        {
                                            graphicsEngine.GenerateThumbnail(file, fullThumbNailPath);
                                        }

                                        // Open Registry Key for File
                                        RegistryKey fileKey = objectKey.OpenSubKey(fileInfo.Name, true);
                                        // Only objects that already have a key get attributes; the
                                        // thumbnail itself is generated either way.
                                        if (fileKey != null)
                                        {
                                            // Set File Thumbnail Path
                                            SetKeyThumbnailAttributes(fileKey, fullThumbNailPath);

                                            fileKey.SetValue("CITPLibraryElement", "Element");

                                            // The timestamp is written only when missing.
                                            if (fileKey.GetValue("MediaVersionTimeStamp") == null)
                                            {
                                                FileInfo fileInfoObject = new FileInfo(file);

                                                if (fileInfoObject != null)
                                                {
                                                    DateTime date = fileInfoObject.CreationTime;
                                                    uint seconds = SecondsSinceJan_1_1970(date);
                                                    fileKey.SetValue("MediaVersionTimeStamp", seconds.ToString());
                                                }
                                            }
                                            fileKey.Close();
                                        }
                                    }
                                }
                            }
                            catch (Exception objectFileExc)
                            {
                                // Report Exception - But Keep on Rolling. Not Great but Really don't want the app to crash
                                MemoryLogger.LogWriteError(objectFileExc.Message);
                            }
                        }


                        objectKey.Close();
                    }

                    // Open Registry key for Iris
                    RegistryKey irisKey = contentRootKey.OpenSubKey(PRIVATE_IRIS_KEY, true);

                    // Verify the Thumbnail For the Source Node
                    if (irisKey != null)
                    {
                        // Set Thumbnail Path and Atributes
                        SetKeyThumbnailAttributes(irisKey, privateIrisThumbnailFullPath + "PrivateIris.jpg");
                        // The iris category is marked as a library like the others.
                        irisKey.SetValue("CITPLibraryElement", "Library");

                        // Create Thumbnail Directory
                        String fullThumbNailFolder = privateIrisThumbnailFullPath;
                        if (Directory.Exists(fullThumbNailFolder) == false)
                        {
                            Directory.CreateDirectory(fullThumbNailFolder);
                        }

                        // Iris entries are taken from registry subkey names, not from disk, and no
                        // thumbnail is generated; only the expected path is recorded.
                        String[] allIrisFiles = irisKey.GetSubKeyNames();

                        // Loop Through Each File
                        foreach (String irisIndex in allIrisFiles)
                        {
                            // Open Registry Key for File
                            RegistryKey irisFile = irisKey.OpenSubKey(irisIndex, true);
                            if (irisFile != null)
                            {
                                // Set File Thumbnail Path
                                String fullThumbNailPath = fullThumbNailFolder + irisIndex + "_.jpg";
                                SetKeyThumbnailAttributes(irisFile, fullThumbNailPath);
                                irisFile.SetValue("CITPLibraryElement", "Element");

                                irisFile.Close();
                            }
                        }


                        irisKey.Close();
                    }
                    // An exception outside the per-item catches reaches the outer handler, is
                    // logged, and ends the method, so later categories are skipped.
                    contentRootKey.Close();
                }
            }
            catch (Exception exc)
            {
                MemoryLogger.LogWriteException(exc);
            }
        }

        /// <summary>
        /// Developer/Dubugging function - removes all content references that are part of the
        /// user clip array
        /// </summary>
        public void PurgeAllUserContent()
        {
            // There is no exception handling here: failures go back to the caller.
            RegistryKey contentRootKey = Registry.LocalMachine.CreateSubKey(@"Software\Valvinix\ContentRoot");
            // DeleteSubKey throws if PublicFolder is missing or has child keys, so this works only
            // when the key exists and is empty of subkeys. The key is recreated empty straight
            // after.
            contentRootKey.DeleteSubKey(ContentManager.PUBLIC_FOLDER_KEY);
            contentRootKey.CreateSubKey(ContentManager.PUBLIC_FOLDER_KEY);

            // Every package folder under the public root is deleted recursively along with its
            // files.
            String[] directories = System.IO.Directory.GetDirectories(ContentManager.publicFolderRootFullPath);

            foreach (String directory in directories)
            {
                System.IO.Directory.Delete(directory, true);
            }


            // Thumbnail folders whose full path contains "PublicFolder" are targeted, which
            // includes the per-package folders named PublicFolder<package>.
            directories = System.IO.Directory.GetDirectories(ContentManager.THUMBNAIL_FOLDER_ROOT_FULL_PATH);

            foreach (String directory in directories)
            {
                int publicFolderNameIndex = directory.IndexOf("PublicFolder");
                if (publicFolderNameIndex != -1)
                {
                    if (directory != "PublicFolder")
                    {
                        System.IO.Directory.Delete(directory, true);
                    }
                }
            }
        }


        #endregion

        /// <summary>
        /// ISponsor Interface - Registers us as a sponsor of our own lease
        /// </summary>
        public void RegisterAsLeaseManager()
        {
            // Registers this object as a sponsor of its own lease, so the remoting runtime calls
            // Renewal before the lease runs out.
            ILease lease = (ILease)InitializeLifetimeService();
            lease.Register(this);
        }

        /// <summary>
        /// ISponsor Interface - Invoked when our lease expires
        /// </summary>
        /// <param name="lease">the lease that expired</param>
        public TimeSpan Renewal(ILease lease)
        {
            // The TimeSpan arguments are days, hours, minutes, seconds and milliseconds, so each
            // renewal extends the lease by one day.
            return new TimeSpan(1, 00, 00, 00, 00);
        }
    }
}
