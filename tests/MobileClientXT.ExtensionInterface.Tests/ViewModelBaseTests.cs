/*
 * Tests both directions of ViewModelBase binding. BindToModel makes the view model the view's
 * DataContext and copies the properties marked SerializeModelProperty into the model's
 * ExtendedPropertiesContainer, keyed by the view model's full type name and the property name.
 * BindToViewModel reads them back from another model. FormViewModel has two marked properties and
 * one unmarked one, so the unmarked one shows what is left out.
 */
using System.Waf.Applications;
using MobileClientXT.Domain;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation.PropterySerialization;
using Xunit;

namespace MobileClientXT.ExtensionInterface.Tests
{
    public class ViewModelBaseTests
    {
        private class FormView : IView
        {
            public object DataContext { get; set; }
        }

        private class FormViewModel : ViewModelBase<LmProbenahme, IView>
        {
            public FormViewModel(IView view) : base(view, null)
            {
            }

            [SerializeModelProperty]
            public string Bemerkung { get; set; }

            [SerializeModelProperty]
            public int Anzahl { get; set; }

            public string NichtGespeichert { get; set; }
        }

        [Fact]
        public void SerializedPropertiesAreStoredUnderTheViewModelTypeAndRestored()
        {
            var view = new FormView();
            var form = new FormViewModel(view) { Bemerkung = "Probe kühl gelagert", Anzahl = 3, NichtGespeichert = "x" };
            var probenahme = new LmProbenahme();

            form.BindToModel(probenahme);

            Assert.Same(form, view.DataContext);
            Assert.Equal("Probe kühl gelagert", probenahme.ExtendedPropertiesContainer.GetProperty(typeof(FormViewModel).FullName, "Bemerkung"));

            // stored as bytes and read into another record, the way the database hands it back
            var gelesen = new LmProbenahme();
            // Only the raw Data is carried over, so restoring depends on the bytes alone, not on
            // the first model's container object.
            gelesen.ExtendedPropertiesContainerData = probenahme.ExtendedPropertiesContainer.Data;
            var restored = new FormViewModel(new FormView());
            restored.BindToViewModel(gelesen);

            Assert.Equal("Probe kühl gelagert", restored.Bemerkung);
            Assert.Equal(3, restored.Anzahl);
            // The unmarked property was never stored, so it stays at its default.
            Assert.Null(restored.NichtGespeichert);
            // The model passed to BindToViewModel becomes BoundModel.
            Assert.Same(gelesen, restored.BoundModel);
        }
    }
}
