/*
 * Helpers for embedded resources. ExtractResourceFile copies a manifest resource of the executing
 * assembly to a file, creating the file's folder first. CurrentDomain_AssemblyResolve loads a
 * requested assembly from bytes stored in the Properties.Resources of this object's namespace. It
 * has the AssemblyResolve handler signature and acts only once attached to that event.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace belnelix.Resource
{
    public class ResourceHelper
    {
        /// <summary>
        /// 导出资源
        /// </summary>
        /// <param name="resourceFile"></param>
        /// <param name="outputFile"></param>
        public static void ExtractResourceFile(string resourceFile, string outputFile)
        {
            BufferedStream inStream = null;
            FileStream outStream = null;
            try
            {
                // A bare file name has no folder to create: it is written to the current folder.
                string outputDir = System.IO.Path.GetDirectoryName(outputFile);
                if (outputDir != "" && !Directory.Exists(outputDir)) {
                    Directory.CreateDirectory(outputDir);
                }
                Assembly asm = Assembly.GetExecutingAssembly();
                // resourceFile must be the full manifest name. An unknown name gives a null
                // stream, which BufferedStream rejects with ArgumentNullException before the
                // output file is opened.
                inStream = new BufferedStream(asm.GetManifestResourceStream(resourceFile));
                // FileMode.Create overwrites any existing file.
                outStream = new FileStream(outputFile, FileMode.Create, FileAccess.Write);

                // The resource is copied in 1024-byte chunks until Read returns 0.
                byte[] buffer = new byte[1024];
                int length;
                while ((length = inStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    outStream.Write(buffer, 0, length);
                }
                outStream.Flush();
            }
            finally
            {
                // Both streams close even when the copy fails, but a partly written file is left
                // in place.
                if (outStream != null) outStream.Close();
                if (inStream != null) inStream.Close();
            }
        }

        //得到该类命名空间里的资源文件为dll文件的数据,并加载程序集
        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Example: "My.Lib, Culture=neutral" becomes "My.Lib", and the next line turns it into
            // "My_Lib"; a bare "My.Lib.dll" also becomes "My_Lib".
            string assemblyName = args.Name.Contains(",") ? args.Name.Substring(0, args.Name.IndexOf(',')) : args.Name.Replace(".dll", "");
            assemblyName = assemblyName.Replace(".", "_");
            // Satellite resource assemblies, for example "My.Lib.resources", become
            // "My_Lib_resources" and are left to normal resolution.
            if (assemblyName.EndsWith("_resources"))
                return null;

            // The resource set name is built from this object's runtime namespace plus
            // ".Properties.Resources" and looked up in the executing assembly.
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager(GetType().Namespace + ".Properties.Resources", Assembly.GetExecutingAssembly());

            // A missing entry gives null; an entry that is not a byte array throws on the cast.
            byte[] bytes = (byte[])rm.GetObject(assemblyName);

            // An assembly that is not embedded gives null, so normal resolution continues.
            return bytes == null ? null : Assembly.Load(bytes);
        }
    }
}
