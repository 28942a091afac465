/*
 * Higher values mean more detail, from Disabled at zero to Debug.
 */
namespace Gets.CrosscuttingConcerns
{
    public enum VerbosityLevel
    {
        Debug = 5,
        Info = 4,
        Warning = 3,
        Error = 2,
        Fatal = 1,
        Disabled = 0,
        All = Debug,
        FinestTrace = Debug,
        FineTrace = Info,
        Information = Info,
        Off = Disabled,
    }
}
