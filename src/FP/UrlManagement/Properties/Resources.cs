/*
 * Gives typed access to the three address-list strings of the embedded resources through one
 * ResourceManager created on first use.
 */
using System.Resources;

namespace FP.UrlManagement.Properties
{
    /// <summary>
    /// Strings of Resources.resx (embedded as FP.UrlManagement.Properties.Resources.resources):
    /// the portal address lists, "wave;category;url" a line.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // Built on first access and reused for every later lookup.
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("FP.UrlManagement.Properties.Resources", typeof(Resources).Assembly);
                }

                return resourceMan;
            }
        }

        /// <summary>
        /// GetString returns null when the key is missing from the resources.
        /// </summary>
        internal static string OgeUrls => ResourceManager.GetString("OgeUrls");

        internal static string EgeUrls => ResourceManager.GetString("EgeUrls");

        internal static string EgeFileStorageUrls => ResourceManager.GetString("EgeFileStorageUrls");
    }
}
