using System;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Data.Entity.Validation;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using NLog;

namespace MobileClientXT.Persistence.EntityFramework
{
    public class DataContext : DbContext, IDbContext
    {
        /// <summary>
        /// The current logger
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Initializes a new instance of the <see cref="DataContext"/> class.
        /// </summary>

        public DataContext(DbConnection connection, bool ownsConnection)
            : base(connection, ownsConnection)
        {
            Configuration.UseDatabaseNullSemantics = true;
        }

        /// <summary>
        /// Erzeugt das Modell für Entity Framework.
        /// </summary>
        /// <param name="modelBuilder">Builder für Entity Framwork</param>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // configurations are added by using reflection
            var typesToRegister = Assembly.GetExecutingAssembly().GetTypes()
                .Where(type => !String.IsNullOrEmpty(type.Namespace))
                .Where(type =>
                    type.BaseType != null &&
                    type.BaseType.IsGenericType &&
                    (type.BaseType.GetGenericTypeDefinition() == typeof(EntityTypeConfiguration<>) ||
                     type.BaseType.GetGenericTypeDefinition() == typeof(ComplexTypeConfiguration<>)));

            // Every non-abstract configuration class in this assembly is instantiated; each needs
            // a public parameterless constructor or this throws.
            foreach (var type in typesToRegister)
            {
                dynamic configurationInstance = Activator.CreateInstance(type);
                // dynamic picks the matching generic Add overload at runtime.
                modelBuilder.Configurations.Add(configurationInstance);
            }

            // Default Tablenames
            modelBuilder.Types().Configure(c => c.ToTable(CreateName(c.ClrType.Name)));

            // Default Columnames
            modelBuilder.Properties().Configure(config => config.HasColumnName(CreateName(config.ClrPropertyInfo.Name)));

            // Remove unpluralized Convention
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
        }

        /// <summary>
        /// Erzeugt einen SQL Tabellennamen
        /// </summary>
        /// <param name="s">Klassenname</param>
        /// <returns>SQL Name</returns>
        private string CreateName(string s)
        {
            // Converts PascalCase to upper snake case, e.g. "ChecklistColumnId" gives
            // "CHECKLIST_COLUMN_ID". The first character is upper-cased without an underscore, and
            // lower-case letters are kept as they are.
            return s.Aggregate(string.Empty, (acc, c) => acc + ((char.IsUpper(c) && !string.IsNullOrEmpty(acc)) ? "_" + c : char.ToUpperInvariant(c).ToString()), a => a);
        }

        /// <summary>
        /// Gets the object context.
        /// </summary>
        /// <returns>The object context.</returns>
        private System.Data.Entity.Core.Objects.ObjectContext GetObjectContext()
        {
            return ((IObjectContextAdapter)this).ObjectContext;
        }

        /// <summary>
        /// Validates the entity.
        /// </summary>
        /// <param name="entityEntry">The entity entry.</param>
        /// <param name="items">The items.</param>
        /// <returns>The validation result.</returns>
        protected override System.Data.Entity.Validation.DbEntityValidationResult ValidateEntity(DbEntityEntry entityEntry, System.Collections.Generic.IDictionary<object, object> items)
        {
            var valResult = base.ValidateEntity(entityEntry, items);
            // Trimming is attempted only when exactly one error exists, so one trimmed property
            // can make the whole entity valid.
            if (!valResult.IsValid && valResult.ValidationErrors.Count == 1)
            {
                var valError = valResult.ValidationErrors.First();
                var currentProperty = entityEntry.Property(valError.PropertyName);
                var entityTypeName = entityEntry.Entity.GetType();
                // Lazy-loading proxies derive from the domain type, so the base type name is
                // needed to match the model metadata.
                if(entityTypeName.BaseType != null && entityTypeName.Namespace == "System.Data.Entity.DynamicProxies")
                {
                    entityTypeName = entityTypeName.BaseType;
                }

                if (currentProperty.CurrentValue is string)
                {
                    var entityTypes = GetObjectContext().MetadataWorkspace.GetItems(DataSpace.CSpace).Where(m => m.BuiltInTypeKind == BuiltInTypeKind.EntityType);

                    var propLengths = entityTypes.SelectMany(meta =>
                        {
                            var et = (meta as EntityType);
                            // Matches only the declaring type name, not its namespace, and only
                            // string properties.
                            return et.Properties.Where(p => p.DeclaringType.Name == entityTypeName.Name && p.Name == valError.PropertyName && p.TypeUsage.EdmType.Name == "String");
                        },
                        (meta, p) => p.TypeUsage.Facets["MaxLength"].Value
                    );
                    if(propLengths.Any())
                    {
                        var maxLength = Convert.ToInt32(propLengths.First());
                        var currentValue = currentProperty.CurrentValue as string;
                        // Cuts the value to the configured maximum, e.g. 300 characters with a
                        // limit of 256 keeps the first 256.
                        currentProperty.CurrentValue = currentValue.Substring(0, Math.Min(maxLength, currentValue.Length));

                        // Validates the trimmed property again; only this property's errors are
                        // returned, and the rest of the entity is not checked.
                        var valErrors = currentProperty.GetValidationErrors();

                        return new DbEntityValidationResult(entityEntry, valErrors);
                    }
                }
            }
            if(!valResult.IsValid)
            {
                // Formatting the entity for the log must never make validation itself fail.
                try
                {
                    int count = 1;
                        // Errors are numbered from 1 in the log entry and separated only by their
                        // own text.
                        logger.Error("EF-Validation failed: {0}", valResult.ValidationErrors.Aggregate("", (current, err) => current + string.Format("{0}: {4} (Property: '{3}') {1} _ {2}", count++, err, valResult.Entry.Entity, err.PropertyName, err.ErrorMessage)));
                }
                catch (Exception e)
                {
                    logger.Error("20140327133917 " + e.Message);
                }
            }
            return valResult;
        }

        /// <summary>
        /// Returns a DbSet instance for access to entities of the given type in the context
        /// and the underlying store.
        /// </summary>
        /// <typeparam name="T">
        /// The type entity for which a set should be returned.
        /// </typeparam>
        /// <returns>
        /// A set for the given entity type.
        /// </returns>
        public new IDbSet<T> Set<T>() where T : class
        {
            return base.Set<T>();
        }

        /// <summary>
        /// Saves the changes.
        /// </summary>
        /// <param name="applyStateChanges">if set to <c>true</c> [apply state changes].</param>
        /// <returns>the number of objects written to the underlying database.</returns>
        public int SaveChanges(bool applyStateChanges)
        {
            if(applyStateChanges)
            {
                // Adjusts entity states before the save when requested; without it the tracked
                // states are saved as they stand.
                this.ApplyStateChanges();
            }  
                
            return base.SaveChanges();
        }

        /// <summary>
        /// Liefert den EF Eintrag zu einem Domain Objekt.
        /// </summary>
        /// <param name="o">Domain Objekt</param>
        /// <returns>Eintrag für EF</returns>
        public new DbEntityEntry Entry(object o)
        {
            return base.Entry(o);
        }

        /// <summary>
        /// Führt ein SQL Kommando über Database.ExecuteSqlCommand aus
        /// </summary>
        /// <param name="sqlCommand">Sql Kommando</param>
        /// <param name="parameters">DB Parametern</param>
        /// <returns>Anzahl betroffener Zeilen</returns>
        public int ExecuteSql(string sqlCommand, params object[] parameters)
        {
            // Parameters should be passed here instead of being built into sqlCommand.
            return Database.ExecuteSqlCommand(sqlCommand, parameters);
        }
    }
}
