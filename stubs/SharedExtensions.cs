/*
 * Stand-in for the host program's shared extensions: looking up a TextAttribute's text.
 */
using System.Resources;
using Fastech.Shared.Models;

namespace Fastech.Shared.Extensions
{
    public static class ResourceManagerExtensions
    {
        /// <summary>
        /// The resource text for the attribute's key where the resources have one, else the key;
        /// null for a null attribute.
        /// </summary>
        public static string GetString(this ResourceManager resources, TextAttribute attr)
        {
            if (attr == null) return null;
            return resources.GetString(attr.Text) ?? attr.Text;
        }
    }
}
