using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Management;
using System.Threading;
using System.Windows.Threading;
using System.Runtime.Versioning;
using NLog;

namespace MobileClientXT.Foundation
{
    /// <summary>
    /// Watches for USB controller devices appearing or disappearing through WMI, each kind on its
    /// own background worker, and hands every event to the caller's handler.
    /// </summary>
    public class UsbTools
    {
        /// <summary>
        /// enum of usb event kinds
        /// </summary>
        public enum UsbEvent
        {
            /// <summary>
            /// new usb device 
            /// </summary>
            Create = 0x0,
            /// <summary>
            /// usb device is removed
            /// </summary>
            Remove = 0x1,
            /// <summary>
            /// both event sources are active
            /// </summary>
            Both = 0x2,


        }

        

        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Signalled by StopUsbWatch to end the creation watcher; auto-reset, so one Set releases
        /// one waiting worker.
        /// </summary>
        readonly AutoResetEvent waitCreate = new AutoResetEvent(false);
        /// <summary>
        /// Signalled by StopUsbWatch to end the deletion watcher; a Set with no worker waiting
        /// stays set and ends the next watcher at once.
        /// </summary>
        readonly AutoResetEvent waitDelete = new AutoResetEvent(false);

        private BackgroundWorker bgDeletionEventWatcher;
        private BackgroundWorker bgCreationEventWatcher;

        /// <summary>
        /// Runs on a worker thread and blocks there until waitCreate is signalled, so the thread
        /// stays busy for the whole watch.
        /// </summary>
        private void UsbCreationWatch(object sender, DoWorkEventArgs e)
        {
            // e.Argument carries the event handler that is informed when USB events arrive
            EventArrivedEventHandler callback;
            callback = e.Argument as EventArrivedEventHandler;
            // Without a handler there is nothing to report to, so the worker ends before any WMI
            // call.
            if (callback == null) { return; }
            ManagementEventWatcher w = null;
            var scope = new ManagementScope("root\\CIMV2");
            // Enables privileges on the WMI connection before the watcher is built on this scope.
            scope.Options.EnablePrivileges = true;
            try
            {
                // WITHIN 10 makes WMI poll every 10 seconds, so a plug-in can be reported up to 10
                // seconds late.
                var q = new WqlEventQuery
                {
                    EventClassName = "__InstanceCreationEvent",
                    WithinInterval = new TimeSpan(0, 0, 10),
                    Condition = @"TargetInstance ISA 'Win32_USBControllerDevice' "
                };

                Console.WriteLine(q.QueryString);

                w = new ManagementEventWatcher(scope, q);
                // register your event handler
                w.EventArrived += callback;
                // we have everything in place for the events, start listening...
                w.Start();
                // wait for an event to tell us that it is time to quit
                waitCreate.WaitOne();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                // all major action happens in the callback routine, not here...
                
            }
            finally
            {
                // If building the query or watcher throws, w is still null here and this Stop call
                // throws.
                w.Stop();
            }
        }

        private void UsbDeletionWatch(object sender, DoWorkEventArgs e)
        {
            var callback = e.Argument as EventArrivedEventHandler;
            if (callback == null) { return; }
            
            ManagementEventWatcher w = null;
            
            var scope = new ManagementScope("root\\CIMV2");
            scope.Options.EnablePrivileges = true;
            try
            {
                // Polls every 5 seconds, so removals are reported sooner than plug-ins.
                var q = new WqlEventQuery
                {
                    EventClassName = "__InstanceDeletionEvent",
                    WithinInterval = new TimeSpan(0, 0, 5),
                    Condition = @"TargetInstance ISA 'Win32_USBControllerDevice' "
                };

                Console.WriteLine(q.QueryString);

                w = new ManagementEventWatcher(scope, q);
                // register your event handler
                w.EventArrived += callback;
                // we have everything in place for the events, start listening...
                w.Start();
                // Blocks until StopUsbWatch signals a removal or both, keeping the watcher running
                // until then.
                waitDelete.WaitOne();
            }
            catch (Exception ex)
            {
                // all major action happens in the callback routine, not here...
                logger.Error(ex);
                
            }
            finally
            {
                w.Stop();
            }
        }


        /// <summary>
        /// Starts a watcher for each requested kind that is not yet running and returns false if one
        /// of that kind was already running.
        /// </summary>
        public bool WatchForUsbChange(EventArrivedEventHandler usbEventArrived, UsbEvent kind)
        {
            bool result = true;

            if (kind == UsbEvent.Both || kind == UsbEvent.Remove)
            {
                if (bgDeletionEventWatcher != null)
                {
                    // A busy worker sets the result to false and no second worker is started.
                    if (bgDeletionEventWatcher.IsBusy)
                    {
                        //already watching for this kind of event
                        result = false;
                    }
                }
                if (bgDeletionEventWatcher == null || !bgDeletionEventWatcher.IsBusy)
                {
                    bgDeletionEventWatcher = new BackgroundWorker();
                    bgDeletionEventWatcher.DoWork += UsbDeletionWatch;

                    bgDeletionEventWatcher.RunWorkerAsync(usbEventArrived);
                }
            }
            
            if (kind == UsbEvent.Both || kind == UsbEvent.Create)
            {
                if (bgCreationEventWatcher != null)
                {
                    if (bgCreationEventWatcher.IsBusy)
                    {
                        //already watching for this kind of event
                        result = false;
                    }
                }                
                if (bgCreationEventWatcher == null || !bgCreationEventWatcher.IsBusy)
                {
                    bgCreationEventWatcher = new BackgroundWorker();
                    bgCreationEventWatcher.DoWork += UsbCreationWatch;
                    bgCreationEventWatcher.RunWorkerAsync(usbEventArrived);
                }
            }
            return result;
        }

        /// <summary>
        /// Both, or any value other than Remove or Create, signals both watchers.
        /// </summary>
        public void StopUsbWatch(UsbEvent kind = UsbEvent.Both)
        {
            
            switch (kind)
            {
                case UsbEvent.Remove:
                    waitDelete.Set();
                    break;
                case UsbEvent.Create:
                    waitCreate.Set();
                    break;
                default:
                    waitCreate.Set();
                    waitDelete.Set();
                    break;
            }
         }


    }

    /// <summary>
    /// Collects entries in memory and writes them to either a stream or a file when saved or
    /// disposed.
    /// </summary>
    public class ZipArchive : IDisposable
    {
        private readonly Stream destStream;
        private readonly string destFileName;
        private readonly Ionic.Zip.ZipFile zippi;
        private bool streamClosed;

        /// <summary>
        /// Create a ZipArchive from a stream
        /// </summary>
        public ZipArchive(Stream destStream)
        {
            this.destStream = destStream;
            zippi = new Ionic.Zip.ZipFile();
        }

        /// <summary>
        /// Create a ZipArchive from a filename
        /// </summary>
        public ZipArchive(string destFileName)
        {
            this.destFileName = destFileName;
            zippi = new Ionic.Zip.ZipFile();
        }

        /// <summary>
        /// With a stream target, the stream is closed after writing, so a second Save on the same
        /// instance writes to a closed stream.
        /// </summary>
        public void Save()
        {
            if (destStream != null)
            {
                zippi.Save(destStream);
                destStream.Close();
                streamClosed = true;
            }
            else
            {
                zippi.Save(destFileName);
            }
        }

        /// <summary>
        /// Add a new element to ZipArchive from a Stream
        /// </summary>
        public int AddEntry(string name, Stream sourceStream)
        {
            // A null or empty name or a null stream is ignored, and the count comes back
            // unchanged.
            if (!string.IsNullOrEmpty(name) && sourceStream != null)
            {
                zippi.AddEntry(name, sourceStream);
            }
            // Returns the total number of entries, not whether this call added one.
            return zippi.Entries.Count;
        }

        public int AddFile(string path, string zipPath = "")
        {
            // A missing path is ignored and the count comes back unchanged.
            if (System.IO.File.Exists(path))
            {
                try
                {
                    zippi.AddFile(path, zipPath);
                }
                catch (ArgumentException)
                {
                    // file already exists in archive.
                }
            }
            return zippi.Entries.Count;
        }


        public int RemoveEntry(string name)
        {
            zippi.RemoveEntry(name);
            return zippi.Entries.Count;
        }


        /// <summary>
        /// Disposing saves the archive, so a using block writes it out even without an explicit
        /// Save.
        /// </summary>
        public void Dispose()
        {
            if (zippi != null && !streamClosed)
            {
                Save();
            }
        }
    }
}
