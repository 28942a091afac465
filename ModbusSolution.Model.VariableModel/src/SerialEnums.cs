namespace Gets.Hardware.Ports.Serial
{
    /// <summary>
    /// Скорости обмена последовательного порта, бит/с.
    /// </summary>
    public enum BaudRate
    {
        BaudRate300 = 300,
        BaudRate600 = 600,
        BaudRate1200 = 1200,
        BaudRate2400 = 2400,
        BaudRate4800 = 4800,
        BaudRate9600 = 9600,
        BaudRate14400 = 14400,
        BaudRate19200 = 19200,
        BaudRate38400 = 38400
    }

    /// <summary>
    /// Количество бит данных последовательного порта.
    /// </summary>
    public enum DataBits
    {
        DataBits8 = 8
    }
}
