/*
 * Holds the Russian display text for each entry of the M360 T1 register set as public constants,
 * grouped by kind. Measured input values come first, then configuration and calibration entries,
 * then labels for enumerated choices. Because these are const fields, their text is copied into
 * each assembly that uses them when that assembly is compiled. A changed label therefore appears
 * only after those dependents are rebuilt. Several constants share identical text, so display text
 * alone cannot tell which constant produced it.
 */
namespace ModbusSolution.CrosscuttingConcerns
{
    /// <summary>
    /// String names of modbus registers type T1.
    /// </summary>
    public static class ModbusNamesM360_T1
    {
        /// <summary>
        /// Constants suffixed InputReg name input registers, which Modbus defines as read-only.
        /// This group runs through StrErrorCodeInputRegInputReg.
        /// </summary>
        public const string StrMassFlowRateInputReg = "Массовый расход";
        public const string StrProcessDensityInputReg = "Плотность среды";
        public const string StrProcessTempInputReg = "Температура процесса";
        /// <summary>
        /// L and H entries come in pairs with the same base text and differ only in the final
        /// letter. The same pattern repeats for the volume totals and in the T10 table.
        /// </summary>
        public const string StrMassTotalLInputReg = "Суммарная масса L";
        public const string StrMassTotalHInputReg = "Суммарная масса H";
        public const string StrVolumeFlowRateInputReg = "Объемный расход";
        public const string StrVolumeTotalLInputReg = "Суммарный объем L";
        public const string StrVolumeTotalHInputReg = "Суммарный объем H";
        public const string StrGroupAMassRatioInputReg = "Массовое отношение группы A";
        public const string StrGroupAVolumeRatioInputReg = "Объемное отношение группы A";
        public const string StrRealTimeZeroPointInputReg = "Нулевая точка в реальном времени";
        public const string StrTubeFrequencyInputReg = "Частота колебаний трубки";
        public const string StrLeftDetectorCoilAmplitudeInputReg = "Амплитуда левой катушки детектора";
        public const string StrRightDetectorCoilAmplitudeInputReg = "Амплитуда правой катушки детектора";
        public const string StrTimeDifferenceInputReg = "Разница во времени";
        /// <summary>
        /// Its text equals StrErrorCode and StrEnumStrErrorCode, so all three show the same label.
        /// </summary>
        public const string StrErrorCodeInputRegInputReg = "Код ошибки";
        /// <summary>
        /// From here on, names drop the InputReg suffix. Nothing in this class marks which of the
        /// following entries the device accepts writes for.
        /// </summary>
        public const string StrResetTotal = "Сброс суммарного значения";
        /// <summary>
        /// The text differs by one vowel from StrZeroCalibration in the T10 table. The two tables'
        /// zero-calibration labels are therefore not equal strings.
        /// </summary>
        public const string StrZeroCalibration = "Калибровка нуля";
        public const string StrMassFlowCutoffRatio = "Соотношение для отсечки по значению массового расхода";
        public const string StrOriginalZeroPoint = "Исходная нулевая точка";
        public const string StrFlowDirection = "Направление потока";
        public const string StrInputDensityValue = "Введенное значение плотности";
        public const string StrProcessPressure = "Давление технологического процесса";
        public const string StrCurrentLoopOutputMode = "Режим выхода токового контура";
        /// <summary>
        /// Contains a dash before CH1, while StrCurrentLoopOutputCh2 has none, so the two channel
        /// labels differ in form as well as in channel.
        /// </summary>
        public const string StrCurrentLoopOutputCh1 = "Выход токового контура – CH1";
        /// <summary>
        /// The calibration names for the two outputs use different word orders:
        /// Ao1Calibration20mAValue versus Ao2CalibrationValue20mA. Search for both patterns when
        /// changing the 20 mA and 4 mA entries.
        /// </summary>
        public const string StrAo1Calibration20mAValue = "Значение калибровки 20 мА на аналоговом выходе 1";
        public const string StrAo1Calibration4mAValue = "Значение калибровки 4 мА на аналоговом выходе 1";
        public const string StrConfOfCurrentOutputCh1 = "Конфигурация токового выхода CH1";
        public const string StrMaxConfOfCurrentOutputCh1 = "Макс. конфигурация токового выхода CH1";
        public const string StrMinConfOfCurrentOutputCh1 = "Мин. конфигурация токового выхода CH1";
        public const string StrMaxOutputFrequency = "Макс. выходная частота";
        public const string StrConfOfFrequencyOutput = "Конфигурация частотного выхода";
        public const string StrMaxConfOfFrequencyOutput = "Макс. конфигурация частотного выхода";
        public const string StrMinConfOfFrequencyOutput = "Мин. конфигурация частотного выхода";
        /// <summary>
        /// This text differs from StrConverterSn in the T10 table. StrSensorSn below has the same
        /// text in both tables.
        /// </summary>
        public const string StrConverterSn = "Серийный номер преобразователя";
        public const string StrSensorSn = "Серийный номер ПП";
        public const string StrMaxMassFlow = "Макс. массовый расход";
        public const string StrFlowCalibrationFactor = "Коэффициент калибровки расхода";
        public const string StrTempCompFactorForFlow = "Коэффициент температурной компенсации расхода";
        public const string StrDensityFactorK2 = "Коэффициент плотности K2";
        public const string StrRefTempOfFlowCalibration = "Опорная температура калибровки расхода";
        public const string StrInternalFilterDuration = "Длительность внутреннего фильтра";
        public const string StrAo2CalibrationValue20mA = "Значение калибровки 20 мА на аналоговом выходе 2";
        public const string StrAo2Calibration4mAValue = "Значение калибровки 4 мА на аналоговом выходе 2";
        public const string StrConfOfCurrentOutputCh2 = "Конфигурация токового выхода CH2";
        public const string StrMaxConfOfCurrentOutputCh2 = "Макс. конфигурация токового выхода CH2";
        public const string StrMinConfOfCurrentOutputCh2 = "Мин. конфигурация токового выхода CH2";
        /// <summary>
        /// Same text as StrDeviceModel in this table and as StrDeviceModel in the T10 table.
        /// </summary>
        public const string StrConverterModel = "Модель преобразователя";
        /// <summary>
        /// These six unit labels are repeated word for word in the StrEnum group below, for example
        /// as StrEnumMasFlowUnit. A text change must be made in both places for the two labels to
        /// stay equal.
        /// </summary>
        public const string StrMassFlowUnit = "Единицы измерения массового расхода";
        public const string StrMassTotalUnit = "Единицы измерения суммарной массы";
        public const string StrVolumeFlowUnit = "Единицы измерения объемного расхода";
        public const string StrVolumeTotalUnit = "Единицы измерения суммарного объема";
        public const string StrProcessTemperatureUnit = "Единицы измерения температуры процесса";
        public const string StrProcessDensityUnit = "Единицы измерения плотности технологической среды";
        public const string StrDoubleComponentCalculation = "Двухкомпонентный расчет";
        /// <summary>
        /// Temperature points 1 to 5 share their numbers with the component A and B density entries
        /// that follow. That gives three five-entry series, matched by number in the names only.
        /// </summary>
        public const string StrDoubleComponentCalcTempPt1 = "Точка температуры двухкомпонентного расчета 1";
        public const string StrDoubleComponentCalcTempPt2 = "Точка температуры двухкомпонентного расчета 2";
        public const string StrDoubleComponentCalcTempPt3 = "Точка температуры двухкомпонентного расчета 3";
        public const string StrDoubleComponentCalcTempPt4 = "Точка температуры двухкомпонентного расчета 4";
        public const string StrDoubleComponentCalcTempPt5 = "Точка температуры двухкомпонентного расчета 5";
        public const string StrComponentATempPt1Density = "Плотность компонента A в точке температуры 1";
        public const string StrComponentATempPt2Density = "Плотность компонента A в точке температуры 2";
        public const string StrComponentATempPt3Density = "Плотность компонента A в точке температуры 3";
        public const string StrComponentATempPt4Density = "Плотность компонента A в точке температуры 4";
        public const string StrComponentATempPt5Density = "Плотность компонента A в точке температуры 5";
        public const string StrComponentBTempPt1Density = "Плотность компонента B в точке температуры 1";
        public const string StrComponentBTempPt2Density = "Плотность компонента B в точке температуры 2";
        public const string StrComponentBTempPt3Density = "Плотность компонента B в точке температуры 3";
        public const string StrComponentBTempPt4Density = "Плотность компонента B в точке температуры 4";
        public const string StrComponentBTempPt5Density = "Плотность компонента B в точке температуры 5";
        /// <summary>
        /// The second constant with this same text, after StrErrorCodeInputRegInputReg and before
        /// StrEnumStrErrorCode.
        /// </summary>
        public const string StrErrorCode = "Код ошибки";
        /// <summary>
        /// Density factor constants are spread across the class. K2 is above, K21 is here, and K1,
        /// K3, K18, K19 and K20 come further down, so a search by prefix finds them all.
        /// </summary>
        public const string StrDensityFactorK21 = "Коэффициент плотности K21";
        /// <summary>
        /// Label text only. No password value is held in this class.
        /// </summary>
        public const string StrCommPassword = "Пароль для передачи данных";
        public const string StrCommPasswordReset = "Сброс пароля для передачи данных";
        public const string StrSoftwareVersion = "Версия ПО";
        public const string StrDisplayUpdateTime = "Время обновления дисплея";
        public const string StrDecimalDigits = "Десятичные знаки";
        public const string StrVolumeFlowCutoffRatio = "Соотношение для отсечки по значению объемного расхода";
        public const string StrDensityCutoffValue = "Соотношение для отсечки по значению плотности";
        public const string StrLanguageOption = "Выбор языка";
        public const string StrMinMassFlow = "Мин. массовый расход";
        public const string StrMassFlowRangeUnit = "Единицы измерения диапазона массового расхода";
        public const string StrMaxVolumeFlow = "Макс. объемный расход";
        public const string StrMinVolumeFlow = "Мин. объемный расход";
        public const string StrVolumeFlowRangeUnit = "Единицы измерения диапазона объемного расхода";
        public const string StrMaxDensity = "Макс. плотность";
        public const string StrMinDensity = "Мин. плотность";
        public const string StrDensityRangeUnit = "Единицы измерения диапазона плотности";
        public const string StrMaxTemperature = "Макс. температура";
        public const string StrMinTemperature = "Мин. температура";
        public const string StrTemperatureRangeUnit = "Единицы измерения диапазона температуры";
        public const string StrConfOfCurrentOutputUnitCh1 = "Конфигурация единицы измерения токового выхода CH1";
        public const string StrConfOfCurrentOutputUnitCh2 = "Конфигурация единицы измерения токового выхода CH2";
        public const string StrConfOfFrequencyOutputUnit = "Конфигурация единицы измерения частотного выхода";
        public const string StrVibrationFreqOfEmptyFlowTube = "Частоты вибрации пустой расходомерной трубки";
        public const string StrDensityCalibrationTemp = "Температура калибровки плотности";
        /// <summary>
        /// Continues the density factor series begun with K2 and K21 above.
        /// </summary>
        public const string StrDensityFactorK1 = "Коэффициент плотности K1";
        public const string StrDensityFactorK3 = "Коэффициент плотности K3";
        public const string StrDensityFactorK18 = "Коэффициент плотности K18";
        public const string StrDensityFactorK19 = "Коэффициент плотности K19";
        public const string StrDensityFactorK20 = "Коэффициент плотности K20";
        /// <summary>
        /// Pressure coefficients P1 to P3 and temperature coefficients T1 and T2 each form a short
        /// numbered series.
        /// </summary>
        public const string StrPressureCompCoeffP1 = "Коэффициент компенсации давления P1";
        public const string StrPressureCompCoeffP2 = "Коэффициент компенсации давления P2";
        public const string StrPressureCompCoeffP3 = "Коэффициент компенсации давления P3";
        public const string StrCalibratedTempCoeffT1 = "Калиброванный температурный коэффициент T1";
        public const string StrCalibratedTempCoeffT2 = "Калиброванный температурный коэффициент T2";
        /// <summary>
        /// Correction-point ratios 1 to 5 come before coefficients 1 to 5. The two series are
        /// matched by number only in their names.
        /// </summary>
        public const string StrCorrectionPoint1Ratio = "Отношение в точке коррекции 1";
        public const string StrCorrectionPoint2Ratio = "Отношение в точке коррекции 2";
        public const string StrCorrectionPoint3Ratio = "Отношение в точке коррекции 3";
        public const string StrCorrectionPoint4Ratio = "Отношение в точке коррекции 4";
        public const string StrCorrectionPoint5Ratio = "Отношение в точке коррекции 5";
        public const string StrCorrectionPoint1Coeff = "Коэффициент точки коррекции 1";
        public const string StrCorrectionPoint2Coeff = "Коэффициент точки коррекции 2";
        public const string StrCorrectionPoint3Coeff = "Коэффициент точки коррекции 3";
        public const string StrCorrectionPoint4Coeff = "Коэффициент точки коррекции 4";
        public const string StrCorrectionPoint5Coeff = "Коэффициент точки коррекции 5";
        /// <summary>
        /// Same wording as StrCurrentLoopOutputCh1 but without its dash. StrCurrentLoopOutput on
        /// the next line drops the channel entirely.
        /// </summary>
        public const string StrCurrentLoopOutputCh2 = "Выход токового контура CH2";
        public const string StrCurrentLoopOutput = "Выход токового контура";
        /// <summary>
        /// These nine constants use their own names as display text, written in Latin letters,
        /// unlike the Russian labels around them.
        /// </summary>
        public const string StrGrd1 = "Grd1";
        public const string StrGrd1C = "Grd1C";
        public const string StrGrd2 = "Grd2";
        public const string StrGrd2C = "Grd2C";
        public const string StrCoT = "CoT";
        public const string StrCoS = "CoS";
        public const string StrDoS = "DoS";
        public const string StrAth = "ATH";
        public const string StrDoF = "DoF";
        /// <summary>
        /// The only HART entry in this table. Its text differs from StrHartAddress in the T10
        /// table.
        /// </summary>
        public const string StrHartPollingAddr = "Адрес опроса HART";
        /// <summary>
        /// Same text as StrConverterModel above.
        /// </summary>
        public const string StrDeviceModel = "Модель преобразователя";
        /// <summary>
        /// Start of the StrEnum group. Most entries repeat an earlier label exactly; for example,
        /// StrEnumStrFlowDirection equals StrFlowDirection.
        /// </summary>
        public const string StrEnumStrFlowDirection = "Направление потока";
        /// <summary>
        /// Unlike most of its group, this text is not a copy of StrCurrentLoopOutputMode above. It
        /// reads as its own, shorter label.
        /// </summary>
        public const string StrEnumLoopCurrentMode = "Режим токового выхода";
        /// <summary>
        /// No channel suffix here, unlike the CH1 and CH2 configuration labels above. The same
        /// holds for the frequency output label on the next line.
        /// </summary>
        public const string StrEnumConfOfCurrentOutput = "Конфигурация токового выхода";
        public const string StrEnumConfOfFrequencyOutput = "Конфигурация частотного выхода";
        public const string StrEnumMasFlowUnit = "Единицы измерения массового расхода";
        public const string StrEnumMassTotalUnit = "Единицы измерения суммарной массы";
        public const string StrEnumVolumeFlowUnit = "Единицы измерения объемного расхода";
        public const string StrEnumVolumeTotalUnit = "Единицы измерения суммарного объема";
        public const string StrEnumProcessTemperatureUnit = "Единицы измерения температуры процесса";
        public const string StrEnumProcessDensityUnit = "Единицы измерения плотности технологической среды";
        public const string StrEnumStrErrorCode = "Код ошибки";
        public const string StrEnumLanguageOption = "Выбор языка";
        /// <summary>
        /// The four range-unit labels repeat the text of StrMassFlowRangeUnit through
        /// StrTemperatureRangeUnit above.
        /// </summary>
        public const string StrEnumMassFlowRangeUnit = "Единицы измерения диапазона массового расхода";
        public const string StrEnumVolumeFlowRangeUnit = "Единицы измерения диапазона объемного расхода";
        public const string StrEnumDensityRangeUnit = "Единицы измерения диапазона плотности";
        public const string StrEnumTemperatureRangeUnit = "Единицы измерения диапазона температуры";
        /// <summary>
        /// Ends the table. Its text equals StrCurrentLoopOutput, not either channel-specific output
        /// label.
        /// </summary>
        public const string StrEnumCurrentLoopOutput = "Выход токового контура";
    }
}
