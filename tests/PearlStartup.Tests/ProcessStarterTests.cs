/*
 * Checks that starting the configured application passes the expected arguments: one test runs the
 * built program and reads its output, while the others start /bin/sh through the starters so that
 * the shell writes its parameters into a unique temporary file, which ReadLineWrittenTo polls and
 * then deletes. The auto-update test changes the shared configuration singleton and restores it
 * before asserting.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using WMPearlUtilities;
using Xunit;

namespace WMPearlStartup.Tests
{
    /// <summary>
    /// Starts the configured application as PearlStartup does, and checks what the started process received.
    /// </summary>
    public class ProcessStarterTests
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

        /// <summary>
        /// Waits, within the timeout, for the line that a started shell writes into file, then removes the file.
        /// </summary>
        private static string ReadLineWrittenTo(string file)
        {
            DateTime deadline = DateTime.Now + Timeout;
            // The file can exist before the shell finishes writing, so the loop also waits for
            // echo's trailing newline. If the deadline passes with no file, the read below throws
            // and the test fails.
            while (!(File.Exists(file) && File.ReadAllText(file).EndsWith("\n")) && DateTime.Now < deadline)
            {
                Thread.Sleep(50);
            }
            string line = File.ReadAllText(file).TrimEnd('\n');
            File.Delete(file);
            return line;
        }

        private static string TempFile()
        {
            // A fresh GUID without hyphens gives each test its own file, so tests running in
            // parallel do not collide.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        }

        [Fact]
        public async Task ProgramStartsApplicationWithCommandLineAndArgument()
        {
            ProcessStartInfo startInfo = new ProcessStartInfo("dotnet", "PearlStartup.dll hello");
            startInfo.WorkingDirectory = CommonFunctions.AppPath;
            startInfo.RedirectStandardOutput = true;

            using (Process program = Process.Start(startInfo))
            {
                // The stand-in inherits the program's output, which ends once both have exited.
                string output = await program.StandardOutput.ReadToEndAsync().WaitAsync(Timeout);
                // The output should be the configured command line followed by the argument passed
                // to the program.
                Assert.Equal("/start hello\n", output);
            }
        }

        [Fact]
        public void AutoUpdateStarterStartsApplicationWithAutoUpdateCommandLineAndExtra()
        {
            string file = TempFile();
            PearlStartup config = PearlStartupConfigSingleton.Instance;
            string application = config.Application;
            string autoUpdateCommandLine = config.AutoUpdateCommandLine;
            config.Application = "/bin/sh";
            // With sh -c, the first word after the script becomes $0, so the file receives "extra"
            // only if it is appended after the command line as its own argument.
            config.AutoUpdateCommandLine = "-c \"echo $0 > " + file + "\"";
            try
            {
                ProcessStarterFactory.GetStarter(CmdLineType.UseAutoUpdateCommandLine).StartProcess("extra");
            }
            finally
            {
                // Restored in finally because the singleton is shared with other tests.
                config.Application = application;
                config.AutoUpdateCommandLine = autoUpdateCommandLine;
            }

            Assert.Equal("extra", ReadLineWrittenTo(file));
        }

        [Fact]
        public void DirectStarterStartsApplicationWithExactlyItsCommandLine()
        {
            string file = TempFile();

            new ProcessStarter("/bin/sh", "-c \"echo $# $0 $1 > " + file + "\" first \"second word\"").StartProcess();

            // $0 is "first", $1 is "second word" and $# counts only $1, giving 1; this shows that
            // the quoted argument reaches the shell unchanged.
            Assert.Equal("1 first second word", ReadLineWrittenTo(file));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("")]
        public void EmptyExtraLeavesCommandLineAsConfigured(string extra)
        {
            ProcessStarter starter = new ProcessStarter("/bin/true", "/start");

            starter.StartProcess(extra);

            // Both null and "" must leave the command line without a trailing space.
            Assert.Equal("/start", starter.CommandLine);
        }

        [Fact]
        public void ApplicationIsKeptWhenRootedAndJoinedToProgramFolderWhenRelative()
        {
            PearlStartup config = new PearlStartup();

            config.Application = "/bin/sh";
            Assert.Equal("/bin/sh", config.Application);

            config.Application = "Pearl.exe";
            // BaseDirectory keeps its trailing separator while AppPath trims it, but Path.Combine
            // gives the same path either way.
            Assert.Equal(Path.Combine(AppContext.BaseDirectory, "Pearl.exe"), config.Application);
        }
    }
}
