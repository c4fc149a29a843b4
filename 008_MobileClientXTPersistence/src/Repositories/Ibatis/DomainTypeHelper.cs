/*
 * Generic iBatis helper that works on tables and columns named at run time. It handles link-table
 * associations between two domain objects, state and position updates, counts, and loading of
 * external ids. Table and column names are sent as query parameters to shared mapped statements,
 * so one statement serves every repository. The association methods build on each other.
 * DeleteAllAssociatedObjectsByDomainObject gets its ids from
 * FindAllAssociationsForBaseDomainObject, and CreateMultipleDomainObjectAssociations first clears
 * links through DeleteAllAssociationsForDomainObject. The only state is the injected mapping and
 * guid services plus a static logger.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.Services;


namespace MobileClientXT.Persistence.Repositories.Ibatis
{
	[Export]
	public class DomainTypeHelper
	{

        /// <summary>
        /// The delete callback receives one target id. The loader maps an id to an object, and a
        /// null result is skipped by FindAllAssociationsForBaseDomainObject.
        /// </summary>
        public delegate void DomainObjectDeleteDelegate(string id);
        public delegate TTargetType DomainObjectLoaderDelegate<TTargetType>(string id);


	    private readonly DBMappingServiceIBatis iBatisMappingService;
		private readonly IGuidService guidService;
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

		[ImportingConstructor]
		public DomainTypeHelper(DBMappingServiceIBatis iBatisMappingService, IGuidService guidService) {
			this.guidService = guidService;
			this.iBatisMappingService = iBatisMappingService;
		}


		/// <summary>
		/// A null target list or a base without an Id throws before anything is deleted. A null or
		/// unsaved target throws in the middle of the loop, after old links were deleted and
		/// earlier targets were inserted. Duplicate ids are written once: targets A, B, A give two
		/// inserts, A and B.
		/// </summary>
		public void CreateMultipleDomainObjectAssociations<T>(DomainType baseObject, List<T> targetOjects, string joinTableName, string baseFieldname, string targetFieldname, bool deleteOldAssociations=true) where T : DomainType {
			if (targetOjects != null && !string.IsNullOrEmpty(baseObject.Id)) {
				IDictionary<string, object> queryParams = new Dictionary<string, object>();
				if (deleteOldAssociations) {
					this.DeleteAllAssociationsForDomainObject (baseObject, joinTableName, baseFieldname);
				}
                var preventDuplicatesDic = new HashSet<string>();
				foreach (T dt in targetOjects) {
					if (dt != null && !string.IsNullOrEmpty (dt.Id)) {
                        if (!preventDuplicatesDic.Contains(dt.Id))
                        {
                            // One dictionary is reused for every row, so it is cleared and
                            // refilled for each insert.
                            queryParams.Clear();
                            queryParams.Add("joinTableName", joinTableName);
                            queryParams.Add("joinFieldNameDT1", baseFieldname);
                            queryParams.Add("joinFieldNameDT2", targetFieldname);
                            queryParams.Add("IdDT1", baseObject.Id);
                            queryParams.Add("IdDT2", dt.Id);
                            iBatisMappingService.Mapper.Insert("insertAssociationForDomainObjects", queryParams);
                            preventDuplicatesDic.Add(dt.Id);
                        }                       
                    } else {
						throw new NotSupportedException ("Target object was not saved properly!");
					}
				}
			} else {
				throw new NotSupportedException ("Base object was not saved properly!");
			}
		}

		/// <summary>
		/// A null base does nothing. A base with a null Id still runs the delete, with IdDT1 set to
		/// null.
		/// </summary>
		public void DeleteAllAssociationsForDomainObject(DomainType baseObject, string joinTableName, string baseFieldname) {
			if (baseObject != null) {
				IDictionary<string, object> queryParams = new Dictionary<string, object>();
				queryParams.Add("joinTableName", joinTableName);
				queryParams.Add("joinFieldNameDT1", baseFieldname);
				queryParams.Add("IdDT1", baseObject.Id);
				iBatisMappingService.Mapper.Delete("deleteAllAssociationsForBaseDomainObject", queryParams);
			}
		}

        /// <summary>
        /// Each linked id becomes a bare DomainType holding only the Id, so no target row is
        /// loaded. The delegate decides what happens to each id. The link rows themselves are not
        /// removed here, and the return value counts the delegate calls.
        /// </summary>
        public int DeleteAllAssociatedObjectsByDomainObject(DomainType baseObject, string joinTableName, string baseFieldName, string targetFieldname, DomainObjectDeleteDelegate deleteDelegate) {
			int count = 0;
			IList<DomainType> dtList = this.FindAllAssociationsForBaseDomainObject<DomainType> (baseObject, joinTableName, 
			                                                                                    baseFieldName, targetFieldname, (id) => {
				return new DomainType() { Id = id };
			});

			if (dtList != null ) {
				foreach (DomainType dt in dtList) {
					deleteDelegate.Invoke(dt.Id);
					count++;
				}
				logger.Trace ("{0} - {1} of {2} were deleted.", count
				              , joinTableName + "." + targetFieldname, baseObject.GetType().FullName);
			}

			return count;
		}

		/// <summary>
		/// Never returns null: a null base or no linked ids gives an empty list. The loader runs
		/// once per id, in the order the query returns them.
		/// </summary>
		public IList<TTargetType> FindAllAssociationsForBaseDomainObject<TTargetType>(DomainType baseObject, string joinTableName, string baseFieldname, string targetFieldname, DomainObjectLoaderDelegate<TTargetType> targetDomainObjectLoadingDelegate) where TTargetType : DomainType {
			IList<TTargetType> dtList = new List<TTargetType>();

			if (baseObject != null) {
				IDictionary<string, object> queryParams = new Dictionary<string, object>();
				queryParams.Add("joinTableName", joinTableName);
				queryParams.Add("joinFieldNameDT1", baseFieldname);
				queryParams.Add("targetFieldname", targetFieldname);
				queryParams.Add("IdDT1", baseObject.Id);

				IList<string> ids = iBatisMappingService.Mapper.QueryForList<string> ("getAllAssociationsForBaseDomainObject", queryParams);

				if (ids != null) {
					foreach (string id in ids) {
						TTargetType dt = targetDomainObjectLoadingDelegate (id);
						if (dt != null) {
							dtList.Add (dt);
						}
					}
				}
			}

			return dtList;
		}



		/// <summary>
		/// State is set on the object in memory before the update runs. A state text longer than
		/// 128 characters keeps its first 125 and gets "..." appended: a 200-character text becomes
		/// 128 characters, and one of exactly 128 is kept whole. The date parameter is filled only
		/// for TRANSMITTED and is null for every other state.
		/// </summary>
		public void SetTransferableState<T>(string targetTable, T transferable, MutableState state, string stateText = null, string customStateTextColumn = null) where T : Transferable {
			transferable.State = state;

			IDictionary<string, object> queryParams = new Dictionary<string, object>();
			queryParams.Add("tableName", targetTable);
			queryParams.Add("state", state);
			//STATE_TEXT ggf kuerzen
			if (!string.IsNullOrEmpty(stateText) && stateText.Length > 128) {
				stateText = stateText.Substring(0, 125) + "...";	
			}
			queryParams.Add("stateText", stateText);
			queryParams.Add("stateTextColumnName", !string.IsNullOrEmpty(customStateTextColumn) ? customStateTextColumn : "STATE_TEXT");
			if (state == MutableState.TRANSMITTED) {
				queryParams.Add("date", DateTime.Now);
			} else {
				queryParams.Add("date", null);
			}

			queryParams.Add("id", transferable.Id);

			iBatisMappingService.Mapper.Update("updateStateTransferable", queryParams);
		}

		/// <summary>
		/// Runs one count query per listed state and adds the results. A state listed twice is
		/// counted twice, and a null array gives 0. The joinBetriebe parameter is present only when
		/// the flag is true.
		/// </summary>
		public int CountByState(string targetTable, bool joinBetriebeTable, params MutableState[] states) {
			int c = 0;

			if (states != null) {
				IDictionary<string, object> queryParams = new Dictionary<string, object> ();
				foreach (MutableState s in states) {
					queryParams.Clear ();
					queryParams.Add ("targetTable", targetTable);
					queryParams.Add ("state", s);
					if (joinBetriebeTable) {
						queryParams.Add ("joinBetriebe", true);
					}
					c += iBatisMappingService.Mapper.QueryForObject<int> ("countByState", queryParams);
				}
			}

			return c;
		}

        /// <summary>
        /// An empty table name gives -1. Each pair with a non-empty key and value runs its own
        /// count, and the counts are summed. Pairs with an empty key or value are skipped, so a
        /// dictionary with no usable pairs gives 0.
        /// </summary>
        public int CountCustom(string targetTable, Dictionary<String, String> fieldsNValues ) {

            int c = 0;

            if (string.IsNullOrEmpty(targetTable))
            {
                return -1;
            }

            IDictionary<string, object> queryParams = new Dictionary<string, object> ();
            foreach (var fieldValuePair in fieldsNValues.Where(fieldValuePair => !string.IsNullOrEmpty(fieldValuePair.Key) && !string.IsNullOrEmpty(fieldValuePair.Value)))
            {
                queryParams.Clear ();
                queryParams.Add ("targetTable", targetTable);
                queryParams.Add ("targetField", fieldValuePair.Key);
                queryParams.Add ("value", fieldValuePair.Value);
                c += iBatisMappingService.Mapper.QueryForObject<int> ("countCustom", queryParams);
            }
            return c;
        }

        /// <summary>
        /// Use with caution! This will destroy all memory and load every single object found in the target table into it.
        /// </summary>
        /// <param name="targetTable"></param>
        /// <returns></returns>
        public IList<DomainType> FindAllDomainObjectsFromTable(string targetTable) {

            return iBatisMappingService.Mapper.QueryForList<DomainType>("findAllDomainObjects", new Dictionary<string, object>() {{"targetTable", targetTable}});
        } 

		/// <summary>
		/// The dictionary is keyed by each row's ExternalId. Any exception from the query turns
		/// into a null result, so callers must handle null.
		/// </summary>
		public IDictionary<string, ExternalAssociatedDomainType> GetExternalIds(string targetTable) {
			IDictionary<string, ExternalAssociatedDomainType> externalIdCache = null;

            try
            {
                externalIdCache = iBatisMappingService.Mapper.QueryForDictionary<string, ExternalAssociatedDomainType>("getExteralIdsOfDomainObjects", new Dictionary<string, object>() { { "targetTable", targetTable } }, "ExternalId");
            }
            catch (Exception )
            {            
			    //gibt falls das konfigurationsobject nicht geladen werden kann eine errorMessage
                //und laedt somit den cache nicht, das verhalten ist aber gewolt so
                //da der cache nicht existier (ggf. noch nicht vom webservice gesetzt...)
                externalIdCache = null;
            } 

			return externalIdCache;
		}


		/// <summary>
		/// CreatedOn copies UpdatedOn, so both hold the same instant. Any existing Id is
		/// overwritten.
		/// </summary>
		public void InitializeIdAndDates(DomainType dt) {
			dt.Id = guidService.GenerateNormalizedGuid ();
			dt.UpdatedOn = DateTime.Now;
			dt.CreatedOn = dt.UpdatedOn;
		}


		/// <summary>
		/// Uses each state's int value: states whose values are 1 and 3 give "(1,3)", and an empty
		/// array gives "()".
		/// </summary>
		public String ConvertStatesToSqlInValues(MutableState[] states) {
			return "(" + string.Join(",", states.Select(s => (int) s)) + ")";
		}

	    /// <summary>
	    /// The object is changed through reflection on a property named Pos. If the table name is
	    /// empty, the object is null or it has no such property, nothing is written.
	    /// Convert.ChangeType turns the int into the property's own type, and the in-memory value
	    /// is set before the database update.
	    /// </summary>
	    public void SetPosition(string targetTable, DomainType type, int position) {
	        if(string.IsNullOrEmpty(targetTable) || type == null)
                return;
	        var propInfo = type.GetType().GetProperty("Pos");
	        if (propInfo == null)
	            return;

            propInfo.SetValue(type, Convert.ChangeType(position, propInfo.PropertyType), null);

            IDictionary<string, object> queryParams = new Dictionary<string, object>();
            queryParams.Add("tableName", targetTable);
            queryParams.Add("pos", position);
            queryParams.Add("id", type.Id);

            iBatisMappingService.Mapper.Update("updatePosition", queryParams);
	    }
    }
}
