/*
 * Stores plugin version permissions as one flat array that is split up by Group. Lookup, listing
 * and replacement each work on a single group, and a null array is treated as empty.
 * ReplaceForGroup rebuilds the array and leaves the entries of other groups untouched.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace MobileClientXT.Domain.Settings
{
    public class PermittedPluginVersion
    {
        public string Id { get; set; }
        public string Version { get; set; }
        public string ExternalId { get; set; }
        public string Group { get; set; }
    }

    public class PluginPermissions
    {
        [XmlArray("PermittedPluginVersions")]
        public PermittedPluginVersion[] PermittedPluginVersions { get; set; }

        public PermittedPluginVersion GetPermittedPluginVersion(string id, string groupId)
        {
            if (PermittedPluginVersions != null)
            {
                // Returns the first entry whose Id and Group both match with ordinal comparison. A
                // null argument matches entries whose value is null.
                return PermittedPluginVersions.FirstOrDefault(pv => string.Equals(pv.Id, id) && string.Equals(pv.Group, groupId));
            }

            return null;
        }

        public List<PermittedPluginVersion> ListAll(string groupId)
        {
            if (PermittedPluginVersions == null)
            {
                return new List<PermittedPluginVersion>();
            }

            return PermittedPluginVersions.Where(pp => pp.Group == groupId).ToList();
        }

        public void ReplaceForGroup(List<PermittedPluginVersion> newPermissions, string groupId)
        {
            // newPermissions must not be null, and the caller's objects are changed in place to
            // carry the group.
            newPermissions.ForEach(ppv => {ppv.Group = groupId;});

            // Example: with {A in g1, B in g2} and a replacement of g1 by {C}, the result is {B in
            // g2, C in g1}. Kept entries come first, then the new ones.
            var currentPermissions = PermittedPluginVersions != null ? PermittedPluginVersions.Where(ppv => !string.Equals(ppv.Group, groupId)).ToList() : new List<PermittedPluginVersion>();
            currentPermissions.AddRange(newPermissions);
            PermittedPluginVersions = currentPermissions.ToArray();
        }
    }
}
