/*
 * Holds the Russian display text for the M360 T10 register set as public constants. Measured input
 * values come first, then commands, configuration, calibration, measured extremes and
 * identification entries, then labels for enumerated choices. As const fields, their text is
 * compiled into each assembly that uses them, so edits take effect only after those dependents are
 * rebuilt. Many names match the T1 table, but the texts sometimes differ. Labels therefore cannot
 * be matched across the two register types by string equality alone.
 */
namespace ModbusSolution.CrosscuttingConcerns
{
    /// <summary>
    /// String names of modbus registers type T10.
    /// </summary>
    public static class ModbusNamesM360_T10
    {
        /// <summary>
        /// The input register group runs through StrRightDetectorCoilAmplitudeInputReg. Unlike T1,
        /// this table has no error code entry at all.
        /// </summary>
        public const string StrMassFlowRateInputReg = "Массовый расход";
        public const string StrDensityInputReg = "Плотность";
        /// <summary>
        /// Tube and secondary temperatures are labeled separately here, where T1 has a single
        /// process temperature input.
        /// </summary>
        public const string StrTubeTemperatureInputReg = "Температура трубки";
        public const string StrSecondaryTemperatureInputReg = "Второстепенная температура";
        /// <summary>
        /// These L and H pairs use exactly the same text as in T1.
        /// </summary>
        public const string StrMassTotalLInputReg = "Суммарная масса L";
        public const string StrMassTotalHInputReg = "Суммарная масса H";
        public const string StrVolumeFlowRateInputReg = "Объемный расход";
        public const string StrVolumeTotalLInputReg = "Суммарный объем L";
        public const string StrVolumeTotalHInputReg = "Суммарный объем H";
        public const string StrSensorInternalVelocityInputReg = "Внутренняя скорость ПП";
        public const string StrSensorInternalReynoldsNumberInputReg = "Число Рейнольдса ПП";
        public const string StrConcentration1MassInputReg = "Концентрация 1 (по массе)";
        public const string StrConcentration2VolumeInputReg = "Концентрация 2 (по объему)";
        public const string StrPowerOnDurationInputReg = "Продолжительность включения";
        public const string StrLiveZeroPointInputReg = "Динамический ноль";
        public const string StrDriveFrequencyInputReg = "Задающая частота";
        public const string StrDrivingAmplitudeInputReg = "Амплитуда возбуждения";
        public const string StrLeftDetectorCoilAmplitudeInputReg = "Амплитуда левой катушки детектора";
        public const string StrRightDetectorCoilAmplitudeInputReg = "Амплитуда правой катушки детектора";
        /// <summary>
        /// Non-input entries start here. The text of StrResetTotal matches T1.
        /// </summary>
        public const string StrResetTotal = "Сброс суммарного значения";
        /// <summary>
        /// Differs by one vowel from StrZeroCalibration in T1, so the two labels are not equal
        /// strings.
        /// </summary>
        public const string StrZeroCalibration = "Калибровка ноля";
        public const string StrDensityCalibration = "Калибровка плотности";
        public const string StrDensityCalibrationReferenceValue = "Опорное значение калибровки плотности";
        /// <summary>
        /// StrInputPassword and StrUserPassword further down are separate constants with different
        /// text.
        /// </summary>
        public const string StrInputPassword = "Ввод пароля";
        /// <summary>
        /// The two restore entries pair with StrZeroCalibration and StrDensityCalibration above.
        /// </summary>
        public const string StrRestoreFactoryZero = "Восстановление заводского ноля";
        public const string StrRestoreFactoryDensityCalibration = "Восстановление заводской калибровки плотности";
        public const string StrFlowDirection = "Направление потока";
        public const string StrLowFlowCutoff = "Отсечка по низкому расходу";
        public const string StrZeroPoint = "Ноль";
        public const string StrZeroCalibrationDuration = "Продолжительность калибровки ноля";
        public const string StrTotalizerMode = "Режим сумматора";
        /// <summary>
        /// Correction entries come as factor-then-offset pairs, first for flow, then for density.
        /// </summary>
        public const string StrFlowCorrectionFactor = "Поправочный коэффициент для расхода";
        public const string StrFlowCorrectionOffset = "Поправочное смещение для расхода";
        public const string StrDensityCorrectionFactor = "Поправочный коэффициент для плотности";
        public const string StrDensityCorrectionOffset = "Поправочное смещение для плотности";
        /// <summary>
        /// The four fixed-value entries after this one name the same quantities as the first four
        /// input registers: mass flow, density, tube temperature and volume flow.
        /// </summary>
        public const string StrFixedProcessVariable = "Фиксированный технологический параметр";
        public const string StrFixedMassFlowRateValue = "Фиксированное значение массового расхода";
        public const string StrFixedDensityValue = "Фиксированное значение плотности";
        public const string StrFixedTubeTemperatureValue = "Фиксированное значение температуры трубки";
        public const string StrFixedVolumeFlowRateValue = "Фиксированное значение объемного расхода";
        /// <summary>
        /// External input entries come as value-then-correction pairs: case temperature, process
        /// pressure, sound speed, process temperature and viscosity.
        /// </summary>
        public const string StrExternalInputCaseTemperature = "Внешняя введенная температура корпуса";
        public const string StrExternalInputCaseTemperatureCorrection = "Поправка на внешнюю введенную температура корпуса";
        public const string StrExternalInputProcessPressure = "Внешнее введенное давление технологического процесса";
        public const string StrExternalInputProcessPressureCorrection = "Поправка на внешнее введенное давление технологического процесса";
        public const string StrExternalInputSoundSpeed = "Внешняя введенная скорость звука";
        public const string StrExternalInputSoundSpeedCorrection = "Поправка на внешнюю введенную скорость звука";
        public const string StrExternalInputProcessTemperature = "Внешняя введенная температура технологического процесса";
        public const string StrExternalInputProcessTemperatureCorrection = "Поправка на внешнюю введенную температуру технологического процесса";
        public const string StrExternalInputProcessViscosity = "Внешняя введенная вязкость технологической среды";
        public const string StrExternalInputProcessViscosityCorrection = "Поправка на внешнюю введенную вязкость технологической среды";
        public const string StrConcentrationMeasurementMode = "Режим измерения концентрации";
        /// <summary>
        /// Address, baud rate, parity and format labels for the first Modbus link. A second set
        /// with 2 in both names and text follows near the end.
        /// </summary>
        public const string StrModbusAddress = "Адрес Modbus";
        public const string StrModbusBaudRate = "Скорость передачи данных по Modbus";
        public const string StrModbusParity = "Контроль четности Modbus";
        public const string StrModbusFormat = "Формат порядка байт Modbus";
        /// <summary>
        /// Current output block: fixed switch and fixed value, calibrated values at 20 mA and 4 mA,
        /// measured variable with its max and min, then mode.
        /// </summary>
        public const string StrCurrentOutputFixed = "Фиксированный токовый выход";
        public const string StrCurrentOutputFixedValue = "Фиксированное значение токового выхода";
        public const string StrCurrentOutputCalibratedValueAt20mA = "Калиброванное значение токового выхода при 20 мА";
        public const string StrCurrentOutputCalibratedValueAt4mA = "Калиброванное значение токового выхода при 4 мА";
        public const string StrCurrentOutputMeasuredVariable = "Измеряемый параметр токового выхода";
        public const string StrCurrentOutputMaxMeasuredVariable = "Макс. значение измеряемого параметра токового выхода";
        public const string StrCurrentOutputMinMeasuredVariable = "Мин. значение измеряемого параметра токового выхода";
        public const string StrCurrentOutputMode = "Режим токового выхода";
        /// <summary>
        /// The frequency output block mirrors the current output entries: max frequency, fixed
        /// switch and value, then measured variable with max and min.
        /// </summary>
        public const string StrFrequencyOutputMaxFrequency = "Макс. частота частотного выхода";
        public const string StrFrequencyOutputFixed = "Фиксированный частотный выход";
        public const string StrFrequencyOutputFixedValue = "Фиксированное значение частотного выхода";
        public const string StrFrequencyOutputMeasuredVariable = "Измеряемый параметр частотного выхода";
        public const string StrFrequencyOutputMaxMeasuredVariable = "Макс. значение измеряемого параметра частотного выхода";
        public const string StrFrequencyOutputMinMeasuredVariable = "Мин. значение измеряемого параметра частотного выхода";
        /// <summary>
        /// Pulse settings: output kind, value per pulse, polarity and width.
        /// </summary>
        public const string StrFrequencyOrPulseOutput = "Частотный или импульсный выход";
        public const string StrValuePerPulse = "Значение на импульс";
        public const string StrFrequencyOrPulsePolarity = "Полярность частоты или импульса";
        public const string StrPulseWidth = "Ширина импульса";
        /// <summary>
        /// The text differs from StrHartPollingAddr in T1.
        /// </summary>
        public const string StrHartAddress = "Адрес HART";
        public const string StrUserPassword = "Пароль пользователя";
        public const string StrSoftwareVersion = "Версия ПО";
        public const string StrHardwareVersion = "Версия аппаратного обеспечения";
        public const string StrTotalOperationTime = "Общее время работы";
        /// <summary>
        /// The measured-extreme labels come as Max-then-Min pairs for ten quantities, ending with
        /// PCB temperature.
        /// </summary>
        public const string StrMaxMeasuredMassFlowRate = "Макс. измеренный массовый расход";
        public const string StrMinMeasuredMassFlowRate = "Мин. измеренный массовый расход";
        public const string StrMaxMeasuredDensity = "Макс. измеренная плотность";
        public const string StrMinMeasuredDensity = "Мин. измеренная плотность";
        public const string StrMaxMeasuredTubeTemperature = "Макс. измеренная температура трубки";
        public const string StrMinMeasuredTubeTemperature = "Мин. измеренная температура трубки";
        public const string StrMaxMeasuredSecondaryTemperature = "Макс. измеренная второстепенная температура";
        public const string StrMinMeasuredSecondaryTemperature = "Мин. измеренная второстепенная температура";
        public const string StrMaxMeasuredDriveAmplitude = "Макс. измеренная амплитуда возбуждения";
        public const string StrMinMeasuredDriveAmplitude = "Мин. измеренная амплитуда возбуждения";
        public const string StrMaxMeasuredDetectorAmplitudeA = "Макс. измеренная амплитуда детектора A";
        public const string StrMinMeasuredDetectorAmplitudeA = "Мин. измеренная амплитуда детектора A";
        public const string StrMaxMeasuredDetectorAmplitudeB = "Макс. измеренная амплитуда детектора B";
        public const string StrMinMeasuredDetectorAmplitudeB = "Мин. измеренная амплитуда детектора B";
        public const string StrMaxMeasuredDriveVoltageAmplitude = "Макс. измеренная амплитуда напряжения возбуждения";
        public const string StrMinMeasuredDriveVoltageAmplitude = "Мин. измеренная амплитуда напряжения возбуждения";
        public const string StrMaxMeasuredDriveCurrentAmplitude = "Макс. измеренная амплитуда тока возбуждения";
        public const string StrMinMeasuredDriveCurrentAmplitude = "Мин. измеренная амплитуда тока возбуждения";
        public const string StrMaxMeasuredPcbTemperature = "Макс. измеренная температура печатной платы";
        public const string StrMinMeasuredPcbTemperature = "Мин. измеренная температура печатной платы";
        /// <summary>
        /// This StrConverterSn text differs from T1's StrConverterSn, while StrSensorSn matches it.
        /// </summary>
        public const string StrConverterSn = "Серийный номер ЭП";
        public const string StrSensorSn = "Серийный номер ПП";
        /// <summary>
        /// Label text only. No date value is held in this class.
        /// </summary>
        public const string StrCalibrationDate = "Дата калибровки";
        public const string StrProductionDate = "Дата изготовления";
        public const string StrSensorTypeId = "Идентификатор типа ПП";
        /// <summary>
        /// Density calibration entries come as point 1 and point 2 pairs, for compensation value,
        /// then frequency, then reference density.
        /// </summary>
        public const string StrDensityCalibrationPoint1CompensationValue = "Значение компенсации точки калибровки плотности 1";
        public const string StrDensityCalibrationPoint2CompensationValue = "Значение компенсации точки калибровки плотности 2";
        public const string StrDensityCalibrationPoint1Frequency = "Частота точки калибровки плотности 1";
        public const string StrDensityCalibrationPoint2Frequency = "Частота точки калибровки плотности 2";
        public const string StrDensityCalibrationPoint1ReferenceDensity = "Точки калибровки плотности 1";
        public const string StrDensityCalibrationPoint2ReferenceDensity = "Точки калибровки плотности 2";
        public const string StrMaxFlowRate = "Максимальный расход";
        public const string StrNominalFlowRate = "Номинальный расход";
        public const string StrZeroCalibrationTemperature = "Температура калибровки ноля";
        public const string StrZeroCalibrationDensity = "Плотность калибровки ноля";
        /// <summary>
        /// Same text as StrDeviceModel and StrConverterModel in T1.
        /// </summary>
        public const string StrDeviceModel = "Модель преобразователя";
        /// <summary>
        /// The Modbus 2 entries mirror the four Modbus entries above. Note that this name spells
        /// Baudrate with a lowercase r, unlike StrModbusBaudRate, which matters when searching.
        /// </summary>
        public const string StrModbus2Address = "Адрес Modbus 2";
        public const string StrModbus2Baudrate = "Скорость передачи данных по Modbus 2";
        public const string StrModbus2Parity = "Контроль четности Modbus 2";
        public const string StrModbus2Format = "Формат порядка байт Modbus 2";
        /// <summary>
        /// Same text as StrMassFlowUnit and StrVolumeFlowUnit in T1.
        /// </summary>
        public const string StrMassFlowUnit = "Единицы измерения массового расхода";
        public const string StrVolumeFlowUnit = "Единицы измерения объемного расхода";
        /// <summary>
        /// Start of the StrEnum group. Most entries repeat an earlier label exactly; for example,
        /// StrEnumDensityCalibration equals StrDensityCalibration.
        /// </summary>
        public const string StrEnumDensityCalibration = "Калибровка плотности";
        public const string StrEnumFlowDirection = "Направление потока";
        public const string StrEnumTotalizerMode = "Режим сумматора";
        public const string StrEnumFixedProcessVariable = "Фиксированный технологический параметр";
        /// <summary>
        /// The only entry in this group whose text matches no constant above.
        /// </summary>
        public const string StrEnumEnableOrDisableParams = "Включение или выключение параметра";
        public const string StrEnumConcentrationMeasurementMode = "Режим измерения концентрации";
        /// <summary>
        /// These three labels repeat the first Modbus link's text, not the Modbus 2 text.
        /// </summary>
        public const string StrEnumModbusBaudRate = "Скорость передачи данных по Modbus";
        public const string StrEnumModbusParity = "Контроль четности Modbus";
        public const string StrEnumModbusFormat = "Формат порядка байт Modbus";
        public const string StrEnumCurrentOutputMode = "Режим токового выхода";
        public const string StrEnumCurrentOutputMeasuredVariable = "Измеряемый параметр токового выхода";
        public const string StrEnumFrequencyOutputMeasuredVariable = "Измеряемый параметр частотного выхода";
        public const string StrEnumFrequencyOrPulseOutput = "Частотный или импульсный выход";
        public const string StrEnumFrequencyOrPulsePolarity = "Полярность частоты или импульса";
        /// <summary>
        /// Ends the table. This name is spelled with Mass, while the matching T1 constant is
        /// StrEnumMasFlowUnit.
        /// </summary>
        public const string StrEnumMassFlowUnit = "Единицы измерения массового расхода";
        public const string StrEnumVolumeFlowUnit = "Единицы измерения объемного расхода";
    }
}
