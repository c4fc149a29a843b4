/*
 * Edits a BehebungsZeitraumResult through four radio buttons (rbNone, rbUnverz, rbFristBis,
 * rbDate), a date picker, a unit combo box and a numeric editor. Data flows both ways. A result
 * assigned to the two-way dependency property is written into the child controls. Each
 * child-control event builds a fresh result from the controls and assigns it back. The shared
 * suppressEvents flag keeps one direction from triggering the other. Whether the period controls
 * are visible is set either by IsFristBisVisible or by the ConfigurationService setter.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Presentation.Views.Kontrolle
{
    public partial class BehebungsZeitraumControl
    {
        /// <summary>
        /// This flag is true while either direction is writing. Every handler returns at once while
        /// it is set, so controls changed from code do not rebuild the result, and a result
        /// assigned by a handler is not pushed back into the controls.
        /// </summary>
        private bool suppressEvents;

        /// <summary>
        /// Defaults to true. Each change goes through OnIsFristBisVisibleChanged to
        /// SetFristVisible.
        /// </summary>
        public static readonly DependencyProperty IsFristBisVisibleProperty =
            DependencyProperty.Register(
                "IsFristBisVisible",
                typeof (bool),
                typeof (BehebungsZeitraumControl),
                new UIPropertyMetadata(true, OnIsFristBisVisibleChanged));

        private IConfigurationService configurationService;

        public BehebungsZeitraumControl()
        {
            InitializeComponent();
            // Date, unit and value start disabled. They are enabled only when a result or a radio
            // selection calls for them.
            dpDate.IsEnabled = false;
            cbDlUnit.IsEnabled = false;
            seFristBis.IsEnabled = false;
        }

        public void SetFristVisible(bool val)
        {
            // Collapsed rather than Hidden, so the hidden period controls take no layout space.
            // rbDate and dpDate are never hidden here.
            rbFristBis.Visibility = val ? Visibility.Visible : Visibility.Collapsed;
            seFristBis.Visibility = val ? Visibility.Visible : Visibility.Collapsed;
            cbDlUnit.Visibility = val ? Visibility.Visible : Visibility.Collapsed;
        }

        public IConfigurationService ConfigurationService
        {
            // Write-only. A null value leaves visibility unchanged. Because both this setter and
            // IsFristBisVisible call SetFristVisible, whichever is set last decides visibility.
            set
            {
                configurationService = value;
                if (configurationService != null)
                    SetFristVisible(configurationService.GetLicenseInfo().GetFachbereichSettings().IsVerstossZeitraumVisible);
            }
        }

        public bool IsFristBisVisible
        {
            get { return (bool) GetValue(IsFristBisVisibleProperty); }
            set { SetValue(IsFristBisVisibleProperty, value); }
        }

        private static void OnIsFristBisVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var bzc = d as BehebungsZeitraumControl;
            if (bzc == null) return;
            bzc.SetFristVisible((bool) e.NewValue);
        }

        /// <summary>
        /// Binds two-way by default, so results assigned by the event handlers reach the bound
        /// source without Mode=TwoWay.
        /// </summary>
        public static readonly DependencyProperty BehebungsZeitraumResultProperty =
            DependencyProperty.Register(
                "BehebungsZeitraumResult",
                typeof (BehebungsZeitraumResult),
                typeof (BehebungsZeitraumControl),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    OnBehebungsZeitraumResultChanged));

        public BehebungsZeitraumResult BehebungsZeitraumResult
        {
            get { return (BehebungsZeitraumResult) GetValue(BehebungsZeitraumResultProperty); }
            set { SetValue(BehebungsZeitraumResultProperty, value); }
        }

        private static void OnBehebungsZeitraumResultChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var behebungsZeitraumControl = d as BehebungsZeitraumControl;
            if (behebungsZeitraumControl == null) return;
            // Changes made by this control's own handlers are not written back into the controls.
            if (behebungsZeitraumControl.suppressEvents) return;
            var behebungsZeitraumResult = e.NewValue as BehebungsZeitraumResult;
            behebungsZeitraumControl.suppressEvents = true;
            // For a null result, only the unit and value are reset. The radio buttons and enabled
            // states keep their current values.
            if (behebungsZeitraumResult == null)
            {
                behebungsZeitraumControl.cbDlUnit.SelectedIndex = 0;
                behebungsZeitraumControl.seFristBis.Value = 0;
                behebungsZeitraumControl.suppressEvents = false;
                return;
            }
            behebungsZeitraumControl.dpDate.IsEnabled = behebungsZeitraumResult.Behebung == KontrollPunktBehebung.kpbDatum;
            behebungsZeitraumControl.cbDlUnit.IsEnabled =
                behebungsZeitraumResult.Behebung == KontrollPunktBehebung.kpbZeitraum;
            behebungsZeitraumControl.seFristBis.IsEnabled =
                behebungsZeitraumResult.Behebung == KontrollPunktBehebung.kpbZeitraum;
            behebungsZeitraumControl.rbNone.IsChecked = behebungsZeitraumResult.Behebung == KontrollPunktBehebung.kpbNone;
            behebungsZeitraumControl.rbUnverz.IsChecked =
                behebungsZeitraumResult.Behebung == KontrollPunktBehebung.kpbUnverz;
            behebungsZeitraumControl.rbFristBis.IsChecked =
                behebungsZeitraumResult.Behebung == KontrollPunktBehebung.kpbZeitraum;
            behebungsZeitraumControl.rbDate.IsChecked = behebungsZeitraumResult.Behebung == KontrollPunktBehebung.kpbDatum;
            behebungsZeitraumControl.dpDate.SelectedDate = behebungsZeitraumResult.BehebungsDatum;
            if (behebungsZeitraumResult.DeadLine != null)
            {
                // The combo index is the enum's integer value, the inverse of the mapping in
                // UpdateDeadline. A unit whose integer value is above dluYears checks rbUnverz
                // instead, but its Value is still copied to the editor.
                if ((int) behebungsZeitraumResult.DeadLine.Unit <= (int) DeadLineUnit.dluYears)
                {
                    behebungsZeitraumControl.cbDlUnit.SelectedIndex = (int) behebungsZeitraumResult.DeadLine.Unit;
                }
                else
                {
                    behebungsZeitraumControl.rbUnverz.IsChecked = true;
                }
                behebungsZeitraumControl.seFristBis.Value = behebungsZeitraumResult.DeadLine.Value;
            }
            else
            {
                behebungsZeitraumControl.cbDlUnit.SelectedIndex = 0;
                behebungsZeitraumControl.seFristBis.Value = 0;
            }
            behebungsZeitraumControl.suppressEvents = false;
        }

        private void RadioButtonChecked(object sender, RoutedEventArgs e)
        {
            if (this.suppressEvents)
                return;
            this.suppressEvents = true;
            // Because the test is != false, an indeterminate (null) state also counts as checked.
            // Choosing the date option fills in today when no date exists. Any other option clears
            // the date, so the result carries a date only with the date option.
            if (this.rbDate.IsChecked != false)
            {
                if (this.dpDate.SelectedDate == null)
                    this.dpDate.SelectedDate = DateTime.Today;
            }
            else
            {
                this.dpDate.SelectedDate = null;
            }
            // Leaving the period option resets the value to 0 and the unit index to 0, so no
            // earlier period stays in the controls.
            if (this.rbFristBis.IsChecked == false)
            {
                this.seFristBis.Value = 0;
                this.cbDlUnit.SelectedIndex = 0;
            }
            // The result is assigned while suppressEvents is still true, so
            // OnBehebungsZeitraumResultChanged returns early and does not overwrite the controls
            // this handler just set.
            this.BehebungsZeitraumResult = this.EvaluateBehebungsZeitraumResult();
            this.dpDate.IsEnabled = (bool) this.rbDate.IsChecked;
            this.seFristBis.IsEnabled = (bool) this.rbFristBis.IsChecked;
            this.cbDlUnit.IsEnabled = (bool) this.rbFristBis.IsChecked;
            this.suppressEvents = false;
        }

        /// <summary>
        /// This handler and the next two follow the same pattern: rebuild the whole result from the
        /// current control state under suppressEvents, then assign it.
        /// </summary>
        private void CbDlUnit_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.suppressEvents)
                return;
            this.suppressEvents = true;
            this.BehebungsZeitraumResult = this.EvaluateBehebungsZeitraumResult();
            this.suppressEvents = false;
        }

        private void DpDate_OnSelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.suppressEvents)
                return;
            this.suppressEvents = true;
            this.BehebungsZeitraumResult = this.EvaluateBehebungsZeitraumResult();
            this.suppressEvents = false;
        }

        private void SeFristBis_OnValueChanged(object sender, EventArgs e)
        {
            if (this.suppressEvents)
                return;
            suppressEvents = true;
            this.BehebungsZeitraumResult = EvaluateBehebungsZeitraumResult();
            this.suppressEvents = false;
        }

        private DeadLine UpdateDeadline()
        {
            // Any index outside 0 to 3, such as -1 when nothing is selected, leaves Unit at
            // DeadLine's default. Value is copied only when the editor has one. Example: index 2
            // with value 3 gives dluMonths with Value 3.
            var dl = new DeadLine();

            if (this.cbDlUnit.SelectedIndex == 0)
                dl.Unit = DeadLineUnit.dluDays;
            if (this.cbDlUnit.SelectedIndex == 1)
                dl.Unit = DeadLineUnit.dluWeeks;
            if (this.cbDlUnit.SelectedIndex == 2)
                dl.Unit = DeadLineUnit.dluMonths;
            if (this.cbDlUnit.SelectedIndex == 3)
                dl.Unit = DeadLineUnit.dluYears;
            if (this.seFristBis.Value != null)
                dl.Value = this.seFristBis.Value.Value;

            return dl;
        }

        private BehebungsZeitraumResult EvaluateBehebungsZeitraumResult()
        {
            // Each call creates a new result object, so assigning it always counts as a property
            // change.
            var behebungsZeitraumResult = new BehebungsZeitraumResult();
            behebungsZeitraumResult.DeadLine = this.UpdateDeadline();
            behebungsZeitraumResult.BehebungsDatum = this.dpDate.SelectedDate;
            // The .Value calls require every radio button to have a non-null IsChecked. The checks
            // overwrite Behebung in the order None, Unverz, FristBis, Date, so if several were
            // checked the last one wins. If none is checked, Behebung keeps its default.
            bool? isChecked1 = this.rbNone.IsChecked;
            if (isChecked1.Value)
                behebungsZeitraumResult.Behebung = KontrollPunktBehebung.kpbNone;
            bool? isChecked2 = this.rbUnverz.IsChecked;
            if (isChecked2.Value)
            {
                behebungsZeitraumResult.Behebung = KontrollPunktBehebung.kpbUnverz;
                // The unverz option discards the unit and value built from the combo box and
                // editor. It replaces them with a DeadLine whose Unit is dluNow and whose Value is
                // the default.
                behebungsZeitraumResult.DeadLine = new DeadLine()
                {
                    Unit = DeadLineUnit.dluNow
                };
            }
            bool? isChecked3 = this.rbFristBis.IsChecked;
            if (isChecked3.Value)
                behebungsZeitraumResult.Behebung = KontrollPunktBehebung.kpbZeitraum;
            bool? isChecked4 = this.rbDate.IsChecked;
            if (isChecked4.Value)
                behebungsZeitraumResult.Behebung = KontrollPunktBehebung.kpbDatum;
            return behebungsZeitraumResult;
        }
    }
}
