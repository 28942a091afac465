namespace ModbusSolution.Model.VariableModel
{
    using System.Globalization;
    using System.Xml.Serialization;

    /// <summary>
    /// Переменная спецификации. The XML holds the description; the members marked XmlIgnore are
    /// filled at run time by Transmitter and VariableHelper.
    /// </summary>
    public class Variable
    {
        public string Name { get; set; }

        /// <summary>
        /// Адрес регистра: hexadecimal digits without 0x.
        /// </summary>
        public string RegisterAddress { get; set; }

        public ushort RegisterAddressProperty
        {
            get { return ushort.Parse(this.RegisterAddress, NumberStyles.HexNumber); }
        }

        /// <summary>
        /// Whole registers, or .5 / .25 / .1 of one register for a byte / four bits / one bit.
        /// </summary>
        public float CountOfRegisters { get; set; }

        public byte ValueOffSet { get; set; }

        public string Type { get; set; }

        public string EnumType { get; set; }

        public string Factor { get; set; }

        public string MinValue { get; set; }

        public string MaxValue { get; set; }

        public string WriteOnlyWith { get; set; }

        public bool IsFactoryVariable { get; set; }

        [XmlIgnore]
        public ModbusType TypeInfo { get; set; }

        [XmlIgnore]
        public Enumeration EnumTypeInfo { get; set; }

        [XmlIgnore]
        public object Value { get; set; }

        [XmlIgnore]
        public object MinValueInfo { get; set; }

        [XmlIgnore]
        public object MaxValueInfo { get; set; }

        [XmlIgnore]
        public string FlowUnitsM370 { get; set; }

        [XmlIgnore]
        public string NominalDiameterM370 { get; set; }
    }
}
