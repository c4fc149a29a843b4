using System.ComponentModel.Composition.Hosting;
using WPFLocalizeExtension.Extensions;

namespace MobileClientXT.Applications.Controllers.ControllerBase
{
  using System;
  using System.Collections.Generic;
  using System.Waf.Applications;
  using System.Windows.Input;
  using MobileClientXT.Applications.EventArguments;
  using MobileClientXT.Applications.Services;
  using MobileClientXT.Applications.Services.ProcessService;
  using MobileClientXT.Applications.ViewModels;
  using MobileClientXT.ExtensionInterface.Shared;
  using MobileClientXT.Persistence.Services;
  using NLog;
  using MobileClientXT.Applications.Services.Extensions;
  using MobileClientXT.Persistence.Repositories;

  /// <summary>
  /// Contains all major (manager-) services
  /// </summary>
  public class BaseController : Controller
  {
    /// <summary>
    /// Localization dictionary for some base dialogs
    /// </summary>
    protected const string BASEDICTIONARY = "MobileClientXT.Applications:Loc.BaseControllerRes";

    /// <summary>
    /// Standard logging interface
    /// </summary>
    public static Logger logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// The composition container.
    /// </summary>
    protected readonly CompositionContainer container;

    /// <summary>Backing store for AfterProcessFinishedEvent</summary>
    private EventHandler<ProcessEventArgs> _AfterProcessFinishedEvent;

    /// <summary>Backing store for ContinueWithObjectEvent</summary>
    private EventHandler<ContinueWithObjectEventArgs> _ContinueWithObjectEvent;

    /// <summary>Backing store for AbortParentProcessQueryEvent</summary>
    private EventHandler<ProcessEventArgs> _AbortParentProcessQueryEvent;

    /// <summary>
    /// Localization dictionary for base store question
    /// </summary>
    protected LocTextExtension BaseStoreQuestion = new LocTextExtension(BASEDICTIONARY, "TAETIGKEIT_STORE_QUESTION");

    /// <summary>
    /// Provides the active view transition with the corresponding change functions
    /// relayed from ExecuteTransition 
    /// </summary>
    protected ProcessTransition ActiveTransition;

    /// <summary>
    /// Initializes a new instance of the <see cref="BaseController"/> class.
    /// </summary>
    /// <param name="container">The composition container.</param>
    public BaseController(CompositionContainer container)
    {
      this.container = container;
    }

    /// <summary>
    /// Gets the composition container.
    /// </summary>
    /// <value>
    /// The composition container.
    /// </value>
    public CompositionContainer Container
    {
      get { return container; }
    }

    /// <summary>Gets the configuration service.</summary>
    /// <returns>The configuration service.</returns>
    public IConfigurationService ConfigurationService
    {
      // Each access resolves the service from the container again, so no reference is cached. A
      // missing or duplicate export makes GetExportedValue throw at that access.
      get { return container.GetExportedValue<IConfigurationService>(); }
    }

    /// <summary>Gets the message window service.</summary>
    /// <returns>The message window service.</returns>
    public IMessageWindowService MessageWindowService
    {
      get { return container.GetExportedValue<IMessageWindowService>(); }
    }

    /// <summary>Gets the system dialog service.</summary>
    /// <returns>The system dialog service.</returns>
    public ISystemDialogService SystemDialogService
    {
      get { return container.GetExportedValue<ISystemDialogService>(); }
    }

    /// <summary>Gets the view factory service.</summary>
    /// <returns>The view factory service.</returns>
    public IViewFactoryService ViewFactoryService
    {
      get { return container.GetExportedValue<IViewFactoryService>(); }
    }

    /// <summary>Gets the extension manager.</summary>
    /// <returns>The extension manager.</returns>
    public IExtensionManager ExtensionManager
    {
      get { return container.GetExportedValue<IExtensionManager>(); }
    }
      /// <summary>Gets the report manager.</summary>
      /// <returns>The report manager.</returns>
      public Services.Reporting.IReportManager ReportManager
      {
        get { return container.GetExportedValue<Services.Reporting.IReportManager>(); }
      }
    /// <summary>Gets the Xps helper service.</summary>
    /// <returns>The Xps helper service.</returns>
    public IXpsHelperService XpsHelperService
    {
      get { return container.GetExportedValue<IXpsHelperService>(); }
    }

    /// <summary>Gets the document printer service.</summary>
    /// <returns>The document printer service.</returns>
    public IDocumentPrinterService DocumentPrinterService
    {
      get { return container.GetExportedValue<IDocumentPrinterService>(); }
    }

    /// <summary>Gets the process service.</summary>
    /// <returns>The process service.</returns>
    public IProcessService ProcessService
    {
      get { return container.GetExportedValue<IProcessService>(); }
    }

    /// <summary>Gets the shell view model.</summary>
    /// <returns>The shell view model.</returns>
    /// <remarks>
    /// Client processes should not be aware of the HMI that controls the client. Therfore we must not have a direct link
    /// to the shell view model. This must be replaced by an interface that has exactly the methods/properties needed to
    /// drive the client.
    /// </remarks>
    public ShellViewModel ShellViewModel
    {
      get { return container.GetExportedValue<ShellViewModel>(); }
    }

    /// <summary>Gets the process container view model.</summary>
    /// <returns>The process container view model.</returns>
    public ProcessFrameViewModel ProcessContainerViewModel
    {
      // ExecuteTransition reads this property many times. Each read is a separate container
      // lookup.
      get { return container.GetExportedValue<ProcessFrameViewModel>(); }
    }

    /// <summary>Gets the betrieb central service.</summary>
    /// <returns>The betrieb central service.</returns>
    /// <remarks>
    /// Client processes should not be aware of the HMI that controls the client. See ShellViewModel for more details
    /// </remarks>
    public IBetriebCentralService BetriebCentralService
    {
      get { return container.GetExportedValue<IBetriebCentralService>(); }
    }

    /// <summary>Gets the attached file repository.</summary>
    /// <returns>The attached file repository.</returns>
    public IAttachedFileRepository AttachedFileRepository
    {
      get { return container.GetExportedValue<IAttachedFileRepository>(); }
    }

    /// <summary>
    /// Factory method for singleton controllers
    /// </summary>
    public TTargetType CreateSingleton<TTargetType>(TTargetType localInstance, object[] constructorParams = null)
      where TTargetType : BaseController
    {
      // The caller's cached instance is returned unchanged. The new instance is returned, not
      // stored, so the caller must assign the result to keep a single instance.
      if (localInstance != null)
      {
        return localInstance;
      }
      // The container is always the first constructor argument. The target type needs a public
      // constructor whose parameters are the container followed by constructorParams in order.
      var args = new List<object> { Container };
      if (constructorParams != null)
      {
        args.AddRange(constructorParams);
      }
      // Activator throws MissingMethodException when no constructor matches these arguments.
      localInstance = (TTargetType)Activator.CreateInstance(typeof(TTargetType), args.ToArray());
      return localInstance;
    }

    /// <summary>
    /// Raised when a client process should be left
    /// </summary>
    public event EventHandler<ProcessEventArgs> LeaveCurrentProcessQueryEvent;

    /// <summary>
    /// Raise LeaveCurrentProcessQuery event
    /// </summary>
    /// <returns>true if allowed to leave client process, false otherwise</returns>
    protected virtual bool RaiseLeaveCurrentProcessQueryEvent(string sourceProcessName)
    {
      // With no subscriber the answer is false, so leaving is refused by default.
      var success = false;
      var handler = LeaveCurrentProcessQueryEvent;
      if (handler != null)
      {
        var args = new ProcessEventArgs { SourceProcessName = sourceProcessName };
        handler(this, args);
        // Only the Success left on the shared args is read. With several handlers, the last one to
        // write it decides.
        success = args.Success;
      }
      return success;
    }

    /// <summary>
    /// Safely adds a process leave query handler
    /// </summary>
    /// <param name="handler">handler</param>
    public void SafeAddLeaveCurrentProcessQueryHandler(EventHandler<ProcessEventArgs> handler)
    {
      // Removing first makes the add idempotent. A handler registered twice still runs once, and
      // removing an unregistered handler does nothing.
      LeaveCurrentProcessQueryEvent -= handler;
      LeaveCurrentProcessQueryEvent += handler;
    }

    /// <summary>
    /// Raised when a client process should be left but work should proceed in parent process
    /// </summary>
    public event EventHandler<ProcessEventArgs> AfterProcessFinishedEvent
    {
      add { _AfterProcessFinishedEvent += value; }
      remove { _AfterProcessFinishedEvent -= value; }
    }

    /// <summary>
    /// Raise AfterProcessFinished event
    /// </summary>
    protected virtual void RaiseAfterProcessFinishedEvent(string sourceProcessName)
    {
      var handler = _AfterProcessFinishedEvent;
      if (handler != null)
      {
        var args = new ProcessEventArgs { SourceProcessName = sourceProcessName };
        handler(this, args);
      }
    }

    /// <summary>
    /// Safely adds a process finished handler
    /// </summary>
    /// <param name="handler">handler</param>
    public void SafeAddAfterProcessFinishedHandler(EventHandler<ProcessEventArgs> handler)
    {
      AfterProcessFinishedEvent -= handler;
      AfterProcessFinishedEvent += handler;
    }

    /// <summary>
    /// Raised to continue work with a given object
    /// </summary>
    public event EventHandler<ContinueWithObjectEventArgs> ContinueWithObjectEvent
    {
      add { _ContinueWithObjectEvent += value; }
      remove { _ContinueWithObjectEvent -= value; }
    }

    /// <summary>
    /// Raise ContinueWithObjectEvent
    /// </summary>
    protected virtual void RaiseContinueWithObjectEvent(object param, string sourceProcessName)
    {
      var handler = _ContinueWithObjectEvent;
      if (handler != null)
      {
        var args = new ContinueWithObjectEventArgs(param) { SourceProcessName = sourceProcessName };
        handler(this, args);
      }
    }

    /// <summary>
    /// Safely adds a continue with object handler
    /// </summary>
    /// <param name="handler">handler</param>
    public void SafeAddContinueWithObjectHandler(EventHandler<ContinueWithObjectEventArgs> handler)
    {
      ContinueWithObjectEvent -= handler;
      ContinueWithObjectEvent += handler;
    }

    /// <summary>
    /// Raised when a the active parent process should be left
    /// </summary>
    public event EventHandler<ProcessEventArgs> AbortParentProcessQueryEvent
    {
      add { _AbortParentProcessQueryEvent += value; }
      remove { _AbortParentProcessQueryEvent -= value; }
    }

    /// <summary>
    /// Raise AbortParentProcessQuery event
    /// </summary>
    /// <returns>true if allowed to abort the parent process, false otherwise</returns>
    protected virtual bool RaiseAbortParentProcessQueryEvent(string sourceProcessName)
    {
      // With no subscriber the parent process is never aborted.
      var success = false;
      var handler = _AbortParentProcessQueryEvent;
      if (handler != null)
      {
        var args = new ProcessEventArgs { SourceProcessName = sourceProcessName };
        handler(this, args);
        success = args.Success;
      }
      return success;
    }

    /// <summary>
    /// Safely adds an abort parent process handler
    /// </summary>
    /// <param name="handler">handler</param>
    public void SafeAddAbortParentProcessHandler(EventHandler<ProcessEventArgs> handler)
    {
      AbortParentProcessQueryEvent -= handler;
      AbortParentProcessQueryEvent += handler;
    }

    /// <summary>
    /// Gets or sets the after leave action.
    /// </summary>
    /// <value>
    /// The after leave action.
    /// </value>
    public Action AfterLeaveAction { get; set; }

    /// <summary>
    /// Gets or sets the continue with object action.
    /// </summary>
    /// <value>
    /// The continue with object action.
    /// </value>
    public Action<object> ContinueWithObjectAction { get; set; }

    /// <summary>
    /// Executes the transition.
    /// </summary>
    /// <param name="processTransition">The process transition.</param>
    public object ExecuteTransition(ProcessTransition processTransition, object param, TransitionDirection transitionDirection, bool slideOut = true, bool slideIn = true, TransitionFuncExecution funcExecution = TransitionFuncExecution.tfeInitial)
    {
      if (processTransition == null)
      {
        return null;
      }
      object result = null;
      // A re-entrant call made while a transition is running is ignored and returns null. This
      // happens, for example, when Execute or an animation triggers another transition on the same
      // controller.
      if (ActiveTransition == null)
      {
        ActiveTransition = processTransition;
        // tfeInitial runs the transition's function before the old step slides out, so it sees the
        // previous view still in place. tfeFinal runs it after the new view and swipes are set.
        // Any other value never runs it, and the result stays null.
        if (funcExecution == TransitionFuncExecution.tfeInitial)
        {
          result = processTransition.Execute(param);
        }
        // With tdNeutral the view is swapped without animation. Out and in are checked separately,
        // so a caller can animate only one side.
        if (slideOut && transitionDirection != TransitionDirection.tdNeutral)
        {
          if (transitionDirection == TransitionDirection.tdForward)
          {
            ProcessContainerViewModel.SlideOutCurrentProcessStepToTheLeft();
          }
          else if (transitionDirection == TransitionDirection.tdIntermediate)
          {
            ProcessContainerViewModel.FadeOutCurrentProcessStep();
          }
          else if (transitionDirection == TransitionDirection.tdIntermediateOut)
          {
            ProcessContainerViewModel.SlideOutCurrentProcessStepToTheTop();
          }
          else
          {
            ProcessContainerViewModel.SlideOutCurrentProcessStepToTheRight();
          }
        }
        // The target view and heading are assigned between the slide-out and the slide-in, so the
        // in-animation acts on the new step.
        ProcessContainerViewModel.CurrentProcessStepView = processTransition.TargetView;
        ProcessContainerViewModel.ProcessStepTitle = processTransition.ProcessHeading;
        if (slideIn && transitionDirection != TransitionDirection.tdNeutral)
        {
          if (transitionDirection == TransitionDirection.tdForward)
          {
            ProcessContainerViewModel.SlideInNextProcessStep();
          }
          else if (transitionDirection == TransitionDirection.tdIntermediate)
          {
            ProcessContainerViewModel.SlideInIntermediateProcessStep();
          }
          else if (transitionDirection == TransitionDirection.tdIntermediateOut)
          {
            ProcessContainerViewModel.FadeInNextProcessStep();
          }
          else
          {
            ProcessContainerViewModel.SlideInPreviousProcessStep();
          }
        }
        // Swipes are reset first, so gestures from the previous step never carry over. A null
        // SwipeCommands leaves every swipe empty.
        ProcessContainerViewModel.ResetSwipes();
        if (processTransition.SwipeCommands != null)
        {
          foreach (var swipeCommand in processTransition.SwipeCommands)
          {
            // The return value is ignored here. An unknown SwipeFunction key is silently skipped,
            // and an sfReset key clears any swipes set earlier in the same loop.
            SetSwipe(swipeCommand.Key, swipeCommand.Value);
          }
        }
        if (funcExecution == TransitionFuncExecution.tfeFinal)
        {
          result = processTransition.Execute(param);
        }
        // This is not in a finally block. If Execute or a view-model call throws, ActiveTransition
        // stays set and every later transition on this controller is ignored.
        ActiveTransition = null;
      }
      // Guards are cleared even when the transition was skipped because ActiveTransition was
      // already set. A nested call therefore releases the outer caller's guard as well.
      RemoveGuards();
      return result;
    }

    /// <summary>
    /// Executes the transition with a forward move direction behavior
    /// </summary>
    /// <remarks>Slides in/out from right to left</remarks>
    public object ExecuteForwardTransition(ProcessTransition processTransition, object param = null)
    {
      return ExecuteTransition(processTransition, param, TransitionDirection.tdForward);
    }

    /// <summary>
    /// Executes the transition with a backward move direction behavior
    /// </summary>
    /// <remarks>Slides in/out from left to right</remarks>
    public object ExecuteBackwardTransition(ProcessTransition processTransition, object param = null)
    {
      return ExecuteTransition(processTransition, param, TransitionDirection.tdBackward);
    }

    /// <summary>
    /// Executes the transition with an intermediate move direction behavior
    /// </summary>
    /// <remarks>Fade in/out</remarks>
    public object ExecuteIntermediateTransition(ProcessTransition processTransition, object param = null)
    {
      return ExecuteTransition(processTransition, param, TransitionDirection.tdIntermediate);
    }

    /// <summary>
    /// Executes the transition with an intermediate out move direction behavior
    /// </summary>
    /// <remarks>Slides out to top and fade in</remarks>
    public object ExecuteIntermediateOutTransition(ProcessTransition processTransition, object param = null)
    {
      return ExecuteTransition(processTransition, param, TransitionDirection.tdIntermediateOut);
    }

    /// <summary>
    /// Executes the transition for special uses in betriebcentral
    /// </summary>
    public object ExecuteBetriebCentralTransition(ProcessTransition processTransition,
      object param = null)
    {
      if (processTransition == null)
      {
        return null;
      }
      object result = null;
      if (ActiveTransition == null)
      {
        ActiveTransition = processTransition;
        // Unlike ExecuteTransition, the function always runs before the view is shown, and no
        // animation or swipe setup is done.
        result = processTransition.Execute(param);
        // this directly changes the view
        BetriebCentralService.ShowSpecialView(processTransition.TargetView, processTransition.ProcessHeading);
        ActiveTransition = null;
      }
      RemoveGuards();
      return result;      
    }

    /// <summary>
    /// Initializes the swipes
    /// </summary>
    public bool SetSwipe(SwipeFunction swipeFunction, ICommand attachedFunction = null)
    {
      bool isProcessed = true;
      switch (swipeFunction)
      {
        case SwipeFunction.sfNext:
          ProcessContainerViewModel.SwipeNext = attachedFunction;
          break;

        case SwipeFunction.sfBack:
          ProcessContainerViewModel.SwipeBack = attachedFunction;
          break;

        case SwipeFunction.sfUp:
          ProcessContainerViewModel.SwipeUp = attachedFunction;
          break;

        case SwipeFunction.sfDown:
          ProcessContainerViewModel.SwipeDown = attachedFunction;
          break;

        case SwipeFunction.sfPinch:
          ProcessContainerViewModel.SwipePinch = attachedFunction;
          break;

        case SwipeFunction.sfReset:
          ProcessContainerViewModel.ResetSwipes();
          break;

        default:
          isProcessed = false;
          break;
      }
      return isProcessed;
    }

    /// <summary>
    /// simple transition guard, only to be used in UI thread (WPF)
    /// <param name="lockName">the name to get a shared lock</param>
    /// <param name="shared">describes if lock is shared across all GUARD functions with same lockName</param>
    /// <remarks>returns true if guard is active to prevent any conditional code execution</remarks>
    /// </summary>
    public static bool TransitionGuard(string lockName, bool shared = false)
    {
      // Guard state is static, so it is shared by every controller instance. Null means no guard
      // is held; the first caller creates the set and gets false, meaning "go ahead".
      if (blockingMethods == null)
      {
        // The name is only checked on the first call. Later calls with a null or empty name are
        // not rejected; they fall through to the shared check or return true.
        if (String.IsNullOrEmpty(lockName))
        {
          throw (new ArgumentNullException("Bitte eine ID angeben"));
        }
        blockingMethods = new HashSet<string> { lockName };
        return false;
      }
      // Once any guard is held, a non-shared call always returns true and is blocked. A shared
      // call passes only if its name is not yet in the set. For example, after
      // TransitionGuard("A"), TransitionGuard("B", true) returns false and adds "B", but a second
      // TransitionGuard("B", true) returns true.
      if (shared && !blockingMethods.Contains(lockName))
      {
        blockingMethods.Add(lockName);
        return false;
      }
      // True tells the caller to skip its guarded code. The guard stays until RemoveGuards runs,
      // and nothing here releases a single name.
      return (true);
    }

    /// <summary>
    /// Removes all previous set guards
    /// </summary>
    protected static void RemoveGuards()
    {
      // This clears every name at once, not only the caller's. Any controller that finishes a
      // transition reopens the guard for all of them.
      blockingMethods = null;
    }

    /// <summary>transition lock</summary>
    private static HashSet<string> blockingMethods;
  }
}
