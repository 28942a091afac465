/*
 * Reads the built-in flowmeter register list and value-choice list from XML strings in
 * ModbusResource into static fields, then checks each against a fixed set of names that must be
 * present. Either a parse failure or a missing name surfaces as a ModelException carrying
 * strProgramError. Factory lists come from a caller-supplied XML file into separate static fields,
 * and duplicate names or unexpected collection names are rejected. Each load overwrites only its
 * own field, and no method here links variables to enumerations or merges factory data into the
 * built-in lists. The private validators read the field that was assigned just before they run, so
 * each must be called after its load has set that field.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;
using System.Xml.Serialization;

namespace ModbusSolution.Model.VariableModel {
	/// <summary>
	/// Загрузчик спецификаций расходомера
	/// </summary>
	public static class SpecificationLoaderM370 {
		/// <summary>
		/// Переменные
		/// </summary>
		public static List<Variable> Variables;

		/// <summary>
		/// Фабричные переменные
		/// </summary>
		public static List<Variable> FactoryVariables;

		/// <summary>
		/// Перечисления для переменных
		/// </summary>
		public static List<Enumeration> Enumerations;

		/// <summary>
		/// Фабричные перечисления
		/// </summary>
		public static List<Enumeration> FactoryEnumerations;

		/// <summary>
		/// Загрузка переменных
		/// </summary>
		public static void LoadVariables() {
			// Variables is assigned before validation runs, so when a required name is missing the
			// exception is thrown but the field still holds the parsed list.
			try {
				var serializer = new XmlSerializer(typeof(List<Variable>));
				var reader = new StringReader(ModbusResource.SpecificationM370);
				// Deserialize throws InvalidOperationException for malformed XML or content that
				// does not fit Variable, and the catch below turns that into strProgramError.
				Variables = (List<Variable>)serializer.Deserialize(reader);
				reader.Close();
				if (!validateSpecification()) {
					// The caller gets a ModelException with strProgramError either way: if
					// ModelException is itself a SystemException, the catch below rethrows one
					// with the same message.
					throw new ModelException(String.Format(Localization.strProgramError));
				}
			}
			catch (SystemException) {
				// Collapses any runtime failure, such as a null resource string rejected by
				// StringReader, malformed XML or a cast mismatch, into one generic error, and the
				// original exception and its details are dropped.
				throw new ModelException(String.Format(Localization.strProgramError));
			}
		}

		/// <summary>
		/// Загрузка перечислений
		/// </summary>
		public static void LoadEnumerations() {
			// Follows the same steps as LoadVariables but for the choice lists: Enumerations is
			// set before validateEnumerations runs, and every failure ends as strProgramError.
			try {
				var serializer = new XmlSerializer(typeof(List<Enumeration>));
				var reader = new StringReader(ModbusResource.EnumerationsM370);
				Enumerations = (List<Enumeration>)serializer.Deserialize(reader);
				reader.Close();
				if (!validateEnumerations()) {
					throw new ModelException(String.Format(Localization.strProgramError));
				}
			}
			catch (SystemException) {
				throw new ModelException(String.Format(Localization.strProgramError));
			}
		}

		/// <summary>
		/// Загрузка фабричных переменных
		/// </summary>
		public static void LoadFactoryVariables(string filePath) {
			// With the Code Contracts rewriter in place, this throws ArgumentException carrying
			// strFilePathMustNotBeEmpty for a null or empty path, before any file access.
			Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(filePath), Localization.strFilePathMustNotBeEmpty);
			if (!File.Exists(filePath)) {
				// The missing-file message shows the resolved absolute path, so a relative
				// "factory.xml" appears with the current working directory prepended.
				throw new ModelException(String.Format(Localization.strFileDoesNotExist, Path.GetFullPath(filePath)));
			}
			// Resolved once here so that the opened file and the strContentInvalid message name
			// the same location.
			filePath = Path.GetFullPath(filePath);
			TextReader reader = null;
			try {
				// Built in a fresh list that replaces FactoryVariables only once the whole file has
				// loaded, so a failure partway leaves its previous contents.
				var factoryVariables = new List<Variable>();
				// The file holds a list of named VariableCollection groups rather than a flat list
				// of variables.
				var serializer = new XmlSerializer(typeof(List<VariableCollection>));
				reader = new StreamReader(filePath);
				var collections = (List<VariableCollection>)serializer.Deserialize(reader);
				foreach (var collection in collections) {
					// Only the "FactoryVariables" group is checked for duplicates and marked;
					// group and variable names are compared with exact, case-sensitive string
					// equality.
					if (collection.Name == "FactoryVariables") {
						foreach (var variable in collection.Variables) {
							// Counts every entry with this name, including the variable itself, so
							// a count above one means a repeat: names A, B, A give 2 at the first
							// A and the load stops. Each lookup scans the whole group, so the
							// check grows quadratically with group size, and repeats across groups
							// or inside "SpecificationVariables" are not checked.
							int duplicates = collection.Variables.FindAll(x => variable.Name == x.Name).Count;
							if (duplicates > 1) {
								throw new ModelException(Localization.strDuplicatedVariablesNames);
							}
							// Marking happens in the same pass as the duplicate check, so
							// variables before a duplicate are already flagged when the exception
							// is thrown.
							variable.IsFactoryVariable = true;
						}
					}
					else if (collection.Name != "SpecificationVariables") {
						// Any group name other than the two recognised ones rejects the whole
						// file.
						throw new ModelException(Localization.strWrongVariableCollectionName);
					}
					// "SpecificationVariables" groups are appended with IsFactoryVariable left as
					// deserialized, so both kinds of group end up in the one FactoryVariables
					// list, in file order.
					factoryVariables.AddRange(collection.Variables);
				}
				FactoryVariables = factoryVariables;
			}
			catch (SystemException) {
				// Malformed XML or an I/O error while reading is reported as strContentInvalid
				// with the absolute path. If ModelException is a SystemException, the duplicate
				// and collection-name messages above are replaced by this one too.
				throw new ModelException(String.Format(Localization.strContentInvalid, filePath));
			}
			finally {
				// reader stays null if the StreamReader constructor threw, hence the check;
				// otherwise the file is closed on every path, including exceptions.
				if (reader != null) {
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Загрузка фабричных перечислений
		/// </summary>
		public static void LoadFactoryEnumerations(string filePath) {
			// Same argument and existence checks as LoadFactoryVariables, with the same absolute
			// path in the missing-file message.
			Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(filePath), Localization.strFilePathMustNotBeEmpty);
			if (!File.Exists(filePath)) {
				throw new ModelException(String.Format(Localization.strFileDoesNotExist, Path.GetFullPath(filePath)));
			}
			filePath = Path.GetFullPath(filePath);
			TextReader reader = null;
			try {
				var serializer = new XmlSerializer(typeof(List<Enumeration>));
				reader = new StreamReader(filePath);
				// Stored in FactoryEnumerations only after the check, so on a duplicate the field
				// keeps its previous list.
				var enumerations = (List<Enumeration>)serializer.Deserialize(reader);
				foreach (var enumer in enumerations) {
					// Unlike factory variables, the whole list is checked as one flat set: names
					// X, Y, X give a count of 2 at the first X and the load fails.
					int duplicates = enumerations.FindAll(x => enumer.Name == x.Name).Count;
					if (duplicates > 1) {
						throw new ModelException(Localization.strDuplicatedEnumerationsNames);
					}
				}
				FactoryEnumerations = enumerations;
				// On the success path the finally block closes the reader again; on exception
				// paths the finally block is the only close.
				reader.Close();
			}
			catch (SystemException) {
				// Same collapsing as in LoadFactoryVariables: the duplicate message reaches the
				// caller only if ModelException is not a SystemException.
				throw new ModelException(String.Format(Localization.strContentInvalid, filePath));
			}
			finally {
				if (reader != null) {
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Проверка на совпадение переменных модели с спецификацией
		/// </summary>
		private static bool validateSpecification() {
			// Passes only if every name in this chain occurs at least once in Variables, and the
			// first missing name drops straight to return false. Each Exists is a linear scan,
			// matching is exact and case-sensitive, extra variables are allowed, and repeated
			// names are not detected. An empty list fails at this first check.
			if (Variables.Exists(x => x.Name == "Выбор протокола обмена")) { 
				if (Variables.Exists(x => x.Name == "Адрес устройства")) { 
					if (Variables.Exists(x => x.Name == "Скорость передачи данных")) { 
						if (Variables.Exists(x => x.Name == "Исполнение по условному диаметру")) { 
							if (Variables.Exists(x => x.Name == "Направление потока")) { 
								if (Variables.Exists(x => x.Name == "Верхний предел измерения расхода")) { 
									if (Variables.Exists(x => x.Name == "Единицы измерения расхода")) { 
										if (Variables.Exists(x => x.Name == "Время демпфирования")) { 
											if (Variables.Exists(x => x.Name == "Значение отсечки малого расхода")) { 
												if (Variables.Exists(x => x.Name == "Включение отсечки")) { 
													if (Variables.Exists(x => x.Name == "Единицы измерения сумматора")) { 
														if (Variables.Exists(x => x.Name == "Контроль обратного потока")) { 
															if (Variables.Exists(x => x.Name == "Калибровка нуля токового выхода")) { 
																if (Variables.Exists(x => x.Name == "Калибровка диапазона токового выхода")) { 
																	if (Variables.Exists(x => x.Name == "Выбор между частотным и импульсным выходом")) { 
																		if (Variables.Exists(x => x.Name == "Единицы измерения импульсного выхода")) { 
																			if (Variables.Exists(x => x.Name == "Цена импульса")) { 
																				if (Variables.Exists(x => x.Name == "Длительность импульса")) { 
																					if (Variables.Exists(x => x.Name == "Максимальная частота частотного выхода")) { 
																						if (Variables.Exists(x => x.Name == "Включение аварийного сообщения превышения верхней уставки")) { 
																							if (Variables.Exists(x => x.Name == "Величина верхней уставки")) { 
																								if (Variables.Exists(x => x.Name == "Включение аварийного сообщения выхода за нижнюю уставку")) { 
																									if (Variables.Exists(x => x.Name == "Величина нижней уставки")) { 
																										if (Variables.Exists(x => x.Name == "Включение аварийного сообщения незаполненного трубопровода")) { 
																											if (Variables.Exists(x => x.Name == "Значение незаполненного трубопровода")) { 
																												if (Variables.Exists(x => x.Name == "Частота тока возбуждения катушек")) { 
																													if (Variables.Exists(x => x.Name == "Установка нуля потока")) { 
																														if (Variables.Exists(x => x.Name == "Калибровочный коэффициент")) { 
																															if (Variables.Exists(x => x.Name == "Заводской калибровочный коэффициент")) { 
																																if (Variables.Exists(x => x.Name == "Амплитуда помехи")) { 
																																	if (Variables.Exists(x => x.Name == "Время подавления помехи")) { 
																																		if (Variables.Exists(x => x.Name == "Режим токового выхода")) { 
																																			if (Variables.Exists(x => x.Name == "Мониторинг обрыва катушек")) { 
																																				if (Variables.Exists(x => x.Name == "Точка скорости 1")) { 
																																					if (Variables.Exists(x => x.Name == "Значение скорости в точке 1")) { 
																																						if (Variables.Exists(x => x.Name == "Точка скорости 2")) { 
																																							if (Variables.Exists(x => x.Name == "Значение скорости в точке 2")) { 
																																								if (Variables.Exists(x => x.Name == "Точка скорости 3")) { 
																																									if (Variables.Exists(x => x.Name == "Значение скорости в точке 3")) { 
																																										if (Variables.Exists(x => x.Name == "Точка скорости 4")) { 
																																											if (Variables.Exists(x => x.Name == "Значение скорости в точке 4")) { 
																																												if (Variables.Exists(x => x.Name == "Точка скорости 5")) { 
																																													if (Variables.Exists(x => x.Name == "Включение линеаризации расхода")) { 
																																														if (Variables.Exists(x => x.Name == "Плотность жидкости")) { 
																																															if (Variables.Exists(x => x.Name == "Установка нуля незаполненного трубопровода")) { 
																																																if (Variables.Exists(x => x.Name == "Коэффициент чувствительности незаполненного трубопровода")) { 
																																																	if (Variables.Exists(x => x.Name == "Регистр пользователя 1")) { 
																																																		if (Variables.Exists(x => x.Name == "Регистр пользователя 2")) { 
																																																			if (Variables.Exists(x => x.Name == "Регистр производителя 1")) { 
																																																				if (Variables.Exists(x => x.Name == "Регистр производителя 2")) { 
																																																					if (Variables.Exists(x => x.Name == "Время демпфирования измерения незаполненного трубопровода")) { 
																																																						if (Variables.Exists(x => x.Name == "Минимальная частота частотного выхода")) { 
																																																							if (Variables.Exists(x => x.Name == "Продолжительность нестабильного потока")) { 
																																																								if (Variables.Exists(x => x.Name == "Включение заставки производителя при включении")) { 
																																																									if (Variables.Exists(x => x.Name == "Пароль")) { 
																																																										if (Variables.Exists(x => x.Name == "Мгновенный расход")) { 
																																																											if (Variables.Exists(x => x.Name == "Мгновенная скорость")) { 
																																																												if (Variables.Exists(x => x.Name == "Процент от диапазона расхода")) { 
																																																													if (Variables.Exists(x => x.Name == "Мгновенный коэффициент проводимости")) { 
																																																														if (Variables.Exists(x => x.Name == "Целая часть накопленного объема в прямом направлении")) { 
																																																															if (Variables.Exists(x => x.Name == "Дробная часть накопленного объема в прямом направлении")) { 
																																																																if (Variables.Exists(x => x.Name == "Целая часть накопленного объема в обратном направлении")) { 
																																																																	if (Variables.Exists(x => x.Name == "Дробная часть накопленного объема в обратном направлении")) { 
																																																																		// The "(регистр ввода)" entries are separate
																																																																		// variables from the plain "Единицы измерения
																																																																		// расхода" and "Единицы измерения сумматора" checked
																																																																		// earlier, so both forms must be present.
																																																																		if (Variables.Exists(x => x.Name == "Единицы измерения расхода (регистр ввода)")) { 
																																																																			// The last required name decides the result once all
																																																																			// earlier names have been found.
																																																																			return Variables.Exists(x => x.Name == "Единицы измерения сумматора (регистр ввода)");
																																																																		}
																																																																	}
																																																																}
																																																															}
																																																														}
																																																													}
																																																												}
																																																											}
																																																										}
																																																									}
																																																								}
																																																							}
																																																						}
																																																					}
																																																				}
																																																			}
																																																		}
																																																	}
																																																}
																																															}
																																														}
																																													}
																																												}
																																											}
																																										}
																																									}
																																								}
																																							}
																																						}
																																					}
																																				}
																																			}
																																		}
																																	}
																																}
																															}
																														}
																													}
																												}
																											}
																										}
																									}
																								}
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// Reached when any name in the chain is missing.
			return false;
		}

		/// <summary>
		/// Проверка на совпадение перечислений модели с спецификацией
		/// </summary>
		private static bool validateEnumerations() {
			// The same all-or-nothing check, applied to Enumerations. Only these names are
			// required, so the choice list may hold others, and nothing here compares them with
			// the names in Variables.
			if (Enumerations.Exists(x => x.Name == "Выбор протокола обмена")) {
				if (Enumerations.Exists(x => x.Name == "Скорость передачи данных")) {
					if (Enumerations.Exists(x => x.Name == "Исполнение по условному диаметру")) {
						if (Enumerations.Exists(x => x.Name == "Направление потока")) {
							if (Enumerations.Exists(x => x.Name == "Единицы измерения расхода")) {
								if (Enumerations.Exists(x => x.Name == "Время демпфирования")) {
									// A single enumeration with this combined name is required
									// here; no separate enumeration is required for switch
									// variables such as "Включение отсечки".
									if (Enumerations.Exists(x => x.Name == "Включение отсечки или потока или уставки или авар. сообщения")) {
										if (Enumerations.Exists(x => x.Name == "Единицы измерения сумматора")) {
											if (Enumerations.Exists(x => x.Name == "Выбор между частотным и импульсным выходом")) {
												if (Enumerations.Exists(x => x.Name == "Единицы измерения импульсного выхода")) {
													if (Enumerations.Exists(x => x.Name == "Частота тока возбуждения катушек")) {
														if (Enumerations.Exists(x => x.Name == "Время подавления помехи")) {
															if (Enumerations.Exists(x => x.Name == "Режим токового выхода")) {
																if (Enumerations.Exists(x => x.Name == "Включение линеаризации расхода")) {
																	if(Enumerations.Exists(x => x.Name == "Время демпфирования измерения незаполненного трубопровода")) {
																		if (Enumerations.Exists(x => x.Name == "Продолжительность нестабильного потока")) {
																			if (Enumerations.Exists(x => x.Name == "Включение заставки производителя при включении")) {
																				// The last required name decides the result once all
																				// earlier enumeration names have been found.
																				return Enumerations.Exists(x => x.Name == "Аварийный сигнал");
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// Reached when any required enumeration name is missing, including when Enumerations
			// is empty.
			return false;
		}
	}
}
