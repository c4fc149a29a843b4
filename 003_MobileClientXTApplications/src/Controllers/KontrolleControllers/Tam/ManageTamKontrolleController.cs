/*
 * Binds the Kontrolle management to TamKontrolle. The constructor takes the Tam repository from
 * the container and makes it the base Repository. Setup creates the Tam view model once, before
 * the base attaches the commands. The load options tell which members are fetched with a selected
 * record.
 */
using System.Linq.Expressions;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Applications.ViewModels.Kontrolle.Tam;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.Repositories;

namespace MobileClientXT.Applications.Controllers.KontrolleControllers.Tam
{
    /// <summary>
    /// Tätigkeit
    /// </summary>
    public class ManageTamKontrolleController : ManageKontrolleBaseController<TamKontrolle>
    {
        #region Members

        private readonly ITamKontrolleRepository tamKontrolleRepository;

        #endregion

        #region Contructors

        public ManageTamKontrolleController(CompositionContainer container)
            : base(container)
        {
            // repository
            tamKontrolleRepository = container.GetExportedValue<ITamKontrolleRepository>();
            Repository = tamKontrolleRepository;
        }

        public override void Setup()
        {
            // Run calls Setup each time it starts, so this guard makes sure the view and its view
            // model are created only on the first call.
            if (!IsSetup)
            {
                ManagementBaseViewModel = ViewFactoryService.CreateViewWithViewModel<ManageTamKontrolleViewModel>();
                base.Setup();
                IsSetup = true;
            }
        }

        #endregion

        #region Load-Options

        protected override MemberLoadOptions<TamKontrolle> AfterElementSelectedLoadOptions()
        {
            // RiskAssessmentResult must be included because the base check for a new risk
            // assessment reads it from a record reloaded with these options.
            return new MemberLoadOptions<TamKontrolle>().
                    AddExclusiveMember(m => m.AttachedDocuments).
                    AddExclusiveMember(m => m.RiskAssessmentResult);
        }

        #endregion
    }
}
