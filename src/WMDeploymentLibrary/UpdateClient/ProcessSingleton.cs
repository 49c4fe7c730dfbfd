using System.Diagnostics;

namespace WMDeploymentLibrary.UpdateClient
{
    /// <summary>
    /// Singleton class that starts processes.
    /// </summary>
    public class ProcessSingleton
    {
        /// <summary>
        /// Created once when the class is first initialised; every caller of Instance shares this
        /// object.
        /// </summary>
        private static ProcessSingleton instance = new ProcessSingleton();

        /// <summary>
        /// The one instance.
        /// </summary>
        public static ProcessSingleton Instance
        {
            get { return instance; }
        }

        // Hide the default constructor
        private ProcessSingleton()
        { }

        /// <summary>
        /// Starts the application with the commandLine as its arguments, and returns without waiting for it.
        /// </summary>
        /// <param name="application"></param>
        /// <param name="commandLine"></param>
        public void CreateProcess(string application, string commandLine)
        {
            // The returned Process is dropped, so the caller learns nothing of the started
            // program's exit or output.
            Process.Start(application, commandLine);
        }
    }
}
