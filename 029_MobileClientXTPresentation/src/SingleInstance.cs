using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Threading;
using System.Windows;

namespace MobileClientXT.Presentation
{
	/// <summary>
	/// The application that SingleInstance keeps to one running instance.
	/// </summary>
	public interface ISingleInstanceApp
	{
		/// <summary>
		/// Called in the first instance when the program is started a second time, with the second start's arguments.
		/// </summary>
		bool SignalExternalCommandLineArgs(IList<string> args);
	}

	/// <summary>
	/// Window messages handled through <see cref="NativeMethods.MessageHandler"/>.
	/// </summary>
	public enum WM
	{
		NULL = 0x0000,
		ACTIVATEAPP = 0x001C,
		SHOWWINDOW = 0x0018
	}

	/// <summary>
	/// Keeps the application to one instance per user session: the first instance owns a named mutex and listens
	/// on a named pipe; a later start sends its command line there (the first instance passes it to
	/// <see cref="ISingleInstanceApp.SignalExternalCommandLineArgs"/>) and ends.
	/// </summary>
	public static class SingleInstance<TApplication> where TApplication : Application, ISingleInstanceApp
	{
		private static Mutex singleInstanceMutex;
		private static string pipeName;
		private static Thread listenerThread;
		private static volatile bool stopping;

		public static IList<string> CommandLineArgs { get; private set; }

		public static bool InitializeAsFirstInstance(string uniqueName)
		{
			CommandLineArgs = Environment.GetCommandLineArgs().ToList();
			string applicationIdentifier = uniqueName + Environment.UserName;
			pipeName = "pipe_" + applicationIdentifier;

			bool firstInstance;
			singleInstanceMutex = new Mutex(true, applicationIdentifier, out firstInstance);
			if (firstInstance)
			{
				listenerThread = new Thread(ListenForSecondInstances) { IsBackground = true, Name = "SingleInstanceListener" };
				listenerThread.Start();
			}
			else
			{
				SignalFirstInstance(CommandLineArgs);
			}
			return firstInstance;
		}

		public static void Cleanup()
		{
			stopping = true;
			if (singleInstanceMutex != null)
			{
				singleInstanceMutex.Close();
				singleInstanceMutex = null;
			}
		}

		private static void SignalFirstInstance(IList<string> args)
		{
			try
			{
				using (var client = new NamedPipeClientStream(".", pipeName, PipeDirection.Out))
				{
					client.Connect(3000);
					using (var writer = new StreamWriter(client))
					{
						foreach (var arg in args)
							writer.WriteLine(arg);
					}
				}
			}
			catch (Exception)
			{
				// the first instance does not answer: nothing to signal
			}
		}

		private static void ListenForSecondInstances()
		{
			while (!stopping)
			{
				try
				{
					using (var server = new NamedPipeServerStream(pipeName, PipeDirection.In))
					{
						server.WaitForConnection();
						var args = new List<string>();
						using (var reader = new StreamReader(server))
						{
							string line;
							while ((line = reader.ReadLine()) != null)
								args.Add(line);
						}
						var app = Application.Current;
						if (app != null)
							app.Dispatcher.BeginInvoke(new Action(() => ((TApplication)app).SignalExternalCommandLineArgs(args)));
					}
				}
				catch (Exception)
				{
					if (stopping)
						return;
					Thread.Sleep(500);
				}
			}
		}
	}
}
