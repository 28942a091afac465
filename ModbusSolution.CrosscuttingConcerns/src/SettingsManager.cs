/*
 * Reads and writes the application Settings object as XML at the file path given to the
 * constructor. Settings starts null, and only a successful LoadSettings assigns it. SaveSettings
 * writes whatever Settings holds at that moment, which is null until a load succeeds. Both methods
 * require the file to already exist, and both turn any SystemException raised during reading or
 * writing into CrosscuttingConcernsException.
 */
using System;
using System.Diagnostics.Contracts;
using System.IO;
using System.Xml.Serialization;

namespace ModbusSolution.CrosscuttingConcerns
{
    /// <summary>
    /// Implements <see cref="ISettingsManager"/> interface.
    /// </summary>
    public class SettingsManager : ISettingsManager
    {
        /// <summary>
        /// Contains file path of application settings file.
        /// </summary>
        string filePath;

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsManager"/> class
        /// </summary>
        /// <param name="filePath">Path of file that contains application settings.</param>
        public SettingsManager(string filePath)
        {
            // A null or empty path fails here with ArgumentException and the localized message. A
            // whitespace-only path passes, and it fails only later, in the file checks.
            Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(filePath), Localization.strFilePathMustNotBeEmpty);

            this.filePath = filePath;
        }

        /// <summary>
        /// Represents application settings.
        /// </summary>
        public Settings Settings { get; private set; }

        /// <summary>
        /// Load <see cref="Settings"/> from file.
        /// </summary>
        public void LoadSettings()
        {
            // The file must already exist. A missing file is reported with its absolute path.
            if (!File.Exists(filePath))
            {
                throw new CrosscuttingConcernsException(
                    string.Format(Localization.strFileDoesNotExist, Path.GetFullPath(filePath))
                );
            }

            // Replaces the stored path with its absolute form, so later calls no longer depend on
            // the process's current directory.
            filePath = Path.GetFullPath(filePath);

            try
            {
                var reader = new XmlSerializer(typeof(Settings));
 
                using (TextReader textReader = new StreamReader(filePath))
                {
                    Settings = (Settings)reader.Deserialize(textReader);
                }
            }
            catch (SystemException)
            {
                // Any SystemException is reported with the same invalid-content message. This
                // includes IO errors and the InvalidOperationException that XmlSerializer raises
                // for malformed XML.
                throw new CrosscuttingConcernsException(string.Format(Localization.strContentInvalid, filePath));
            }
        }

        /// <summary>
        /// Saves <see cref="Settings"/> to file.
        /// </summary>
        public void SaveSettings()
        {
            // Saving never creates the file. It must exist already, the same as for loading.
            if (!File.Exists(filePath))
            {
                throw new CrosscuttingConcernsException(
                    string.Format(Localization.strFileDoesNotExist, Path.GetFullPath(filePath))
                );
            }

            filePath = Path.GetFullPath(filePath);

            try
            {
                var writer = new XmlSerializer(typeof(Settings));

                // StreamWriter opened on a path truncates the existing file, so the serialized XML
                // replaces the whole previous content.
                TextWriter textWriter = new StreamWriter(filePath);
                writer.Serialize(textWriter, Settings);
                textWriter.Close();
            }
            catch (SystemException)
            {
                throw new CrosscuttingConcernsException(string.Format(Localization.strContentInvalid, filePath));
            }
        }
    }
}
