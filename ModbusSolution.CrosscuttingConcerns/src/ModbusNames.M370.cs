/*
 * Display captions for one device model's parameters, measured values and alarms, plus a list that
 * groups the alarm captions. The first block names settable parameters, then come read-back values
 * and alarm texts, and the StrEnum block names the choice sets. Because these are const, the
 * compiler copies the text into every assembly that uses them. Changing a caption therefore takes
 * effect in those assemblies only after they are rebuilt.
 */
namespace ModbusSolution.CrosscuttingConcerns
{
   using System.Collections.Generic;

   /// <summary>
   /// Класс констант для М370
   /// </summary>
   public static class ModbusNamesM370
   {
      #region Public Constants

      /// <summary>
      /// Captions are plain strings with no link to register numbers; any code that maps a caption
      /// to a register or a code table does so by comparing the text exactly.
      /// </summary>
      public const string StrProtocol = "Выбор протокола обмена";
      /// <summary>
      /// This text is the same as ModbusNames.StrDeviceAddress. The same is true of the diameter,
      /// flow units, damping time, impulse cost and impulse duration captions, so a single map
      /// keyed by caption across both classes would hold these entries only once.
      /// </summary>
      public const string StrDeviceAddress = "Адрес устройства";
      /// <summary>
      /// This text differs from ModbusNames.StrDeviceSpeed, so the two speed captions are separate
      /// keys.
      /// </summary>
      public const string StrDeviceSpeed = "Скорость передачи данных";
      public const string StrTypeNominalDiameter = "Исполнение по условному диаметру";
      public const string StrFlowDirection = "Направление потока";
      public const string StrUpperLimitOfFlowMeas = "Верхний предел измерения расхода";
      public const string StrFlowUnits = "Единицы измерения расхода";
      public const string StrDampingTime = "Время демпфирования";
      public const string StrLowFlowCutoff = "Значение отсечки малого расхода";
      public const string StrCutoffEnabling = "Включение отсечки";
      public const string StrTotalizerUnits = "Единицы измерения сумматора";
      public const string StrReverseFlowControl = "Контроль обратного потока";
      public const string StrZeroCalibrationLoopCurrent = "Калибровка нуля токового выхода";
      public const string StrRangeCalibrationLoopCurrent = "Калибровка диапазона токового выхода";
      public const string StrFreqAndPulseOutput = "Выбор между частотным и импульсным выходом";
      public const string StrPulseOutputUnits = "Единицы измерения импульсного выхода";
      public const string StrImpulseCost = "Цена импульса";
      public const string StrImpulseDuration = "Длительность импульса";
      public const string StrMaxFreqOfFreqOutput = "Максимальная частота частотного выхода";
      public const string StrEnabMessageOfExceedingUpperLimit = "Включение аварийного сообщения превышения верхней уставки";
      public const string StrValueUpperSetpoint = "Величина верхней уставки";
      public const string StrEnabMessageOfExceedingLowerLimit = "Включение аварийного сообщения выхода за нижнюю уставку";
      public const string StrValueLowerSetpoint = "Величина нижней уставки";
      public const string StrEnablingMessageOfUnfilledPipeline = "Включение аварийного сообщения незаполненного трубопровода";
      public const string StrValueUnfilledPipeline = "Значение незаполненного трубопровода";
      public const string StrFreqOfInitCurrentCoils = "Частота тока возбуждения катушек";
      public const string StrSetFlowToZero = "Установка нуля потока";
      public const string StrCalibrCoeff = "Калибровочный коэффициент";
      public const string StrFactoryCalibrCoeff = "Заводской калибровочный коэффициент";
      public const string StrInterferenceAmplitude = "Амплитуда помехи";
      public const string StrInterferenceSuppressionTime = "Время подавления помехи";
      public const string StrLoopCurrentMode = "Режим токового выхода";
      public const string StrMonitoringOfCoilBreakage = "Мониторинг обрыва катушек";
      public const string StrSpeedPoint1 = "Точка скорости 1";  
      public const string StrSpeedValueAtPoint1 = "Значение скорости в точке 1";
      public const string StrSpeedPoint2 = "Точка скорости 2";
      public const string StrSpeedValueAtPoint2 = "Значение скорости в точке 2";
      public const string StrSpeedPoint3 = "Точка скорости 3";
      public const string StrSpeedValueAtPoint3 = "Значение скорости в точке 3";
      public const string StrSpeedPoint4 = "Точка скорости 4";
      public const string StrSpeedValueAtPoint4 = "Значение скорости в точке 4";
      public const string StrSpeedPoint5 = "Точка скорости 5";      
      public const string StrEnablingFlowLinearization = "Включение линеаризации расхода";
      public const string StrLiquidDensity = "Плотность жидкости";
      public const string StrZeroSettingUnfilledPipeline = "Установка нуля незаполненного трубопровода";
      public const string StrSensCoeffUnfilledPipeline = "Коэффициент чувствительности незаполненного трубопровода";
      public const string StrUserData1 = "Регистр пользователя 1";
      public const string StrUserData2 = "Регистр пользователя 2";
      public const string StrFactoryData1 = "Регистр производителя 1";
      public const string StrFactoryData2 = "Регистр производителя 2";
      public const string StrDampingUnfilledPipeline = "Время демпфирования измерения незаполненного трубопровода";
      public const string StrMinFreqOfFreqOutput = "Минимальная частота частотного выхода";
      public const string StrDurationOfUnstableFlow = "Продолжительность нестабильного потока";
      public const string StrEnablingFactoryLogo = "Включение заставки производителя при включении";
      public const string StrSecurityPass = "Пароль";
      /// <summary>
      /// Captions for measured values follow. Each accumulated volume has one caption for the
      /// integer part and one for the fractional part, with a pair for each flow direction.
      /// </summary>
      public const string StrInstantFlow = "Мгновенный расход";
      public const string StrInstantSpeed = "Мгновенная скорость";
      public const string StrPercentOfFlowRange = "Процент от диапазона расхода";
      public const string StrInstantConductivityCoeff = "Мгновенный коэффициент проводимости";
      public const string StrAccumulatedVolumeInForwardDirectionIntPart = "Целая часть накопленного объема в прямом направлении";
      public const string StrAccumulatedVolumeInForwardDirectionFloatPart = "Дробная часть накопленного объема в прямом направлении";
      public const string StrAccumulatedVolumeInReverseDirectionIntPart = "Целая часть накопленного объема в обратном направлении";
      public const string StrAccumulatedVolumeInReverseDirectionFloatPart = "Дробная часть накопленного объема в обратном направлении";
      /// <summary>
      /// This is the StrFlowUnits text plus a parenthesised suffix, so the read-back copy stays a
      /// separate key from the settable parameter; StrTotalizerUnitsInputReg follows the same
      /// pattern.
      /// </summary>
      public const string StrFlowUnitsInputReg = "Единицы измерения расхода (регистр ввода)";
      public const string StrTotalizerUnitsInputReg = "Единицы измерения сумматора (регистр ввода)";
      /// <summary>
      /// Each of the four alarm captions begins with the text of StrEnumAlarmSignal, so
      /// StartsWith(StrEnumAlarmSignal) matches all of them.
      /// </summary>
      public const string StrErrorExceedingUpperSetpoint = "Аварийный сигнал превышения верхней уставки";
      public const string StrErrorExceedingLowerSetpoint = "Аварийный сигнал выхода за нижнюю уставку";
      public const string StrErrorUnfilledPipeline = "Аварийный сигнал незаполненного трубопровода";
      public const string StrErrorCoilBreakage = "Аварийный сигнал обрыва катушек";

      /// <summary>
      /// Most StrEnum captions repeat the matching parameter caption exactly, for example
      /// StrEnumProtocol equals StrProtocol and StrEnumSpeed equals StrDeviceSpeed. String
      /// comparison cannot tell such pairs apart, and using both as case labels in one switch is a
      /// compile error because they are the same constant.
      /// </summary>
      public const string StrEnumProtocol = "Выбор протокола обмена";
      public const string StrEnumSpeed = "Скорость передачи данных";
      public const string StrEnumDiameter = "Исполнение по условному диаметру";
      public const string StrEnumFlowDirection = "Направление потока";
      public const string StrEnumFlowUnits = "Единицы измерения расхода";
      public const string StrEnumDampingTime = "Время демпфирования";
      /// <summary>
      /// One caption covers several on/off switches (cutoff, flow, setpoint and alarm message)
      /// instead of a single parameter.
      /// </summary>
      public const string StrEnumEnablingCutoffOrFlowOrSetpointOrAlarmMess = "Включение отсечки или потока или уставки или авар. сообщения";
      public const string StrEnumTotalizerUnits = "Единицы измерения сумматора";
      public const string StrEnumFreqAndPulseOutput = "Выбор между частотным и импульсным выходом";
      public const string StrEnumPulseOutputUnits = "Единицы измерения импульсного выхода";
      public const string StrEnumFreqOfInitCurrentCoils = "Частота тока возбуждения катушек";
      public const string StrEnumInterferenceSuppressionTime = "Время подавления помехи";
      public const string StrEnumLoopCurrentMode = "Режим токового выхода";
      public const string StrEnumEnablingFlowLinearization = "Включение линеаризации расхода";
      public const string StrEnumDampingUnfilledPipeline = "Время демпфирования измерения незаполненного трубопровода";
      public const string StrEnumDurationOfUnstableFlow = "Продолжительность нестабильного потока";
      public const string StrEnumEnablingFactoryLogo = "Включение заставки производителя при включении";
      /// <summary>
      /// This has no parameter twin; it is the shared opening of the alarm captions, not a full
      /// caption.
      /// </summary>
      public const string StrEnumAlarmSignal = "Аварийный сигнал";  

      /// <summary>
      /// The static initializer builds this list from the constants above in the order written, so
      /// index 0 is the upper-setpoint alarm and index 3 is coil breakage. As a plain static field,
      /// the list can be replaced or edited at run time.
      /// </summary>
      public static List<string> Errors = new List<string>
      {
         StrErrorExceedingUpperSetpoint, // "Аварийный сигнал превышения верхней уставки"
         StrErrorExceedingLowerSetpoint, // "Аварийный сигнал выхода за нижнюю уставку"         
         StrErrorUnfilledPipeline, // "Аварийный сигнал незаполненного трубопровода"
         StrErrorCoilBreakage // "Аварийный сигнал обрыва катушек"
      };

      #endregion
    }
}
