/*
 * Forms a tree of headed sections for a risk checklist, each holding child sections and grids.
 * Both lists are created empty in the constructor and cannot be replaced from outside.
 */
using System.Collections.Generic;

namespace MobileClientXT.Applications.ViewTypes
{
    public class RiskCheckListContainerViewType 
    {
        public RiskCheckListContainerViewType()
        {
            this.ChildContainers = new List<RiskCheckListContainerViewType>();
            Grids = new List<RiskCheckListGridViewType>();
        }

        public List<RiskCheckListContainerViewType> ChildContainers { get; private set; }

        public string Header { get; set; }

        public List<RiskCheckListGridViewType> Grids { get; private set; }
    }
}
