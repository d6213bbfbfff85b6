/*
 * Exposes two icons embedded in the assembly, each read building a new Icon from the manifest
 * resource stream through one shared loader.
 */
using System.Drawing;
using System.Reflection;

namespace AnimeVision.Properties
{
    /// <summary>
    /// Icone del programma, incorporate nell'assembly (Properties\Hat.ico e Properties\globe.ico)
    /// </summary>
    internal static class Resources
    {
        internal static Icon Hat
        {
            get { return CaricaIcona("Hat.ico"); }
        }

        internal static Icon globe
        {
            get { return CaricaIcona("globe.ico"); }
        }

        private static Icon CaricaIcona(string Nome)
        {
            // The resource name is the namespace prefix plus the file name, so "Hat.ico" becomes
            // "AnimeVision.Properties.Hat.ico" and must match the embedded name exactly.
            return new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("AnimeVision.Properties." + Nome));
        }
    }
}
