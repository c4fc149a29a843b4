/*
 * Picks the controller for documenting or managing a Kontrolle according to the current
 * Fachbereich in FbGlobal.Current, which must be LM, FM or TAM. Each method passes the matching
 * field and the composition container to CreateInstance from the base factory, writes the result
 * back into that field and returns it as a BaseController. Document requests are further split by
 * whether the Kontrolle is non-conductable, which selects the generic controller closed over the
 * matching Kontrolle type. The fields are the only state and are shared by all calls on one
 * factory instance.
 */
using MobileClientXT.Applications.Controllers.KontrolleControllers.Fm;
using MobileClientXT.Applications.Controllers.KontrolleControllers.Lm;
using MobileClientXT.Applications.Controllers.KontrolleControllers.Tam;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Domain;
using MobileClientXT.Foundation;
using NLog;
using BaseController = MobileClientXT.Applications.Controllers.ControllerBase.BaseController;
using FactoryBase = MobileClientXT.Applications.Controllers.ControllerBase.FactoryBase;
using FachbereichRoot = MobileClientXT.Foundation.FbGlobal.MobilFachbereich;

namespace MobileClientXT.Applications.Controllers.KontrolleControllers
{
    public class KontrolleControllerFactory : FactoryBase
    {
        /// <summary>
        /// There is one field per Fachbereich and mode. Each is overwritten with whatever
        /// CreateInstance last returned for that combination.
        /// </summary>
        DocumentLmKontrolleController documentLmKontrolleController;
        DocumentFmKontrolleController documentFmKontrolleController;
        DocumentTamKontrolleController documentTamKontrolleController;
        /// <summary>
        /// These generic variants are closed over LmKontrolle, FmKontrolle and TamKontrolle, so the
        /// Fachbereich check decides the Kontrolle type as well as the instance.
        /// </summary>
        DocumentNonConductableKontrolleController<LmKontrolle> documentNonConductableKontrolleControllerLm;
        DocumentNonConductableKontrolleController<FmKontrolle> documentNonConductableKontrolleControllerFm;
        DocumentNonConductableKontrolleController<TamKontrolle> documentNonConductableKontrolleControllerTam;

        ManageLmKontrolleController manageLmKontrolleController;
        ManageFmKontrolleController manageFmKontrolleController;
        ManageTamKontrolleController manageTamKontrolleController;

        /// <summary>
        /// The flag chooses the non-conductable family before the Fachbereich is checked. For
        /// example, Current = FM with the flag true yields
        /// documentNonConductableKontrolleControllerFm, and with the flag false yields
        /// documentFmKontrolleController.
        /// </summary>
        public BaseController GetDocumentKontrolleController(CompositionContainer container, bool nonConductableKontrolle)
        {
            // This stays null when Current is none of the three values, and that null is what the
            // caller receives.
            BaseController returnController = null;

            if (nonConductableKontrolle)
            {
                if (FbGlobal.Current == FachbereichRoot.LM)
                {
                    // The field's present value goes in with the container, and the returned
                    // controller replaces it before being handed out.
                    documentNonConductableKontrolleControllerLm = CreateInstance(documentNonConductableKontrolleControllerLm, container);
                    returnController = documentNonConductableKontrolleControllerLm;
                }
                else if (FbGlobal.Current == FachbereichRoot.FM)
                {
                    documentNonConductableKontrolleControllerFm = CreateInstance(documentNonConductableKontrolleControllerFm, container);
                    returnController = documentNonConductableKontrolleControllerFm;
                }
                else if (FbGlobal.Current == FachbereichRoot.TAM)
                {
                    documentNonConductableKontrolleControllerTam = CreateInstance(documentNonConductableKontrolleControllerTam, container);
                    returnController = documentNonConductableKontrolleControllerTam;
                }
            }
            else
            {
                if (FbGlobal.Current == FachbereichRoot.LM)
                {
                    documentLmKontrolleController = CreateInstance(documentLmKontrolleController, container);
                    returnController = documentLmKontrolleController;
                }
                else if (FbGlobal.Current == FachbereichRoot.FM)
                {
                    documentFmKontrolleController = CreateInstance(documentFmKontrolleController, container);
                    returnController = documentFmKontrolleController;
                }
                else if (FbGlobal.Current == FachbereichRoot.TAM)
                {
                    documentTamKontrolleController = CreateInstance(documentTamKontrolleController, container);
                    returnController = documentTamKontrolleController;
                }
            }

            return returnController;
        }

        /// <summary>
        /// There is no non-conductable split here, only the same three-way Fachbereich choice.
        /// </summary>
        public BaseController GetManageKontrolleController(CompositionContainer container)
        {
            BaseController returnController = null;

            if (FbGlobal.Current == FachbereichRoot.LM)
            {
                manageLmKontrolleController = CreateInstance(manageLmKontrolleController, container);
                returnController = manageLmKontrolleController;
            }
            else if (FbGlobal.Current == FachbereichRoot.FM)
            {
                manageFmKontrolleController = CreateInstance(manageFmKontrolleController, container);
                returnController = manageFmKontrolleController;
            }
            else if (FbGlobal.Current == FachbereichRoot.TAM)
            {
                manageTamKontrolleController = CreateInstance(manageTamKontrolleController, container);
                returnController = manageTamKontrolleController;
            }

            // The result is null if no Fachbereich branch matched.
            return returnController;
        }
    }
}
