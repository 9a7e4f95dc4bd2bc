/*
 * Gives each message text as a static property that looks up its own name in one ResourceManager.
 * The manager is built on first use from the EquationMaker.Resource resources of this assembly. A
 * key missing there makes GetString return null.
 */
using System.Resources;

namespace EquationMaker
{
    /// <summary>
    /// Message texts, read from Resource.resx.
    /// </summary>
    internal static class Resource
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // Built on the first read only, and then reused by every property.
                if (resourceMan == null)
                    resourceMan = new ResourceManager("EquationMaker.Resource", typeof(Resource).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Each read looks the text up again.
        /// </summary>
        internal static string StringCirError => ResourceManager.GetString("StringCirError");

        /// <summary>
        /// {0} is the kind of gate, {1} the limit.
        /// </summary>
        internal static string StringLimitsReached => ResourceManager.GetString("StringLimitsReached");

        internal static string StringIncompleteCir => ResourceManager.GetString("StringIncompleteCir");

        internal static string StringUnsupportComponents => ResourceManager.GetString("StringUnsupportComponents");

        internal static string StringCirFileCorrapted => ResourceManager.GetString("StringCirFileCorrapted");
    }
}
