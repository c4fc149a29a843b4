using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using MobileClientXT.Foundation;
using Xunit;

namespace MobileClientXT.Foundation.Tests
{
    /// <summary>
    /// ParseCommandLine liest Environment.GetCommandLineArgs() - im Testlauf sind das die Argumente des
    /// xunit-Runners. Darum startet jeder Test ein kleines Programm (zur Laufzeit erzeugte exe, deren Main
    /// nur Probe.Run aufruft) mit der gewünschten Befehlszeile und liest die Werte aus seiner Ausgabe.
    /// </summary>
    public class CommandLineTests
    {
        /// <summary>
        /// Runs inside the child process. The print order fixes the indexes the tests read. A null
        /// remoting list prints an empty line instead of throwing.
        /// </summary>
        public static class Probe
        {
            public static void Run()
            {
                CommonUtils.ParseCommandLine();
                Console.WriteLine(CommonUtils.CommandLine_UserDirectory);
                Console.WriteLine(CommonUtils.CommandLine_DatabaseLocation);
                Console.WriteLine(CommonUtils.CommandLine_LicenseFileName);
                Console.WriteLine(string.Join(";", (CommonUtils.CommandLine_RemotingTestParams ?? new System.Collections.Generic.List<Tuple<string, string>>())
                    .Select(t => t.Item1 + "=" + t.Item2)));
            }
        }

        /// <summary>
        /// Builds, starts and cleans up one probe process per call. All files live in a temp folder
        /// with a fresh name, which also serves as the working directory, so parallel calls don't
        /// collide.
        /// </summary>
        private static string[] RunProbe(string arguments, string clientRun = null)
        {
            var binDir = Path.GetDirectoryName(typeof(Probe).Assembly.Location);
            var dir = Path.Combine(Path.GetTempPath(), "cmdprobe_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // Save access with dir lets the built assembly be written into the temp folder as
                // a real exe that can be started.
                var builder = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("CommandLineProbe"), AssemblyBuilderAccess.Save, dir);
                var type = builder.DefineDynamicModule("CommandLineProbe", "CommandLineProbe.exe").DefineType("Program", TypeAttributes.Public);
                var main = type.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(void), new[] { typeof(string[]) });
                var il = main.GetILGenerator();
                // Main ignores its args parameter and only calls Probe.Run. The arguments reach
                // ParseCommandLine through the process's own command line.
                il.Emit(OpCodes.Call, typeof(Probe).GetMethod("Run"));
                il.Emit(OpCodes.Ret);
                type.CreateType();
                builder.SetEntryPoint(main, PEFileKinds.ConsoleApplication);
                builder.Save("CommandLineProbe.exe");

                // client.run wird neben MobileClientXT.Foundation.dll gesucht (GetApplicationDirectory).
                File.Copy(Path.Combine(binDir, "MobileClientXT.Foundation.dll"), Path.Combine(dir, "MobileClientXT.Foundation.dll"));
                // Without clientRun no file is written, so the probe sees only the given
                // arguments.
                if (clientRun != null)
                    File.WriteAllText(Path.Combine(dir, "client.run"), clientRun);

                var exe = Path.Combine(dir, "CommandLineProbe.exe");
                var mono = Type.GetType("Mono.Runtime") != null;
                // Under Mono the exe is not started on its own: the runtime executable of the
                // current process is started, with the quoted exe path in front of the arguments.
                var start = new ProcessStartInfo(mono ? Process.GetCurrentProcess().MainModule.FileName : exe, (mono ? "\"" + exe + "\" " : "") + arguments)
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    WorkingDirectory = dir
                };
                // MONO_PATH adds the test bin folder to Mono's assembly search, where the test
                // assembly that holds Probe lives. The Foundation dll is also copied next to the
                // exe.
                start.EnvironmentVariables["MONO_PATH"] = binDir;
                using (var process = Process.Start(start))
                {
                    // Output is read to the end before WaitForExit, so a full output pipe cannot
                    // block the child while the parent waits for it.
                    var output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    Assert.Equal(0, process.ExitCode);
                    // Dropping \r makes Windows and Unix line ends split into the same entries.
                    // The final newline leaves an empty last entry.
                    return output.Replace("\r", "").Split('\n');
                }
            }
            finally
            {
                // Removes the exe, the copied dll and client.run in one go.
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void CommandLineOfTheDemoStarterSetsUserDirectoryDatabaseAndLicense()
        {
            // So startet 001 VelbeTia den Client: -u "<Ziel>" -p "<Ziel>\Database\<Id>" -l "<Ziel>\License\<Datei>"
            var lines = RunProbe(@"-u ""C:\Temp\GALSANIAMobilXTDemo_1.2"" -p ""C:\Temp\GALSANIAMobilXTDemo_1.2\Database\DEFAULT"" -l ""C:\Temp\GALSANIAMobilXTDemo_1.2\License\lizenz_KIEL.xml""");

            Assert.Equal(@"C:\Temp\GALSANIAMobilXTDemo_1.2", lines[0]);
            Assert.Equal(@"C:\Temp\GALSANIAMobilXTDemo_1.2\Database\DEFAULT", lines[1]);
            Assert.Equal(@"C:\Temp\GALSANIAMobilXTDemo_1.2\License\lizenz_KIEL.xml", lines[2]);
        }

        [Fact]
        public void RemotingParamsKeepOnlyKeyValuePairs()
        {
            // The test expects both a token without '=' and one with two '=' to be dropped,
            // leaving a=b and c=d in their order.
            var lines = RunProbe("-r a=b c=d ohneWert x=y=z");

            Assert.Equal("a=b;c=d", lines[3]);
        }

        [Fact]
        public void WithoutArgumentsTheParametersComeFromClientRun()
        {
            // The command line is empty, so the same options come from client.run. Quoted and
            // unquoted paths both arrive without quotes.
            var lines = RunProbe("", @"-u ""C:\Demo\User"" -p C:\Demo\Database -l C:\Demo\License\lizenz.xml");

            Assert.Equal(@"C:\Demo\User", lines[0]);
            Assert.Equal(@"C:\Demo\Database", lines[1]);
            Assert.Equal(@"C:\Demo\License\lizenz.xml", lines[2]);
        }
    }
}
