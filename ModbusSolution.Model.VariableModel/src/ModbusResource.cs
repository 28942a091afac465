/*
 * Returns the built-in XML texts that the specification loaders deserialize. Each property passes
 * a short name to getText, which reads the matching manifest resource of this assembly to the end
 * as a string. Nothing is cached, so every access opens and reads the resource again.
 */
namespace ModbusSolution.Model.VariableModel
{
    using System.IO;

    /// <summary>
    /// Встроенные спецификации: the text of src/Resources/&lt;Name&gt;.xml, embedded in the assembly.
    /// </summary>
    internal static class ModbusResource
    {
        internal static string Specification { get { return getText("Specification"); } }

        internal static string Enumerations { get { return getText("Enumerations"); } }

        internal static string SpecificationM370 { get { return getText("SpecificationM370"); } }

        internal static string EnumerationsM370 { get { return getText("EnumerationsM370"); } }

        internal static string SpecificationM360_T1 { get { return getText("SpecificationM360_T1"); } }

        internal static string EnumerationsM360_T1 { get { return getText("EnumerationsM360_T1"); } }

        internal static string SpecificationM360_T10 { get { return getText("SpecificationM360_T10"); } }

        internal static string EnumerationsM360_T10 { get { return getText("EnumerationsM360_T10"); } }

        private static string getText(string name)
        {
            // For "Specification" the manifest name is
            // ModbusSolution.Model.VariableModel.Resources.Specification.xml. A name with no such
            // resource gives a null stream, and the StreamReader constructor then throws
            // ArgumentNullException, which the loaders' SystemException handlers turn into a
            // ModelException.
            using (Stream stream = typeof(ModbusResource).Assembly.GetManifestResourceStream("ModbusSolution.Model.VariableModel.Resources." + name + ".xml"))
            {
                using (var reader = new StreamReader(stream))
                    return reader.ReadToEnd();
            }
        }
    }
}
