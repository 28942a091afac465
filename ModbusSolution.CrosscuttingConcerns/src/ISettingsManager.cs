namespace ModbusSolution.CrosscuttingConcerns
{
    /// <summary>
    /// Loads and provides application settings.
    /// </summary>
    public interface ISettingsManager
    {
        /// <summary>
        /// Represents application settings.
        /// </summary>
        Settings Settings { get; }

        /// <summary>
        /// Load <see cref="Settings"/> from file.
        /// </summary>
        void LoadSettings();

        /// <summary>
        /// Saves <see cref="Settings"/> to file.
        /// </summary>
        void SaveSettings();
    }
}
