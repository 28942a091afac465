/*
 * Display captions for general device identity, measurements, settings, status flags and port
 * settings, plus two lists that group the error and the warning captions. The values are const, so
 * the compiler copies them into every assembly that uses them, and a changed caption takes effect
 * there only after a rebuild.
 */
namespace ModbusSolution.CrosscuttingConcerns
{
   using System.Collections.Generic;

   /// <summary>
   /// Класс констант
   /// </summary>
   public static class ModbusNames
   {
      #region Public Constants

      public const string StrIdentifier = "Идентификатор";
      public const string StrSerialNumber = "Серийный номер";
      public const string StrDeviceAddress = "Адрес устройства";
      /// <summary>
      /// The text differs from StrSpeed, which is just the single word for speed, and from
      /// ModbusNamesM370.StrDeviceSpeed.
      /// </summary>
      public const string StrDeviceSpeed = "Скорость обмена";
      /// <summary>
      /// StrDeviceParity and StrParity share the same text, as do StrDeviceStopBits and
      /// StrStopBits. Equal strings cannot tell a pair apart, and the two cannot both be case
      /// labels in one switch.
      /// </summary>
      public const string StrDeviceParity = "Четность";
      public const string StrDeviceStopBits = "Количество стоп бит";
      public const string StrErrors = "Ошибки";
      public const string StrWarnings = "Предупреждения";
      public const string StrSerialNumberSensor = "Заводской номер сенсора";
      public const string StrMaxSensorUpperRangeValue = "Максимальный верхний предел измерений";
      public const string StrMinSensorLowerRangeValue = "Минимальный нижний предел измерений";
      public const string StrMinimumSpan = "Минимальный диапазон измерений";
      public const string StrMaximumWorkingPressure = "Предельно допустимое рабочее давление";
      public const string StrTypeNominalDiameter = "Исполнение по условному диаметру";
      public const string StrSoftwareVersion = "Версия программного обеспечения";
      public const string StrHardwareVersion = "Версия аппаратного обеспечения";
      public const string StrWeek = "Неделя";
      public const string StrYear = "Год";
      public const string StrClimaticDesignVersion = "Климатическое исполнение";
      public const string StrExecutionDestinationtype = "Исполнение по назначению";
      public const string StrAccuracyClass = "Класс точности";
      public const string StrMaterialCode = "Код материала";
      public const string StrFlow = "Мгновенный расход";
      public const string StrAccumulatedVolume = "Накопленный объём";
      public const string StrTotalWorkTime = "Время наработки";
      public const string StrFlowPercentageRange = "Мгновенный расход в процентах";
      public const string StrTemperature = "Температура";
      /// <summary>
      /// The upper and lower range captions are short abbreviations, unlike the spelled-out
      /// captions StrMaxSensorUpperRangeValue and StrMinSensorLowerRangeValue.
      /// </summary>
      public const string StrUpperRangeValue = "ВПИ";
      public const string StrLowerRangeValue = "НПИ";
      public const string StrDelay = "Задержка";
      public const string StrFloatFormat = "Формат передачи данных типа float";
      public const string StrFlowUnits = "Единицы измерения расхода";
      public const string StrDampingTime = "Время демпфирования";
      public const string StrImpulseCost = "Цена импульса";
      public const string StrImpulseDuration = "Длительность импульса";
      public const string StrUserData = "Пользовательские данные";
      public const string StrWriteProtect = "Защита от записи";      
      /// <summary>
      /// The five error captions and six warning captions declared here make up Errors and
      /// Warnings, but both lists order them differently from the order written here.
      /// </summary>
      public const string StrErrorEeprom = "Ошибка EEPROM процессора";
      public const string StrErrorConnectionI2C = "Ошибка связи с сенсором по I2C";
      public const string StrErrorFailureInArchive = "Сбой в архиве";
      public const string StrErrorProcessorResetWdTimer = "Сброс процессора по WD таймеру";
      public const string StrErrorTemperatureSensor = "Отказ датчика температуры";
      public const string StrWarningAirInLiquidPart = "Воздух в проточной части";
      public const string StrWarningDispersionToHigh = "Превышен порог по дисперсии";
      public const string StrWarningFlowTooHigh = "Расход больше максимального для данного ДУ";
      public const string StrWarningFlowTooLow = "Расход меньше минимального для данного ДУ";
      public const string StrWarningLiquidPartIsNotFilled = "Проточная часть не заполнена";
      public const string StrWarningNoFlow = "Расход отсутствует";
      public const string StrSimulatedSignalPeriod = "Период имитируемого сигнала вихря";
      public const string StrDiameter = "Диаметр";
      public const string StrSpeed = "Скорость";
      public const string StrParity = "Четность";
      public const string StrStopBits = "Количество стоп бит";
      public const string StrUnits = "Единицы измерения";

      /// <summary>
      /// Index order is temperature sensor 0, archive 1, I2C link 2, watchdog reset 3 and EEPROM 4.
      /// Code that relies on positions must follow this list, not the order of the constants. The
      /// field is not readonly, so the list can be replaced at run time.
      /// </summary>
      public static List<string> Errors = new List<string>
      {
         StrErrorTemperatureSensor, // Отказ датчика температуры
         StrErrorFailureInArchive, // Сбой в архиве
         StrErrorConnectionI2C, // Ошибка связи с сенсором по I2C
         StrErrorProcessorResetWdTimer, // Сброс процессора по WD таймеру
         StrErrorEeprom // Ошибка EEPROM процессора
      };

      /// <summary>
      /// Index order is flow part not filled 0, air 1, no flow 2, dispersion 3, flow too high 4 and
      /// flow too low 5, which again differs from the order the constants are written.
      /// </summary>
      public static List<string> Warnings = new List<string>
      {
         StrWarningLiquidPartIsNotFilled, // Проточная часть не заполнена
         StrWarningAirInLiquidPart, // Воздух в проточной части
         StrWarningNoFlow, // Расход отсутствует         
         StrWarningDispersionToHigh, // Превышен порог по дисперсии
         StrWarningFlowTooHigh, // Расход больше максимального для данного ДУ
         StrWarningFlowTooLow // Расход меньше минимального для данного ДУ
      };

      #endregion
   }
}
