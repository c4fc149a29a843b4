/*
 * Links a visit to one activity and records the activity's id and concrete class name, so the
 * activity can be identified by these two values.
 */
using System;

namespace MobileClientXT.Domain {
    public class BetriebsBesuchAssociatedTaetigkeit : DomainType {
        #region Properties
        private TaetigkeitBase taetigkeitBase;
        public TaetigkeitBase TaetigkeitBase {
            get { return taetigkeitBase; }
            set {
                // Assigning null keeps the id and class name stored earlier.
                if (value != null) {
                    TaetigkeitId = value.Id;
                    var type = value.GetType();
                    // Entity Framework creates proxy subclasses in this namespace; stepping up to
                    // the base type stores the entity's own class name instead of the proxy's
                    // name.
                    if (type.BaseType != null && type.Namespace == "System.Data.Entity.DynamicProxies") {
                        type = type.BaseType;
                    }
                    TaetigkeitClassName = type.FullName;
                }
                taetigkeitBase = value;
            }
        }
        public String TaetigkeitClassName { get; set; }
        public String TaetigkeitId { get; set; }
        public BetriebsBesuch BetriebsBesuch { get; set; }
        #endregion
    }
}
