/*
 * Lets the user review the finished appointments of a KontrolleBase and mark each one as closed.
 * BindToViewModel wraps every entry of ErledigteTerminList in a TerminViewType whose
 * IsAbgeschlossen starts from the appointment's IsErledigt, and exposes these wrappers as
 * TerminList. BindToModel goes the other way: it rebuilds ErledigteTerminList from the wrappers
 * and writes each IsAbgeschlossen back into IsErledigt. Any property change on a wrapper is passed
 * on as a change notification for SelectedTermin.
 */
using MobileClientXT.Applications.Views.Kontrolle;
using MobileClientXT.Domain;
using System.Collections.Generic;
using System.Waf.Applications;
using System.ComponentModel;
using MobileClientXT.Applications.ViewTypes;

namespace MobileClientXT.Applications.ViewModels.Kontrolle
{
  public class DocumentAbgeschlosseneTermineViewModel : ViewModel<IDocumentAbgeschlosseneTermineView>, IModelBinder<KontrolleBase>
  {
    /// <summary>
    /// Holds the wrappers built by BindToViewModel; BindToModel reads this field, so the model is
    /// only updated after a bind has filled it.
    /// </summary>
    private IEnumerable<TerminViewType> terminList;
    private TerminViewType selectedTermin;

    public DocumentAbgeschlosseneTermineViewModel(IDocumentAbgeschlosseneTermineView view) : base(view) { }

    public IEnumerable<TerminViewType> TerminList
    {
      get { return terminList; }
      set
      {
        if (terminList != value)
        {
          terminList = value;
          this.RaisePropertyChanged("TerminList");
        }
      }
    }

    public TerminViewType SelectedTermin
    {
      get { return selectedTermin; }
      set
      {
        if (selectedTermin != value)
        {
          selectedTermin = value;
          this.RaisePropertyChanged("SelectedTermin");
        }
      }
    }

    /// <summary>
    /// Each wrapper change is reported as a SelectedTermin change, even though the selected
    /// reference stays the same, so anything bound through SelectedTermin can refresh.
    /// </summary>
    private void TerminPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      this.RaisePropertyChanged("SelectedTermin");
    }

    /// <summary>
    /// A null instance gives an empty list, not null, so the view shows no rows instead of keeping
    /// the old ones.
    /// </summary>
    public void BindToViewModel(KontrolleBase instance)
    {
      List<TerminViewType> terminViewTypeList = new List<TerminViewType>();
      if (instance != null)
      {
        foreach (Termin termin in instance.ErledigteTerminList)
        {
          TerminViewType terminViewType = new TerminViewType() { IsAbgeschlossen = termin.IsErledigt, Termin = termin };
          terminViewType.PropertyChanged += TerminPropertyChanged;
          terminViewTypeList.Add(terminViewType);
        }
      }
      // A new list object is assigned on every call, so the reference check in the setter always
      // passes and TerminList is raised each time.
      this.TerminList = terminViewTypeList;
    }

    public KontrolleBase BindToModel(KontrolleBase instance)
    {
      if (this.terminList != null && instance.ErledigteTerminList != null)
      {
        // The Termin objects survive the clear because the wrappers still hold them. The list then
        // holds the same objects in TerminList order with updated flags; without the clear, each
        // one would appear twice.
        instance.ErledigteTerminList.Clear();
        
        foreach (TerminViewType terminViewType in this.terminList)
        {
          Termin t = terminViewType.Termin;
          t.IsErledigt = terminViewType.IsAbgeschlossen;
          instance.ErledigteTerminList.Add(t);
        }
      }
      return instance;
    }
  }
}
