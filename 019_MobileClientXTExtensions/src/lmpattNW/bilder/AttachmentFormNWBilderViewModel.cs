/*
 * Holds the state of the pictures form for an LmProbenahme. When the form is bound, the view model
 * pulls up to four report-flagged picture attachments from the attachment repository and exposes
 * them as Img1–Img4 with their remarks. The layout flags and the free text carry
 * SerializeModelProperty attributes. The picture slots and remarks do not carry them, because they
 * are rebuilt from the repository on each bind. The account is copied in on bind and written back
 * on BindToModel. The Betrieb is replaced through HandleBetriebModified.
 */
using System;
using NLog;
using System.Linq;
using System.Waf.Applications;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.UI.Shared.Services;
using MobileClientXT.Domain;
using System.Collections.Generic;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Foundation.PropterySerialization;

namespace MobileClientXT.Extensions.lmpattNW.bilder
{
    public class AttachmentFormNWBilderViewModel : DocumentLmProbenahmeBase
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Owner id carried by temporary attachments that have not yet been assigned to a sample.
        /// BindToViewModel includes these in the picture list.
        /// </summary>
        protected const string TMP_PICTURE_ID = "TEMPORARY_PICTURE_ID";

        private IAttachedFileRepository attachedFileRepository;

        public AttachmentFormNWBilderViewModel(ILmProbenahmeView view, ICatalogEntryRepository catalogEntryRepository, IAttachedFileRepository attachedFileRepository)
            : base(view, catalogEntryRepository)
        {
            this.attachedFileRepository = attachedFileRepository;
        }

        /// <summary>
        /// Calls the base binding first and then fills the picture slots. Attachments owned by this
        /// sample come first, followed by temporary ones. Both kinds must have IsUsageInReport set.
        /// </summary>
        public override void BindToViewModel(MobileClientXT.Domain.LmProbenahme lmprobenahme)
        {
            base.BindToViewModel(lmprobenahme);
            CurrentAccount = lmprobenahme.Account;
            this.currentLmProbenahme = lmprobenahme;

            var list = attachedFileRepository.FindByOwner(lmprobenahme.Id)
                .Where(i => i.IsUsageInReport).ToList();

            // Only attachments whose temporary state is afTemporary and whose OwnerId equals
            // TMP_PICTURE_ID are added, after the owned ones.
            list.AddRange(attachedFileRepository.ListByTemporaryState(new[] { AttachedFileTemporaryState.afTemporary })
               .Where(i => i.IsUsageInReport && i.OwnerId.Equals(TMP_PICTURE_ID)).ToList());

            // The slots are filled in list order and any slot without an entry is cleared to null.
            // For example, with three matching attachments Img1–Img3 and their remarks are set
            // while Img4 and RemarkImg4 become null. Entries past the fourth are never loaded.
            this.Img1 = (list.Count > 0) ? attachedFileRepository.LoadContentOfAttachedFile(list[0]) : null;
            this.RemarkImg1 = (list.Count > 0) ? list[0].Remark : null;
            this.Img2 = (list.Count > 1) ? attachedFileRepository.LoadContentOfAttachedFile(list[1]) : null;
            this.RemarkImg2 = (list.Count > 1) ? list[1].Remark : null;
            this.Img3 = (list.Count > 2) ? attachedFileRepository.LoadContentOfAttachedFile(list[2]) : null;
            this.RemarkImg3 = (list.Count > 2) ? list[2].Remark : null;
            this.Img4 = (list.Count > 3) ? attachedFileRepository.LoadContentOfAttachedFile(list[3]) : null;
            this.RemarkImg4 = (list.Count > 3) ? list[3].Remark : null;
        }

        public override void BindToModel(LmProbenahme lmprobenahme)
        {
            // The account is written back before the base binding runs.
            lmprobenahme.Account = this.CurrentAccount;
            base.BindToModel(lmprobenahme);
        }

        /// <summary>
        /// Called for new forms only, after binding, so the single-picture layout is the starting
        /// choice.
        /// </summary>
        public override void InitialValues()
        {
            Is1Bild = true;
        }

        public override void PrepareCopyValues()
        {
        }

        public void HandleBetriebModified(Betrieb modifiedBetrieb)
        {
            DomainModel.Betrieb = modifiedBetrieb;
            // Raises a change for the name EntnahmeBetrieb so that bindings on that name read the
            // new Betrieb from the domain model.
            RaisePropertyChanged("EntnahmeBetrieb");
        }

        /// <summary>
        /// Layout choice flags. Each setter raises PropertyChanged only when its value actually
        /// changes.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool Is1Bild
        {
            get { return is1Bild; }
            set
            {
                if (is1Bild != value)
                {
                    is1Bild = value;
                    RaisePropertyChanged("Is1Bild");
                }
            }
        }
        private bool is1Bild;

        [SerializeModelProperty(IsExportProperty = false)]
        public bool Is2Bilder
        {
            get { return is2Bilder; }
            set
            {
                if (is2Bilder != value)
                {
                    is2Bilder = value;
                    RaisePropertyChanged("Is2Bilder");
                }
            }
        }
        private bool is2Bilder;

        [SerializeModelProperty(IsExportProperty = false)]
        public bool Is4BilderQuer
        {
            get { return is4BilderQuer; }
            set
            {
                if (is4BilderQuer != value)
                {
                    is4BilderQuer = value;
                    RaisePropertyChanged("Is4BilderQuer");
                }
            }
        }
        private bool is4BilderQuer;

        [SerializeModelProperty(IsExportProperty = false)]
        public bool Is4BilderHoch
        {
            get { return is4BilderHoch; }
            set
            {
                if (is4BilderHoch != value)
                {
                    is4BilderHoch = value;
                    RaisePropertyChanged("Is4BilderHoch");
                }
            }
        }
        private bool is4BilderHoch;

        /// <summary>
        /// Arrays are compared by reference, so assigning a new array with identical bytes still
        /// raises PropertyChanged.
        /// </summary>
        public byte[] Img1
        {
            get { return this.img1; }
            set
            {
                if (value != this.img1)
                {
                    this.img1 = value;
                    RaisePropertyChanged("Img1");
                }
            }
        }
        private byte[] img1;

        public byte[] Img2
        {
            get { return this.img2; }
            set
            {
                if (value != this.img2)
                {
                    this.img2 = value;
                    RaisePropertyChanged("Img2");
                }
            }
        }
        private byte[] img2;

        public byte[] Img3
        {
            get { return this.img3; }
            set
            {
                if (value != this.img3)
                {
                    this.img3 = value;
                    RaisePropertyChanged("Img3");
                }
            }
        }
        private byte[] img3;

        public byte[] Img4
        {
            get { return this.img4; }
            set
            {
                if (value != this.img4)
                {
                    this.img4 = value;
                    RaisePropertyChanged("Img4");
                }
            }
        }
        private byte[] img4;


        /// <summary>
        /// Strings are compared by value, so setting the same text again raises no notification.
        /// </summary>
        public string RemarkImg1
        {
            get { return this.remarkImg1; }
            set
            {
                if (value != this.remarkImg1)
                {
                    this.remarkImg1 = value;
                    RaisePropertyChanged("RemarkImg1");
                }
            }
        }
        private string remarkImg1;

        public string RemarkImg2
        {
            get { return this.remarkImg2; }
            set
            {
                if (value != this.remarkImg2)
                {
                    this.remarkImg2 = value;
                    RaisePropertyChanged("RemarkImg2");
                }
            }
        }
        private string remarkImg2;


        public string RemarkImg3
        {
            get { return this.remarkImg3; }
            set
            {
                if (value != this.remarkImg3)
                {
                    this.remarkImg3 = value;
                    RaisePropertyChanged("RemarkImg3");
                }
            }
        }
        private string remarkImg3;


        public string RemarkImg4
        {
            get { return this.remarkImg4; }
            set
            {
                if (value != this.remarkImg4)
                {
                    this.remarkImg4 = value;
                    RaisePropertyChanged("RemarkImg4");
                }
            }
        }
        private string remarkImg4;


        /// <summary>
        /// Free text for the picture page. Unlike the picture slots and remarks, it is marked for
        /// model serialization.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string BilderFreitext
        {
            get { return this.bilderFreitext; }
            set
            {
                if (value != this.bilderFreitext)
                {
                    this.bilderFreitext = value;
                    RaisePropertyChanged("BilderFreitext");
                }
            }
        }
        private string bilderFreitext;
    }
}
