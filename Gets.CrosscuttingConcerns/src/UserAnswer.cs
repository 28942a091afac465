namespace Gets.CrosscuttingConcerns
{
    /// <summary>Represents an anwer from the user.</summary>
    public enum UserAnswer
    {
        /// <summary>User has cancelled.</summary>
        Cancel,
        /// <summary>User has answered 'No'.</summary>
        No,
        /// <summary>User has answered 'Ok'.</summary>
        Ok,
        /// <summary>User has answered 'Yes'.</summary>
        Yes
    }
}
