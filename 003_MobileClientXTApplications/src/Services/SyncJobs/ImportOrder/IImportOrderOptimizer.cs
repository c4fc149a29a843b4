/*
 * Given a base directory, returns strings paired with DateTime values in import order.
 */
using System;
using System.Collections.Generic;

namespace MobileClientXT.Applications.Services.SyncJobs.ImportOrder
  {
    public interface IImportOrderOptimizer
      {
        List<Tuple<String, DateTime>> OptimizeFileImportOrder(string baseDirectory);
      }
  }
