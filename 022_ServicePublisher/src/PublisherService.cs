/*
 * Keeps an in-memory store of zipped copies of every file under the configured publish folder,
 * keyed by path relative to that folder and tagged with a CRC32 hex string, so that clients can
 * find out which files differ and pull them through a duplex callback. Load fills the store once
 * by walking the folder tree and then attaches a file watcher whose create, change and delete
 * events keep it current through AddToRepository or removal. GetDownloadableFilesNames refuses to
 * answer until ZipFileLoaded is set at the end of Load. GetLastDownloadableStream then pushes the
 * chosen zipped entries to the calling client.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Configuration;
using Common;
using Common.Publisher;
using Common.Zip;

namespace Service.Publisher
{
    /// <summary>
    /// Reentrant concurrency lets GetLastDownloadableStream call back into the client while the
    /// operation is still running, and PerSession gives each client session its own instance, while
    /// the file store stays static and shared across sessions.
    /// </summary>
    [ServiceBehavior(
        AddressFilterMode=AddressFilterMode.Any,
        ConcurrencyMode = ConcurrencyMode.Reentrant,
        InstanceContextMode = InstanceContextMode.PerSession,
        IncludeExceptionDetailInFaults = true)]
    public class PublisherService : IPublisherService
    {
        /// <summary>
        /// تمام فایلهای موجود در مخزن مجازی در اینجا قرار می گردند و تا اطلاع ثانوی این اشیا از بین نخواهند رفت
        /// </summary>
        static ConcurrentDictionary<string, ZipfileInfo> zipFileContainer = null;

        static object _lock = new object();

        static FileWatcher.FileSystemWatcherEx fileWatcher;

        #region Properties

        /// <summary>
        /// Set only after Load has scanned the folder and started the watcher; requests arriving
        /// before that get an OutOfServiceException fault.
        /// </summary>
        public static bool ZipFileLoaded { get; set; }


        #endregion
        
        #region ctor

        public PublisherService()
        {
        }


        #endregion

        public void Ping()
        {

        }

        public List<string> GetClickOnesApplication()
        {
            var clickOnePath = ConfigurationManager.AppSettings["ClickOnePath"];
            var files = Directory.GetFiles(clickOnePath);
            return files.ToList();
        }

        #region fileWatcher_EventChangedLastWrite

        /// <summary>
        /// If FullPath is not an existing file, the name is appended to it as a fallback before the
        /// file is re-indexed.
        /// </summary>
        private void fileWatcher_EventChangedLastWrite(object sender, FileWatcher.WatcherExEventArgs e)
        {
            FileSystemEventArgs eLog = e.Arguments as FileSystemEventArgs;
            var full_path = eLog.FullPath;
            if (!File.Exists(full_path))
                full_path = Path.Combine(eLog.FullPath, eLog.Name);
            AddToRepository(full_path);
        }

        #endregion

        /// <summary>
        /// A missing file also makes Open throw an IOException (FileNotFoundException), so it is
        /// reported as locked too.
        /// </summary>
        protected virtual bool IsFileLocked(FileInfo file)
        {
            FileStream stream = null;

            try
            {
                stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            catch (IOException ex)
            {
                LogHandler.Error(ex);
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            //file is not locked
            return false;
        }

        #region DoZip

        /// <summary>
        /// The key starts with a separator because SourcePublishPath has its trailing slashes
        /// trimmed, so plain concatenation rebuilds the full path.
        /// </summary>
        private byte[] DoZip(string file)
        {
            Console.WriteLine(file);
            var ret = ZipHelper.Zip(File.ReadAllBytes(SourcePublishPath + file));
            return ret;
        }

        #endregion

        #region fileWatcher_EventDeleted

        private void fileWatcher_EventDeleted(object sender, FileWatcher.WatcherExEventArgs e)
        {
            var filePath = (e.Arguments as FileSystemEventArgs).FullPath;
            // Uses the same key form as AddToRepository, for example "C:\pub\bin\a.dll" with
            // SourcePublishPath "C:\pub" becomes "\bin\a.dll".
            var ind = filePath.Replace(SourcePublishPath, "");
            ZipfileInfo t = null;
            if (zipFileContainer.ContainsKey(ind))
                zipFileContainer.TryRemove(ind, out t);
        }

        #endregion

        #region fileWatcher_EventCreated

        private void fileWatcher_EventCreated(object sender, FileWatcher.WatcherExEventArgs e)
        {
            var filePath = (e.Arguments as FileSystemEventArgs).FullPath;
            AddToRepository(filePath);
        }

        #endregion

        #region public List<ChangeFileResult> GetDownloadableFilesNames(Dictionary<string, string> fileWithCRC)

        /// <summary>
        /// Returns one result per client file plus one for each server file the client did not
        /// mention. The third argument is true only when the server holds the file with a different
        /// CRC: a matching CRC gives (name, true, false), a server-side miss gives (name, false,
        /// false), and a server-only file gives (name, true, true).
        /// </summary>
        public List<ChangeFileResult> GetDownloadableFilesNames(Dictionary<string, string> fileWithCRC)
        {
            if (PublisherService.ZipFileLoaded == false)
            {
                throw new FaultException<OutOfServiceException>(
                   new OutOfServiceException("سرویس در حال بارگذاری می باشد . لطفا چند لحظه دیگر مجددا تلاش نمایید"));
            }
            var ret = new List<ChangeFileResult>();

            foreach (var file in fileWithCRC)
            {
                var fileName = file.Key;
                var isCrcChange = true;
                var fileExist = zipFileContainer.ContainsKey(fileName);
                if (fileExist)
                {
                    var crc = file.Value;
                    var serverCrc = zipFileContainer[fileName].CRC;
                    // Despite its name, isCrcChange is true here when the client and server CRCs
                    // match, and it is negated below.
                    isCrcChange = (crc == serverCrc);
                }
                ret.Add(new ChangeFileResult(file.Key, fileExist, !isCrcChange));
            }

            /// add the new file to client 
            foreach (var item in zipFileContainer)
            {
                var fileName = item.Key;
                if (!fileWithCRC.ContainsKey(fileName))
                {
                    ret.Add(new ChangeFileResult(fileName, true, true));
                }
            }
            return ret;
        }


        #endregion

        #region AddToRepository

        /// <summary>
        /// Skips locked, missing and build-artifact files, hashes the rest, and stores the zipped
        /// bytes only when the entry is new or its CRC changed. A changed file is removed and added
        /// again rather than updated in place. Any failure is logged and the file stays as it was
        /// in the store.
        /// </summary>
        private void AddToRepository(string fileName)
        {
            try
            {
                if (IsFileLocked(new FileInfo(fileName)))
                {
                    LogHandler.Info(string.Format("{0} is locked", fileName));
                    return;
                }
                if (!File.Exists(fileName))
                {
                    LogHandler.Info(string.Format("{0} is not exist", fileName));
                    return;
                }
                var ext = new FileInfo(fileName).Extension.ToLower();
                // Extension only yields the last suffix, so ".vshost.exe" is checked against the
                // whole lowercased path.
                if (ext.EndsWith(".pdb") ||
                    ext.EndsWith(".installlog") ||
                    ext.EndsWith(".manifest") ||
                    ext.EndsWith(".suo") ||
                    ext.EndsWith(".application") ||
                    fileName.ToLower().EndsWith(".vshost.exe"))
                    return;
                CRC32 crc32 = new CRC32();
                String hash = String.Empty;
                var ra = File.ReadAllBytes(fileName);

                // Each CRC32 byte is written as two lowercase hex digits, giving the string that
                // clients compare against.
                foreach (byte bt in crc32.ComputeHash(ra)) { hash += bt.ToString("x2").ToLower(); }
                var ind = fileName.Replace(SourcePublishPath, "");
                ZipfileInfo t = null;
                if (zipFileContainer.ContainsKey(ind))
                {
                    // An identical CRC means the stored zip is still current, so the file is not
                    // zipped again.
                    if (zipFileContainer[ind].CRC == hash)
                    {
                        return;
                    }
                    zipFileContainer.TryRemove(ind, out t);
                }

                var z = DoZip(ind);
                zipFileContainer.TryAdd(ind, new ZipfileInfo(ind, hash, z));
            }
            catch (Exception Exc)
            {
                LogHandler.Error(string.Format("Error in calc CRC {0}", fileName));
                LogHandler.Error(Exc);
            }
        }

        #endregion

        #region CalculateCRC

        /// <summary>
        /// Indexes the given files, then recurses into each subdirectory. Directory.GetDirectories
        /// returns paths that already start with sourcePublishPath, so for a rooted folder
        /// Path.Combine just yields that subdirectory path.
        /// </summary>
        private void CalculateCRC(string[] files, string sourcePublishPath)
        {
            foreach (var fileName in files)
            {
                AddToRepository(fileName);
            }

            var dies = Directory.GetDirectories(sourcePublishPath);
            foreach (var subDie in dies)
            {
                var re = Path.Combine(sourcePublishPath, subDie);
                var dieFiles = Directory.GetFiles(re);
                CalculateCRC(dieFiles, re);
            }
        }

        #endregion

        #region SourcePublishPath

        /// <summary>
        /// Read from configuration on every access; trailing slashes are trimmed so that stripping
        /// it from a full path leaves a key with a leading separator.
        /// </summary>
        private string SourcePublishPath
        {
            get
            {
                var ret = ConfigurationManager.AppSettings["SourcePublishPath"];
                ret = ret.TrimEnd(new[] { '\\', '/' });
                return ret;
            }
        }

        #endregion

        #region public void GetLastDownloadableStream(List<string> fileList)

        /// <summary>
        /// Each name must be a key already in the store, or the indexer throws; DownloadCompleted
        /// is sent only after every file has been written.
        /// </summary>
        public void GetLastDownloadableStream(List<string> fileList)
        {
            foreach (var item in fileList)
            {
                var z = zipFileContainer[item].ZippedStream;
                var downloadFile = new DownloadFileInfo()
                {
                    FileName = item,
                    FileExtention = new FileInfo(item).Extension
                };
                Callback.WriteFile(downloadFile, z);
            }
            Callback.DownloadCompleted();
        }

        #endregion

        /// <summary>
        /// Resolved from the current operation context on each use, so it only works on a thread
        /// that is serving a client call.
        /// </summary>
        private IPublisherServiceCallback Callback
        {
            get
            {
                return OperationContext.Current.GetCallbackChannel<IPublisherServiceCallback>();
            }
        }

        /// <summary>
        /// The store is built only while it is null, so later calls do nothing. The initial scan
        /// uses the untrimmed configured path, while keys are still derived from the trimmed
        /// SourcePublishPath.
        /// </summary>
        public void Load()
        {
            if (zipFileContainer == null)
            {
                zipFileContainer = new ConcurrentDictionary<string, ZipfileInfo>();
                var sourcePath = ConfigurationManager.AppSettings["SourcePublishPath"];
                var files = Directory.GetFiles(sourcePath);

                CalculateCRC(files, sourcePath);

                fileWatcher = new FileWatcher.FileSystemWatcherEx(sourcePath);
                fileWatcher.EventCreated += fileWatcher_EventCreated;
                fileWatcher.EventDeleted += fileWatcher_EventDeleted;
                fileWatcher.EventChangedLastWrite += fileWatcher_EventChangedLastWrite;
                // Events are enabled only after the initial scan has finished, and the loaded flag
                // is set last so that clients see a complete store.
                fileWatcher.EnableRaisingEvents = true;

                PublisherService.ZipFileLoaded = true;
            }
        }
    }

    /// <summary>
    /// One stored file: its relative key, the hex CRC32 of the raw bytes, and the zipped content
    /// sent to clients.
    /// </summary>
    public class ZipfileInfo
    {
        #region properties

        public string FilePath { get; set; }

        public string CRC { get; set; }

        public byte[] ZippedStream { get; set; }

        #endregion

        #region ctor

        public ZipfileInfo(string filepath, string crc, byte[] zipedStream)
        {
            this.FilePath = filepath;
            this.CRC = crc;
            this.ZippedStream = zipedStream;
        }

        #endregion
    }
}
