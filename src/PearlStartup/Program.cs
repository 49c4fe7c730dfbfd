using System;
using WMDeploymentLibrary.UpdateClient;
using WMPearlUtilities;

namespace WMPearlStartup
{
    static class Program
    {
       

        [MTAThread]
        static void Main(string[] args)
        {
            // if the client has specified a commandLine argument from the command line, store it for use later.
            string cmdLineParam = null;
            // Only the first argument is forwarded and any further ones are dropped. With no
            // arguments, null leaves the configured command line unchanged.
            if (args.Length > 0)
            {
                cmdLineParam = args[0];
            }

            // Get the process starter using default parameters, and then start the process with any other cmdLine argument the client had
            // passed in.
            ProcessStarter ps = ProcessStarterFactory.GetStarter(CmdLineType.UseCommandLine);

            ps.StartProcess(cmdLineParam);

        }
    }
}
