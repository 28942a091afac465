/*
 * Converts a 370's flow values kept as a register number to flow in the chosen units and back.
 * The register holds the mean flow velocity in mm/s; the flow is that velocity times the bore
 * area of the nominal diameter: Q = v / 1000 [m/s] x pi x (DN / 1000 [m])^2 / 4 [m3/s], then
 * scaled to the flow units of ModbusDictionaryM370.FlowUnitsToUShortM370, whose code is
 * 3 x unit + time base (units л, м3, UK gallon, US gallon, кг, т; time bases с, м, ч). Mass units
 * take water, 1000 kg/m3. Until the transmitter knows both its diameter and its units (null), the
 * number is passed through unchanged. ConversionFactorFloatToUshort divides by the same factor that
 * ConversionFactorUshortToFloat multiplies by, so each undoes the other. Example: ДУ50 in м3/ч,
 * 1000 mm/s = 1 m/s x 0.0019635 m2 x 3600 s/h = 7.0686 м3/ч.
 */
namespace ModbusSolution.Model.VariableModel
{
    using System;
    using System.Globalization;
    using ModbusSolution.CrosscuttingConcerns;

    /// <summary>
    /// Пересчёт значений расхода по условному диаметру (ДУ) и единицам измерения расхода для М370.
    /// </summary>
    public static class NDiameter
    {
        /// <summary>
        /// Единиц объёма (массы) в одном м3, по индексу единицы: л, м3, UKG, USG, кг, т.
        /// </summary>
        private static readonly double[] unitsPerCubicMeter = { 1000.0, 1.0, 1.0 / 0.00454609, 1.0 / 0.003785411784, 1000.0, 1.0 };

        /// <summary>
        /// Секунд в единице времени, по индексу: с, м, ч.
        /// </summary>
        private static readonly double[] secondsPerTimeBase = { 1.0, 60.0, 3600.0 };

        /// <summary>
        /// Register number (velocity, mm/s) to flow in flowUnits for the nominal diameter ("ДУ50").
        /// </summary>
        public static float ConversionFactorUshortToFloat(string nominalDiameter, string flowUnits, float value)
        {
            return (float)(value * factor(nominalDiameter, flowUnits));
        }

        /// <summary>
        /// Flow in flowUnits to the register number (velocity, mm/s), the inverse of
        /// ConversionFactorUshortToFloat.
        /// </summary>
        public static float ConversionFactorFloatToUshort(string nominalDiameter, string flowUnits, float value)
        {
            return (float)(value / factor(nominalDiameter, flowUnits));
        }

        /// <summary>
        /// Flow in flowUnits for 1 mm/s.
        /// </summary>
        private static double factor(string nominalDiameter, string flowUnits)
        {
            if (nominalDiameter == null || flowUnits == null)
                return 1.0;
            double diameter = double.Parse(nominalDiameter.Substring(2), CultureInfo.InvariantCulture) / 1000.0;
            ushort code = ModbusDictionaryM370.FlowUnitsToUShortM370[flowUnits];
            return 0.001 * Math.PI * diameter * diameter / 4.0 * unitsPerCubicMeter[code / 3] * secondsPerTimeBase[code % 3];
        }
    }
}
