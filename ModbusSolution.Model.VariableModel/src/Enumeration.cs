namespace ModbusSolution.Model.VariableModel
{
    using System.Collections.Generic;

    /// <summary>
    /// Перечисление значений переменной (элемент XML спецификации перечислений).
    /// </summary>
    public class Enumeration
    {
        public string Name { get; set; }

        public List<EnumItem> EnumItems { get; set; }
    }

    /// <summary>
    /// Элемент перечисления.
    /// </summary>
    public class EnumItem
    {
        public string Name { get; set; }

        public uint EnumValue { get; set; }

        public bool IsDecimal { get; set; }
    }
}
