/*
 * Finds folders and files on a portable device by walking its object tree, and copies files
 * between the device and a local directory. The two deep-search methods recurse depth-first
 * through folder children and stop at the first hit. FindPath, FindRoot and
 * GetPortableDeviceFolderId build on them to resolve a storage root, the app folder or a
 * separator-delimited path. The async import, export and delete methods run on the thread pool and
 * share one static lock, so their device calls never overlap. FindPath and FindRoot log device
 * errors and return null, while the transfer methods rethrow them as PortableDeviceException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Balvi.PortableDeviceLib;
using MobileClientXT.Foundation;
using NLog;

namespace MobileClientXT.Applications.Services.PortableDevices
{
    public class PortableDeviceFileService
    {
        /// <summary>
        /// Default folder name that FindPath looks for when no path is given.
        /// </summary>
        public const string BalviDeviceFolder = "BALVIMobilePlus";
        public const string BalviSubSyncFolder = "sync";

        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Shared by ImportFile, ExportFile and DeleteFile so that only one device transfer or
        /// deletion from this class runs at a time.
        /// </summary>
        private static readonly object sperre = new object();

        public static PortableDeviceFolder FindPath(PortableDeviceWrapper device, List<string> path = null)
        {
            try {
                // Tries storage ids "s10001" and then "s20002", searching each storage's contents
                // for the last path segment, or for BalviDeviceFolder when path is null.
                for (int x = 1; x < 3; x++) {

                    PortableDeviceFolder contents = device.GetContents(new List<string>() {"s" + x + "000" + x}, path);
                    PortableDeviceFolder ret = FindPortableDeviceFolderDeep(path != null ? path.Last() : BalviDeviceFolder, contents);
                    if (ret != null) return ret;
                }

                // Neither storage held a match, so the caller gets the root of storage 1 instead.
                return FindRoot(device);
            } catch (Exception e) {
                logger.Error("Konnte nicht auf Device zugreifen 20170705120140", e);
                return null;
            }
        }

        public static PortableDeviceFolder FindRoot(PortableDeviceWrapper device, int storage = 1)
        {
            try {
                // Matches by Id rather than by name. With maxlevel 2 only the top object and its
                // direct children are checked, e.g. storage 1 gives "s10001".
                return FindPortableDeviceFolderDeep("s" + storage + "000" + storage,
                    device.GetContents((List<string>) null, (List<string>) null), maxlevel: 2, findByName: false);
            } catch (Exception e) {
                logger.Error("Konnte nicht auf Device zugreifen 20170705142856", e);
                return null;
            }
        }

        public static PortableDeviceFile FindPortableDeviceFileDeep(string content, PortableDeviceObject deviceObject, int maxlevel = Int32.MaxValue, int level = 0,
            bool findByName = true)
        {
            // Level counts the object being checked, so the top call is level 1.
            level++;
            PortableDeviceFile retFile = null;
            if (deviceObject is PortableDeviceFile) {
                if (string.Equals(findByName ? deviceObject.Name : deviceObject.Id, content)) {
                    retFile = (PortableDeviceFile) deviceObject;
                }
            }

            // Strict comparison: with maxlevel 2 the root's children are checked but not opened.
            // The folder search uses <= and therefore reaches one level deeper.
            if ((deviceObject is PortableDeviceFolder) && ((level < maxlevel))) {
                var folder = ((PortableDeviceFolder)deviceObject).Files;
                // TakeWhile stops the loop as soon as a child subtree returns a file, so the first
                // match in depth-first order wins.
                foreach (var subfolder in folder.TakeWhile(subfolder => (retFile == null))) {
                    retFile = FindPortableDeviceFileDeep(content, subfolder, maxlevel, level, findByName);
                }
            }

            return retFile;

        }

        public static PortableDeviceFolder FindPortableDeviceFolderDeep(string content, PortableDeviceObject deviceObject, int maxlevel = Int32.MaxValue, int level = 0,
            bool findByName = true)
        {
            level++;
            PortableDeviceFolder retFolder = null;
            if (findByName) {
                // A name counts as a match when it equals content or starts with it, so
                // "BALVIMobilePlus" also matches "BALVIMobilePlus2". A matching object that is a
                // file gives null through the as cast, and the search goes on.
                if (string.Equals(deviceObject.Name, content) || (!String.IsNullOrEmpty(deviceObject.Name) && deviceObject.Name.StartsWith(content))) {
                    retFolder = deviceObject as PortableDeviceFolder;
                }
            } else {
                if (string.Equals(deviceObject.Id, content)) {
                    retFolder = deviceObject as PortableDeviceFolder;
                }
            }
            
            if ((deviceObject is PortableDeviceFolder) && ((level <= maxlevel))) {
                var folder = ((PortableDeviceFolder) deviceObject).Files;
                // When this object already matched, TakeWhile yields nothing and its children are
                // never visited.
                foreach (var subfolder in folder.TakeWhile(subfolder => (retFolder == null))) {
                    retFolder = FindPortableDeviceFolderDeep(content, subfolder, maxlevel, level, findByName);
                }
            }

            return retFolder;

        }

        public static string GetPortableDeviceFolderId(string path, PortableDeviceObject content)
        {
            string[] folders = path.Split(Path.DirectorySeparatorChar);
            PortableDeviceFolder folder = FindPortableDeviceFolderDeep(folders[0], content);
            // Each later segment is searched in the whole subtree of the folder found so far,
            // starting with that folder itself. Any missing segment ends the loop with null, e.g.
            // "BALVIMobilePlus\sync" needs both names to match on Windows.
            for (var x = 1; folder != null && x < folders.Length; folder = FindPortableDeviceFolderDeep(folders[x], folder), x++) { }
            if (folder == null) {
                return null;
            }
            return folder.Id;
        }

        public static async Task<string> ImportFile(PortableDeviceWrapper device, PortableDeviceFile file, string path, ExpectedType expected = ExpectedType.other)
        {
            // Yield returns control to the caller at once, before the work moves to the thread
            // pool.
            await Task.Yield();
            return await Task.Run(() => {
                if ((device == null) || (file == null) || (String.IsNullOrEmpty(path))) {
                    return null;
                }

                var dir = new DirectoryInfo(path);

                // The downloaded file is expected to land under the object's Id and is renamed
                // from there at the end.
                var pdfn = new FileInfo(Path.Combine(path, file.Id));

                // Downloads only when the target directory exists and no file with that Id is
                // already there.
                if (dir.Exists && !pdfn.Exists) {
                    lock (sperre) {
                        try {
                            device.DownloadFile(file, path);
                        } catch (System.Exception ex) {
                            // Only the original message is carried over, after a fixed code
                            // prefix.
                            throw new PortableDeviceException("20170117161305" + ex.Message);
                        }
                    }
                }

                var counter = 0;
                pdfn.Refresh();
                var filename = file.Name;
                // The first pass, with counter 0, swaps the Id path for the plain name. Later
                // passes add "(n)" before the last dot, e.g. "IMG.jpg", then "IMG(1).jpg",
                // "IMG(2).jpg", until a free name is found.
                while (pdfn.Exists) {
                    var newfilename = filename;
                    if (filename.Contains(".")) {
                        newfilename = filename.Insert(filename.LastIndexOf(".", StringComparison.Ordinal), counter > 0 ? "(" + counter + ")" : "");
                    } else {
                        switch (expected) {
                            case ExpectedType.other:
                                newfilename = filename + (counter > 0 ? "(" + counter + ")" : "");
                                break;
                            // A dotless name gets ".jpg" only if the file is an image. Otherwise
                            // the loop goes on as for other, so "scan" becomes "scan(1)".
                            case ExpectedType.jpg:
                                if (!CommonUtils.IsImage(pdfn.FullName)) {
                                    expected = ExpectedType.other;
                                    break;
                                } else {
                                    filename = filename + "." + expected;
                                    newfilename = filename;
                                }
                                break;
                            default:
                                filename = filename + "." + expected;
                                newfilename = filename;
                                break;
                        }
                    }
                    // Colons are removed so the name is valid on the local file system.
                    pdfn = new FileInfo(Path.Combine(path, newfilename.Replace(":", "")));
                    counter++;
                }

                File.Move(Path.Combine(path, file.Id), pdfn.FullName);
                return pdfn.FullName;
            }).ConfigureAwait(false);
        }

        public static async Task<bool> ExportFile(string path, PortableDeviceWrapper device, PortableDeviceFolder parent)
        {
            await Task.Yield();
            return await Task.Run(() => {
                lock (sperre) {
                    try {
                        // Returns true on success and throws on any failure, so callers never see
                        // false.
                        device.TransferContentToDevice(path, parent.Id);
                        return true;
                    } catch (System.Exception ex) {
                        throw new PortableDeviceException("20170117164001" + ex.Message);
                    }
                }
            }).ConfigureAwait(false);
        }

        public static async Task DeleteFile(PortableDeviceWrapper device, PortableDeviceFile file)
        {
            await Task.Yield();
            await Task.Run(() => {
                if ((device == null) || (file == null)) {
                    // Null arguments make the call a no-op; the bool result is discarded by the
                    // outer await.
                    return false;
                }

                lock (sperre) {
                    try {
                        device.DeleteFile(file);
                        return true;
                    } catch (System.Exception ex) {
                        throw new PortableDeviceException("20170117164001" + ex.Message);
                    }
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// The member name is used as the file extension when ImportFile appends one, as in ".jpg".
        /// </summary>
        public enum ExpectedType
        {
            other,
            jpg
        }
    }
}
