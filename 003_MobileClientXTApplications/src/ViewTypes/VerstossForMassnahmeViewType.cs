/*
 * Wraps a KontrollPunktBase as four notifying text properties. Update copies the group name, main
 * point name, point name and trimmed text from the point and keeps a reference to it; each setter
 * raises PropertyChanged only when the value really changes, so running Update again with the same
 * values raises nothing.
 */
using System;
using System.ComponentModel;
using MobileClientXT.Domain;

namespace MobileClientXT.Applications.ViewTypes
{
    public class VerstossForMassnahmeViewType : INotifyPropertyChanged
    {
        private string verstossGroupName;
        public string VerstossGroupName
        {
            get { return verstossGroupName; }
            set
            {
                // Compared with string !=, so equal content raises no event; the other three
                // setters follow the same rule.
                if (verstossGroupName != value)
                {
                    verstossGroupName = value;
                    RaisePropertyChanged("VerstossGroupName");
                }
            }
        }

        private string verstossName;
        public string VerstossName
        {
            get { return verstossName; }
            set
            {
                if (verstossName != value)
                {
                    verstossName = value;
                    RaisePropertyChanged("VerstossName");
                }
            }
        }

        private string verstossDetail;
        public string VerstossDetail
        {
            get { return verstossDetail; }
            set
            {
                if (verstossDetail != value)
                {
                    verstossDetail = value;
                    RaisePropertyChanged("VerstossDetail");
                }
            }
        }

        private string verstossText;
        public string VerstossText
        {
            get { return verstossText; }
            set
            {
                if (verstossText != value)
                {
                    verstossText = value;
                    RaisePropertyChanged("VerstossText");
                }
            }
        }

        /// <summary>
        /// Only Update assigns this field, and its change raises no PropertyChanged.
        /// </summary>
        KontrollPunktBase originalKontrollPunkt;
        /// <summary>
        /// Original Kontrollpunkt
        /// </summary>
        public KontrollPunktBase OriginalKontrollPunkt
        {
            get { return originalKontrollPunkt; }
        }

        public VerstossForMassnahmeViewType(KontrollPunktBase originalKontrollPunkt)
        {
            // Runs before any handler can subscribe, so construction raises no events; the
            // argument must not be null because Update reads its members.
            Update(originalKontrollPunkt);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region OnPropertyChanged
        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        public void Update(KontrollPunktBase kp)
        {
            this.originalKontrollPunkt = kp;
            this.VerstossGroupName = kp.GroupName;
            this.VerstossName = kp.HauptKontrollPunktBezeichnung;
            this.VerstossDetail = kp.KontrollPunktBezeichnung;
            // Null and empty text pass through unchanged; other text is trimmed, for example "
            // abc " becomes "abc".
            this.VerstossText = String.IsNullOrEmpty(kp.Text) ? kp.Text : kp.Text.Trim();
        }
    }
}
