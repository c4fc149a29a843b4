// Small working replacement for iBATIS.NET's DataSource, written for this project:
// the <database><dataSource> of sqlmap.config (the statements always run on FirebirdClient).
namespace IBatisNet.Common
{
    public class DataSource
    {
        public string Name { get; set; }

        public string ConnectionString { get; set; }
    }
}
