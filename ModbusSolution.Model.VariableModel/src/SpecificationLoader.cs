/*
 * Reads the meter's parameter list and value lists from built-in XML resources, and optionally
 * from factory XML files, into four shared static lists that other code reads after loading. The
 * built-in loaders deserialize a resource and then confirm that a fixed set of required names is
 * present. The factory loaders check the path, parse the file with DTDs prohibited, and reject
 * duplicate names or unknown collection names. Every failure, whether parsing, I/O or a validation
 * miss, reaches the caller as a ModelException with a localized message.
 */
namespace ModbusSolution.Model.VariableModel
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.Contracts;
	using System.Xml.Serialization;
	using System.Xml;
	using System.IO;

	public static class SpecificationLoader
	{
		/// <summary>
		/// Set by LoadVariables and null until it runs; validateSpecification reads it, so it must
		/// be assigned before that check.
		/// </summary>
		public static List<Variable> Variables;
		/// <summary>
		/// Holds entries from both accepted collections of the factory file, not only the flagged
		/// factory ones.
		/// </summary>
		public static List<Variable> FactoryVariables;
		public static List<Enumeration> Enumerations;		
		/// <summary>
		/// Replaced wholesale on each LoadFactoryEnumerations call.
		/// </summary>
		public static List<Enumeration> FactoryEnumerations;

		/// <summary>
		/// The resource is compiled in, so a failure here points to a bad build rather than bad
		/// user input, and it is reported as a program error.
		/// </summary>
		public static void LoadVariables()
		{
			try
			{
				var serializer = new XmlSerializer(typeof(List<Variable>));
				StringReader reader = new StringReader(ModbusResource.Specification);		
				Variables = (List<Variable>)serializer.Deserialize(reader);
				reader.Close();

				// Runs only after Variables is assigned, because the check reads that field.
				if (!validateSpecification())
				{
					throw new ModelException(string.Format(Localization.strProgramError));
				}
			}
			catch(System.SystemException)
			{
				// Parsing failures from XmlSerializer are wrapped in InvalidOperationException,
				// which derives from SystemException, so malformed resource XML lands here.
				throw new ModelException(string.Format(Localization.strProgramError));
			}		
		}

		/// <summary>
		/// Same flow as LoadVariables, but for value lists, and checked by validateEnumerations.
		/// </summary>
		public static void LoadEnumerations()
		{
			try
			{
				var serializer = new XmlSerializer(typeof(List<Enumeration>));
				StringReader reader = new StringReader(ModbusResource.Enumerations);
				Enumerations = (List<Enumeration>)serializer.Deserialize(reader);
				reader.Close();

				if (!validateEnumerations())
				{
					throw new ModelException(string.Format(Localization.strProgramError));
				}
			}
			catch(System.SystemException)
			{
				throw new ModelException(string.Format(Localization.strProgramError));
			}		
		}

		public static void LoadFactoryVariables(string filePath)
		{
			// Code Contracts throws ArgumentException for a null or empty path before any file
			// access.
			Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(filePath), Localization.strFilePathMustNotBeEmpty);

			if (!File.Exists(filePath))
			{
				// The message shows the full path so the user can see which location was tried for
				// a relative path.
				throw new ModelException(string.Format(Localization.strFileDoesNotExist, Path.GetFullPath(filePath)));
			}

			filePath = Path.GetFullPath(filePath);
			TextReader reader = null;
			try
			{				
				// Built in a fresh list, so entries from an earlier load never mix with this file's
				// entries.
				var factoryVariables = new List<Variable>();
				var serializer = new XmlSerializer(typeof(List<VariableCollection>));
				reader = new StreamReader(filePath);
				// DTDs are rejected and no resolver is set, so the file cannot pull in external
				// entities or documents.
				var xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
				List<VariableCollection> collections = (List<VariableCollection>)serializer.Deserialize(xmlReader);
				foreach (var collection in collections)
				{
					if (collection.Name == "FactoryVariables")
					{
						foreach (var variable in collection.Variables)
						{
							// The count includes the current item, so more than one means another
							// entry shares its name; for names A, B, A the first A counts 2 and
							// loading stops.
							if (collection.Variables.FindAll(x => variable.Name == x.Name).Count > 1)
							{
								throw new ModelException(Localization.strDuplicatedVariablesNames);
							}
							// Only entries in the FactoryVariables collection get this flag;
							// SpecificationVariables entries are added unflagged.
							variable.IsFactoryVariable = true;
						}
					}
					else if(collection.Name != "SpecificationVariables"){
						// Any collection name other than the two accepted ones rejects the whole
						// file.
						throw new ModelException(Localization.strWrongVariableCollectionName);
					}
					// Reached for both accepted collections, so FactoryVariables is their
					// concatenation in file order.
					factoryVariables.AddRange(collection.Variables);
				}
				FactoryVariables = factoryVariables;
			}
			catch (System.SystemException)
			{
				throw new ModelException(string.Format(Localization.strContentInvalid, filePath));
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		public static void LoadFactoryEnumerations(string filePath)
		{
			Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(filePath), Localization.strFilePathMustNotBeEmpty);

			if (!File.Exists(filePath))
			{
				throw new ModelException(string.Format(Localization.strFileDoesNotExist, Path.GetFullPath(filePath)));
			}

			filePath = Path.GetFullPath(filePath);
			TextReader reader = null;
			try
			{				
				var serializer = new XmlSerializer(typeof(List<Enumeration>));
				reader = new StreamReader(filePath);
				var xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
				var enumerations = (List<Enumeration>)serializer.Deserialize(xmlReader);
				foreach (var enumeration in enumerations)
				{
					// The same self-inclusive count as for variables; duplicates are checked
					// across the whole file, since there are no collections here.
					if (enumerations.FindAll(x => enumeration.Name == x.Name).Count > 1)
					{
						throw new ModelException(Localization.strDuplicatedEnumerationsNames);
					}
				}
				FactoryEnumerations = enumerations;
				reader.Close();
			}
			catch (System.SystemException)
			{
				throw new ModelException(string.Format(Localization.strContentInvalid, filePath));
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Returns false at the first missing name, because &amp;&amp; stops evaluating there;
		/// extra names in the list are allowed.
		/// </summary>
		private static bool validateSpecification()
		{
			return	Variables.Exists(x => x.Name == "Накопленный объём") &&
					Variables.Exists(x => x.Name == "Класс точности") &&
				    Variables.Exists(x => x.Name == "Климатическое исполнение") &&
					Variables.Exists(x => x.Name == "Время демпфирования") &&
					Variables.Exists(x => x.Name == "Неделя") &&
					Variables.Exists(x => x.Name == "Задержка") &&
					Variables.Exists(x => x.Name == "Адрес устройства") &&
					Variables.Exists(x => x.Name == "Скорость обмена") &&
					Variables.Exists(x => x.Name == "Четность") &&
					Variables.Exists(x => x.Name == "Количество стоп бит") &&
					Variables.Exists(x => x.Name == "Ошибки") &&
					Variables.Exists(x => x.Name == "Исполнение по назначению") &&
					Variables.Exists(x => x.Name == "Формат передачи данных типа float") &&
					Variables.Exists(x => x.Name == "Мгновенный расход") &&
					Variables.Exists(x => x.Name == "Мгновенный расход в процентах") &&
					Variables.Exists(x => x.Name == "Единицы измерения расхода") &&
					Variables.Exists(x => x.Name == "Версия аппаратного обеспечения") &&
					Variables.Exists(x => x.Name == "Идентификатор") &&
					Variables.Exists(x => x.Name == "Цена импульса") &&
					Variables.Exists(x => x.Name == "Длительность импульса") &&
					Variables.Exists(x => x.Name == "НПИ") &&
					Variables.Exists(x => x.Name == "Код материала") &&
					Variables.Exists(x => x.Name == "Максимальный верхний предел измерений") &&
					Variables.Exists(x => x.Name == "Предельно допустимое рабочее давление") &&
					Variables.Exists(x => x.Name == "Минимальный нижний предел измерений") &&
					Variables.Exists(x => x.Name == "Минимальный диапазон измерений") &&
					Variables.Exists(x => x.Name == "Серийный номер") &&
					Variables.Exists(x => x.Name == "Заводской номер сенсора") &&
					Variables.Exists(x => x.Name == "Версия программного обеспечения") &&
					Variables.Exists(x => x.Name == "Температура") &&
					Variables.Exists(x => x.Name == "Время наработки") &&
					Variables.Exists(x => x.Name == "Исполнение по условному диаметру") &&
					Variables.Exists(x => x.Name == "ВПИ") &&
					Variables.Exists(x => x.Name == "Пользовательские данные") &&
					Variables.Exists(x => x.Name == "Предупреждения") &&
					Variables.Exists(x => x.Name == "Защита от записи") &&
					Variables.Exists(x => x.Name == "Год") &&
					Variables.Exists(x => x.Name == "Период имитируемого сигнала вихря");
		}

		/// <summary>
		/// Confirms that every value list the program needs exists by name; LoadEnumerations turns
		/// a false result into a ModelException.
		/// </summary>
		private static bool validateEnumerations()
		{
			return Enumerations.Exists(x => x.Name == "Диаметр") &&
				   Enumerations.Exists(x => x.Name == "Скорость") &&
				   Enumerations.Exists(x => x.Name == "Четность") &&
				   Enumerations.Exists(x => x.Name == "Количество стоп бит") &&
				   Enumerations.Exists(x => x.Name == "Единицы измерения") &&
				   Enumerations.Exists(x => x.Name == "Климатическое исполнение") &&
				   Enumerations.Exists(x => x.Name == "Исполнение по назначению") &&
				   Enumerations.Exists(x => x.Name == "Цена импульса");
		}
	}
}
