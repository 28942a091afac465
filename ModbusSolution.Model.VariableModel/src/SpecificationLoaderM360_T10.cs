/*
 * Loads a meter's variable and enumeration definitions into four shared static lists: two from XML
 * strings embedded as resources, and two from factory XML files whose paths the caller passes in.
 * Each loader replaces its list through an XmlSerializer and then checks the result. The embedded
 * lists must contain a fixed set of names. The factory lists must not repeat a name within a
 * collection. Failures surface as ModelException with a localized message, so callers see one
 * exception type. The lists are null until their loader runs, and the four loaders do not depend
 * on one another.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Xml.Serialization;

namespace ModbusSolution.Model.VariableModel
{
	/// <summary>
	/// Loads <see cref="Variable"/> and <see cref="Enumeration"/> specifications into memory.
	/// </summary>
	public static class SpecificationLoaderM360_T10
	{
		/// <summary>
		/// Set only by LoadVariables from the embedded specification; it keeps the deserialized
		/// list even when validation then fails.
		/// </summary>
		public static List<Variable> Variables;
		/// <summary>
		/// Set by LoadFactoryVariables; it merges every collection in the factory file, and only
		/// entries from the "FactoryVariables" collection are flagged as factory variables.
		/// </summary>
		public static List<Variable> FactoryVariables;
		/// <summary>
		/// Set only by LoadEnumerations from the embedded enumeration resource.
		/// </summary>
		public static List<Enumeration> Enumerations;
		/// <summary>
		/// Set by LoadFactoryEnumerations; it is assigned after the duplicate-name check, so a
		/// rejected file leaves the previous list here.
		/// </summary>
		public static List<Enumeration> FactoryEnumerations;

		/// <summary>
		/// Deserializes the embedded variable specification into Variables and then requires every
		/// mandatory name to be present; a parse failure or a missing name both end in a
		/// ModelException carrying the generic program-error text.
		/// </summary>
		public static void LoadVariables()
		{
			try {
				// The serializer is built for List<Variable>, so the embedded XML root must be the
				// serializer's default element for that list type.
				XmlSerializer deserializer = new XmlSerializer(typeof(System.Collections.Generic.List<Variable>));
				StringReader reader = new StringReader(ModbusResource.SpecificationM360_T10);
				//to read a string, use a string reader
				Variables = (List<Variable>)deserializer.Deserialize(reader);
				reader.Close();
				
				// Validation runs only after Variables has been assigned, because
				// validateSpecification reads the static field rather than taking a parameter.
				if (!validateSpecification()) {
					throw new ModelException(string.Format(Localization.strProgramError));
				}
			}
			catch (SystemException) {
				// XmlSerializer reports malformed XML or type mismatches as
				// InvalidOperationException, which is a SystemException, so these errors are
				// reported as a ModelException instead.
				throw new ModelException(string.Format(Localization.strProgramError));
			}
		}

		/// <summary>
		/// Same flow as LoadVariables, applied to the embedded enumeration resource, with
		/// validateEnumerations checking the required names.
		/// </summary>
		public static void LoadEnumerations()
		{
			try {
				XmlSerializer deserializer = new XmlSerializer(typeof(System.Collections.Generic.List<Enumeration>));
				StringReader reader = new StringReader(ModbusResource.EnumerationsM360_T10);
				//to read a string, use a string reader
				Enumerations = (List<Enumeration>)deserializer.Deserialize(reader);
				reader.Close();

				if (!validateEnumerations()) {
					throw new ModelException(string.Format(Localization.strProgramError));
				}
			}
			catch (SystemException) {
				throw new ModelException(string.Format(Localization.strProgramError));
			}
		}

		/// <summary>
		/// Reads a factory file whose root is a list of VariableCollection and flattens all
		/// accepted collections into FactoryVariables. Only the collection names "FactoryVariables"
		/// and "SpecificationVariables" are accepted.
		/// </summary>
		public static void LoadFactoryVariables(string filePath)
		{
			// With the Code Contracts rewriter, a null or empty path raises ArgumentException
			// before any file access.
			Contract.Requires<System.ArgumentException>(!string.IsNullOrEmpty(filePath), Localization.strFilePathMustNotBeEmpty);
			// The existence check sits outside the try block, so the missing-file error keeps its
			// own message rather than the generic invalid-content one.
			if (!File.Exists(filePath)) {
				throw new ModelException(string.Format(Localization.strFileDoesNotExist, Path.GetFullPath(filePath)));
			}
			// Normalizing the path here means every later error message shows the absolute path.
			filePath = Path.GetFullPath(filePath);

			TextReader reader = null;
			try {
				// Built in a fresh list that replaces FactoryVariables only once the whole file has
				// loaded, so if a later collection fails, the field keeps its previous contents.
				var factoryVariables = new List<Variable>();
				XmlSerializer deserializer = new XmlSerializer(typeof(System.Collections.Generic.List<VariableCollection>));
				reader = new StreamReader(filePath);

				List<VariableCollection> variableCollections = (List<VariableCollection>)deserializer.Deserialize(reader);
				//to read a file, use a StreamReader (or any other TextReader)
				foreach (VariableCollection collection in variableCollections) {
					// Inside the factory collection, each variable is counted against its own
					// collection. For example, names A, B, A give two matches when the first A is
					// checked, so loading stops. Duplicates across two different collections are
					// not checked.
					if (collection.Name == "FactoryVariables") {
						foreach (Variable variable in collection.Variables) {
							if (collection.Variables.FindAll(x => variable.Name == x.Name).Count > 1) {
								throw new ModelException(Localization.strDuplicatedVariablesNames);
							}
							// The flag is set only after that variable's duplicate check passes.
							// Variables from "SpecificationVariables" keep whatever value the XML
							// gave them.
							variable.IsFactoryVariable = true;
						}
					}
					else if (collection.Name != "SpecificationVariables") {
						throw new ModelException(Localization.strWrongVariableCollectionName);
					}
					// Both accepted kinds of collection are appended in file order, so
					// FactoryVariables may mix flagged and unflagged entries.
					factoryVariables.AddRange(collection.Variables);
				}
				FactoryVariables = factoryVariables;
			}
			catch (SystemException) {
				// Parse and I/O failures that derive from SystemException are reported with the
				// normalized file path.
				throw new ModelException(string.Format(Localization.strContentInvalid, filePath));
			}
			finally {
				// Reader is still null if the StreamReader constructor threw, so this guard avoids
				// a second exception from the cleanup.
				if (reader != null) {
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Reads a factory file whose root is a plain list of Enumeration into FactoryEnumerations
		/// and rejects the file if two entries share a name.
		/// </summary>
		public static void LoadFactoryEnumerations(string filePath)
		{
			// Same preconditions and path handling as LoadFactoryVariables.
			Contract.Requires<System.ArgumentException>(!string.IsNullOrEmpty(filePath), Localization.strFilePathMustNotBeEmpty);
			if (!File.Exists(filePath)) {
				throw new ModelException(string.Format(Localization.strFileDoesNotExist, Path.GetFullPath(filePath)));
			}
			filePath = Path.GetFullPath(filePath);

			TextReader reader = null;
			try {
				XmlSerializer deserializer = new XmlSerializer(typeof(System.Collections.Generic.List<Enumeration>));
				reader = new StreamReader(filePath);

				//to read a file, use a StreamReader (or any other TextReader)
				var enumerations = (List<Enumeration>)deserializer.Deserialize(reader);
				// Each entry is counted against the whole list, which makes the check quadratic in
				// the number of enumerations. The first name found twice stops the load.
				foreach (Enumeration enumer in enumerations) {
					if (enumerations.FindAll(x => enumer.Name == x.Name).Count > 1) {
						throw new ModelException(Localization.strDuplicatedEnumerationsNames);
					}
				}
				FactoryEnumerations = enumerations;
				// The reader is closed here on success and again in finally on every path; a
				// second Close on a StreamReader has no effect.
				reader.Close();
			}
			catch (SystemException) {
				throw new ModelException(string.Format(Localization.strContentInvalid, filePath));
			}
			finally {
				if (reader != null) {
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Returns true only when Variables contains an entry for every listed name. Each Exists
		/// call is an exact, case-sensitive string comparison and scans the whole list. The
		/// &amp;&amp; chain stops at the first missing name. Extra names and repeated names in the
		/// specification are not checked. Adding a required variable means adding another Exists
		/// clause with the exact name used in the embedded XML.
		/// </summary>
		private static bool validateSpecification()
		{
			// Variables must be non-null here; LoadVariables guarantees this by assigning it
			// before the call.
			if (Variables.Exists(x => x.Name == "Массовый расход") &&
				Variables.Exists(x => x.Name == "Плотность") &&
				Variables.Exists(x => x.Name == "Температура трубки") &&
				Variables.Exists(x => x.Name == "Второстепенная температура") &&
				Variables.Exists(x => x.Name == "Суммарная масса L") &&
				Variables.Exists(x => x.Name == "Суммарная масса H") &&
				Variables.Exists(x => x.Name == "Объемный расход") &&
				Variables.Exists(x => x.Name == "Суммарный объем L") &&
				Variables.Exists(x => x.Name == "Суммарный объем H") &&
				Variables.Exists(x => x.Name == "Внутренняя скорость ПП") &&
				Variables.Exists(x => x.Name == "Число Рейнольдса ПП") &&
				Variables.Exists(x => x.Name == "Концентрация 1 (по массе)") &&
				Variables.Exists(x => x.Name == "Концентрация 2 (по объему)") &&
				Variables.Exists(x => x.Name == "Продолжительность включения") &&
				Variables.Exists(x => x.Name == "Динамический ноль") &&
				Variables.Exists(x => x.Name == "Задающая частота") &&
				Variables.Exists(x => x.Name == "Амплитуда возбуждения") &&
				Variables.Exists(x => x.Name == "Амплитуда левой катушки детектора") &&
				Variables.Exists(x => x.Name == "Амплитуда правой катушки детектора") &&
				Variables.Exists(x => x.Name == "Сброс суммарного значения") &&
				Variables.Exists(x => x.Name == "Калибровка ноля") &&
				Variables.Exists(x => x.Name == "Калибровка плотности") &&
				Variables.Exists(x => x.Name == "Опорное значение калибровки плотности") &&
				Variables.Exists(x => x.Name == "Ввод пароля") &&
				Variables.Exists(x => x.Name == "Восстановление заводского ноля") &&
				Variables.Exists(x => x.Name == "Восстановление заводской калибровки плотности") &&
				Variables.Exists(x => x.Name == "Направление потока") &&
				Variables.Exists(x => x.Name == "Отсечка по низкому расходу") &&
				Variables.Exists(x => x.Name == "Ноль") &&
				Variables.Exists(x => x.Name == "Продолжительность калибровки ноля") &&
				Variables.Exists(x => x.Name == "Режим сумматора") &&
				Variables.Exists(x => x.Name == "Поправочный коэффициент для расхода") &&
				Variables.Exists(x => x.Name == "Поправочное смещение для расхода") &&
				Variables.Exists(x => x.Name == "Поправочный коэффициент для плотности") &&
				Variables.Exists(x => x.Name == "Поправочное смещение для плотности") &&
				Variables.Exists(x => x.Name == "Фиксированный технологический параметр") &&
				Variables.Exists(x => x.Name == "Фиксированное значение массового расхода") &&
				Variables.Exists(x => x.Name == "Фиксированное значение плотности") &&
				Variables.Exists(x => x.Name == "Фиксированное значение температуры трубки") &&
				Variables.Exists(x => x.Name == "Фиксированное значение объемного расхода") &&
				Variables.Exists(x => x.Name == "Внешняя введенная температура корпуса") &&
				Variables.Exists(x => x.Name == "Поправка на внешнюю введенную температура корпуса") &&
				Variables.Exists(x => x.Name == "Внешнее введенное давление технологического процесса") &&
				Variables.Exists(x => x.Name == "Поправка на внешнее введенное давление технологического процесса") &&
				Variables.Exists(x => x.Name == "Внешняя введенная скорость звука") &&
				Variables.Exists(x => x.Name == "Поправка на внешнюю введенную скорость звука") &&
				Variables.Exists(x => x.Name == "Внешняя введенная температура технологического процесса") &&
				Variables.Exists(x => x.Name == "Поправка на внешнюю введенную температуру технологического процесса") &&
				Variables.Exists(x => x.Name == "Внешняя введенная вязкость технологической среды") &&
				Variables.Exists(x => x.Name == "Поправка на внешнюю введенную вязкость технологической среды") &&
				Variables.Exists(x => x.Name == "Режим измерения концентрации") &&
				Variables.Exists(x => x.Name == "Адрес Modbus") &&
				Variables.Exists(x => x.Name == "Скорость передачи данных по Modbus") &&
				Variables.Exists(x => x.Name == "Контроль четности Modbus") &&
				Variables.Exists(x => x.Name == "Формат порядка байт Modbus") &&
				Variables.Exists(x => x.Name == "Фиксированный токовый выход") &&
				Variables.Exists(x => x.Name == "Фиксированное значение токового выхода") &&
				Variables.Exists(x => x.Name == "Калиброванное значение токового выхода при 20 мА") &&
				Variables.Exists(x => x.Name == "Калиброванное значение токового выхода при 4 мА") &&
				Variables.Exists(x => x.Name == "Измеряемый параметр токового выхода") &&
				Variables.Exists(x => x.Name == "Макс. значение измеряемого параметра токового выхода") &&
				Variables.Exists(x => x.Name == "Мин. значение измеряемого параметра токового выхода") &&
				Variables.Exists(x => x.Name == "Режим токового выхода") &&
				Variables.Exists(x => x.Name == "Макс. частота частотного выхода") &&
				Variables.Exists(x => x.Name == "Фиксированный частотный выход") &&
				Variables.Exists(x => x.Name == "Фиксированное значение частотного выхода") &&
				Variables.Exists(x => x.Name == "Измеряемый параметр частотного выхода") &&
				Variables.Exists(x => x.Name == "Макс. значение измеряемого параметра частотного выхода") &&
				Variables.Exists(x => x.Name == "Мин. значение измеряемого параметра частотного выхода") &&
				Variables.Exists(x => x.Name == "Частотный или импульсный выход") &&
				Variables.Exists(x => x.Name == "Значение на импульс") &&
				Variables.Exists(x => x.Name == "Полярность частоты или импульса") &&
				Variables.Exists(x => x.Name == "Ширина импульса") &&
				Variables.Exists(x => x.Name == "Адрес HART") &&
				Variables.Exists(x => x.Name == "Пароль пользователя") &&
				Variables.Exists(x => x.Name == "Версия ПО") &&
				Variables.Exists(x => x.Name == "Версия аппаратного обеспечения") &&
				Variables.Exists(x => x.Name == "Общее время работы") &&
				Variables.Exists(x => x.Name == "Макс. измеренный массовый расход") &&
				Variables.Exists(x => x.Name == "Мин. измеренный массовый расход") &&
				Variables.Exists(x => x.Name == "Макс. измеренная плотность") &&
				Variables.Exists(x => x.Name == "Мин. измеренная плотность") &&
				Variables.Exists(x => x.Name == "Макс. измеренная температура трубки") &&
				Variables.Exists(x => x.Name == "Мин. измеренная температура трубки") &&
				Variables.Exists(x => x.Name == "Макс. измеренная второстепенная температура") &&
				Variables.Exists(x => x.Name == "Мин. измеренная второстепенная температура") &&
				Variables.Exists(x => x.Name == "Макс. измеренная амплитуда возбуждения") &&
				Variables.Exists(x => x.Name == "Мин. измеренная амплитуда возбуждения") &&
				Variables.Exists(x => x.Name == "Макс. измеренная амплитуда детектора A") &&
				Variables.Exists(x => x.Name == "Мин. измеренная амплитуда детектора A") &&
				Variables.Exists(x => x.Name == "Макс. измеренная амплитуда детектора B") &&
				Variables.Exists(x => x.Name == "Мин. измеренная амплитуда детектора B") &&
				Variables.Exists(x => x.Name == "Макс. измеренная амплитуда напряжения возбуждения") &&
				Variables.Exists(x => x.Name == "Мин. измеренная амплитуда напряжения возбуждения") &&
				Variables.Exists(x => x.Name == "Макс. измеренная амплитуда тока возбуждения") &&
				Variables.Exists(x => x.Name == "Мин. измеренная амплитуда тока возбуждения") &&
				Variables.Exists(x => x.Name == "Макс. измеренная температура печатной платы") &&
				Variables.Exists(x => x.Name == "Мин. измеренная температура печатной платы") &&
				Variables.Exists(x => x.Name == "Серийный номер ЭП") &&
				Variables.Exists(x => x.Name == "Серийный номер ПП") &&
				Variables.Exists(x => x.Name == "Дата калибровки") &&
				Variables.Exists(x => x.Name == "Дата изготовления") &&
				Variables.Exists(x => x.Name == "Идентификатор типа ПП") &&
				Variables.Exists(x => x.Name == "Значение компенсации точки калибровки плотности 1") &&
				Variables.Exists(x => x.Name == "Значение компенсации точки калибровки плотности 2") &&
				Variables.Exists(x => x.Name == "Частота точки калибровки плотности 1") &&
				Variables.Exists(x => x.Name == "Частота точки калибровки плотности 2") &&
				Variables.Exists(x => x.Name == "Точки калибровки плотности 1") &&
				Variables.Exists(x => x.Name == "Точки калибровки плотности 2") &&
				Variables.Exists(x => x.Name == "Максимальный расход") &&
				Variables.Exists(x => x.Name == "Номинальный расход") &&
				Variables.Exists(x => x.Name == "Температура калибровки ноля") &&
				Variables.Exists(x => x.Name == "Плотность калибровки ноля") &&
				Variables.Exists(x => x.Name == "Модель преобразователя") &&
				Variables.Exists(x => x.Name == "Адрес Modbus 2") &&
				Variables.Exists(x => x.Name == "Скорость передачи данных по Modbus 2") &&
				Variables.Exists(x => x.Name == "Контроль четности Modbus 2") &&
				Variables.Exists(x => x.Name == "Формат порядка байт Modbus 2") &&
				Variables.Exists(x => x.Name == "Единицы измерения массового расхода") &&
				Variables.Exists(x => x.Name == "Единицы измерения объемного расхода")) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Applies the same presence-only rule to Enumerations. Most names listed here also appear
		/// in the required variable list. "Включение или выключение параметра" is the exception: it
		/// is required only as an enumeration.
		/// </summary>
		private static bool validateEnumerations()
		{
			// Enumerations must already be assigned; LoadEnumerations calls this right after
			// deserializing.
			if (Enumerations.Exists(x => x.Name == "Калибровка плотности") &&
				Enumerations.Exists(x => x.Name == "Направление потока") &&
				Enumerations.Exists(x => x.Name == "Режим сумматора") &&
				Enumerations.Exists(x => x.Name == "Фиксированный технологический параметр") &&
				Enumerations.Exists(x => x.Name == "Включение или выключение параметра") &&
				Enumerations.Exists(x => x.Name == "Режим измерения концентрации") &&
				Enumerations.Exists(x => x.Name == "Скорость передачи данных по Modbus") &&
				Enumerations.Exists(x => x.Name == "Контроль четности Modbus") &&
				Enumerations.Exists(x => x.Name == "Формат порядка байт Modbus") &&
				Enumerations.Exists(x => x.Name == "Режим токового выхода") &&
				Enumerations.Exists(x => x.Name == "Измеряемый параметр токового выхода") &&
				Enumerations.Exists(x => x.Name == "Измеряемый параметр частотного выхода") &&
				Enumerations.Exists(x => x.Name == "Частотный или импульсный выход") &&
				Enumerations.Exists(x => x.Name == "Полярность частоты или импульса") &&
				Enumerations.Exists(x => x.Name == "Единицы измерения массового расхода") &&
				Enumerations.Exists(x => x.Name == "Единицы измерения объемного расхода")) {
				return true;
			}
			return false;
		}
	}
}
