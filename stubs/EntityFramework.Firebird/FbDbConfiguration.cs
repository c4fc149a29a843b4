// A small working Entity Framework 6 provider for FirebirdClient, written for this project:
// the code-based registration (provider services and ADO.NET factory under FirebirdClient's invariant name).
using System.Data.Entity;
using FirebirdSql.Data.FirebirdClient;

namespace EntityFramework.Firebird
{
    /// <summary>
    /// Registers the Firebird provider. Use it through [DbConfigurationType(typeof(FbDbConfiguration))] on a context,
    /// a class deriving from it in the context's assembly, or DbConfiguration.SetConfiguration at start-up.
    /// </summary>
    public class FbDbConfiguration : DbConfiguration
    {
        public FbDbConfiguration()
        {
            SetProviderFactory(FbProviderServices.ProviderInvariantName, FirebirdClientFactory.Instance);
            SetProviderServices(FbProviderServices.ProviderInvariantName, FbProviderServices.Instance);
        }
    }
}
