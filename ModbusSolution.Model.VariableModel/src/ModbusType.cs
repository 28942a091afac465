namespace ModbusSolution.Model.VariableModel
{
    /// <summary>
    /// Типы переменных modbus; VariableHelper.TryParseModbusType reads their names in any case.
    /// </summary>
    public enum ModbusType
    {
        Float,
        UInt,
        UShort,
        UShortToFloat,
        UShortWithSign,
        ByteToFloat,
        Byte,
        String,
        Enum,
        UShortToFloatBasedOnNomDiameter
    }
}
