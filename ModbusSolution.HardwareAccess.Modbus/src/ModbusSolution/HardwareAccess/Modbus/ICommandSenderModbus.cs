/*
 * Sends one register command as a series of frames; the sender is also a lockable resource.
 */
namespace ModbusSolution.HardwareAccess.Modbus
{
    using Gets.CrosscuttingConcerns;

    /// <summary>
    /// Отправщик команд Modbus
    /// </summary>
    public interface ICommandSenderModbus : IResource
    {
        /// <summary>
        /// Отсылает команду
        /// </summary>
        /// <param name="command">Команда</param>
        void Send(IModbusCommand command);
    }
}
