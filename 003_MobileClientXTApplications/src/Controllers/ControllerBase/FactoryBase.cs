/*
 * Returns the given controller when it is not null; otherwise it creates a new TTargetType by
 * reflection, passing the container to its constructor, so callers can cache the result.
 */
using System;
using System.ComponentModel.Composition.Hosting;

namespace MobileClientXT.Applications.Controllers.ControllerBase
{
  public class FactoryBase
  {
    protected TTargetType CreateInstance<TTargetType>(TTargetType localInstance, CompositionContainer container)
      where TTargetType : BaseController
    {
      TTargetType rtnInstance = localInstance;
      if (localInstance == null)
      {
        rtnInstance = (TTargetType)Activator.CreateInstance(typeof(TTargetType), container);
      }

      return rtnInstance;
    }
  }
}
