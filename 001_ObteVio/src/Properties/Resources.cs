/*
 * Reads the Version and Date strings from the assembly's embedded ObteVio.Properties.Resources set
 * through one shared ResourceManager; a missing key gives null.
 */
using System.Resources;

namespace ObteVio.Properties
{
    /// <summary>
    /// The strings of Resources.resx.
    /// </summary>
    internal class Resources
    {
        static readonly ResourceManager sResourceManager = new ResourceManager("ObteVio.Properties.Resources", typeof(Resources).Assembly);

        internal static string Version => sResourceManager.GetString("Version");

        internal static string Date => sResourceManager.GetString("Date");
    }
}
