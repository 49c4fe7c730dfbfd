using System.IO;
using WMPearlUtilities;

namespace WMDeploymentLibrary
{
    /// <summary>
    /// Base class of the configuration classes that the Serialiser reads.
    /// </summary>
    public class BaseConfig
    {
        /// <summary>
        /// Returns a rooted path as it is, and a relative one joined to the application's root.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        protected string MergeWithAppRootIfRelative(string path)
        {
            // Path.Combine returns a rooted path as it is.
            return Path.Combine(CommonFunctions.AppPath, path);
        }
    }
}
