namespace ModbusSolution.Model.VariableModel
{
    using System;
    using ModbusSolution.CrosscuttingConcerns;

    /// <summary>
    /// Исключение модели переменных. Not a SystemException, so the loaders' catch blocks let their
    /// own messages through.
    /// </summary>
    [Serializable]
    public class ModelException : ModbusMasterException
    {
        public ModelException(string message) : base(message) { }

        public ModelException(string message, Exception innerException) : base(message, innerException) { }
    }
}
