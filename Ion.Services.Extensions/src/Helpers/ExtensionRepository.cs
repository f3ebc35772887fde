/*
 * Finds a directory that holds extension manifests and loads them. The constructor settles the
 * repository path once. It takes the first top-level "extensions" folder on a ready fixed drive
 * that has a manifest.json somewhere beneath it, and otherwise falls back to a default path,
 * creating it if needed; a creation failure is logged and thrown. GetExtensionManifests then walks
 * that path and parses each manifest.json it finds, logging and skipping any that fail.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ion.Framework.Logging;
using Ion.Services.Extensions.Common;

namespace Ion.Services.Extensions.Helpers
{
    internal class ExtensionRepository
    {
        private const string MANIFEST_FILE_NAME = "manifest.json";
        private const string EXTENSIONS_DIRECTORY_NAME = "extensions";
        private const string DEFAULT_DRIVE_FOR_REPOSITORY = "D:";

        private static readonly string s_DefaultRepositoryPath = Path.Combine(DEFAULT_DRIVE_FOR_REPOSITORY, EXTENSIONS_DIRECTORY_NAME);

        private readonly string m_RepositoryPath;
        
        public ExtensionRepository()
        {
            // Discovery Order: 1) FixedDrive -> extensions; 2) Default path, created if missing;
            // 3) Explodes

            // Stage 1) Try to find all fixedDisks on the system and see if each
            // contains an extension directory.
            m_RepositoryPath = DriveInfo
                .GetDrives()
                .Where(d => d.IsReady && d.DriveType == DriveType.Fixed)
                .SelectMany(d =>
                    Directory.EnumerateDirectories(d.RootDirectory.FullName,
                        EXTENSIONS_DIRECTORY_NAME, SearchOption.TopDirectoryOnly))
                .FirstOrDefault(item =>
                    Directory.EnumerateFiles(item, MANIFEST_FILE_NAME, SearchOption.AllDirectories).Any());

            // Stage 2) Fall back to the default path and try to create it.
            if (m_RepositoryPath == null)
            {
                // Only reached when no fixed drive qualified; an existing default folder is
                // accepted even if it holds no manifest.
                if (!Directory.Exists(s_DefaultRepositoryPath))
                {
                    try
                    {
                        // The path is assigned only after creation succeeds, so a failure never
                        // leaves a half-set repository behind.
                        Directory.CreateDirectory(s_DefaultRepositoryPath);
                        m_RepositoryPath = s_DefaultRepositoryPath;
                    }
                    catch (Exception e)
                    {
                        // Could not create the repository folder. The extension service will fail
                        // to start up.
                        var message = $"Failed to create default extension repository path at " +
                                       $"{s_DefaultRepositoryPath}.";
                        IonLogger.GetInstance().Log(
                            TraceModule.Extensions,
                            message,
                            e);
                        // Rethrowing means no instance exists without a path; the original error
                        // stays available as the inner exception.
                        throw new InvalidOperationException(message, e);
                    }
                }
                else
                {
                    m_RepositoryPath = s_DefaultRepositoryPath;
                }
            }
        }

        /// <summary>
        /// Set once in the constructor and unchanged for the instance's lifetime.
        /// </summary>
        public string RepositoryPath => m_RepositoryPath;

        /// <summary>
        /// Get all extension manifest definitions within the repository. This is the definitive
        /// source for extension manifest definitions.
        /// </summary>
        public List<ExtensionManifest> GetExtensionManifests()
        {
            var result = new List<ExtensionManifest>();

            // The folder can vanish after construction, so existence is checked again on every
            // call.
            if (!Directory.Exists(m_RepositoryPath))
            {
                throw new DirectoryNotFoundException("Extension repository path does not exist or is " +
                                                     $"inaccessible: {m_RepositoryPath}. Cannot retrieve manifests.");
            }

            // The recursive listing does not include the root itself, so only subdirectories are
            // searched; extensions/a/manifest.json and extensions/a/b/manifest.json are both read,
            // but extensions/manifest.json is not.
            var directories = Directory.EnumerateDirectories(m_RepositoryPath, "*", SearchOption.AllDirectories);
            var manifestPaths = directories
                .Select(dir => Path.Combine(dir, MANIFEST_FILE_NAME))
                .Where(File.Exists);
            foreach (var manifestPath in manifestPaths)
            {
                try
                {
                    // Both read errors and parse errors fall into the catch below.
                    result.Add(ExtensionManifest.FromJson(File.ReadAllText(manifestPath)));
                }
                catch (Exception ex)
                {
                    IonLogger.GetInstance().Log(TraceModule.Extensions,
                        $"Error reading manifest file: {manifestPath}", ex);

                    // One bad manifest does not stop the others; it is simply missing from the
                    // result, which may end up empty.
                    continue;
                }
            }

            return result;
        }
    }
}
