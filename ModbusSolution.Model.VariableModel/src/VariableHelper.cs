/*
 * Turns a device's register image or response payload into typed values and back, and packs
 * sub-register fields into outgoing frames. FindVariableValue and FindFactoryVariableValue cut a
 * variable's bytes out of a buffer. When CountOfRegisters has a fractional part, they call
 * getPartiallyByteValue or factoryGetPartiallyByteValue to pull out a byte, nibble or single bit.
 * BytesToValue reverses the byte order for variables whose IsFactoryVariable is false, then
 * interprets the bytes by TypeInfo and Factor; ValueToBytes runs the same steps backwards, so the
 * byte orders cancel on a round trip. The write* helpers number bytes, nibbles and bits the same
 * way the partial-byte readers do, so ValueOffSet names the same field in both directions. Nothing
 * is stored between calls, but BytesToValue and the write* methods change arrays the caller passes
 * in.
 */
#region Using Directives
using System;
using ModbusSolution.CrosscuttingConcerns.Enums;
using System.Diagnostics.Contracts;
using System.Collections.Generic;
using System.Globalization;
using ModbusSolution.CrosscuttingConcerns;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
#endregion

namespace ModbusSolution.Model.VariableModel
{
    /// <summary>
    /// Static helpers with no fields; results depend only on the arguments, but BytesToValue
    /// reverses its input array and the write* methods modify the frame they are given, so callers
    /// share those arrays with this class.
    /// </summary>
    public static class VariableHelper
    {
        #region Public Methods
        /// <summary>
        /// Метод поиска регистра для эмулятора
        /// </summary>
        /// <param name="variableValues">Регистры, заполненные по переменным</param>
        /// <param name="variable">Переменная, для которой необходимо получить значение регистра</param>
        /// <returns>Байты значения переменной</returns>
        public static byte[] FindVariableValue(Variable variable, byte[] variableValues)
        {
            // Code Contracts preconditions; they run before any try block, so their exceptions
            // reach the caller as they are and are not turned into ModelException.
            Contract.Requires<ArgumentNullException>(variableValues != null, "variableValues shouldn't be null");
            Contract.Requires<ArgumentNullException>(variable != null, "variable shouldn't be null");
            // The buffer is indexed from byte RegisterAddressProperty*2, two bytes per register;
            // this requires (address − 1 + ceil(count))*2 to be below the buffer length, e.g.
            // address 3 and count 2 give 8, so at least 9 bytes.
            Contract.Requires<ArgumentException>((variable.RegisterAddressProperty - 1 + Math.Ceiling(variable.CountOfRegisters)) * 2 < variableValues.Length, "(RegisterAddress + CountOfRegisters) out of range variableValues []");
            // Only the fractions .5, .25 and .1 (or none) are accepted, because
            // getPartiallyByteValue multiplies the fraction by 100 to get the selector 50, 25 or
            // 10, meaning a byte, a nibble or a single bit.
            Contract.Requires<ArgumentException>(variable.CountOfRegisters % 1 == 0.5f || variable.CountOfRegisters % 1 == 0.25f || variable.CountOfRegisters % 1 == 0.1f || variable.CountOfRegisters % 1 == 0, "variable.CountOfRegisters % 1 must be 0.5, 0.25, 0.1 or 0");
            byte[] returnVal;
            // Whole registers: count*2 bytes are copied unchanged, e.g. address 3 and count 2 copy
            // variableValues[6..9] into a 4-byte result.
            if (variable.CountOfRegisters % 1 == 0)
            {
                int size = (int) (variable.CountOfRegisters*2);
                returnVal = new byte[size];
                for (byte i = 0; i < size; i++)
                {
                    // Two bytes per register, counted from the start of the whole register image
                    // rather than from the variable.
                    returnVal[i] = variableValues[variable.RegisterAddressProperty*2 + i];
                }
            }
            else
            {
                // Whole registers plus a partial one: the result is floor(count)*2 + 2 bytes with
                // a zero first byte, e.g. count 1.5 gives 4 bytes.
                if (variable.CountOfRegisters >= 1)
                {
                    int size = (int) (Math.Floor(variable.CountOfRegisters)*2 + 2);
                    returnVal = new byte[size];
                    // Byte 0 stays zero and the copy starts at slot 1, one position to the right
                    // of the wire order; for count 1.5 at address 2, slots 1..3 receive
                    // variableValues[4..6].
                    returnVal[0] = 0;
                    for (byte i = 1; i < size; i++)
                    {
                        returnVal[i] = variableValues[variable.RegisterAddressProperty*2 + i - 1];
                    }
                    // The last slot, already filled by the loop, is replaced with the extracted
                    // partial field; for count 1.5 at address 2 that is variableValues[6] itself,
                    // and for 1.25 only its low nibble.
                    returnVal[size - 1] = getPartiallyByteValue(variable, variableValues);
                }
                else
                {
                    // Less than one register: a single byte holding the selected half, nibble or
                    // bit, right-aligned so a bit is 0 or 1.
                    returnVal = new byte[1];
                    returnVal[0] = getPartiallyByteValue(variable, variableValues);
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Метод получения значения переменной из данных ответа
        /// </summary>
        /// <param name="responseData">Байты данных ответа</param>
        /// <param name="variable">Переменная, для которой необходимо получить значение регистра</param>
        /// <returns>Байты значения переменной</returns>
        public static byte[] FindFactoryVariableValue(Variable variable, byte[] responseData)
        {
            // Same slicing as FindVariableValue, but responseData already begins at the variable's
            // first byte, so indexing starts at 0 and RegisterAddressProperty is not read; with no
            // length precondition, a payload that is too short ends in IndexOutOfRangeException.
            Contract.Requires<ArgumentNullException>(responseData != null, "variableValues shouldn't be null");
            Contract.Requires<ArgumentNullException>(variable != null, "variable shouldn't be null");
            Contract.Requires<ArgumentException>(variable.CountOfRegisters % 1 == 0.5f || variable.CountOfRegisters % 1 == 0.25f || variable.CountOfRegisters % 1 == 0.1f || variable.CountOfRegisters % 1 == 0, "variable.CountOfRegisters % 1 must be 0.5, 0.25, 0.1 or 0");
            byte[] returnVal;
            if (variable.CountOfRegisters % 1 == 0)
            {
                // Whole registers: the first count*2 bytes, e.g. count 2 copies
                // responseData[0..3].
                int size = (int) (variable.CountOfRegisters * 2);
                returnVal = new byte[size];
                for (byte i = 0; i < size; i++)
                {
                    returnVal[i] = responseData[i];
                }
            }
            else
            {
                if (variable.CountOfRegisters >= 1)
                {
                    // Partial field after whole registers: a zero byte, then
                    // responseData[0..size−2]; the last slot is then replaced by
                    // factoryGetPartiallyByteValue, which for counts of one or more reads the
                    // byte after the whole registers. E.g. count 1.5 copies responseData[0..2]
                    // into slots 1..3, then overwrites slot 3 with the field from responseData[2].
                    int size = (int) (Math.Floor(variable.CountOfRegisters)*2 + 2);
                    returnVal = new byte[size];
                    returnVal[0] = 0;
                    for (byte i = 1; i < size; i++)
                    {
                        returnVal[i] = responseData[i - 1];
                    }
                    returnVal[size - 1] = factoryGetPartiallyByteValue(variable, responseData);
                }
                else
                {
                    // Sub-register variable: one byte taken from responseData[0] or [1], chosen by
                    // ValueOffSet.
                    returnVal = new byte[1];
                    returnVal[0] = factoryGetPartiallyByteValue(variable, responseData);
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Метод для конвертации байтов в объект заданного типа
        /// </summary>
        /// <param name="value">Байты для конвертации</param>
        /// <param name="variable">Переменная для получения параметров конвертации</param>
        /// <param name="floatFormat">Формат чисел с плавающей запятой</param>
        /// <returns>Объект заданного типа (Object)</returns>
        public static object BytesToValue(byte[] value, Variable variable, string floatFormat)
        {
            #region Preconditions

            // floatFormat is checked for every type, so callers converting integers or strings
            // must still pass one of the four orderings.
            Contract.Requires<ArgumentException>(
                floatFormat == "0,1,2,3" || floatFormat == "2,3,0,1" ||
                floatFormat == "1,0,3,2" || floatFormat == "3,2,1,0", "Invalid float format");

            Contract.Requires<ArgumentNullException>(value != null, "value shouldn't be null");
            Contract.Requires<ArgumentNullException>(variable != null, "variable shouldn't be null");

            #endregion

            // Only ArgumentException is caught and rethrown as ModelException. FormatException
            // from float.Parse or short.Parse, OverflowException from the Convert calls and
            // IndexOutOfRangeException from a short array all pass through unchanged.
            try
            {
                // BitConverter reads in host order, which is little-endian on the usual .NET
                // Framework hosts, so for these variables the array is reversed to read a
                // big-endian register pair as one number. E.g. bytes 01 02 become 02 01, and
                // ToUInt16 gives 258. Variables with IsFactoryVariable set, and the
                // nominal-diameter type, are read in the order given.
                if (!variable.IsFactoryVariable)
                {
                    if (variable.TypeInfo != ModbusType.UShortToFloatBasedOnNomDiameter)
                    {
                        // Array.Reverse works in place, so the caller's array stays reversed after
                        // this call; converting the same array twice flips it back.
                        Array.Reverse(value); //Разворачиваем порядок байт
                    }
                }

                // Factor is parsed with the en-US culture in every branch, so it must use '.' as
                // its decimal point whatever the machine's locale.
                switch (variable.TypeInfo)
                {
                    case ModbusType.Enum:
                        {
                            // Enum of half a register or less: one byte times Factor, rounded to a
                            // byte by Convert.ToByte; products above 255 raise OverflowException.
                            if (variable.CountOfRegisters <= 0.5)
                            {
                                return Convert.ToByte(value[0]*float.Parse(variable.Factor,
                                    new CultureInfo("en-US", false)));
                            }
                            else
                                if (variable.CountOfRegisters == 1)
                                {
                                    // One register: the 16-bit value times Factor, rounded back to
                                    // UInt16.
                                    return Convert.ToUInt16(BitConverter.ToUInt16(value, 0)*
                                                            float.Parse(variable.Factor,
                                                                new CultureInfo("en-US", false)));
                                }
                                else
                                    if (variable.CountOfRegisters == 2)
                                    {
                                        // Two registers: Factor itself is first rounded to a whole
                                        // UInt32, so "2.6" multiplies by 3 and "0.4" by 0; the
                                        // product is then a 32-bit integer multiplication.
                                        return Convert.ToUInt32(BitConverter.ToUInt32(value, 0)*
                                                                Convert.ToUInt32(float.Parse(variable.Factor,
                                                                    new CultureInfo("en-US", false))));
                                    }
                                    else
                                    {
                                        // Other register counts are rejected; the catch below
                                        // turns this into a ModelException with the same message.
                                        throw new ArgumentException(
                                            String.Format(
                                                "Количество регистров: {0} переменной '{1}' типа Enum не поддерживается. Обратитесь к разработчикам",
                                                variable.CountOfRegisters.ToString(), variable.Name));
                                    }
                        }
                    case ModbusType.UInt:
                        {
                            // Same integer treatment as the two-register Enum: the raw 32-bit
                            // value times Factor rounded to a UInt32.
                            return Convert.ToUInt32(BitConverter.ToUInt32(value, 0))*
                                   Convert.ToUInt32(float.Parse(variable.Factor,
                                       new CultureInfo("en-US", false)));
                        }
                    case ModbusType.UShort:
                        {
                            // Raw 16-bit value times Factor, rounded to UInt16; e.g. raw 500 and
                            // Factor "2" give 1000, and a product above 65535 raises
                            // OverflowException.
                            return Convert.ToUInt16(BitConverter.ToUInt16(value, 0)*
                                                    float.Parse(variable.Factor,
                                                        new CultureInfo("en-US", false)));
                        }
                    case ModbusType.UShortWithSign:
                        {
                            // Here Factor must be a whole number, because it is parsed as short,
                            // and it acts as a threshold. A raw value above it is returned as
                            // Factor − raw; otherwise the raw value is returned as it is. E.g.
                            // Factor 100 with raw 150 gives −50, and raw 80 gives 80.
                            // Convert.ToInt16 throws OverflowException for raw values above 32767.
                            return Convert.ToInt16(BitConverter.ToUInt16(value, 0)) >
                                   short.Parse(variable.Factor, new CultureInfo("en-US", false))
                                ? Convert.ToInt16(short.Parse(variable.Factor,
                                    new CultureInfo("en-US", false)) -
                                                  Convert.ToUInt16(BitConverter.ToUInt16(value, 0)))
                                : Convert.ToInt16(BitConverter.ToUInt16(value, 0));
                        }
                    case ModbusType.UShortToFloat:
                        {
                            // Raw 16-bit value times Factor as float, e.g. raw 1234 and Factor
                            // "0.01" give 12.34.
                            var returnValue = Convert.ToSingle(BitConverter.ToUInt16(value, 0)*
                                                               float.Parse(variable.Factor,
                                                                   new CultureInfo("en-US", false)));

                            // Rounded to 4 decimal places before returning, so a product like
                            // 12.3400002 comes back as 12.34.
                            returnValue = Convert.ToSingle(Math.Round((float) returnValue, 4));

                            return returnValue;
                        }
                    case ModbusType.UShortToFloatBasedOnNomDiameter:
                        {
                            // These bytes were not reversed, so ToUInt16 reads them in the order
                            // received. The scaling comes from
                            // NDiameter.ConversionFactorUshortToFloat, using NominalDiameterM370
                            // and FlowUnitsM370 instead of Factor.
                            var returnValue =
                                Convert.ToSingle(NDiameter.ConversionFactorUshortToFloat(variable.NominalDiameterM370,
                                    variable.FlowUnitsM370,
                                    Convert.ToSingle(BitConverter.ToUInt16(value, 0))));

                            // This type keeps 9 decimal places instead of the 4 used by
                            // UShortToFloat.
                            returnValue = Convert.ToSingle(Math.Round((float) returnValue, 9));

                            return returnValue;
                        }
                    case ModbusType.String:
                        {
                            // Decoded with Encoding.Default, the system ANSI code page. For
                            // non-factory variables the bytes were reversed above, which mirrors
                            // the reversal ValueToBytes applies when writing a string. Padding
                            // bytes are not trimmed from the text.
                            return Encoding.Default.GetString(value);
                        }
                    case ModbusType.Byte:
                        {
                            // Only value[0] is read; it is multiplied by Factor and rounded back
                            // to a byte, so products above 255 raise OverflowException.
                            return Convert.ToByte(value[0]*float.Parse(variable.Factor,
                                new CultureInfo("en-US", false)));
                        }
                    case ModbusType.ByteToFloat:
                        {
                            // Like Byte but the product is returned as float, so no rounding or
                            // 255 limit applies.
                            return Convert.ToSingle(value[0]*float.Parse(variable.Factor,
                                new CultureInfo("en-US", false)));
                        }
                    case ModbusType.Float:
                        {
                            float floatValue;

                            // Floats with IsFactoryVariable set are taken as one value in the
                            // order given, with no permutation.
                            if (variable.IsFactoryVariable)
                            {
                                floatValue = BitConverter.ToSingle(value, 0);
                            }
                            else
                            {
                                // After the full reversal above, floatFormat applies a further
                                // permutation. "0,1,2,3" keeps the reversed order and "3,2,1,0"
                                // undoes it. "2,3,0,1" swaps the two 16-bit halves, and "1,0,3,2"
                                // swaps the bytes inside each half. E.g. wire bytes A B C D are
                                // reversed to D C B A, and "3,2,1,0" then hands A B C D to
                                // ToSingle.
                                var fValue = new byte[4];

                                switch (floatFormat)
                                {
                                    case "0,1,2,3":
                                        {
                                            fValue[0] = value[0];
                                            fValue[1] = value[1];
                                            fValue[2] = value[2];
                                            fValue[3] = value[3];
                                            break;
                                        }
                                    case "2,3,0,1":
                                        {
                                            fValue[0] = value[2];
                                            fValue[1] = value[3];
                                            fValue[2] = value[0];
                                            fValue[3] = value[1];
                                            break;
                                        }
                                    case "1,0,3,2":
                                        {
                                            fValue[0] = value[1];
                                            fValue[1] = value[0];
                                            fValue[2] = value[3];
                                            fValue[3] = value[2];
                                            break;
                                        }
                                    case "3,2,1,0":
                                        {
                                            fValue[0] = value[3];
                                            fValue[1] = value[2];
                                            fValue[2] = value[1];
                                            fValue[3] = value[0];
                                            break;
                                        }
                                    default:
                                        // An unknown format throws ArgumentException, which the
                                        // catch below turns into ModelException.
                                        throw new ArgumentException("floatFormat");
                                }

                                // ToSingle reads the four permuted bytes in host byte order.
                                floatValue = BitConverter.ToSingle(fValue, 0);
                            }

                            // The float is scaled by Factor whether or not the variable has
                            // IsFactoryVariable set.
                            return floatValue*float.Parse(variable.Factor,
                                new CultureInfo("en-US", false));
                        }
                    default:
                        {
                            // Types with no branch here throw with the localized strUnknownType
                            // message, formatted with the type.
                            throw new ArgumentException(String.Format(Localization.strUnknownType, variable.TypeInfo));
                        }
                }
            }
            catch (ArgumentException exp)
            {
                // Only the message survives; the original exception type and stack trace are not
                // attached to the ModelException.
                throw new ModelException(exp.Message);
            }
        }

        /// <summary>
        /// Метод парсинга типов переменных modbus. На вход принимает string.
        /// </summary>
        /// <param name="inputType">строковое значение типа переменной(по таблице 1.4)</param>
        /// <param name="type">результат конвертации</param>
        /// <returns>результат разбора -- был ли выполнен разбор</returns>
        public static bool TryParseModbusType(string inputType, out ModbusType type)
        {
            // Starts as success; only the default branch clears it.
            bool isParseSuccess = true;

            #region Разбор типа переменной
            // ToLower makes the match case-insensitive; a null inputType throws
            // NullReferenceException here.
            inputType = inputType.ToLower();
            switch (inputType)
            {
                // Accepted names are the ModbusType member names in lower case, so "UShortToFloat"
                // and "ushorttofloat" both give ModbusType.UShortToFloat.
                case "float":
                    {
                        type = ModbusType.Float;
                        break;
                    }
                case "uint":
                    {
                        type = ModbusType.UInt;
                        break;
                    }
                case "ushort":
                    {
                        type = ModbusType.UShort;
                        break;
                    }
                case "ushorttofloat":
                    {
                        type = ModbusType.UShortToFloat;
                        break;
                    }
                case "ushortwithsign":
                    {
                        type = ModbusType.UShortWithSign;
                        break;
                    }
                case "bytetofloat":
                    {
                        type = ModbusType.ByteToFloat;
                        break;
                    }
                case "byte":
                    {
                        type = ModbusType.Byte;
                        break;
                    }
                case "string":
                    {
                        type = ModbusType.String;
                        break;
                    }
                case "enum":
                    {
                        type = ModbusType.Enum;
                        break;
                    }
                case "ushorttofloatbasedonnomdiameter":
                    {
                        type = ModbusType.UShortToFloatBasedOnNomDiameter;
                        break;
                    }
                // Unknown names still set the out value, to ModbusType.String, so callers must
                // check the returned flag rather than the type.
                default:
                    {
                        type = ModbusType.String;
                        isParseSuccess = false;
                        break;
                    }
            }
            #endregion

            return isParseSuccess;
        }

        /// <summary>
        /// Метод для конвертации объекта в байты
        /// </summary>
        /// <param name="value">Объект для конвертации</param>
        /// <param name="variable">Переменная для получения параметров конвертации</param>
        /// <param name="floatFormat">Формат чисел с плавающей запятой</param>
        /// <returns>Байты заданного типа (byte[])</returns>
        public static byte[] ValueToBytes(object value, Variable variable, string floatFormat)
        {
            #region Preconditions

            // Preconditions run outside the try block, so their exceptions are not turned into
            // ModelException; floatFormat is required even for non-float types.
            Contract.Requires<ArgumentNullException>(variable != null, "variable shouldn't be null");
            Contract.Requires<ArgumentNullException>(value != null, "value shouldn't be null");
            Contract.Requires<ArgumentException>(
                floatFormat == "0,1,2,3" || floatFormat == "2,3,0,1" ||
                floatFormat == "1,0,3,2" || floatFormat == "3,2,1,0", "Invalid float format");

            #endregion

            try
            {
                byte[] returnValue;

                // Each branch builds bytes in host order; the reversal after the switch turns them
                // into register order, the inverse of the reversal BytesToValue does first.
                switch (variable.TypeInfo)
                {
                    case ModbusType.Enum:
                        {
                            // Enum values are written without dividing by Factor, while
                            // BytesToValue multiplies by it on read. CountOfRegisters decides the
                            // size: one byte up to 0.5, two bytes for 1 and four bytes for 2.
                            if (variable.CountOfRegisters <= 0.5)
                            {
                                var tmpByte = Convert.ToByte(value);
                                returnValue = new[] { tmpByte };
                            }
                            else
                                if (variable.CountOfRegisters == 1)
                                {
                                    returnValue = BitConverter.GetBytes(Convert.ToUInt16(value));
                                }
                                else
                                    if (variable.CountOfRegisters == 2)
                                    {
                                        returnValue = BitConverter.GetBytes(Convert.ToUInt32(value));
                                    }
                                    else
                                    {
                                        // Other counts are rejected and surface as ModelException.
                                        throw new ArgumentException(
                                            String.Format(
                                                "Количество регистров:  {0} переменной  типа Enum не поддерживается: {1}. Обратитесь к разработчикам",
                                                variable.CountOfRegisters.ToString(), variable.Name));
                                    }

                            break;
                        }
                    case ModbusType.UInt:
                        {
                            // Factor is rounded to a whole UInt32 before an integer division, e.g.
                            // value 1000 and Factor "10" store 100. A Factor that rounds to 0,
                            // such as "0.4", makes the division throw DivideByZeroException, which
                            // the catch below does not convert.
                            returnValue =
                                BitConverter.GetBytes(
                                    Convert.ToUInt32(Convert.ToUInt32(value)/
                                         Convert.ToUInt32(float.Parse(variable.Factor,
                                             new CultureInfo("en-US", false)))));

                            break;
                        }
                    case ModbusType.UShort:
                        {
                            // The value becomes a UInt16 before it is divided by the float Factor,
                            // so fractional inputs are rounded first. E.g. 500 with Factor "0.1"
                            // stores 5000, and results above 65535 raise OverflowException.
                            returnValue =
                                BitConverter.GetBytes(
                                    Convert.ToUInt16(Convert.ToUInt16(value)/
                                         float.Parse(variable.Factor, new CultureInfo("en-US", false))));

                            break;
                        }
                    case ModbusType.UShortWithSign:
                        {
                            // Inverse of the threshold mapping in BytesToValue: a negative value v
                            // is stored as |v − Factor|, and non-negative values are stored
                            // unchanged. E.g. with Factor 100, −50 is stored as 150, which reads
                            // back as 100 − 150 = −50.
                            returnValue =
                                BitConverter.GetBytes(
                                    Convert.ToInt16(value) < 0
                                        ? Convert.ToUInt16(Math.Abs(Convert.ToInt16(value) -
                                               short.Parse(variable.Factor, new CultureInfo("en-US", false))))
                                        : Convert.ToUInt16(Convert.ToInt16(value)));

                            break;
                        }
                    case ModbusType.UShortToFloat:
                        {
                            // Divided by Factor and rounded to UInt16, e.g. 12.34 with Factor
                            // "0.01" stores 1234; results outside the UInt16 range raise
                            // OverflowException.
                            returnValue =
                                BitConverter.GetBytes(
                                    Convert.ToUInt16(Convert.ToSingle(value)/
                                         float.Parse(variable.Factor, new CultureInfo("en-US", false))));

                            break;
                        }
                    case ModbusType.UShortToFloatBasedOnNomDiameter:
                        {
                            // NDiameter.ConversionFactorFloatToUshort does the scaling in place of
                            // Factor. The reversal below skips this type, which matches the
                            // unreversed read.
                            returnValue =
                                BitConverter.GetBytes(Convert.ToUInt16(
                                    NDiameter.ConversionFactorFloatToUshort(variable.NominalDiameterM370,
                                        variable.FlowUnitsM370,
                                        Convert.ToSingle(value))));
                            break;
                        }
                    case ModbusType.String:
                        {
                            // ToString lets any non-null value be written as its text.
                            string str = value.ToString();

                            #region Вариант 13 от 10.07.2012

                            // Encoded with Encoding.Default, the same code page BytesToValue
                            // decodes with.
                            returnValue = Encoding.Default.GetBytes(str);
                            List<byte> tmpList = returnValue.ToList();

                            // Shorter text is padded with byte 32, the ASCII space, up to
                            // CountOfRegisters*2 bytes, e.g. "AB" for 4 registers becomes 8 bytes.
                            // Longer text is not cut, so the result can exceed the variable's
                            // register count.
                            if (tmpList.Count < (variable.CountOfRegisters*2))
                            {
                                tmpList.AddRange(Enumerable.Repeat<byte>(32,
                                    (int) (variable.CountOfRegisters*2) - tmpList.Count));
                                returnValue = tmpList.ToArray();
                            }

                            #endregion

                            break;
                        }
                    case ModbusType.Byte:
                        {
                            // The value becomes a byte, is divided by Factor and rounded, e.g. 200
                            // with Factor "2" stores 100.
                            var tmpByte =
                                Convert.ToByte(Convert.ToByte(value)/
                                    float.Parse(variable.Factor, new CultureInfo("en-US", false)));
                            returnValue = new[] { tmpByte };
                            break;
                        }
                    case ModbusType.Float:
                        {
                            // Factor is divided out before encoding, the inverse of the
                            // multiplication on read.
                            var fValue =
                                Convert.ToSingle(Convert.ToSingle(value)/
                                    float.Parse(variable.Factor, new CultureInfo("en-US", false)));

                            if (variable.IsFactoryVariable)
                            {
                                // Factory floats keep BitConverter's host order, and the reversal
                                // below also skips them.
                                returnValue = BitConverter.GetBytes(fValue);
                            }
                            else
                            {
                                // The permutation is applied before the final reversal. Each of
                                // the four permutations is its own inverse, so the read path
                                // (reverse, then permute) and this write path (permute, then
                                // reverse) cancel exactly.
                                returnValue = new byte[4];
                                var bytesToConvert = BitConverter.GetBytes(fValue);

                                switch (floatFormat)
                                {
                                    case "0,1,2,3":
                                        {
                                            returnValue[0] = bytesToConvert[0];
                                            returnValue[1] = bytesToConvert[1];
                                            returnValue[2] = bytesToConvert[2];
                                            returnValue[3] = bytesToConvert[3];
                                            break;
                                        }
                                    case "2,3,0,1":
                                        {
                                            returnValue[0] = bytesToConvert[2];
                                            returnValue[1] = bytesToConvert[3];
                                            returnValue[2] = bytesToConvert[0];
                                            returnValue[3] = bytesToConvert[1];
                                            break;
                                        }
                                    case "1,0,3,2":
                                        {
                                            returnValue[0] = bytesToConvert[1];
                                            returnValue[1] = bytesToConvert[0];
                                            returnValue[2] = bytesToConvert[3];
                                            returnValue[3] = bytesToConvert[2];
                                            break;
                                        }
                                    case "3,2,1,0":
                                        {
                                            returnValue[0] = bytesToConvert[3];
                                            returnValue[1] = bytesToConvert[2];
                                            returnValue[2] = bytesToConvert[1];
                                            returnValue[3] = bytesToConvert[0];
                                            break;
                                        }
                                    default:
                                        // An unknown format becomes a ModelException through the
                                        // catch below.
                                        throw new ArgumentException("floatFormat");
                                }
                            }
                            break;
                        }
                    // Types without a branch, ByteToFloat among them, throw here and come out as
                    // ModelException.
                    default:
                        {
                            throw new ArgumentException("Неизвестный тип переменной");
                        }
                }

                // Reverses the array built above, never the caller's value; factory variables and
                // the nominal-diameter type keep host order.
                if (!variable.IsFactoryVariable)
                {
                    if (variable.TypeInfo != ModbusType.UShortToFloatBasedOnNomDiameter)
                    {
                        Array.Reverse(returnValue); //Разворачиваем порядок байт
                    }
                }

                return returnValue;
            }
            catch (ArgumentException exp)
            {
                // Only ArgumentException is converted; overflow, format and divide-by-zero errors
                // reach the caller as they are.
                throw new ModelException(exp.Message);
            }
        }

        /// <summary>
        /// Метод получения значения для части байта 
        /// </summary>
        /// <param name="variable">Переменная для получения параметра ValueOffSet</param>
        /// <param name="variableValues">Значения всех байт переменной</param>
        /// <returns>Байт для возврата</returns>
        private static byte getPartiallyByteValue(Variable variable, byte[] variableValues)
        {
            // Pulls the sub-register field chosen by CountOfRegisters and ValueOffSet out of the
            // full register image. The result is right-aligned, so a nibble comes back as 0..15
            // and a bit as 0 or 1. Selector values with no branch leave the result 0.
            byte returnValue = 0;
            if (variable.CountOfRegisters < 1)
            {
                // The fraction times 100 picks the field size: 50 a byte, 25 a nibble, 10 a bit.
                // Convert.ToByte rounds, so a float product such as 10.0000001 still gives 10.
                var module = Convert.ToByte(variable.CountOfRegisters*100);
                // Index of the register's first byte.
                var baseIndex = Convert.ToInt32(variable.RegisterAddressProperty*2);
                if (module == 50)
                {
                    switch (variable.ValueOffSet)
                    {
                        // Offset 1 is the register's second byte and offset 2 its first, the same
                        // numbering writeOneByteInRegister uses.
                        case 1:
                            {
                                returnValue = variableValues[baseIndex + 0 + 1];
                                break;
                            }
                        case 2:
                            {
                                returnValue = variableValues[baseIndex + 0];
                                break;
                            }
                        default:
                            {
                                throw new ModelException(String.Format(Localization.strWrongValueOffset,
                                    variable.ValueOffSet, variable.Name));
                            }
                    }
                }
                else
                    if (module == 25)
                    {
                        // Offsets 1 and 2 are the low and high nibbles of the second byte, and 3
                        // and 4 those of the first, the same as in writeFourBitsInRegister.
                        switch (variable.ValueOffSet)
                        {
                            case 1:
                                {
                                    returnValue = variableValues[baseIndex + 0 + 1];
                                    // Shifting a byte left by 4 drops its high nibble, and
                                    // shifting back leaves only the low nibble, e.g. 0xAB becomes
                                    // 0xB0, then 0x0B.
                                    returnValue <<= 4;
                                    returnValue >>= 4;
                                    break;
                                }
                            case 2:
                                {
                                    returnValue = variableValues[baseIndex + 0 + 1];
                                    // A right shift alone keeps the high nibble, moved down, e.g.
                                    // 0xAB gives 0x0A.
                                    returnValue >>= 4;
                                    break;
                                }
                            case 3:
                                {
                                    returnValue = variableValues[baseIndex + 0];
                                    returnValue <<= 4;
                                    returnValue >>= 4;
                                    break;
                                }
                            case 4:
                                {
                                    returnValue = variableValues[baseIndex + 0];
                                    returnValue >>= 4;
                                    break;
                                }
                            default:
                                {
                                    throw new ModelException(String.Format(Localization.strWrongValueOffset,
                                        variable.ValueOffSet, variable.Name));
                                }
                        }
                    }
                    else
                        if (module == 10)
                        {
                            // Bits 1–8 are in the second byte and 9–16 in the first, matching
                            // writeOneBitInRegister's numbering.
                            byte offSet = variable.ValueOffSet;
                            if (offSet >= 1 && offSet <= 8)
                            {
                                returnValue = variableValues[baseIndex + 0 + 1];
                                // Shifting left by 8 − offSet moves bit offSet−1 to the top and
                                // drops the bits above it, and the right shift by 7 leaves that
                                // bit alone as 0 or 1. E.g. offSet 3 and byte 0x04: 0x04 << 5 is
                                // 0x80, and >> 7 gives 1.
                                returnValue <<= (8 - offSet);
                                //приводим к единичному разряду и приводим к типу bool
                                returnValue >>= 7;
                            }
                            else
                                if (offSet >= 9 && offSet <= 16)
                                {
                                    returnValue = variableValues[baseIndex + 0];
                                    // Offsets 9–16 become bits 0–7 of the first byte by
                                    // subtracting 8, e.g. 12 becomes 4, which selects bit 3.
                                    offSet -= 8;
                                    returnValue <<= (8 - offSet);
                                    //приводим к единичному разряду и приводим к типу bool
                                    returnValue >>= 7;
                                }
                                else
                                {
                                    // Offsets outside 1–16 throw ModelException with the localized
                                    // strWrongValueOffset message, naming the offset and the
                                    // variable.
                                    throw new ModelException(String.Format(Localization.strWrongValueOffset,
                                        variable.ValueOffSet, variable.Name));
                                }
                        }
            }
            else
            {
                // At least one whole register: the partial field lies in the register right after
                // them. Only the fraction picks the field, and ValueOffSet is not read; e.g. count
                // 1.5 at address 2 gives selector 50 and baseIndex (2 + 1)*2 = 6.
                var module = Convert.ToByte((variable.CountOfRegisters%1.0)*100);
                var baseIndex = Convert.ToInt32((variable.RegisterAddressProperty + Math.Floor(variable.CountOfRegisters))*2);

                if (module == 50)
                {
                    // A half register takes the whole first byte of that register.
                    returnValue = variableValues[baseIndex + 0];
                }
                else
                    if (module == 25)
                    {
                        // A quarter register takes the low nibble of that first byte; a .1
                        // fraction matches neither branch and yields 0.
                        returnValue = variableValues[baseIndex + 0];
                        returnValue <<= 4;
                        returnValue >>= 4;
                    }
            }
            return returnValue;
        }

        /// <summary>
        /// Метод получения значения для части байта для обычных переменных (IEC)
        /// </summary>
        /// <param name="variable">Переменная для получения параметра ValueOffSet</param>
        /// <param name="responseData">Значения всех байт переменной</param>
        /// <returns>Байт для возврата</returns>
        private static byte factoryGetPartiallyByteValue(Variable variable, byte[] responseData)
        {
            // Same field extraction as getPartiallyByteValue, but over a payload that starts at
            // the variable, so a sub-register field is in responseData[0..1] and no address is
            // involved.
            byte returnValue = 0;
            if (variable.CountOfRegisters < 1)
            {
                var module = Convert.ToByte(variable.CountOfRegisters*100);
                if (module == 50)
                {
                    switch (variable.ValueOffSet)
                    {
                        case 1:
                            {
                                // Offset 1 reads responseData[1] and offset 2 responseData[0], the
                                // same order as in the register image.
                                returnValue = responseData[1];
                                break;
                            }
                        case 2:
                            {
                                returnValue = responseData[0];
                                break;
                            }
                        default:
                            {
                                throw new ModelException(String.Format(Localization.strWrongValueOffset,
                                    variable.ValueOffSet, variable.Name));
                            }
                    }
                }
                else
                    if (module == 25)
                    {
                        // Nibble layout as in getPartiallyByteValue: offsets 1 and 2 use
                        // responseData[1], and 3 and 4 use responseData[0], with the same shift
                        // pairs.
                        switch (variable.ValueOffSet)
                        {
                            case 1:
                                {
                                    returnValue = responseData[1];
                                    returnValue <<= 4;
                                    returnValue >>= 4;
                                    break;
                                }
                            case 2:
                                {
                                    returnValue = responseData[1];
                                    returnValue >>= 4;
                                    break;
                                }
                            case 3:
                                {
                                    returnValue = responseData[0];
                                    returnValue <<= 4;
                                    returnValue >>= 4;
                                    break;
                                }
                            case 4:
                                {
                                    returnValue = responseData[0];
                                    returnValue >>= 4;
                                    break;
                                }
                            default:
                                {
                                    throw new ModelException(String.Format(Localization.strWrongValueOffset,
                                        variable.ValueOffSet, variable.Name));
                                }
                        }
                    }
                    else
                        if (module == 10)
                        {
                            // Bits 1–8 come from responseData[1] and 9–16 from responseData[0],
                            // isolated with the same left-then-right shift.
                            byte offSet = variable.ValueOffSet;
                            if (offSet >= 1 && offSet <= 8)
                            {
                                returnValue = responseData[1];
                                returnValue <<= (8 - offSet);
                                //приводим к единичному разряду и приводим к типу bool
                                returnValue >>= 7;
                            }
                            else
                                if (offSet >= 9 && offSet <= 16)
                                {
                                    returnValue = responseData[0];
                                    offSet -= 8;
                                    returnValue <<= (8 - offSet);
                                    //приводим к единичному разряду и приводим к типу bool
                                    returnValue >>= 7;
                                }
                                else
                                {
                                    throw new ModelException(String.Format(Localization.strWrongValueOffset,
                                        variable.ValueOffSet, variable.Name));
                                }
                        }
            }
            else
            {
                // With whole registers in front, the field is read from the first byte of the
                // register right after them.
                var module = Convert.ToByte((variable.CountOfRegisters%1.0)*100);
                var baseIndex = (int) (Math.Floor(variable.CountOfRegisters)*2);
                if (module == 50)
                {
                    returnValue = responseData[baseIndex];
                }
                else
                    if (module == 25)
                    {
                        returnValue = responseData[baseIndex];
                        returnValue <<= 4;
                        returnValue >>= 4;
                    }
            }
            return returnValue;
        }

        /// <summary>
        /// Метод для расчета дополнительных задержек при взаимодействии по COM порту
        /// </summary>
        /// <param name="speed">Скорость обмена взаимодействия</param>
        /// <param name="additionalDelay">Требуемая задержка (при работе по модему, это - задержка на ложные срабатывания)</param>
        /// <returns>Задержка в миллисекундах</returns>
        public static int CalculateTotalDelay(ExchangeSpeed speed, uint additionalDelay)
        {
            // Integer division drops the remainder, e.g. 2500 gives 2 and 999 gives 0. The
            // quotient is at most 4294967, so converting it to int cannot overflow.
            var difDelay = additionalDelay/1000;
            // Every listed speed returns the same quotient; the speed only decides between that
            // and the exception.
            switch (speed)
            {
                case ExchangeSpeed.Speed1200:
                    {
                        return Convert.ToInt32(difDelay);
                    }
                case ExchangeSpeed.Speed2400:
                    {
                        return Convert.ToInt32(difDelay);
                    }
                case ExchangeSpeed.Speed4800:
                    {
                        return Convert.ToInt32(difDelay);
                    }
                case ExchangeSpeed.Speed9600:
                    {
                        return Convert.ToInt32(difDelay);
                    }
                case ExchangeSpeed.Speed19200:
                    {
                        return Convert.ToInt32(difDelay);
                    }
                case ExchangeSpeed.Speed38400:
                    {
                        return Convert.ToInt32(difDelay);
                    }
                // Any ExchangeSpeed value not listed, including undefined values cast to the enum,
                // throws ModelException.
                default:
                    {
                        throw new ModelException("Unknown type of speed");
                    }
            }
        }

        /// <summary>
        /// Метод отвечает за включение битов в заданую позицию, в соответствии со значением переменной, используется для записи битовых переменных (not IEC)
        /// </summary>
        /// <param name="bytesToSend">Массив байт за отправку</param>
        /// <param name="numberBit">Номер бита для записи</param>
        /// <param name="valueBit">Значение 1 или 0</param>
        /// <param name="indexInsideBytesToSend">Адрес ближайшего младшего байта, для записи битов. От 0</param>
        /// <returns>Массив байт вместе с записанными битами</returns>
        public static byte[] writeOneBitInRegister(byte[] bytesToSend, byte numberBit, byte valueBit,
            byte indexInsideBytesToSend)
        {
            // numberBit 9–16 writes bit numberBit−9 of the byte at indexInsideBytesToSend, and 1–8
            // writes bit numberBit−1 of the next byte, the layout getPartiallyByteValue reads with
            // its .1 selector. Each case clears the target bit with a mask, then ORs in valueBit
            // shifted into place, so valueBit must be 0 or 1, or it spills into other bits. Other
            // numberBit values leave the array untouched.
            switch (numberBit)
            {
                case 16:
                    {
                        // 127 clears only bit 7, e.g. 0xFF becomes 0x7F; valueBit 1 shifted to
                        // 0x80 then sets it again.
                        bytesToSend[indexInsideBytesToSend + 0] = Convert.ToByte(bytesToSend[indexInsideBytesToSend +
                                                                                             0] & 127);
                        valueBit <<= 7;
                        bytesToSend[indexInsideBytesToSend + 0] = Convert.ToByte(bytesToSend[indexInsideBytesToSend +
                                                                                             0] | valueBit);
                        break;
                    }
                case 15:
                    {
                        bytesToSend[indexInsideBytesToSend + 0] = Convert.ToByte(bytesToSend[indexInsideBytesToSend +
                                                                                             0] & 191);
                        valueBit <<= 6;
                        bytesToSend[indexInsideBytesToSend + 0] = Convert.ToByte(bytesToSend[indexInsideBytesToSend +
                                                                                             0] | valueBit);
                        break;
                    }
                case 14:
                    {
                        bytesToSend[indexInsideBytesToSend + 0] = Convert.ToByte(bytesToSend[indexInsideBytesToSend +
                                                                                             0] & 223);
                        valueBit <<= 5;
                        bytesToSend[indexInsideBytesToSend + 0] = Convert.ToByte(bytesToSend[indexInsideBytesToSend +
                                                                                             0] | valueBit);
                        break;
                    }
                case 13:
                    {
                        bytesToSend[indexInsideBytesToSend + 0] = Convert.ToByte(bytesToSend[indexInsideBytesToSend +
                                                                                             0] & 239);
                        valueBit <<= 4;
                        bytesToSend[indexInsideBytesToSend + 0] = Convert.ToByte(bytesToSend[indexInsideBytesToSend +
                                                                                             0] | valueBit);
                        break;
                    }
                case 12:
                    {
                        bytesToSend[indexInsideBytesToSend + 0] = Convert.ToByte(bytesToSend[indexInsideBytesToSend +
                                                                                             0] & 247);
                        valueBit <<= 3;
                        bytesToSend[indexInsideBytesToSend + 0] = Convert.ToByte(bytesToSend[indexInsideBytesToSend +
                                                                                             0] | valueBit);
                        break;
                    }
                case 11:
                    {
                        bytesToSend[indexInsideBytesToSend + 0] = Convert.ToByte(bytesToSend[indexInsideBytesToSend +
                                                                                             0] & 251);
                        valueBit <<= 2;
                        bytesToSend[indexInsideBytesToSend + 0] = Convert.ToByte(bytesToSend[indexInsideBytesToSend +
                                                                                             0] | valueBit);
                        break;
                    }
                case 10:
                    {
                        bytesToSend[indexInsideBytesToSend + 0] = Convert.ToByte(bytesToSend[indexInsideBytesToSend +
                                                                                             0] & 253);
                        valueBit <<= 1;
                        bytesToSend[indexInsideBytesToSend + 0] = Convert.ToByte(bytesToSend[indexInsideBytesToSend +
                                                                                             0] | valueBit);
                        break;
                    }
                case 9:
                    {
                        // Bit 0 needs no shift; 254 clears it before valueBit is ORed in.
                        bytesToSend[indexInsideBytesToSend + 0] = Convert.ToByte(bytesToSend[indexInsideBytesToSend +
                                                                                             0] & 254);
                        bytesToSend[indexInsideBytesToSend + 0] = Convert.ToByte(bytesToSend[indexInsideBytesToSend +
                                                                                             0] | valueBit);
                        break;
                    }
                // From here on the second byte, indexInsideBytesToSend + 1, is written, and
                // numberBit 8 is its bit 7.
                case 8:
                    {
                        bytesToSend[indexInsideBytesToSend + 0 + 1] = Convert.ToByte(
                            bytesToSend[indexInsideBytesToSend + 0 + 1] & 127);
                        valueBit <<= 7;
                        bytesToSend[indexInsideBytesToSend + 0 + 1] = Convert.ToByte(
                            bytesToSend[indexInsideBytesToSend + 0 + 1] | valueBit);
                        break;
                    }
                case 7:
                    {
                        bytesToSend[indexInsideBytesToSend + 0 + 1] = Convert.ToByte(
                            bytesToSend[indexInsideBytesToSend + 0 + 1] & 191);
                        valueBit <<= 6;
                        bytesToSend[indexInsideBytesToSend + 0 + 1] = Convert.ToByte(
                            bytesToSend[indexInsideBytesToSend + 0 + 1] | valueBit);
                        break;
                    }
                case 6:
                    {
                        bytesToSend[indexInsideBytesToSend + 0 + 1] = Convert.ToByte(
                            bytesToSend[indexInsideBytesToSend + 0 + 1] & 223);
                        valueBit <<= 5;
                        bytesToSend[indexInsideBytesToSend + 0 + 1] = Convert.ToByte(
                            bytesToSend[indexInsideBytesToSend + 0 + 1] | valueBit);
                        break;
                    }
                case 5:
                    {
                        bytesToSend[indexInsideBytesToSend + 0 + 1] = Convert.ToByte(
                            bytesToSend[indexInsideBytesToSend + 0 + 1] & 239);
                        valueBit <<= 4;
                        bytesToSend[indexInsideBytesToSend + 0 + 1] = Convert.ToByte(
                            bytesToSend[indexInsideBytesToSend + 0 + 1] | valueBit);
                        break;
                    }
                case 4:
                    {
                        bytesToSend[indexInsideBytesToSend + 0 + 1] = Convert.ToByte(
                            bytesToSend[indexInsideBytesToSend + 0 + 1] & 247);
                        valueBit <<= 3;
                        bytesToSend[indexInsideBytesToSend + 0 + 1] = Convert.ToByte(
                            bytesToSend[indexInsideBytesToSend + 0 + 1] | valueBit);
                        break;
                    }
                case 3:
                    {
                        bytesToSend[indexInsideBytesToSend + 0 + 1] = Convert.ToByte(
                            bytesToSend[indexInsideBytesToSend + 0 + 1] & 251);
                        valueBit <<= 2;
                        bytesToSend[indexInsideBytesToSend + 0 + 1] = Convert.ToByte(
                            bytesToSend[indexInsideBytesToSend + 0 + 1] | valueBit);
                        break;
                    }
                case 2:
                    {
                        bytesToSend[indexInsideBytesToSend + 0 + 1] = Convert.ToByte(
                            bytesToSend[indexInsideBytesToSend + 0 + 1] & 253);
                        valueBit <<= 1;
                        bytesToSend[indexInsideBytesToSend + 0 + 1] = Convert.ToByte(
                            bytesToSend[indexInsideBytesToSend + 0 + 1] | valueBit);
                        break;
                    }
                case 1:
                    {
                        bytesToSend[indexInsideBytesToSend + 0 + 1] = Convert.ToByte(
                            bytesToSend[indexInsideBytesToSend + 0 + 1] & 254);
                        bytesToSend[indexInsideBytesToSend + 0 + 1] = Convert.ToByte(
                            bytesToSend[indexInsideBytesToSend + 0 + 1] | valueBit);
                        break;
                    }
            }

            // Returns the same array instance it was given, now modified.
            return bytesToSend;
        }

        /// <summary>
        /// Метод отвечает за включение битов в заданую позицию, в соответствии со значением переменной, используется для записи битовых переменных (not IEC)
        /// </summary>
        /// <param name="bytesToSend">Массив байт за отправку</param>
        /// <param name="numberBit">Номер бита для записи (первые четыре или последние четыре)</param>
        /// <param name="valueBits">Значения записываемых битов</param>
        /// <param name="indexInsideBytesToSend">Адрес ближайшего младшего байта, для записи битов. От 0</param>
        /// <returns>Массив байт вместе с записанными битами</returns>
        public static byte[] writeFourBitsInRegister(byte[] bytesToSend, byte numberBit, byte valueBits,
            byte indexInsideBytesToSend)
        {
            // Nibble numbering follows the reader's .25 offsets: 1 is the low and 2 the high
            // nibble of the second byte, 3 the low and 4 the high nibble of the first. Other
            // values change nothing, and the array is modified in place.
            switch (numberBit)
            {
                case 1:
                    {
                        // 0xF0 keeps the high nibble. valueBits is ORed in unshifted, so it must
                        // be 0–15, or it overwrites bits in the kept half.
                        bytesToSend[indexInsideBytesToSend + 0 + 1] = Convert.ToByte(
                            bytesToSend[indexInsideBytesToSend + 0 + 1] & 0xF0);
                        bytesToSend[indexInsideBytesToSend + 0 + 1] = Convert.ToByte(
                            bytesToSend[indexInsideBytesToSend + 0 + 1] | valueBits);
                        break;
                    }
                case 2:
                    {
                        // 0x0F keeps the low nibble, and the value moves up four bits; the byte
                        // shift drops its own high nibble. E.g. 0x3A with value 5 becomes 0x0A |
                        // 0x50 = 0x5A.
                        bytesToSend[indexInsideBytesToSend + 0 + 1] = Convert.ToByte(
                            bytesToSend[indexInsideBytesToSend + 0 + 1] & 0x0F);
                        valueBits <<= 4;
                        bytesToSend[indexInsideBytesToSend + 0 + 1] = Convert.ToByte(
                            bytesToSend[indexInsideBytesToSend + 0 + 1] | valueBits);
                        break;
                    }
                case 3:
                    {
                        // Same as case 1, applied to the first byte at indexInsideBytesToSend.
                        bytesToSend[indexInsideBytesToSend + 0] = Convert.ToByte(bytesToSend[indexInsideBytesToSend +
                                                                                             0] & 0xF0);
                        bytesToSend[indexInsideBytesToSend + 0] = Convert.ToByte(bytesToSend[indexInsideBytesToSend +
                                                                                             0] | valueBits);
                        break;
                    }
                case 4:
                    {
                        // Same as case 2, applied to the first byte.
                        bytesToSend[indexInsideBytesToSend + 0] = Convert.ToByte(bytesToSend[indexInsideBytesToSend +
                                                                                             0] & 0x0F);
                        valueBits <<= 4;
                        bytesToSend[indexInsideBytesToSend + 0] = Convert.ToByte(bytesToSend[indexInsideBytesToSend +
                                                                                             0] | valueBits);
                        break;
                    }
            }

            return bytesToSend;
        }

        /// <summary>
        /// Метод отвечает за включение битов в заданую позицию, в соответствии со значением переменной, используется для записи целой переменной (not IEC)
        /// </summary>
        /// <param name="bytesToSend">Массив байт за отправку</param>
        /// <param name="numberBit">Номер бита для записи (младший или старший)</param>
        /// <param name="valueByte">Значение записываемого байта</param>
        /// <param name="indexInsideBytesToSend">Адрес ближайшего младшего байта, для записи битов. От 0</param>
        /// <returns>Массив байт вместе с записанными байтами</returns>
        public static byte[] writeOneByteInRegister(byte[] bytesToSend, byte numberBit, byte valueByte,
            byte indexInsideBytesToSend)
        {
            // numberBit 1 writes the second byte and 2 the first, the same numbering as the
            // half-register offsets in getPartiallyByteValue. Any other value leaves the array
            // unchanged.
            switch (numberBit)
            {
                case 1:
                    {
                        // The whole byte is replaced; no other bytes of the frame change.
                        bytesToSend[indexInsideBytesToSend + 1] = valueByte;
                        break;
                    }
                case 2:
                    {
                        bytesToSend[indexInsideBytesToSend] = valueByte;
                        break;
                    }
            }

            return bytesToSend;
        }

        /// <summary>
        /// Метод парсинга байта ошибок и байта предупреждений (byte) для получения списка строк (сообщений)
        /// </summary>
        /// <param name="errorsByte">Байт ошибок</param>
        /// <param name="warningsByte">Байт предупреждений</param>
        /// <returns>Список строк(сообщений)</returns>
        public static List<string> ParseErrorWarningByte(byte errorsByte, byte warningsByte)
        {
            // Capacity 11 covers five error bits and six warning bits. Errors are listed before
            // warnings, each in ascending bit order.
            var returnVal = new List<string>(11);

            for (var i = 0; i < 5; i++)
            {
                // Masks 8 to 128 map error bits 3–7 to ModbusNames.Errors[0..4], and bits 0–2 are
                // ignored; e.g. errorsByte 0x18 adds Errors[0] and Errors[1].
                int offSet = Convert.ToInt32(Math.Pow(2, i + 3));
                if (Convert.ToByte(errorsByte & offSet) != 0)
                {
                    returnVal.Add(ModbusNames.Errors[i]);
                }
            }

            for (var i = 0; i < 6; i++)
            {
                // Masks 4 to 128 map warning bits 2–7 to ModbusNames.Warnings[0..5], and bits 0
                // and 1 are ignored; e.g. 0x84 adds Warnings[0] and Warnings[5].
                int offSet = Convert.ToInt32(Math.Pow(2, i + 2));
                if (Convert.ToByte(warningsByte & offSet) != 0)
                {
                    returnVal.Add(ModbusNames.Warnings[i]);
                }
            }

            // An input of two zero bytes gives an empty list, never null.
            return returnVal;
        }
        #endregion

        /// <summary>
        /// Looks up an enumeration by exact, case-sensitive name. With duplicate names the first in
        /// list order wins; when none matches it returns false and enumeration is null.
        /// </summary>
        public static bool TryParseEnumType(string enumName, List<Enumeration> enumerationsList, out Enumeration enumeration)
        {
            #region Preconditions
            Contract.Requires<ArgumentNullException>(enumName != null, "variable shouldn't be null");
            Contract.Requires<ArgumentNullException>(enumerationsList != null, "value shouldn't be null");
            #endregion

            bool result = false;
            enumeration = null;

                enumeration = enumerationsList.Find(x => enumName == x.Name);

                if (enumeration != null)
                {
                    result = true;
                }
                return result;
        }

        /// <summary>
        /// Проверяет значение параметра, выходят ли они за допостимые пределы, максимальное и минимальное значение 
        /// </summary>
        /// <param name="varName">параметр переменной, с которой идет работа</param>
        /// <param name="checkedValue">значение для проверки находится ли оно в пределах или нет</param>
        /// <returns>true, если значение находится в допустимых пределах</returns>
        public static bool CheckAndParceValue(Variable varName, string checkedValue)
        {
            // Decides whether checkedValue, parsed in the current culture, lies within the
            // variable's limits, with both limits inclusive.
            double minValue;
            double maxValue;
            double factor = 1.0;
            var numberFormat = CultureInfo.InvariantCulture.NumberFormat;

            // For the nominal-diameter type, the limits come from MinValueInfo and MaxValueInfo,
            // turned into text and parsed back with the current culture, and factor stays 1.0.
            // Otherwise MinValue, MaxValue and Factor are strings in invariant format.
            if (varName.TypeInfo == ModbusType.UShortToFloatBasedOnNomDiameter)
            {
                minValue = double.Parse(varName.MinValueInfo.ToString(), CultureInfo.CurrentCulture.NumberFormat);
                maxValue = double.Parse(varName.MaxValueInfo.ToString(), CultureInfo.CurrentCulture.NumberFormat);
            }
            else
            {
                minValue = double.Parse(varName.MinValue, numberFormat);
                maxValue = double.Parse(varName.MaxValue, numberFormat);
                factor = double.Parse(varName.Factor, numberFormat);
            }

            double currValue;

            // Text that does not parse throws ArgumentException instead of returning false.
            if (double.TryParse(checkedValue, NumberStyles.Float, CultureInfo.CurrentCulture, out currValue))
            {
                // Allowed precision is the number of decimals in Factor, or in MaxValue for the
                // nominal-diameter type. E.g. Factor 0.01 allows 2 decimals, so "12.3456" is
                // rounded to 12.35 before the comparison.
                int digitsNumAfterComma = varName.TypeInfo == ModbusType.UShortToFloatBasedOnNomDiameter
                    ? GetDecimalDigitsCount(maxValue)
                    : GetDecimalDigitsCount(factor);

                currValue = (GetDecimalDigitsCount(currValue) > digitsNumAfterComma)
                    ? Math.Round(currValue, digitsNumAfterComma)
                    : currValue;
            }
            else throw new ArgumentException("currValue");

            // Reaching either limit counts as inside; because rounding happens first, 99.996 with
            // Factor 0.01 and MaxValue 100 is accepted.
            if (currValue.CompareTo(maxValue) == 0) return true;
            if (currValue.CompareTo(minValue) == 0) return true;

            // Values above the maximum or below the minimum are rejected; anything else falls
            // through as valid.
            if (currValue.CompareTo(maxValue) == 1) return false;
            if (currValue.CompareTo(minValue) == -1) return false;
            return true;
        }

        /// <summary>
        /// Возвращает количество цифр после запятой в дробном числе
        /// </summary>
        /// <param name="number">Число дробное</param>
        /// <returns>Количество цифр после запятой</returns>
        private static int GetDecimalDigitsCount(double number)
        {
            // A fresh NumberFormatInfo with '.' as separator makes the text independent of the
            // current culture, e.g. 12.345 becomes "12.345".
            var numberString = number.ToString(new NumberFormatInfo() { NumberDecimalSeparator = "." });

            // Whole numbers have no separator and report 0 digits.
            if (!numberString.Contains(".")) 
                return 0;

            // Removes the integer part and the separator by length and counts what is left:
            // "12.345" minus "12." leaves "345", so 3, and 0.1 gives 1.
            return numberString.Remove(0, Math.Truncate(number).ToString().Length + 1).Length;
        }
    }
}
