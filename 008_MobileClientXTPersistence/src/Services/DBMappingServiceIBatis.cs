/*
 * Holds the iBATIS SQL mapper, built from an embedded configuration and the connection string of a
 * given connection service. CreateMapper must run before Mapper is read, and
 * DisconnectCurrentMapper drops the mapper again until the next CreateMapper.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel.Composition;
using IBatisNet.Common.Utilities;
using IBatisNet.DataMapper;
using IBatisNet.DataMapper.Configuration;
using IBatisNet.DataMapper.SessionStore;
using NLog;

namespace MobileClientXT.Persistence.Services
{
    [Export]
    public class DBMappingServiceIBatis
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        private IBatisNet.DataMapper.ISqlMapper mapper;

        [ImportingConstructor]
        public DBMappingServiceIBatis()
        {

        }

        public void CreateMapper(IDbConnectionService dBConnectionServiceFirebird)
        {

            var builder = new DomSqlMapBuilder();
            var doc = Resources.GetEmbeddedResourceAsXmlDocument("IBatis.Config.sqlmap.config, MobileClientXT.Persistence");

            var settings = new NameValueCollection();
            // The connection string is handed to the configuration under the property name
            // dbConnection.
            settings.Add("dbConnection", dBConnectionServiceFirebird.GetConnectionString());

            builder.Properties = settings;

            try
            {
                // A failed configuration is only logged; mapper keeps its earlier value, which may
                // be null.
                mapper = builder.Configure(doc);
            } 
            catch(Exception e)
            {
                logger.Error(() => e.ToString());
            }
        }

        public ISqlMapper Mapper
        {
            get
            {
                // With no mapper set, reading this throws NotSupportedException instead of
                // returning null.
                if (mapper != null)
                    return mapper;
                else
                    throw new NotSupportedException("IBatis Mapper is not initialized!");
            }
        }

        public void DisconnectCurrentMapper()
        {
            mapper = null;
        }

    }
}
