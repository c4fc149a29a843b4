using System;
using System.Data.Entity;

using MobileClientXT.Domain;

namespace MobileClientXT.Persistence.EntityFramework
{
    /// <summary>
    /// Partitioned helper class for handling persistence-state logic,
    /// for use on POCOs used with the <see cref="DbContext"/> API.
    /// See <seealso cref="IObjectState"/>
    /// </summary>
	public static class DbContextExtension
	{
        /// <summary>
        /// Applies the StateChanged to the <see cref="DbContext"/> of DbEntityEntries that are attached to it.
        /// An objects state is PersistenceState
        /// Important - call before invoking <see cref="DbContext.SaveChanges()"/> or equivalent.
        /// </summary>
        /// <param name="dbContext">DbContext to Save.</param>
		public static void ApplyStateChanges (this DbContext dbContext)
		{
			// Every tracked entry is overwritten, including ones Entity Framework itself marked as
			// changed. After this, the record's own flag is the only thing that decides what gets
			// saved.
			foreach (var dbEntityEntry in dbContext.ChangeTracker.Entries ()) {
				var stateInfo = dbEntityEntry.Entity as IObjectState;
				// One entity without IObjectState stops the whole pass with an exception. Entries
				// already handled by then keep their new state.
				if (stateInfo == null) {
					throw new InvalidCastException ("All entites must implement the IObjectState interface, this interface must be implemented so each entites statecan explicitely determined when updating graphs.");
				}

				dbEntityEntry.State = ConvertState(stateInfo.PersistenceState);
			}
		}

		/// <summary>
		/// Any value without a case here, including Unchanged, becomes EntityState.Unchanged, so
		/// nothing is written for it.
		/// </summary>
		private static EntityState ConvertState (ObjectState state)
		{
			switch (state) {
			case ObjectState.Added:
				return EntityState.Added;
			case ObjectState.Modified:
				return EntityState.Modified;
			case ObjectState.Deleted:
				return EntityState.Deleted;
			default:
				return EntityState.Unchanged;
			}
		}
	}
}
