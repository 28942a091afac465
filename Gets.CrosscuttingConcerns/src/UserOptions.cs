namespace Gets.CrosscuttingConcerns
{
    /// <summary>Specifies the buttons that are displayed on a message box window.</summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1717:OnlyFlagsEnumsShouldHavePluralNames", Justification = "User has several optionS")]
    public enum UserOptions
    {
        /// <summary>The message box displays Ok and Cancel buttons.</summary>
        OkCancel,
        /// <summary>The message box displays Yes and No buttons.</summary>
        YesNo,
        /// <summary>The message box displays Yes, No and Cancel buttons.</summary>
        YesNoCancel
    }
}
