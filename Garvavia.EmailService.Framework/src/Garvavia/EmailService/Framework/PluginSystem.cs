using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Garvavia.Configuration;
using Garvavia.EmailService.Plugins;
// ReSharper disable UseStringInterpolation
// ReSharper disable CheckNamespace

namespace Garvavia.EmailService.Framework
{
    /// <summary>
    /// Static helpers that find plugin libraries below the application folder and load their plugin
    /// factories; every failure is logged or reported, not thrown.
    /// </summary>
    public class PluginSystem
    {

        #region Helper Methods
        private static string m_ServiceLogName = "Garvavia Email Service v12";
        /// <summary>
        /// Load failures whose message contains this text are not reported, so native or non-.NET
        /// files that match the name pattern are dropped silently.
        /// </summary>
        private static string m_ModuleLoadFailIgnoreMessage = "The module was expected to contain an assembly manifest.";
        #endregion Helper Methods

        #region Functional Methods
        /// <summary>
        /// Collects every "*Component.dll" in the top level of each given folder; returns an empty
        /// list for null or empty input.
        /// </summary>
        private static List<string> GetPossiblePluginDlls(List<string> possibleDllPaths)
        {
            List<string> possibleDLLs = new List<string>();
            if (possibleDllPaths == null || possibleDllPaths.Count == 0)
                return possibleDLLs;
            string[] found;
            foreach (string path in possibleDllPaths)
            {
                // Only the top level of each folder is searched, not nested folders.
                found = Directory.GetFiles(path, "*Component.dll");
                if (found == null)
                    continue;
                possibleDLLs.AddRange(found);
            }
            return possibleDLLs;
        }

        /// <summary>Returns information about the compatible machine.</summary>
        /// <param name="pluginpath">Dynamic Library Path to the machine plugin.</param>
        /// <returns>PluginInformation if machine is successfully loaded.</returns>
        public static PluginInformation PluginProtocolInformation(string pluginpath)
        {
            // Stays null when the library cannot be loaded or has no factory type, so callers must
            // handle a null result.
            PluginInformation pi = null;
            IPluginFactory factory = DynamicallyLoadPlugin(pluginpath);
            if (factory != null)
                pi = factory.GetProtocolInformation();
            return pi;
        }

        /// <summary>Returns a list of dyncamic link libraries with public machines.</summary>
        /// <param name="outErrorMessage">Specific error created during plugin lookup.</param>
        /// <returns>List of plugin paths, empty list for all error conditions.</returns>
        public static List<string> FindPluginPaths(string applicationPath, out string outErrorMessage)
        {
            List<string> foundPluginPaths = new List<string>();
            // Build list of possible plugin dll path names.
            List<string> possiblePluginDirs = new List<string>();
            // Errors are appended line by line, so several bad libraries all appear in one
            // message.
            outErrorMessage = string.Empty;
            // Proper libs are located in the sub folders of the plugin directory, below the application folder.
            string pluginSubDir = Path.Combine(applicationPath, "plugin");
            if (Directory.Exists(pluginSubDir))
            {
                string[] subfolders = Directory.GetDirectories(pluginSubDir);
                possiblePluginDirs = new List<string>(subfolders);
            }

            // Given the plugin folders, finds any libraries whose names end with 'Component.dll'.
            List<string> possiblePluginDLLs = GetPossiblePluginDlls(possiblePluginDirs);

            // Returning here keeps the resolve handlers unregistered when there is nothing to
            // load.
            if (possiblePluginDLLs.Count == 0)
                return foundPluginPaths;


            // Removed before they are added, so repeated calls leave one of each in the AppDomain.
            AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve -= CurrentDomain_ReflectionOnlyAssemblyResolve;
            AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
            AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += CurrentDomain_ReflectionOnlyAssemblyResolve;
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            foreach (string possibleDLL in possiblePluginDLLs)
            {
                Assembly assembly;
                try
                {
                    // An assembly loaded here cannot be unloaded, so each call keeps every scanned
                    // library in the process.
                    assembly = Assembly.LoadFrom(possibleDLL); // once loaded, an assembly may not be unloaded, this will result in a leaked copy of the plugin

                    // If plugin file failed to load discard
                    if (assembly == null || possibleDLL.Contains("Garvavia.EmailService.Plugins.dll"))
                        continue;

                    // Forces the reference list to be read so a broken library fails here and is
                    // left out of the result.
                    assembly.GetReferencedAssemblies(); // if not accessed, an exception will not be thrown and the plugin will be added to the list
                }
                catch (Exception e)
                {
                    // Matching on message text depends on the runtime's message language; the
                    // sending thread is set to en-US, but this code may run on another thread.
                    if (!e.Message.Contains(m_ModuleLoadFailIgnoreMessage))
                        outErrorMessage += "Failed to load '" + Path.GetFileName(possibleDLL) + "' message was: " + e.Message + "\r\n";
                    continue;
                }

                // Set DLL Search path to its own folder.
                string ownPath = Path.GetDirectoryName(possibleDLL);
                // Adds the library's own folder to the search path so its native dependencies can
                // be found when it is later used.
                Garvavia.Configuration.Environment.AppendToPathVariable(ownPath);

                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    // Every loader exception but the ignored one is reported for this library, and
                    // the library is skipped.
                    foreach (Exception ex in e.LoaderExceptions)
                        if (!ex.Message.Contains(m_ModuleLoadFailIgnoreMessage))
                            outErrorMessage += "Failed to load '" + Path.GetFileName(possibleDLL) + "' message was: " + ex.Message + "\r\n";
                    continue;
                }

                // configure the assembly
                string interfaceName = typeof(IPluginFactory).FullName;
                // The interface is matched by full name, so a type from another loaded copy of the
                // plugins assembly still counts.
                foreach (Type type in types)
                    if (type.GetInterface(interfaceName) != null)
                    {
                        // A type implementing the plugin factory marks the library as a machine DLL,
                        // once however many such types it holds.
                        foundPluginPaths.Add(possibleDLL);
                        break;
                    }
            }
            return foundPluginPaths;
        }

        /// <summary>
        /// A dependency the normal context did not find is one of the assemblies already loaded
        /// for execution, such as one loaded from a plugin's folder; null when none is.
        /// </summary>
        static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            foreach (Assembly loaded in AppDomain.CurrentDomain.GetAssemblies())
                if (loaded.FullName == args.Name)
                    return loaded;
            return null;
        }

        /// <summary>
        /// Reflection-only requests load the dependency by name into the reflection-only context.
        /// </summary>
        static Assembly CurrentDomain_ReflectionOnlyAssemblyResolve(object sender, ResolveEventArgs args)
        {
            return Assembly.ReflectionOnlyLoad(args.Name);
        }

        /// <summary>Loads a plugin factory dynamically given the dynamic library path.</summary>
        /// <param name="assemblyName">Supplies the path of the dynamic library to load.</param>
        /// <returns>machine Factory Plugin if dll was successfully loaded, otherwise null.</returns>
        public static IPluginFactory DynamicallyLoadPlugin(string assemblyName)
        {
            Assembly assembly = null;
            IPluginFactory ret = null;

            try
            {
                assembly = Assembly.LoadFrom(assemblyName);
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(m_ServiceLogName, ex.Message + " " + ex.StackTrace);
                return null;
            }

            Type[] withTypes;
            try
            {
                withTypes = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException rtle)
            {
                EventLog.WriteEntry(m_ServiceLogName, rtle.Message + " " + rtle.StackTrace);
                return null;
            }

            string implementationFullName = null;

            try
            {
                Type i = typeof(IPluginFactory);

                // Some types may be null, for example when only part of a library loads, so they
                // are skipped.
                foreach (Type type in withTypes)
                {
                    if (type == null)
                        continue;
                    List<Type> faces = new List<Type>(type.GetInterfaces());
                    // Only the first implementing type is used; any others in the same library are
                    // ignored.
                    if (faces.Contains(i))
                    {
                        implementationFullName = (type.FullName);
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                EventLog.WriteEntry(m_ServiceLogName, "Error during subtyping for " + assemblyName + "\r\n" + e.Message + "\r\n" + e.StackTrace);
            }
            try
            {
                // The second argument makes the type-name lookup ignore case; the "as" cast gives
                // null if the instance is not an IPluginFactory.
                ret = assembly.CreateInstance(implementationFullName, true) as IPluginFactory;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(m_ServiceLogName,
                    "Loading " + assemblyName + " failed.\r\n config class name:\r\n"
                               + implementationFullName + "\r\n" + assembly.FullName + "\r\n"
                               + ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n\r\n"
                               + ex.InnerException + "\r\n\r\n");
                return null;
            }

            return ret;
        }
        #endregion Functional Methods

    }
}
