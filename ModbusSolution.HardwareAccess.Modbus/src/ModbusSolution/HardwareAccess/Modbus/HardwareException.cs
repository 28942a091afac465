namespace ModbusSolution.HardwareAccess.Modbus
{
    using System;
    using System.Runtime.Serialization;
   
    using ModbusSolution.CrosscuttingConcerns;

    /// <summary>
    /// Исключение обозначающее ошибки аппаратного уровня работы библиотеки доступа, например проблемы с портом
    /// </summary>
    [Serializable]
    public class HardwareException : ModbusMasterException
    {
        #region Конструкторы
        /// <summary>
        /// Инициализирует новый экземпляр <see cref="HardwareException"/>.
        /// </summary>
        public HardwareException() : base() { }

        /// <summary>
        /// Инициализирует новый экземпляр <see cref="HardwareException"/>
        /// </summary>
        /// <param name="message">Сообщение</param>
        public HardwareException(string message) : base(message) { }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="HardwareException"/>. 
        /// </summary>
        /// <param name="message">Сообщение</param>
        /// <param name="innerException">Внутреннее исключение</param>
        public HardwareException(string message, Exception innerException) : base (message, innerException) { }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="HardwareException"/> с сериализованными данными.
        /// </summary>
        /// <param name="info">Данные, необходимые для сериализации или десериализации объекта. Будут считаны данные</param>
        /// <param name="context">Контекст передачи</param>
        protected HardwareException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        #endregion
    }
}
