/*
 * Registers, as settings values, the project files found in the immediate subfolders of a folder,
 * for tests that need a settings section listing projects. A folder counts only when it holds
 * exactly one project file whose name matches the folder's own name.
 */
using System;
using System.Linq;
using Gets.CrosscuttingConcerns;
using Gets.UnitTests.CrosscuttingConcerns.Mocks;
using System.IO;
using Gets.CrosscuttingConcerns.Extensions;

namespace Gets.UnitTests.BusinessLogic.Pam.InternalApi.Mocks
{
    public static class SettingsMockExtension
    {
        public static ISettingsSection FillFromDirectory(
            this SettingsSectionMock section, 
            string directoryPath)
        {
            // Only the top-level subfolders are listed, so project folders nested deeper are never
            // found.
            var directories = Directory.GetDirectories(directoryPath);

            foreach(var directory in directories)
            {
                try
                {
                    // this throws exception if there are more than one project file
                    var getsProject = Directory.GetFiles(directory, "*.getsproj").SingleOrDefault();

                    // if no file, then this directory is not a project
                    if (getsProject == null) continue;

                    var projectName = Path.GetFileNameWithoutExtension(getsProject);

                    // load only that project, which name is equals to directory name
                    if (projectName.ByOrdinal(Path.GetFileName(directory)))
                    {
                        // The value holds the project file's full path, with an empty second
                        // argument.
                        section.ValuesList.Add(new SettingsValueMock(getsProject, string.Empty));
                    }
                }
                catch (InvalidOperationException)
                {
                }
            }

            // Returns the same section instance, so the call can be chained where an
            // ISettingsSection is expected.
            return section;
        }
    }
}
