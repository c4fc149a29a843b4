/*
 * Assigns activities (TaetigkeitBase) to company visits (BetriebsBesuch) per Betrieb and calendar
 * day, and creates, moves or deletes visits in the repository as needed.
 * AddTaetigkeitToMatchingBetriebsBesuch first looks for the visit already holding the activity. If
 * the activity's day has changed and multi-day visits are off, it moves the activity to a visit on
 * the new day. Otherwise it searches same-day visits, or, with multi-day enabled, editable
 * Kontrolle or repeat-state visits, and reuses the best one or builds a new one. After a store,
 * SetBetriebsbesuchState recomputes the visit state, but only while the multi-day license setting
 * is on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;
using NLog;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Applications.Services
{
    /// <summary>
    /// Exported through MEF as IBetriebsBesuchService, so consumers get it by import rather than by
    /// constructing it.
    /// </summary>
    [Export(typeof(IBetriebsBesuchService))]
    public class BetriebsBesuchService : IBetriebsBesuchService
    {
        public const string DEFAULT_NAME_FORMAT = "Betriebsbesuch bei {0} vom {1:dd.MM.yyyy}";

        private readonly IBetriebsBesuchRepository betriebsBesuchRepository;
        private readonly IAccountRepository accountRepository;
        private readonly IConfigurationService configurationService;

        [ImportingConstructor]
        public BetriebsBesuchService( IBetriebsBesuchRepository betriebsBesuchRepository,
                                      IAccountRepository accountRepository,
                                      IConfigurationService configurationService )
        {
            this.betriebsBesuchRepository = betriebsBesuchRepository;
            this.accountRepository = accountRepository;
            this.configurationService = configurationService;
        }

        /// <summary>
        /// Matches on year, month and day of StartTime only, so time of day is ignored: a visit
        /// starting 08:00 matches an activity at 23:50 the same day, but not one at 00:10 the next
        /// day. Only visits of this Betrieb in valid edit states are considered.
        /// </summary>
        private List<BetriebsBesuch> FindByDate( DateTime currentDateTime, Betrieb betrieb )
        {
            return betriebsBesuchRepository.ListByBetriebAndState(betrieb, Transferable.GetValidEditStates())
                .Where(bb =>
                    bb.StartTime.Year == currentDateTime.Year && 
                    bb.StartTime.Month == currentDateTime.Month && 
                    bb.StartTime.Day == currentDateTime.Day).ToList();
        }
        
        /// <summary>
        /// Keeps visits that have an activity which is a Kontrolle in an edit state, or that are
        /// themselves in TRANSMISSION_REPEAT; because both tests sit inside Any, a visit with no
        /// activities is never returned.
        /// </summary>
        private List<BetriebsBesuch> FindByEditableKontrolleOrRepeatState( TaetigkeitBase taetigkeit )
        {
            return betriebsBesuchRepository.ListByBetriebAndState(taetigkeit.Betrieb, Transferable.GetValidEditStates())
                .Where(bb => bb.TaetigkeitList.Any(t => 
                    (t.TaetigkeitBase is KontrolleBase && Transferable.GetValidEditStates().Contains( t.TaetigkeitBase.State ) ) 
                    || bb.State == MutableState.TRANSMISSION_REPEAT)).ToList();
        }

        /// <summary>
        /// Prefers the latest visit starting strictly before the activity, else the earliest visit
        /// overall. With visits at 08:00 and 14:00, an activity at 12:00 gets 08:00, and one at
        /// 07:00 also gets 08:00 through the fallback. Returns null for a null or empty list.
        /// </summary>
        private BetriebsBesuch FindMostSuitableBetriebBesuchForTaetigkeit(List<BetriebsBesuch> list, TaetigkeitBase taetigkeitBase)
        {
            if (list != null && list.Any())
            {
                var betriebsBesuch = list
                    .Where(bb => bb.StartTime < taetigkeitBase.StartTime)
                    .OrderByDescending(bb => bb.StartTime).FirstOrDefault();

                return betriebsBesuch ?? list.OrderBy(bb => bb.StartTime).FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// Throws NoNullAllowedException for a null Betrieb, activity or activity Account before
        /// touching the repository.
        /// </summary>
        public BetriebsBesuch AddTaetigkeitToMatchingBetriebsBesuch( Betrieb betrieb, TaetigkeitBase taetigkeitBase )
        {
            if ( betrieb == null ) throw new NoNullAllowedException("Betrieb can't be null");
            if ( taetigkeitBase == null ) throw new NoNullAllowedException("TaetigkeitBase can't be null");
            if ( taetigkeitBase.Account == null ) throw new NoNullAllowedException("Account can't be null");

            // Read once here and reused below, so every decision in this call sees the same
            // setting.
            var allowKontrollenOverTwoDays = configurationService.GetLicenseInfo().GetFachbereichSettings().IsBetriebsBesuchMehrtaegigEnabled;
            
            // first check if there is already an BetriebsBesuch for this activity
            var existingBetriebsBesuch = betriebsBesuchRepository.FindByTaetigkeitBase(taetigkeitBase, true);
            
            if ( existingBetriebsBesuch != null )
            {
                // If the BB Start Day is different from the Day of the activity, check if we want to create one bb for two days (e.g. for a Kontrolle)
                if ( !existingBetriebsBesuch.StartTime.Date.Equals( taetigkeitBase.StartTime.Date) && !allowKontrollenOverTwoDays )
                {
                    // Reached only when the activity now lies on another day than its visit and
                    // visits may not span days.
                    var bbListOnDay = FindByDate(taetigkeitBase.StartTime, betrieb);

                    // if there's a matching BB on that day, add the activity to it
                    if (bbListOnDay != null && bbListOnDay.Any())
                    {
                        // Detaches first so the activity is never linked to two visits; if the old
                        // visit held only this activity, it is deleted.
                        RemoveAssociationsForTaetigkeit(taetigkeitBase);
                        // Cannot be null here because bbListOnDay is non-empty.
                        var matchingBetriebsBesuch = FindMostSuitableBetriebBesuchForTaetigkeit(bbListOnDay, taetigkeitBase);
                        matchingBetriebsBesuch.AddOrUpdateTaetigkeit( taetigkeitBase, false );

                        betriebsBesuchRepository.Store(matchingBetriebsBesuch);
                        SetBetriebsbesuchState( matchingBetriebsBesuch );
                        
                        return matchingBetriebsBesuch;
                    }

                    // if there's no other activity except this one and the day has changed, set the activity's day as the BB's day
                    if (existingBetriebsBesuch.TaetigkeitList.Count == 1 )
                    {
                        // With a single activity the visit is moved to the new day instead of
                        // being deleted and recreated, so its identity is kept.
                        existingBetriebsBesuch.StartTime = taetigkeitBase.StartTime;
                        existingBetriebsBesuch.EndTime = taetigkeitBase.EndTime;
                        existingBetriebsBesuch.Name = GetDefaultName( betrieb, taetigkeitBase.StartTime );
                        
                        betriebsBesuchRepository.Store(existingBetriebsBesuch);
                        SetBetriebsbesuchState( existingBetriebsBesuch );
                        
                        return existingBetriebsBesuch;
                    }

                    // if there already are multiple activities, we need to remove the activity from the tbe BB that's associated with the old day
                    RemoveAssociationsForTaetigkeit(taetigkeitBase);
                }
                else
                {
                    // Same day, or multi-day allowed: the activity is updated in place in its
                    // current visit.
                    existingBetriebsBesuch.AddOrUpdateTaetigkeit( taetigkeitBase, allowKontrollenOverTwoDays );
                    SetBetriebsbesuchState( existingBetriebsBesuch );
                    
                    return existingBetriebsBesuch;
                }
            }



            // create new BB
            BetriebsBesuch betriebsBesuch = null;
            var dateOfBetriebsBesuch = taetigkeitBase.StartTime;
       
            // Also reached after the activity was detached from a visit on its old day.
            var list = FindByDate(dateOfBetriebsBesuch, betrieb);

            // With multi-day visits, a visit begun before midnight is not found by date, so
            // editable Kontrolle or repeat-state visits are searched instead.
            if (!list.Any() && configurationService.GetLicenseInfo().GetFachbereichSettings().IsBetriebsBesuchMehrtaegigEnabled) // retry, perhaps there is one initiated over a midnight
            {
                // try to find an edit repeat or kontrollen bb
                list = FindByEditableKontrolleOrRepeatState(taetigkeitBase);
            }

            var bb =  FindMostSuitableBetriebBesuchForTaetigkeit(list, taetigkeitBase);

            if (bb != null)
            {
                betriebsBesuch = bb;
            }
            else
            {
                // A new visit takes the activity's start as its own start and the activity's
                // account; EndTime is not set here.
                betriebsBesuch = new BetriebsBesuch
                {
                    Betrieb = betrieb,
                    Account = taetigkeitBase.Account,
                    Name = GetDefaultName(betrieb, dateOfBetriebsBesuch),
                    StartTime = dateOfBetriebsBesuch
                };
            }


            // The visit is stored before its state is set through the repository.
            betriebsBesuch.AddOrUpdateTaetigkeit( taetigkeitBase, allowKontrollenOverTwoDays );
            betriebsBesuchRepository.Store(betriebsBesuch);
            SetBetriebsbesuchState( betriebsBesuch );

            return betriebsBesuch;
        }

        private string GetDefaultName(Betrieb betrieb, DateTime currentDateTime)
        {
            // The {0:d} format renders the date in the current culture's short date pattern.
            return string.Format("Betriebsbesuch am {0:d}", currentDateTime);
        }

        /// <summary>
        /// Removes the link whose TaetigkeitId matches the activity's Id. A visit left with no
        /// activities is deleted; otherwise it is stored, and its state is recomputed only when the
        /// activity's state is valid for visits.
        /// </summary>
        public void RemoveAssociationsForTaetigkeit(Domain.TaetigkeitBase taetigkeitBase)
        {
            var existingBetriebsBesuch = betriebsBesuchRepository.FindByTaetigkeitBase(taetigkeitBase, true);

            if (existingBetriebsBesuch != null)
            {
                existingBetriebsBesuch.TaetigkeitList.Remove(existingBetriebsBesuch.TaetigkeitList.FirstOrDefault(ba => ba.TaetigkeitId == taetigkeitBase.Id));
                if (existingBetriebsBesuch.TaetigkeitList.Count > 0)
                {
                    betriebsBesuchRepository.Store(existingBetriebsBesuch);
                    if( Transferable.GetValidStatesForBetriebsBesuche().Contains( taetigkeitBase.State ) )
                    {
                        SetBetriebsbesuchState( existingBetriebsBesuch );
                    }
                }
                else
                {
                    betriebsBesuchRepository.Delete(existingBetriebsBesuch);
                }
            }
        }

        /// <summary>
        /// The visit becomes QUESTIONARY if any of its activities is a Kontrolle, else
        /// TRANSMISSION_REPEAT; it does nothing for null or when multi-day visits are off.
        /// </summary>
        private void SetBetriebsbesuchState( BetriebsBesuch betriebsBesuch )
        {
            if( betriebsBesuch == null ) return;
            if( !configurationService.GetLicenseInfo().GetFachbereichSettings().IsBetriebsBesuchMehrtaegigEnabled ) return;
            
            // check if one activity is active, set state for whole BB
            betriebsBesuchRepository.SetState( betriebsBesuch, betriebsBesuch.TaetigkeitList
                .Any( t => t.TaetigkeitBase is KontrolleBase ) ? MutableState.QUESTIONARY : MutableState.TRANSMISSION_REPEAT, null );
        }

        /// <summary>
        /// Requires a Betrieb with a non-empty Id. The account is stored first and the instance
        /// returned by Store is assigned. The new visit itself is not stored here, and its start
        /// state depends on the multi-day setting.
        /// </summary>
        public BetriebsBesuch CreateNew( Betrieb betrieb, Account account )
        {
            if ( betrieb == null || string.IsNullOrEmpty(betrieb.Id) ) throw new NoNullAllowedException("Betrieb can't be null");
            if ( account == null ) throw new NoNullAllowedException("Account can't be null");

            var acc = accountRepository.Store(account);

            return new BetriebsBesuch
            {
                Account = acc,
                Betrieb = betrieb,
                Name = GetDefaultName( betrieb, DateTime.Now ),
                StartTime = DateTime.Now,
                State = configurationService.GetLicenseInfo().GetFachbereichSettings().IsBetriebsBesuchMehrtaegigEnabled ? MutableState.TRANSMISSION_REPEAT : MutableState.EDIT
            };
        }
        
        private static Logger logger = LogManager.GetCurrentClassLogger();
    }
}
