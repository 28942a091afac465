namespace ModbusSolution.Model.VariableModel
{
    using System.Collections.Generic;

    /// <summary>
    /// Именованная группа переменных файла заводских переменных ("FactoryVariables" или
    /// "SpecificationVariables").
    /// </summary>
    public class VariableCollection
    {
        public string Name { get; set; }

        public List<Variable> Variables { get; set; }
    }
}
