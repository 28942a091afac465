/*
 * General code tables for speeds, float layouts, flow units, model numbers and device exception
 * texts. Each table is a Dictionary keyed by the value a caller starts from. A duplicate key in an
 * initializer throws on first use of the class, and a missing key throws KeyNotFoundException on
 * the indexer.
 */
namespace ModbusSolution.CrosscuttingConcerns
{
   using System.Collections.Generic;

   /// <summary>
   /// Содержит константные словари с сопоставлением модбас значений со строковыми (удобочитаемыми)
   /// </summary>
   public static class ModbusDictionary
   {
      #region Constants and Fields

      /// <summary>
      /// Codes 0–5 follow rising speed. BaudRateToSpeed turns a numeric rate into one of these
      /// keys, so 38400 leads to "38400" and then to 5.
      /// </summary>
      public static readonly Dictionary<string, byte> SpeedToByte = new Dictionary<string, byte>
      {
         { "1200", 0 },
         { "2400", 1 },
         { "4800", 2 }, 
         { "9600", 3 },
         { "19200", 4 }, 
         { "38400", 5 }
      };

      public static readonly Dictionary<int, string> BaudRateToSpeed = new Dictionary<int, string>
      {
         { 1200, "1200" },
         { 2400, "2400" },
         { 4800, "4800" }, 
         { 9600, "9600" },
         { 19200, "19200" }, 
         { 38400, "38400" }
      };

      /// <summary>
      /// Each key is a comma-separated order of the positions 0–3, and the codes 0–3 follow list
      /// order. Callers must pass the key with commas and no spaces.
      /// </summary>
      public static readonly Dictionary<string, byte> FloatFormatToByte = new Dictionary<string, byte>
      {
         { "0,1,2,3", 0 },
         { "2,3,0,1", 1 },
         { "1,0,3,2", 2 }, 
         { "3,2,1,0", 3 }
      };

      /// <summary>
      /// The codes start at 16, not 0, so they are not list positions.
      /// </summary>
      public static readonly Dictionary<string, byte> FlowUnitToByte = new Dictionary<string, byte>
      {
         { "куб.м/ч", 16 },
         { "л/с", 17 }
      };     

      /// <summary>
      /// Возвращает и получает обозначение модели
      /// </summary>
       public static readonly Dictionary<ushort, string> TransmitterModel = new Dictionary<ushort, string>
      {
         { 300, "Lorbefen-300ПР" },
         { 305, "Lorbefen-305ПР" }, 
         { 360, "Lorbefen-360" }, 
         { 370, "Lorbefen-370М" }, 
         { 390, "Lorbefen-390М" }
      };

      /// <summary>
      /// The codes 0x01–0x04 and 0x06 hold texts for the standard Modbus exception codes, and codes
      /// from 0x08 up are specific to the device. 0x05 and 0x07 have no entry, so a reply code that
      /// is not listed throws on the indexer.
      /// </summary>
      public static readonly Dictionary<byte, string> ErrorCode = new Dictionary<byte, string>
      {
         { 0x01, "Принятый код функции не может быть обработан подчинённым"},
         { 0x02, "Адрес данных указанный в запросе недоступен данному подчинённому" },
         { 0x03, "Величина в поле данных является недопустимой для подчинённого" },
         { 0x04, "Невосстанавливаемая ошибка при выполнении затребованного действия" },
         { 0x06, "Подчинённый занят" },
         { 0x08, "Установлено ближайшее возможное значение" },
         { 0x09, "Нижний предел выше максимально допустимого для данного ДУ" },
         { 0x0A, "Нижний предел ниже минимально допустимого для данного ДУ" },
         { 0x0B, "Верхний предел выше максимально допустимого для данного ДУ" },
         { 0x0C, "Верхний предел ниже минимально допустимого для данного ДУ" },
         { 0x0D, "Оба предела заданы вне допустимого диапазона для данного ДУ" },
         { 0x0E, "Заданный диапазон меньше минимально допустимого для данного ДУ" },
         { 0x0F, "Полученное количество данных недостаточно для выполнения команды" },
         { 0x10, "Ошибка специфичная для команды" },
         { 0x11, "Датчик находится в режиме защиты от записи" },
         { 0x12, "Количество регистров не соответствует счётчику байт" },
         { 0x13, "Полученное количество данных не соответствует счётчику байт" },
         { 0x14, "Значение цены импульса выше максимально допустимого" },
         { 0x15, "Значение цены импульса ниже минимально допустимого" },
         { 0x16, "Значение длительности импульса выше максимально допустимого" },
         { 0x17, "Значение длительности импульса ниже минимально допустимого" }
      };
      #endregion
    }
}
