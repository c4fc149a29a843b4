using System;

namespace MobileClientXT.Persistence.Repositories
{
    /// <summary>
    /// Marks a member that is public only so that integration tests can call it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Constructor)]
    public class VisibleForIntegrationTestAttribute : Attribute
    {
    }
}
