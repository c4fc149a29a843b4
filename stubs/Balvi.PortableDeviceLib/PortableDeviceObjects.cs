// Plain stand-in for Balvi's PortableDeviceLib, written for this project: the objects (folders and files) on a
// device's storage.
using System.Collections.Generic;

namespace Balvi.PortableDeviceLib
{
    public class PortableDeviceObject
    {
        public PortableDeviceObject(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; private set; }

        public string Name { get; private set; }
    }

    public class PortableDeviceFolder : PortableDeviceObject
    {
        public PortableDeviceFolder(string id, string name) : base(id, name)
        {
            Files = new List<PortableDeviceObject>();
        }

        public IList<PortableDeviceObject> Files { get; private set; }
    }

    public class PortableDeviceFile : PortableDeviceObject
    {
        public PortableDeviceFile(string id, string name) : base(id, name)
        {
        }

        public string Path { get; set; }
    }
}
