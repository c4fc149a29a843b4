// Plain stand-in for Balvi's PortableDeviceLib, written for this project: the attached devices and the access to
// one of them. No device is ever found (Refresh leaves the collection empty), so no wrapper exists; its members
// throw InvalidOperationException.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Balvi.PortableDeviceLib
{
    public class PortableDeviceCollection : Collection<PortableDeviceWrapper>
    {
        /// <summary>Looks for attached devices: none in this build.</summary>
        public void Refresh()
        {
            Clear();
        }
    }

    public class PortableDeviceWrapper
    {
        private PortableDeviceWrapper()
        {
        }

        public PortableDeviceFolder GetContents(List<string> storageIds, List<string> path)
        {
            throw NoDevice();
        }

        public void DownloadFile(PortableDeviceFile file, string targetPath)
        {
            throw NoDevice();
        }

        public void TransferContentToDevice(string sourcePath, string parentObjectId)
        {
            throw NoDevice();
        }

        public void DeleteFile(PortableDeviceFile file)
        {
            throw NoDevice();
        }

        private static InvalidOperationException NoDevice()
        {
            return new InvalidOperationException("No portable device is attached.");
        }
    }
}
