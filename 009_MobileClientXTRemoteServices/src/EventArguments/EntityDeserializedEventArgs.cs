/*
 * Event data carrying one deserialized object, typed only as object. It is set once in the
 * constructor and exposed read-only.
 */
using System;

namespace MobileClientXT.RemoteServices.EventArguments
{
    public class EntityDeserializedEventArgs : EventArgs
    {
        private object entity;

        public EntityDeserializedEventArgs(object deserializedEntity)
        {
            entity = deserializedEntity;
        }

        // accessor
        public  object Entity
        {
            get { return entity; }
        }
    }
}
