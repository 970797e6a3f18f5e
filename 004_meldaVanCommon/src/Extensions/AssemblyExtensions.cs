/*
 * Extension methods read identity and version data from an assembly and load its embedded manifest
 * resources as text or bytes. Both loaders pass the caller's name through FormatResourceName,
 * which turns a plain file name or a folder path into the dotted manifest name, so callers can
 * name resources as they appear on disk.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace meldaVan.Common.Extensions
{
    public static class AssemblyExtensions
    {
        /// <summary>
        /// Throws if the assembly carries no GuidAttribute, since GetCustomAttribute then returns
        /// null.
        /// </summary>
        public static Guid GetGuid(this Assembly asm) => Guid.Parse(asm.GetCustomAttribute<GuidAttribute>().Value);
        public static Version GetVersion(this Assembly asm) => asm.GetName().Version;
        public static string GetVersion(this Assembly asm, int elementCount) =>
            asm.GetName().Version.ToString(elementCount);
        public static string GetEmbeddedResource(this Assembly assembly, string resourceName)
        {

            resourceName = FormatResourceName(assembly, resourceName);

            using Stream resourceStream = assembly.GetManifestResourceStream(resourceName);

            // A name that matches no resource yields null rather than an exception.
            if (resourceStream == null)
            {
                return null;
            }

            using StreamReader reader = new StreamReader(resourceStream);

            return reader.ReadToEnd();
        }

        public static byte[] GetEmbeddedResourceArray(this Assembly assembly, string resourceName)
        {
            resourceName = FormatResourceName(assembly, resourceName);

            using Stream resourceStream = assembly.GetManifestResourceStream(resourceName);

            return resourceStream?.ReadToEnd();
        }
       
        public static string[] GetAllEmbeddedResources(this Assembly assembly) => assembly.GetManifestResourceNames();

        private static string FormatResourceName(Assembly assembly, string resourceName)
        {
            // Example: "Data/My Files/a-b.txt" in assembly Asm becomes
            // "Asm.Data.My_Files.a-b.txt". Spaces and hyphens are replaced only in the folder
            // part, and the file part keeps its leading separator, which becomes the joining dot.
            if (!resourceName.Contains("/") && !resourceName.Contains(@"\"))
            {
                // Not a path. Eg MyApp.resource.bin
                return assembly.GetName().Name + "." + resourceName;
            }

            char pathSeparater = '/';

            if (resourceName.IndexOf('\\') != -1)
            {
                pathSeparater = '\\';
            }

            string file = resourceName.Substring(resourceName.LastIndexOf(pathSeparater));
            string path = resourceName.Substring(0, resourceName.LastIndexOf(pathSeparater));

            string fileEmbedded = file.Replace(@"\", ".").Replace("/", ".");
            string pathEmbedded = path
                .Replace(" ", "_")
                .Replace("-", "_")
                .Replace(@"\", ".")
                .Replace("/", ".");     

            resourceName = assembly.GetName().Name + "." + pathEmbedded + fileEmbedded;

            return resourceName;
        }
    }
}
