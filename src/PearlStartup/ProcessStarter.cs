using WMDeploymentLibrary.UpdateClient;

namespace WMPearlStartup
{
    /// <summary>
    /// Supported enums for creating a commandLine from the config.
    /// </summary>
    public enum CmdLineType
    {
        UseCommandLine,
        UseAutoUpdateCommandLine
    }


    /// <summary>
    /// Normal factory, gets the correct starter with configuration settings. It will either start the application with a standard commandLine,
    /// or an autoUpdate commandLine (which normally takes an extra param). See the PearlStartup.xml config file.
    /// </summary>
    public class ProcessStarterFactory
    {
        public static ProcessStarter GetStarter(CmdLineType cmdLine)
        {
            PearlStartup config = PearlStartupConfigSingleton.Instance;

            string commandLine;

            // Any value outside the two named cases falls back to the auto-update command line,
            // the same as UseAutoUpdateCommandLine.
            switch (cmdLine)
            {
                case CmdLineType.UseCommandLine:
                    commandLine = config.CommandLine;
                    break;
                case CmdLineType.UseAutoUpdateCommandLine:
                    commandLine = config.AutoUpdateCommandLine;
                    break;
                default:
                    commandLine = config.AutoUpdateCommandLine;
                    break;
            }

            // Each call builds a new starter, but all starters share the one cached config.
            // Application arrives already merged with the app root when relative.
            return new ProcessStarter(config.Application, commandLine);



        }

    }





    /// <summary>
    /// This class starts a Process. Clients can require this class indirectly through the ProcessStarterFactory class.
    /// Or instantiate it directly and pass in specific params.
    /// </summary>
    public class ProcessStarter
    {
        private string application;
        private string commandLine;

        /// <summary>
        /// The main application to start.
        /// </summary>
        public string Application
        {
            get { return application; }
            set { application = value; }
        }

        /// <summary>
        /// The commandLine arguments to use for the application starting
        /// </summary>
        public string CommandLine
        {
            get { return commandLine; }
            set { commandLine = value; }
        }


        // Hide the default constructor
        internal ProcessStarter()
        { }


        /// <summary>
        /// Allows direct creation of a ProcessStarter.
        /// </summary>
        /// <param name="application"></param>
        /// <param name="commandLine"></param>
        public ProcessStarter(string application, string commandLine)
        {
            this.application = application;
            this.commandLine = commandLine;
        }


        /// <summary>
        /// Starts the process.
        /// </summary>
        public void StartProcess()
        {
            // Null takes the no-append path, so the stored command line is used as it is.
            StartProcess(null);
        }

        /// <summary>
        /// Starts the process with a extra commandLine arguments that are specified by the client.
        /// </summary>
        /// <param name="additionalCmdLineArgs"></param>
        public void StartProcess(string additionalCmdLineArgs)
        {
            // The extra arguments are appended to the field itself, so they persist across calls.
            // With "-a" stored and "x" passed, the first call runs "-a x" and a second call runs
            // "-a x x". A null stored command line gives " x". Null or empty extras leave the
            // field untouched.
            if (!string.IsNullOrEmpty(additionalCmdLineArgs))
            {
                // We only override this if the client wants to override it.
                commandLine = string.Format("{0} {1}", commandLine, additionalCmdLineArgs);
            }
            WMDeploymentLibrary.UpdateClient.ProcessSingleton.Instance.CreateProcess(application, commandLine);


        }
    }



    /// <summary>
    /// Singleton class for serializing  the PearlStartup class, which is the central configuration class.
    /// </summary>
    public class PearlStartupConfigSingleton
    {
        private static PearlStartup config;

        public static PearlStartup Instance
        {
            get
            {
                // The file is read only on first access and then cached for the life of the
                // process. Later changes to the file are not seen.
                if (config == null)
                {
                    string configFile;

                    // Device and PC builds read separate files from the same AppPath folder.
                    if (WMPearlUtilities.CommonFunctions.IsRunningOnDevice())
                    {
                        configFile = System.IO.Path.Combine(WMPearlUtilities.CommonFunctions.AppPath, "PearlStartup.xml");
                    }
                    else
                    {
                        configFile = System.IO.Path.Combine(WMPearlUtilities.CommonFunctions.AppPath, "PCPearlStartup.xml");
                    }

                    config = WMPearlUtilities.Serialiser.Load<PearlStartup>(configFile);
                }

                return config;

            }

        }
    }


    /// <summary>
    /// Represents all of the configuration parameters that are in the PearlStartup.xml file. 
    /// </summary>
    public class PearlStartup : WMDeploymentLibrary.BaseConfig
    {

        private string application;
        private string commandLine;
        private string autoUpdateCommandLine;

        /// <summary>
        /// The main application to start.
        /// </summary>
        public string Application  
        {
            // Only the read is merged with the app root. The field keeps the value exactly as it
            // was set.
            get { return base.MergeWithAppRootIfRelative(application) ; }
            set { application = value; }
        }

        /// <summary>
        /// The commandLine arguments to use for the application starting
        /// </summary>
        public string CommandLine
        {
            get { return commandLine; }
            set { commandLine = value; }
        }

        /// <summary>
        /// The commandLine arguments to use for the application starting with the AutoUpdate switch
        /// </summary>
        public string AutoUpdateCommandLine
        {
            get { return autoUpdateCommandLine; }
            set { autoUpdateCommandLine = value; }
        }
      

    }
}
