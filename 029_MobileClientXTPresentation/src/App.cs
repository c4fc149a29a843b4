using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Configuration;
using System.Diagnostics;
using System.Deployment.Application;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Markup;
using MobileClientXT.Applications.Controllers;
using MobileClientXT.Applications.Services;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Presentation.ExceptionDialog;
using MobileClientXT.Presentation.Splash;
using MobileClientXT.RemoteServices;
using MobileClientXT.UI.Shared.Services.MessageWindowService;
using NLog;
using NLog.Config;
using NLog.Targets;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.RemoteServices.PushServices;

namespace MobileClientXT.Presentation
{
	// Interaction logic for App.xaml
	public partial class App : Application, ISingleInstanceApp
	{
		#region Constants

		//the key containing the Application Resource Dictionary
		private const string DICTIONARY = "Client:Presentation.AppRes";

		//XML Manifest for VC Runtime as described in http://msdn.microsoft.com/en-us/library/ms235299(VS.80).aspx
		//copied from articel as assemblies for net 3.5 are located in the same path
		private const string VC_RUNTIME_MANIFEST_CONTENT = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" +
			"<!-- Copyright © 1981-2001 Microsoft Corporation -->" +
			"<assembly xmlns=\"urn:schemas-microsoft-com:asm.v1\" manifestVersion=\"1.0\">" +
			"    <noInheritable/>" +
			"    <assemblyIdentity" +
			"         type=\"win32\"" +
			"         name=\"Microsoft.VC80.CRT\"" +
			"         version=\"8.0.50608.0\"" +
			"         processorArchitecture=\"x86\"" +
			"         publicKeyToken=\"1fc8b3b9a1e18e3b\"" +
			"    />" +
			"    <file name=\"msvcr80.dll\"/>" +
			"    <file name=\"msvcp80.dll\"/>" +
			"    <file name=\"msvcm80.dll\"/>" +
			"</assembly>";

		//file name of VC Runtime Manifest
		private const string VC_RUNTIME_MANIFEST_FILENAME = "Microsoft.VC80.CRT.manifest";

		//used for the single instanz object
		private const string Unique = "{820DD7E4-0C4D-11E0-89EA-6541E0D72085}";

		//NLog
		private const string APP_START_MESSAGE_TEXT = "  STARTING APPLICATION - GALSANIA Mobil XT Version {0} (c) GALSANIA Gmbh 2010-{1:yyyy}";
		private const string MESSAGE_SPACER = "-------------------------------------------------------------------------------------";
		private const string APP_EXIT_MESSAGE = "<<<<<<   Terminating Application   >>>>>>";

		#endregion

		#region Fields

		//instance of the logging framework
		static NLog.Logger logger = LogManager.GetCurrentClassLogger();

		//MEF container
		private CompositionContainer container;
		//Application-Controller
		private ApplicationController appController;

		#endregion

		#region Overrides

		//Global Initialization of App
		protected override void OnStartup(StartupEventArgs e)
		{
			// Runs the base startup first so Startup handlers fire before any module loading
			// below.
			base.OnStartup(e);

			// Führende Applikation 
			FbGlobal.Current = FbGlobal.MobilFachbereich.FM;

			//set the language for the current thread
			FrameworkElement.LanguageProperty.
				OverrideMetadata(typeof(FrameworkElement),
				new FrameworkPropertyMetadata(XmlLanguage.
				GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag)));
			// Both handlers are attached before logging and composition, so failures in those
			// steps are still caught and end in Shutdown.
			this.DispatcherUnhandledException += AppDispatcherUnhandledException;
			AppDomain.CurrentDomain.UnhandledException += AppDomainUnhandledException;

			//set logfile
			SetupLogger();

			//Logging
			Assembly currentAssembly = Assembly.GetExecutingAssembly();
			logger.Info(MESSAGE_SPACER);
			logger.Info(String.Format(APP_START_MESSAGE_TEXT, currentAssembly.GetName().Version.ToString(), DateTime.Now));
			logger.Info(MESSAGE_SPACER);
			logger.Info("Commandline Parameters: {0}", CommonUtils.CommandLineParams);
			LogSystemInfo();

			//set fb temp directories to user settings dir
			if (!CommonUtils.CommandLine_SeveralInstances)
			{
				// Skipped when several instances are allowed, since cleaning the shared Firebird
				// temp directory could disturb a database another running instance has open.
				SetFirebirdTempDirectories();
			}



			//dynamically load assemlies into the application,
			//catalog for development can be DirectoryCatalog ("."), in release mode AssemblyCatalog(Assembly...) and AggregateCatalog are better
			AggregateCatalog catalog = new AggregateCatalog();
			// Every assembly whose exports or imports are resolved must be listed here; a part in
			// an assembly left out fails at GetExportedValue, not at catalog build.
			catalog.Catalogs.Add(new AssemblyCatalog(typeof(System.Waf.WafConfiguration).Assembly));
			catalog.Catalogs.Add(new AssemblyCatalog(currentAssembly));
			catalog.Catalogs.Add(new AssemblyCatalog(typeof(ApplicationController).Assembly));
			catalog.Catalogs.Add(new AssemblyCatalog(typeof(IBetriebRepository).Assembly));
			catalog.Catalogs.Add(new AssemblyCatalog(typeof(MessageWindowService).Assembly));
			catalog.Catalogs.Add(new AssemblyCatalog(typeof(IPushServiceManager).Assembly));
			// setup composition container
			container = new CompositionContainer(catalog);

			//add CompositionContainer to container
			var batch = new CompositionBatch();
			// Exports the container itself so parts can import it and resolve further parts on
			// demand.
			AttributedModelServices.AddExportedValue(batch, container);
			container.Compose(batch);

			// Export application version
			var version = currentAssembly.GetName().Version;

			// In a test environment the full version string is exported under this name, otherwise
			// the shortened form; ApplicationVersionFull is always the full one.
			AttributedModelServices.ComposeExportedValue<string>(
				container,
				"ApplicationVersion",
				CommonUtils.IsTestEnvironmentDefined ? version.ToString() : CommonUtils.GetShortApplicationVersion(version));
			AttributedModelServices.ComposeExportedValue<string>(container, "ApplicationVersionFull", version.ToString());

			// Sets up the service point manager once, before the controller runs and any web
			// service is called.
			WebServiceInvocationSupport.SetupServicePointManager();


			//retrieve the ApplicationController from container and run logic
			appController = container.GetExportedValue<ApplicationController>();
			// Initialize must complete before Run; Run receives the splash close callback so the
			// splash stays up until the controller closes it.
			appController.Initialize();
			appController.Run(SplashHelper<Presentation.Splash.SplashScreen>.CloseSplashWindow);
		}

		/// <summary>
		/// Attempts to determine the user settings directory and passes it into the log-system.
		/// </summary>
		private void SetupLogger()
		{
			// Overwrites only the FileTarget named "logfile"; other targets keep their configured
			// paths. A missing or differently named target leaves logging where the configuration
			// puts it.
			var config = LogManager.Configuration;
			foreach (var target in config.AllTargets)
			{
				if (String.Equals(target.Name, "logfile") && target is NLog.Targets.FileTarget)
				{
					(target as NLog.Targets.FileTarget).FileName = Path.Combine(CommonUtils.GetUserSettingsDirectory(), "app.log");
					(target as NLog.Targets.FileTarget).ArchiveFileName = Path.Combine(CommonUtils.GetUserSettingsDirectory(), "logs\\app.{##}.log");
				}
			}
		}

		/// <summary>
		/// Relocates FIREBIRD_TMP and FIREBIRD_LOCK to user settings directory
		/// </summary>
		private void SetFirebirdTempDirectories()
		{
			// FIREBIRD_TMP and FIREBIRD_LOCK are set in the process environment, so they must be
			// set before the first database connection is opened.
			Environment.SetEnvironmentVariable("FIREBIRD_TMP", CommonUtils.GetFirebirdTempDirectory());
			Environment.SetEnvironmentVariable("FIREBIRD_LOCK", CommonUtils.GetFirebirdTempDirectory());
			logger.Info("Firebird temp directories set to: " + CommonUtils.GetFirebirdTempDirectory());
			// Cleans the temp directory after the variables are set; the false argument is passed
			// to both helpers as they define it.
			CommonUtils.CleanDirectory(CommonUtils.GetFirebirdTempDirectory(false), false);
		}

		/// <summary>
		/// Cleanup computer from applicationdata and close applictation mainwindow
		/// </summary>
		/// <param name="e">event argument of exit application event</param>
		protected override void OnExit(ExitEventArgs e)
		{
			// The database name is fetched before the container is disposed, because the service
			// comes from the container and is unusable afterwards.
			var cleanUpService = container.GetExportedValue<ICleanUpService>();
			cleanUpService.CleanUp(FbGlobal.Current);
			var dbName = cleanUpService.GetDatabaseToOptimize();
			//free resources
			container.Dispose();
			CommonUtils.CleanDirectory(CommonUtils.GetDocumentCacheDirectory(), true);
			if (!CommonUtils.PreserveScriptsDirectory)
			{
				CommonUtils.CleanDirectory(CommonUtils.GetScriptsDirectory(), true);
			}
			// The optimiser is started only when the clean-up service names a database; it runs as
			// a separate process and is not waited for.
			if (!string.IsNullOrEmpty(dbName))
			{
				logger.Info("Starte DB Optimierung");
				StartDbOptimizeTool(dbName);
			}
			logger.Info(APP_EXIT_MESSAGE);
			base.OnExit(e);
		}

		private void StartDbOptimizeTool(string dbName)
		{
			Process DbOptimize = new Process();
			DbOptimize.StartInfo.FileName = "DbOptimize.exe";
			// Quotes are stripped from the name before it is wrapped in quotes, so a path with
			// spaces stays one argument and an embedded quote cannot split it.
			DbOptimize.StartInfo.Arguments = "\"" + dbName.Replace("\"", string.Empty) + "\"";
			// DbOptimize.exe is resolved relative to the application directory, not the current
			// directory.
			DbOptimize.StartInfo.WorkingDirectory = CommonUtils.GetApplicationDirectory();
			DbOptimize.Start();
		}

		#endregion

		#region Exception Events

		//catches unhandled application exceptions
		private void AppDispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
		{
			HandleException(e.Exception, false);
			// Marks the exception handled so WPF does not terminate on its own, then shuts down in
			// an orderly way so OnExit clean-up still runs.
			e.Handled = true;
			this.Shutdown();
		}

		//catches unhandled appdomain-exceptions
		private void AppDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			// ExceptionObject may be a non-Exception object; then the cast yields null and
			// HandleException returns without logging.
			HandleException(e.ExceptionObject as Exception, e.IsTerminating);
			this.Shutdown();
		}

		/// <summary>
		/// Exception handler
		/// </summary>
		/// <param name="e">Exception</param>
		private void HandleException(Exception e, bool isTerminating)
		{
			//return if exception is empty
			if (e == null)
			{
				return;
			}

			//dont show Dialogbox if app needs to terminate
			if (!isTerminating)
			{
				// A logging failure must not stop the dialog from being shown, so any exception
				// from logging is swallowed.
				try
				{
					//Logging
					logger.Info("20150701142327");
					//30.6.2015: Nur die äußere Exception wird geloggt und angezeigt, da alle Exceptions geschachtelt sind.
					logger.Error(e);
				}
				catch
				{
					//do nothing
				}
				// No dialog is shown when the runtime is terminating, since a modal window cannot
				// be relied on to appear at that point.
				ExceptionDialogWindow dlg = new ExceptionDialogWindow(e);
				dlg.ShowDialog();
			}
		}

		#endregion

		#region Properties

		// Application entry point
		[STAThread()]
		public static void Main()
		{
			//Write Deployment Manifest for VC Runtime if not exists
			string manifest_path = Path.Combine(CommonUtils.GetApplicationDirectory(), VC_RUNTIME_MANIFEST_FILENAME);
			// The manifest is written only for network deployments, and only when it is missing,
			// so an existing file is never appended to twice.
			if (ApplicationDeployment.IsNetworkDeployed && !File.Exists(manifest_path))
			{
				File.AppendAllText(manifest_path, VC_RUNTIME_MANIFEST_CONTENT);
			}

			CommonUtils.ParseCommandLine();

			// With the several-instances switch the single-instance check is skipped entirely;
			// otherwise a second start signals the first instance through
			// SignalExternalCommandLineArgs and exits.
			if (CommonUtils.CommandLine_SeveralInstances || SingleInstance<App>.InitializeAsFirstInstance(Unique))
			{
				var app = new App();

				app.InitializeComponent();

				//initialize Presentation.Splash.SplashScreen
				SplashHelper<Splash.SplashScreen>.ShowSplashWindow();

				//run app... this will start an new dispatcherinstance and block this thread
				app.Run();

				// Allow single instance code to perform cleanup operations
				if (!CommonUtils.CommandLine_SeveralInstances)
				{
					// Cleanup mirrors the InitializeAsFirstInstance call and is skipped when that
					// call was never made.
					SingleInstance<App>.Cleanup();
				}
			}
		}

		/// <summary>
		/// Protokolliert die wichtigsten Informationen zum Betriebssystem und der Hardware.
		/// </summary>
		private void LogSystemInfo()
		{
			logger.Info(MESSAGE_SPACER);
			logger.Info("  SYSTEM INFORMATION");
			logger.Info(MESSAGE_SPACER);
			logger.Info("Operatingsystem: {0}", CommonUtils.GetOsVersion());
			logger.Info("Current .NET Runtime: {0}", Environment.Version);
			logger.Info("Installed .NET Versions: {0}", CommonUtils.GetInstalledDotNetVersions());
			logger.Info("ScreenResolution: {0}", CommonUtils.GetScreenResolution());
			logger.Info("Processor: {0}", CommonUtils.GetProcessorInfo());
			logger.Info("Memory: {0}", CommonUtils.GetMemoryInfo());
			logger.Info("Device: {0}", CommonUtils.GetDeviceManufacturerAndModel());
			logger.Info(MESSAGE_SPACER);
		}

		#endregion

		/// <summary>
		/// Returns false while startup has not yet created the controller, so a signal arriving
		/// that early is not handled.
		/// </summary>
		public bool SignalExternalCommandLineArgs(IList<string> args)
		{
			if (appController != null && container != null)
			{

				appController.BringToFront();
				return true;
			}
			return false;
		}
	}
}
