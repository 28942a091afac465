/*
 * Loads two device catalogues for one transmitter model, its variables and its value lists, into
 * static lists that the rest of the program reads, and checks them before use. The built-in
 * catalogues come from XML text held in resources, are deserialized with XmlSerializer and then
 * screened by two long chains that each require a fixed set of exact entry names. The factory
 * catalogues come from XML files on disk and are screened for repeated names, and the variable
 * file also for allowed section names. Each public Load method writes only its own static field
 * and turns any SystemException, including XML, I/O and null-reference failures, into
 * ModelException with a localized message. The public methods do not call one another, so they can
 * run in any order, but each field stays null until its Load method has run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.Contracts;
using System.IO;
using System.Xml.Serialization;
using Gets.CrosscuttingConcerns;
namespace ModbusSolution.Model.VariableModel
{
    /// <summary>
    /// Keeps all of its state in four public static lists that any caller may read or replace. The
    /// two private validators read Variables and Enumerations and only make sense after
    /// LoadVariables or LoadEnumerations has just assigned them; the factory loaders never run
    /// those validators. Nothing here synchronizes access to the fields, and every Load call
    /// replaces the field it writes rather than merging into it.
    /// </summary>
    public static class SpecificationLoaderM360_T1
    {
        /// <summary>
        /// Built-in variable list, filled by LoadVariables from the embedded resource. It is null
        /// until that call. It is assigned before validation, so after a failed check it still
        /// holds the list that was deserialized even though LoadVariables threw. After a successful
        /// call it holds an entry for every name that validateSpecification demands.
        /// </summary>
        public static List<Variable> Variables;
        /// <summary>
        /// Entries from every accepted section of the factory variable file, appended in file
        /// order. Only entries from sections named "FactoryVariables" get IsFactoryVariable set to
        /// true here. Each call starts it as a new empty list, so if the load fails partway it can
        /// hold the sections that were appended before the failure.
        /// </summary>
        public static List<Variable> FactoryVariables;
        /// <summary>
        /// Built-in value lists, filled by LoadEnumerations from the embedded resource. As with
        /// Variables, the field is set before validation, so a failed check still leaves the
        /// deserialized list in place.
        /// </summary>
        public static List<Enumeration> Enumerations;
        /// <summary>
        /// Value lists read from a factory file by LoadFactoryEnumerations. The field takes the
        /// deserialized list before the duplicate scan, so a file that fails the scan still leaves
        /// its list here.
        /// </summary>
        public static List<Enumeration> FactoryEnumerations;


        /// <summary>
        /// Reads the built-in variable catalogue and requires every expected name to be present. On
        /// success Variables holds the list. Any failure, whether bad XML in the resource, a
        /// missing name or a null entry met during the name checks, leads to the same
        /// ModelException carrying strProgramError. The caller therefore cannot tell these causes
        /// apart from the message.
        /// </summary>
        public static void LoadVariables()
        {
            // The try covers deserialization and validation alike, so every SystemException raised
            // on either path ends up as the one program-error ModelException.
            try
            {
                // The serializer is built for the exact type List<Variable>, so the XML root and
                // item elements must match the default or attribute-given names of that list type.
                // A mismatch makes Deserialize throw InvalidOperationException, which the catch
                // turns into ModelException.
                var serializer = new XmlSerializer(typeof(List<Variable>));
                // Wraps the resource text in a reader so the same Deserialize call used for files
                // can read in-memory XML. No file or path is involved here.
                var reader = new StringReader(ModbusResource.SpecificationM360_T1);
                // Deserialize returns object; the cast matches the type the serializer was built
                // for. The field is written here, before validateSpecification runs, because the
                // validator reads Variables directly.
                Variables = (List<Variable>)serializer.Deserialize(reader);
                // Reached only when Deserialize has returned a list, so the reader is closed
                // before the name checks run. validateSpecification then works on the list now
                // held in Variables and never goes back to the resource text, so the reader has
                // nothing left to provide at this point. If Deserialize throws instead, control
                // jumps straight to the catch and this line is skipped.
                reader.Close();

                // validateSpecification reads the field just assigned. If the resource lacks even
                // one required name, this branch throws, and the Variables field keeps the
                // incomplete list.
                if (!validateSpecification())
                {
                    // String.Format is called with no arguments, so the localized text comes out
                    // as written apart from any brace escapes in it.
                    throw new ModelException(String.Format(Localization.strProgramError));
                }
            }
            catch (SystemException)
            {
                // Catches XmlSerializer's InvalidOperationException, a NullReferenceException from
                // a null list or a null entry reached by a name check, and any other
                // SystemException. If ModelException itself derives from SystemException, the one
                // thrown on a failed check is also caught here, but it is replaced with an
                // identical message, so the outcome is the same either way.
                throw new ModelException(String.Format(Localization.strProgramError));
            }
        }

        /// <summary>
        /// Same pattern as LoadVariables for the built-in value lists: deserialize the resource,
        /// assign Enumerations, then require the fixed set of names from validateEnumerations.
        /// Every failure ends as ModelException with strProgramError.
        /// </summary>
        public static void LoadEnumerations()
        {
            // One try around both stages, so a parse error and a missing name produce the same
            // exception.
            try
            {
                // The serializer is built for List<Enumeration>, so the resource's root and item
                // element names must fit that type or Deserialize throws.
                var serializer = new XmlSerializer(typeof(List<Enumeration>));
                // Reads XML text held in the EnumerationsM360_T1 resource rather than a file.
                var reader = new StringReader(ModbusResource.EnumerationsM360_T1);
                // Assigned before the check because validateEnumerations reads the field and not a
                // parameter.
                Enumerations = (List<Enumeration>)serializer.Deserialize(reader);
                // As in LoadVariables, this runs only after Deserialize has returned.
                // validateEnumerations reads the list in Enumerations, not the resource text, so
                // the reader is finished with by now. A parse failure jumps past this line into
                // the catch.
                reader.Close();

                // A single missing value-list name is enough to fail the whole load.
                if (!validateEnumerations())
                {
                    // Same localized program-error text as every other failure path in this
                    // method.
                    throw new ModelException(String.Format(Localization.strProgramError));
                }
            }
            catch(SystemException)
            {
                // Converts parse errors, null-reference errors from a null list or null entry, and
                // similar SystemExceptions into the single ModelException form.
                throw new ModelException(String.Format(Localization.strProgramError));
            }
        }


        /// <summary>
        /// Reads a factory variable file made of named sections. Sections named "FactoryVariables"
        /// are checked for repeated names inside that section and flagged as factory entries.
        /// Sections named "SpecificationVariables" are taken as they are. Any other section name
        /// aborts the load. Entries from both accepted kinds end up in FactoryVariables. A missing
        /// file and an unreadable or rule-breaking file give different messages.
        /// </summary>
        public static void LoadFactoryVariables(string filePath)
        {
            // With the Code Contracts rewriter this throws ArgumentException for a null or empty
            // path before any file access. The check sits outside the try, so that exception is
            // never turned into ModelException.
            Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(filePath), Localization.strFilePathMustNotBeEmpty);
            // The existence test sits outside the try, so a missing file is reported as
            // strFileDoesNotExist and not as invalid content. File.Exists also returns false for a
            // path that cannot be checked, such as one the process may not read.
            if (!File.Exists(filePath))
            {
                // The message shows the absolute path, resolved against the current directory:
                // with current directory C:\app, the input cfg\f.xml is shown as C:\app\cfg\f.xml.
                // A path with invalid characters fails File.Exists, and GetFullPath then throws
                // its own exception from here rather than this ModelException.
                throw new ModelException(String.Format(Localization.strFileDoesNotExist, Path.GetFullPath(filePath)));
            }
            // From here on the absolute form is used both to open the file and in the
            // invalid-content message, so the message names exactly the file that was read.
            filePath = Path.GetFullPath(filePath);
            // Declared outside the try so the finally block can close it. It stays null if the
            // StreamReader constructor throws, which the finally block checks for.
            TextReader reader = null;
            // The try covers opening the stream, parsing and the section rules. If the file
            // vanishes or becomes unreadable between the File.Exists test and the StreamReader
            // constructor, the resulting IOException lands here. It is then reported as invalid
            // content for the absolute path, not as a missing file. In that case reader is still
            // null when the finally block runs.
            try
            {
                // Built in a fresh list, so entries from an earlier call never mix with this
                // file's entries. FactoryVariables is replaced only once the whole file has
                // loaded, so a failed load leaves its previous contents.
                var factoryVariables = new List<Variable>();
                // The file's root holds a list of sections. Each section exposes a Name and its
                // own Variables list; both are read below.
                var serializer = new XmlSerializer(typeof(List<VariableCollection>));
                // StreamReader detects the encoding from a byte-order mark and otherwise reads
                // UTF-8. The file's Cyrillic section and variable names have to be stored in an
                // encoding it decodes correctly, or name comparisons will fail.
                reader = new StreamReader(filePath);
                // The whole file is parsed before any rule is checked, so malformed XML fails here
                // with nothing appended yet.
                var collections = (List<VariableCollection>)serializer.Deserialize(reader);

                // Sections are handled in file order, and FactoryVariables receives their entries
                // in that order.
                foreach (var variableCollection in collections)
                {
                    // Exact, case-sensitive string comparison. A section with a null Name fails
                    // this test and the next one too, so it aborts the load as a wrong section
                    // name.
                    if (variableCollection.Name == "FactoryVariables")
                    {
                        // The repeated-name check runs over this one section only. Repeats across
                        // two sections, or against Variables, are not looked for. A null Variables
                        // list here raises NullReferenceException, which the catch reports as
                        // invalid content.
                        foreach (Variable variable in variableCollection.Variables)
                        {
                            // FindAll collects every entry in the section with the same Name,
                            // including the current entry itself, so a count above one means
                            // another entry shares the name. Trace: names [A, B, A]; for the first
                            // A, FindAll returns both A entries, count 2, and the load aborts. The
                            // scan is quadratic: 200 entries make 40,000 comparisons. Two entries
                            // whose names are both null also count as repeats.
                            if (variableCollection.Variables.FindAll(x => variable.Name == x.Name).Count > 1)
                            {
                                // Thrown inside the try. If ModelException derives from
                                // SystemException, the catch below replaces this message with
                                // strContentInvalid for the file; otherwise this message reaches
                                // the caller unchanged.
                                throw new ModelException(Localization.strDuplicatedVariablesNames);
                            }
                            // The flag is set while the repeated-name scan is still running. If a
                            // later entry turns out to be a repeat, the exception leaves before
                            // AddRange, so none of this section's flagged entries reach
                            // FactoryVariables.
                            variable.IsFactoryVariable = true;
                        }                        
                    }
                    else if(variableCollection.Name != "SpecificationVariables")
                    {
                        // Only "FactoryVariables" and "SpecificationVariables" are accepted
                        // section names; anything else, including a different letter case, aborts
                        // the whole load.
                        throw new ModelException(Localization.strWrongVariableCollectionName);
                    }
                    // Reached for both accepted kinds. Entries from "SpecificationVariables"
                    // sections are appended with no repeated-name check and with IsFactoryVariable
                    // left as the deserializer set it. A null Variables list in such a section
                    // makes AddRange throw ArgumentNullException, which the catch reports as
                    // invalid content.
                    factoryVariables.AddRange(variableCollection.Variables);
                }
                // The field is assigned only after every section has passed its checks, and the
                // local list is handed over as it stands. Trace: a file with a "FactoryVariables"
                // section of 3 entries followed by a "SpecificationVariables" section of 2 leaves
                // FactoryVariables with 5 entries, the flagged 3 first. A file whose root list is
                // empty passes with no sections and assigns an empty list. On any exception this
                // line is skipped, so the field keeps the list from the last successful call, or
                // null if none has succeeded.
                FactoryVariables = factoryVariables;
                // Returning from inside the try still runs the finally block, so the stream is
                // closed after the field has been assigned and before the caller regains control.
                return;
            }
            catch (SystemException)
            {
                // Covers I/O errors such as IOException or UnauthorizedAccessException, XML parse
                // errors and null-reference errors, all reported as invalid content for the
                // absolute path. Exceptions that do not derive from SystemException pass through
                // unchanged.
                throw new ModelException(String.Format(Localization.strContentInvalid, filePath));
            }
            finally
            {
                // The reader is null when the StreamReader constructor itself threw, so there is
                // nothing to close.
                if (reader != null)
                {
                    // Runs on success and on every exception path, including the ModelException
                    // thrown for a repeated or wrong name, so the file handle is released before
                    // the method exits.
                    reader.Close();
                }
            }

        }

        /// <summary>
        /// Reads a factory value-list file and rejects it if any two lists share a name. Unlike the
        /// variable loader, there are no sections, no allowed-name rule and no flag to set: the
        /// deserialized list is stored in FactoryEnumerations once it passes. Path checks and error
        /// messages follow the same pattern as LoadFactoryVariables.
        /// </summary>
        public static void LoadFactoryEnumerations(string filePath)
        {
            // With the Code Contracts rewriter a null or empty path raises ArgumentException here,
            // outside the try, so it is not converted.
            Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(filePath), Localization.strFilePathMustNotBeEmpty);
            // Checked before the try so a missing file gives strFileDoesNotExist rather than
            // strContentInvalid.
            if (!File.Exists(filePath))
            {
                // Shows the path resolved against the current directory, so a relative input
                // appears in absolute form in the message.
                throw new ModelException(String.Format(Localization.strFileDoesNotExist, Path.GetFullPath(filePath)));
            }
            // The absolute form is reused for opening the file and for the content-error message.
            filePath = Path.GetFullPath(filePath);
            // Kept outside the try so the finally block can see it; it stays null when opening the
            // file fails.
            TextReader reader = null;
            // The try spans opening, parsing and the repeated-name scan, just as in
            // LoadFactoryVariables. A file removed after the File.Exists test is therefore
            // reported through strContentInvalid with reader still null. Unlike the variable
            // loader, the success path closes the reader itself before returning, and the finally
            // block then closes it a second time.
            try
            {
                // The root must describe a list of Enumeration items, the same list shape the
                // built-in value-list resource uses, or Deserialize throws.
                var serializer = new XmlSerializer(typeof(List<Enumeration>));
                // Encoding is taken from a byte-order mark, with UTF-8 as the default, so Cyrillic
                // list names have to be stored in a form it decodes correctly.
                reader = new StreamReader(filePath);
                // The field is written after the repeated-name scan. If the scan finds a repeat,
                // FactoryEnumerations keeps its previous list.
                var enumerations = (List<Enumeration>)serializer.Deserialize(reader);
                // Runs over the whole file's list, not per section. An empty list passes with
                // nothing to check. A null item makes enumer.Name throw NullReferenceException,
                // which the catch reports as invalid content.
                foreach (var enumer in enumerations)
                {
                    // FindAll counts the current list too, so a count above one means a second
                    // list with the same name exists. Trace: names [Units, Units]; the first pass
                    // counts 2 and aborts. The comparison is exact and case-sensitive, so "Units"
                    // and "units" both pass.
                    if (enumerations.FindAll(x => enumer.Name == x.Name).Count > 1)
                    {
                        // Thrown inside the try. If ModelException derives from SystemException,
                        // the catch swaps this message for the invalid-content one; otherwise the
                        // caller sees this message.
                        throw new ModelException(Localization.strDuplicatedEnumerationsNames);
                    }
                }
                // Written only after every list has passed the repeated-name scan. Trace: names
                // [Units, Speed] give a FindAll count of 1 for each, so the list of two is stored
                // here. A rejected file skips this line and leaves the previous value in place, or
                // null before any successful call. A file whose root list is empty stores an empty
                // list.
                FactoryEnumerations = enumerations;
                // Closes the stream on the success path before returning. The finally block then
                // calls Close again on the same reader, which a StreamReader accepts after it has
                // already been closed.
                reader.Close();
                // Leaving from inside the try still runs the finally block, which closes the
                // reader again, as noted for the Close call above.
                return;
            }
            catch (SystemException)
            {
                // Turns I/O errors, XML errors and null-reference errors into ModelException
                // naming the absolute file path.
                throw new ModelException(String.Format(Localization.strContentInvalid, filePath));
            }
            finally
            {
                // A null reader means the StreamReader constructor failed, so there is no handle
                // to release.
                if (reader != null)
                {
                    // Releases the file handle on every exit path, including a rejected repeated
                    // name.
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Returns true only when Variables holds an entry for every name in the nested chain
        /// below; the first missing name skips all inner tests and falls out to return false. Each
        /// test is a List.Exists linear scan that stops at the first match, with exact,
        /// case-sensitive comparison, so spaces, punctuation, the dash in one name and look-alike
        /// Latin and Cyrillic letters must match the resource character for character. A null entry
        /// met during a scan throws NullReferenceException, which LoadVariables reports as a
        /// program error. The order of the tests changes only how many scans run before a failure,
        /// not the result.
        /// </summary>
        private static bool validateSpecification()
        {
            // Измерения
            if (Variables.Exists(x => x.Name == "Массовый расход"))
            {
                // Requires the medium-density entry; when it is missing, control skips every inner
                // test and reaches the final return false.
                if (Variables.Exists(x => x.Name == "Плотность среды"))
                {
                    // Requires the process-temperature entry, spelled exactly as "Температура
                    // процесса".
                    if (Variables.Exists(x => x.Name == "Температура процесса"))
                    {
                        // The L and H total-mass entries are checked as two separate names; each
                        // must exist on its own, and the trailing capital letters must match
                        // exactly.
                        if (Variables.Exists(x => x.Name == "Суммарная масса L"))
                        {
                            // The H form of the total-mass name; having only the L entry still
                            // fails the whole check.
                            if (Variables.Exists(x => x.Name == "Суммарная масса H"))
                            {
                                // Requires the volume-flow entry. Note that the range-related
                                // volume-flow names further down are different strings and do not
                                // satisfy this test.
                                if (Variables.Exists(x => x.Name == "Объемный расход"))
                                {
                                    // The total-volume pair follows the same L and H naming as the
                                    // total-mass pair, and both forms are required.
                                    if (Variables.Exists(x => x.Name == "Суммарный объем L"))
                                    {
                                        // The H form of total volume; a resource that spells the
                                        // suffix in Cyrillic letters would not match this Latin H.
                                        if (Variables.Exists(x => x.Name == "Суммарный объем H"))
                                        {
                                            // Group A mass ratio. The Latin or Cyrillic form of
                                            // the letter A must match the resource exactly,
                                            // because the two look alike but compare unequal.
                                            if (Variables.Exists(x => x.Name == "Массовое отношение группы A"))
                                            {
                                                // Group A volume ratio; like the mass-ratio name, it
                                                // is matched letter for letter.
                                                if (Variables.Exists(x => x.Name == "Объемное отношение группы A"))
                                                {
                                                    // Real-time zero point. It is a separate name from
                                                    // the initial zero point checked further in, so both
                                                    // must exist.
                                                    if (Variables.Exists(x => x.Name == "Нулевая точка в реальном времени"))
                                                    {
                                                        // Tube oscillation frequency. It is distinct from
                                                        // the empty-tube vibration frequencies name checked
                                                        // much deeper in the chain.
                                                        if (Variables.Exists(x => x.Name == "Частота колебаний трубки"))
                                                        {
                                                            // Left detector coil amplitude; the right-coil name
                                                            // is a separate requirement.
                                                            if (Variables.Exists(x => x.Name == "Амплитуда левой катушки детектора"))
                                                            {
                                                                // Right detector coil amplitude; missing either coil
                                                                // name fails validation.
                                                                if (Variables.Exists(x => x.Name == "Амплитуда правой катушки детектора"))
                                                                {
                                                                    // Time difference entry, matched exactly as "Разница
                                                                    // во времени".
                                                                    if (Variables.Exists(x => x.Name == "Разница во времени"))
                                                                    {
                                                                        // Error code entry. The same exact name is also
                                                                        // required among the value lists by
                                                                        // validateEnumerations, but the two lists are
                                                                        // checked independently.
                                                                        if (Variables.Exists(x => x.Name == "Код ошибки"))
                                                                        {
                                                                            // Totalizer reset entry, matched by its full name.
                                                                            if (Variables.Exists(x => x.Name == "Сброс суммарного значения"))
                                                                            {
                                                                                // Zero calibration entry; it is distinct from both
                                                                                // zero-point names.
                                                                                if (Variables.Exists(x => x.Name == "Калибровка нуля"))
                                                                                {
                                                                                    // Mass-flow cutoff ratio. The volume-flow and
                                                                                    // density cutoff names are checked separately
                                                                                    // further in and do not substitute for this one.
                                                                                    if (Variables.Exists(x => x.Name == "Соотношение для отсечки по значению массового расхода"))
                                                                                    {
                                                                                        // Initial zero point, required in addition to the
                                                                                        // real-time zero point.
                                                                                        if (Variables.Exists(x => x.Name == "Исходная нулевая точка"))
                                                                                        {
                                                                                            // Flow direction. The same name is the first one
                                                                                            // validateEnumerations requires among the value
                                                                                            // lists.
                                                                                            if (Variables.Exists(x => x.Name == "Направление потока"))
                                                                                            {
                                                                                                // Entered density value. The spelling uses plain е,
                                                                                                // not ё, so a resource written with ё would fail
                                                                                                // this test.
                                                                                                if (Variables.Exists(x => x.Name == "Введенное значение плотности"))
                                                                                                {
                                                                                                    // Process pressure entry.
                                                                                                    if (Variables.Exists(x => x.Name == "Давление технологического процесса"))
                                                                                                    {
                                                                                                        // Current-loop output mode. validateEnumerations
                                                                                                        // requires a value list with different wording, so
                                                                                                        // matching one name does not satisfy the other
                                                                                                        // check.
                                                                                                        if (Variables.Exists(x => x.Name == "Режим выхода токового контура"))
                                                                                                        {
                                                                                                            // This name contains a dash character between the
                                                                                                            // words and CH1; the resource must use the very same
                                                                                                            // dash character with the same spacing, or the name
                                                                                                            // will not match.
                                                                                                            if (Variables.Exists(x => x.Name == "Выход токового контура – CH1"))
                                                                                                            {
                                                                                                                // Calibration value for 20 mA on analog output 1.
                                                                                                                // Both the number and the Cyrillic unit letters must
                                                                                                                // match exactly.
                                                                                                                if (Variables.Exists(x => x.Name == "Значение калибровки 20 мА на аналоговом выходе 1"))
                                                                                                                {
                                                                                                                    // The 4 mA calibration value for output 1; both ends
                                                                                                                    // of the range are required.
                                                                                                                    if (Variables.Exists(x => x.Name == "Значение калибровки 4 мА на аналоговом выходе 1"))
                                                                                                                    {
                                                                                                                        // CH1 current-output configuration. The CH letters
                                                                                                                        // must match the resource exactly, since Latin and
                                                                                                                        // Cyrillic forms look the same.
                                                                                                                        if (Variables.Exists(x => x.Name == "Конфигурация токового выхода CH1"))
                                                                                                                        {
                                                                                                                            // Maximum setting for CH1; the abbreviation "Макс."
                                                                                                                            // includes its full stop and the following space.
                                                                                                                            if (Variables.Exists(x => x.Name == "Макс. конфигурация токового выхода CH1"))
                                                                                                                            {
                                                                                                                                // Minimum setting for CH1, abbreviated "Мин." with
                                                                                                                                // its full stop.
                                                                                                                                if (Variables.Exists(x => x.Name == "Мин. конфигурация токового выхода CH1"))
                                                                                                                                {
                                                                                                                                    // Maximum output frequency, a separate name from the
                                                                                                                                    // frequency-output configuration entries that
                                                                                                                                    // follow.
                                                                                                                                    if (Variables.Exists(x => x.Name == "Макс. выходная частота"))
                                                                                                                                    {
                                                                                                                                        // Frequency-output configuration.
                                                                                                                                        // validateEnumerations requires a value list with
                                                                                                                                        // this exact same name.
                                                                                                                                        if (Variables.Exists(x => x.Name == "Конфигурация частотного выхода"))
                                                                                                                                        {
                                                                                                                                            // Maximum setting for the frequency output.
                                                                                                                                            if (Variables.Exists(x => x.Name == "Макс. конфигурация частотного выхода"))
                                                                                                                                            {
                                                                                                                                                // Minimum setting for the frequency output; both
                                                                                                                                                // limits are required.
                                                                                                                                                if (Variables.Exists(x => x.Name == "Мин. конфигурация частотного выхода"))
                                                                                                                                                {
                                                                                                                                                    // Transmitter serial number.
                                                                                                                                                    if (Variables.Exists(x => x.Name == "Серийный номер преобразователя"))
                                                                                                                                                    {
                                                                                                                                                        // A second serial-number entry whose name ends in
                                                                                                                                                        // "ПП", written in Cyrillic letters as shown; it is
                                                                                                                                                        // matched as is.
                                                                                                                                                        if (Variables.Exists(x => x.Name == "Серийный номер ПП"))
                                                                                                                                                        {
                                                                                                                                                            // Maximum mass flow entry. It is distinct from the
                                                                                                                                                            // mass-flow range units name.
                                                                                                                                                            if (Variables.Exists(x => x.Name == "Макс. массовый расход"))
                                                                                                                                                            {
                                                                                                                                                                // Flow calibration coefficient.
                                                                                                                                                                if (Variables.Exists(x => x.Name == "Коэффициент калибровки расхода"))
                                                                                                                                                                {
                                                                                                                                                                    // Flow temperature-compensation coefficient; its
                                                                                                                                                                    // name is longer than the calibration coefficient's,
                                                                                                                                                                    // and an exact match of the full text is needed.
                                                                                                                                                                    if (Variables.Exists(x => x.Name == "Коэффициент температурной компенсации расхода"))
                                                                                                                                                                    {
                                                                                                                                                                        // Density coefficient K2. The other K coefficients
                                                                                                                                                                        // are separate names, and K2 does not match K21
                                                                                                                                                                        // because the comparison is on the whole string, not
                                                                                                                                                                        // a prefix.
                                                                                                                                                                        if (Variables.Exists(x => x.Name == "Коэффициент плотности K2"))
                                                                                                                                                                        {
                                                                                                                                                                            // Reference temperature for flow calibration. It is
                                                                                                                                                                            // distinct from the density calibration temperature
                                                                                                                                                                            // checked later.
                                                                                                                                                                            if (Variables.Exists(x => x.Name == "Опорная температура калибровки расхода"))
                                                                                                                                                                            {
                                                                                                                                                                                // Internal filter duration.
                                                                                                                                                                                if (Variables.Exists(x => x.Name == "Длительность внутреннего фильтра"))
                                                                                                                                                                                {
                                                                                                                                                                                    // The 20 mA calibration value for analog output 2
                                                                                                                                                                                    // repeats the output 1 pattern with the final digit
                                                                                                                                                                                    // changed; both outputs are required.
                                                                                                                                                                                    if (Variables.Exists(x => x.Name == "Значение калибровки 20 мА на аналоговом выходе 2"))
                                                                                                                                                                                    {
                                                                                                                                                                                        // The 4 mA calibration value for analog output 2.
                                                                                                                                                                                        if (Variables.Exists(x => x.Name == "Значение калибровки 4 мА на аналоговом выходе 2"))
                                                                                                                                                                                        {
                                                                                                                                                                                            // CH2 current-output configuration, the counterpart
                                                                                                                                                                                            // of the CH1 entry required earlier.
                                                                                                                                                                                            if (Variables.Exists(x => x.Name == "Конфигурация токового выхода CH2"))
                                                                                                                                                                                            {
                                                                                                                                                                                                // Maximum setting for CH2.
                                                                                                                                                                                                if (Variables.Exists(x => x.Name == "Макс. конфигурация токового выхода CH2"))
                                                                                                                                                                                                {
                                                                                                                                                                                                    // Minimum setting for CH2.
                                                                                                                                                                                                    if (Variables.Exists(x => x.Name == "Мин. конфигурация токового выхода CH2"))
                                                                                                                                                                                                    {
                                                                                                                                                                                                        // Transmitter model entry.
                                                                                                                                                                                                        if (Variables.Exists(x => x.Name == "Модель преобразователя"))
                                                                                                                                                                                                        {
                                                                                                                                                                                                            // Mass-flow units. The same name must also exist as
                                                                                                                                                                                                            // a value list for validateEnumerations to pass.
                                                                                                                                                                                                            if (Variables.Exists(x => x.Name == "Единицы измерения массового расхода"))
                                                                                                                                                                                                            {
                                                                                                                                                                                                                // Total-mass units, also required as a value-list
                                                                                                                                                                                                                // name.
                                                                                                                                                                                                                if (Variables.Exists(x => x.Name == "Единицы измерения суммарной массы"))
                                                                                                                                                                                                                {
                                                                                                                                                                                                                    // Volume-flow units; the value-list check requires
                                                                                                                                                                                                                    // the same string.
                                                                                                                                                                                                                    if (Variables.Exists(x => x.Name == "Единицы измерения объемного расхода"))
                                                                                                                                                                                                                    {
                                                                                                                                                                                                                        // Total-volume units.
                                                                                                                                                                                                                        if (Variables.Exists(x => x.Name == "Единицы измерения суммарного объема"))
                                                                                                                                                                                                                        {
                                                                                                                                                                                                                            // Process-temperature units.
                                                                                                                                                                                                                            if (Variables.Exists(x => x.Name == "Единицы измерения температуры процесса"))
                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                // Process-medium density units, the last of the six
                                                                                                                                                                                                                                // unit names that validateEnumerations also requires
                                                                                                                                                                                                                                // among the value lists.
                                                                                                                                                                                                                                if (Variables.Exists(x => x.Name == "Единицы измерения плотности технологической среды"))
                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                    // Two-component calculation entry. It heads the
                                                                                                                                                                                                                                    // group of temperature points and component
                                                                                                                                                                                                                                    // densities that follows.
                                                                                                                                                                                                                                    if (Variables.Exists(x => x.Name == "Двухкомпонентный расчет"))
                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                        // Temperature point 1 of the two-component
                                                                                                                                                                                                                                        // calculation. Points 1 to 5 are each required by
                                                                                                                                                                                                                                        // their own test, and a missing number at any point
                                                                                                                                                                                                                                        // fails the whole check.
                                                                                                                                                                                                                                        if (Variables.Exists(x => x.Name == "Точка температуры двухкомпонентного расчета 1"))
                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                            // Temperature point 2.
                                                                                                                                                                                                                                            if (Variables.Exists(x => x.Name == "Точка температуры двухкомпонентного расчета 2"))
                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                // Temperature point 3.
                                                                                                                                                                                                                                                if (Variables.Exists(x => x.Name == "Точка температуры двухкомпонентного расчета 3"))
                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                    // Temperature point 4.
                                                                                                                                                                                                                                                    if (Variables.Exists(x => x.Name == "Точка температуры двухкомпонентного расчета 4"))
                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                        // Temperature point 5, the last of the five points.
                                                                                                                                                                                                                                                        if (Variables.Exists(x => x.Name == "Точка температуры двухкомпонентного расчета 5"))
                                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                                            // Density of component A at temperature point 1;
                                                                                                                                                                                                                                                            // five A densities follow, one per point.
                                                                                                                                                                                                                                                            if (Variables.Exists(x => x.Name == "Плотность компонента A в точке температуры 1"))
                                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                                // Component A density at point 2.
                                                                                                                                                                                                                                                                if (Variables.Exists(x => x.Name == "Плотность компонента A в точке температуры 2"))
                                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                                    // Component A density at point 3.
                                                                                                                                                                                                                                                                    if (Variables.Exists(x => x.Name == "Плотность компонента A в точке температуры 3"))
                                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                                        // Component A density at point 4.
                                                                                                                                                                                                                                                                        if (Variables.Exists(x => x.Name == "Плотность компонента A в точке температуры 4"))
                                                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                                                            // Component A density at point 5.
                                                                                                                                                                                                                                                                            if (Variables.Exists(x => x.Name == "Плотность компонента A в точке температуры 5"))
                                                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                                                // Component B densities start here, again one per
                                                                                                                                                                                                                                                                                // point. The B letter must match the resource's
                                                                                                                                                                                                                                                                                // character exactly.
                                                                                                                                                                                                                                                                                if (Variables.Exists(x => x.Name == "Плотность компонента B в точке температуры 1"))
                                                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                                                    // Component B density at point 2.
                                                                                                                                                                                                                                                                                    if (Variables.Exists(x => x.Name == "Плотность компонента B в точке температуры 2"))
                                                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                                                        // Component B density at point 3.
                                                                                                                                                                                                                                                                                        if (Variables.Exists(x => x.Name == "Плотность компонента B в точке температуры 3"))
                                                                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                                                                            // Component B density at point 4.
                                                                                                                                                                                                                                                                                            if (Variables.Exists(x => x.Name == "Плотность компонента B в точке температуры 4"))
                                                                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                                                                // Component B density at point 5, completing the ten
                                                                                                                                                                                                                                                                                                // component-density names.
                                                                                                                                                                                                                                                                                                if (Variables.Exists(x => x.Name == "Плотность компонента B в точке температуры 5"))
                                                                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                                                                    // This scan looks for the same exact error-code name
                                                                                                                                                                                                                                                                                                    // that is tested near the top of the chain. Any list
                                                                                                                                                                                                                                                                                                    // that has come this far already contains an entry
                                                                                                                                                                                                                                                                                                    // with that name, so for such a list this test finds
                                                                                                                                                                                                                                                                                                    // the match again.
                                                                                                                                                                                                                                                                                                    if (Variables.Exists(x => x.Name == "Код ошибки"))
                                                                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                                                                        // Density coefficient K21. Exact matching keeps it
                                                                                                                                                                                                                                                                                                        // apart from K2, so both entries must exist.
                                                                                                                                                                                                                                                                                                        if (Variables.Exists(x => x.Name == "Коэффициент плотности K21"))
                                                                                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                                                                                            // Data-transfer password entry.
                                                                                                                                                                                                                                                                                                            if (Variables.Exists(x => x.Name == "Пароль для передачи данных"))
                                                                                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                                                                                // Data-transfer password reset entry, a separate
                                                                                                                                                                                                                                                                                                                // name from the password itself.
                                                                                                                                                                                                                                                                                                                if (Variables.Exists(x => x.Name == "Сброс пароля для передачи данных"))
                                                                                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                                                                                    // Software version entry.
                                                                                                                                                                                                                                                                                                                    if (Variables.Exists(x => x.Name == "Версия ПО"))
                                                                                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                                                                                        // Display refresh time.
                                                                                                                                                                                                                                                                                                                        if (Variables.Exists(x => x.Name == "Время обновления дисплея"))
                                                                                                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                                                                                                            // Decimal places entry.
                                                                                                                                                                                                                                                                                                                            if (Variables.Exists(x => x.Name == "Десятичные знаки"))
                                                                                                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                                                                                                // Volume-flow cutoff ratio, the second of the three
                                                                                                                                                                                                                                                                                                                                // cutoff names.
                                                                                                                                                                                                                                                                                                                                if (Variables.Exists(x => x.Name == "Соотношение для отсечки по значению объемного расхода"))
                                                                                                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                                                                                                    // Density cutoff ratio, the third cutoff name.
                                                                                                                                                                                                                                                                                                                                    if (Variables.Exists(x => x.Name == "Соотношение для отсечки по значению плотности"))
                                                                                                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                                                                                                        // Language selection; validateEnumerations also
                                                                                                                                                                                                                                                                                                                                        // requires a value list with this name.
                                                                                                                                                                                                                                                                                                                                        if (Variables.Exists(x => x.Name == "Выбор языка"))
                                                                                                                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                                                                                                                            // The name here is the same exact maximum-mass-flow
                                                                                                                                                                                                                                                                                                                                            // string tested earlier in the chain, just after the
                                                                                                                                                                                                                                                                                                                                            // second serial-number name. A list that has reached
                                                                                                                                                                                                                                                                                                                                            // this point already holds an entry with it, so this
                                                                                                                                                                                                                                                                                                                                            // scan finds that entry again before the range-unit
                                                                                                                                                                                                                                                                                                                                            // names are checked.
                                                                                                                                                                                                                                                                                                                                            if (Variables.Exists(x => x.Name == "Макс. массовый расход"))
                                                                                                                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                                                                                                                // Mass-flow range units. This string differs from
                                                                                                                                                                                                                                                                                                                                                // the plain mass-flow units name, and each is
                                                                                                                                                                                                                                                                                                                                                // checked on its own; it is also required as a
                                                                                                                                                                                                                                                                                                                                                // value-list name.
                                                                                                                                                                                                                                                                                                                                                if (Variables.Exists(x => x.Name == "Единицы измерения диапазона массового расхода"))
                                                                                                                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                                                                                                                    // Maximum volume flow for the range settings.
                                                                                                                                                                                                                                                                                                                                                    if (Variables.Exists(x => x.Name == "Макс. объемный расход"))
                                                                                                                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                                                                                                                        // Minimum volume flow; the maximum and minimum are
                                                                                                                                                                                                                                                                                                                                                        // separate requirements.
                                                                                                                                                                                                                                                                                                                                                        if (Variables.Exists(x => x.Name == "Мин. объемный расход"))
                                                                                                                                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                                                                                                                                            // Volume-flow range units, also demanded among the
                                                                                                                                                                                                                                                                                                                                                            // value lists.
                                                                                                                                                                                                                                                                                                                                                            if (Variables.Exists(x => x.Name == "Единицы измерения диапазона объемного расхода"))
                                                                                                                                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                                                                                                                                // Maximum density for the range settings.
                                                                                                                                                                                                                                                                                                                                                                if (Variables.Exists(x => x.Name == "Макс. плотность"))
                                                                                                                                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                                                                                                                                    // Minimum density.
                                                                                                                                                                                                                                                                                                                                                                    if (Variables.Exists(x => x.Name == "Мин. плотность"))
                                                                                                                                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                                                                                                                                        // Density range units, also required as a value-list
                                                                                                                                                                                                                                                                                                                                                                        // name.
                                                                                                                                                                                                                                                                                                                                                                        if (Variables.Exists(x => x.Name == "Единицы измерения диапазона плотности"))
                                                                                                                                                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                                                                                                                                                            // Maximum temperature for the range settings.
                                                                                                                                                                                                                                                                                                                                                                            if (Variables.Exists(x => x.Name == "Макс. температура"))
                                                                                                                                                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                                                                                                                                                // Minimum temperature.
                                                                                                                                                                                                                                                                                                                                                                                if (Variables.Exists(x => x.Name == "Мин. температура"))
                                                                                                                                                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                                                                                                                                                    // Temperature range units, the last range-units
                                                                                                                                                                                                                                                                                                                                                                                    // name, which validateEnumerations also requires.
                                                                                                                                                                                                                                                                                                                                                                                    if (Variables.Exists(x => x.Name == "Единицы измерения диапазона температуры"))
                                                                                                                                                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                                                                                                                                                        // Unit configuration for current output CH1.
                                                                                                                                                                                                                                                                                                                                                                                        if (Variables.Exists(x => x.Name == "Конфигурация единицы измерения токового выхода CH1"))
                                                                                                                                                                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                                                                                                                                                                            // Unit configuration for current output CH2.
                                                                                                                                                                                                                                                                                                                                                                                            if (Variables.Exists(x => x.Name == "Конфигурация единицы измерения токового выхода CH2"))
                                                                                                                                                                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                                                                                                                                                                // Unit configuration for the frequency output,
                                                                                                                                                                                                                                                                                                                                                                                                // completing the three output-unit names.
                                                                                                                                                                                                                                                                                                                                                                                                if (Variables.Exists(x => x.Name == "Конфигурация единицы измерения частотного выхода"))
                                                                                                                                                                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                                                                                                                                                                    // Empty flow tube vibration frequencies; the plural
                                                                                                                                                                                                                                                                                                                                                                                                    // form "Частоты" must match exactly.
                                                                                                                                                                                                                                                                                                                                                                                                    if (Variables.Exists(x => x.Name == "Частоты вибрации пустой расходомерной трубки"))
                                                                                                                                                                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                                                                                                                                                                        // Density calibration temperature, distinct from the
                                                                                                                                                                                                                                                                                                                                                                                                        // flow calibration reference temperature.
                                                                                                                                                                                                                                                                                                                                                                                                        if (Variables.Exists(x => x.Name == "Температура калибровки плотности"))
                                                                                                                                                                                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                                                                                                                                                                                            // Density coefficient K1. The K coefficients are
                                                                                                                                                                                                                                                                                                                                                                                                            // scattered through the chain, so a missing one
                                                                                                                                                                                                                                                                                                                                                                                                            // fails the check wherever its test sits.
                                                                                                                                                                                                                                                                                                                                                                                                            if (Variables.Exists(x => x.Name == "Коэффициент плотности K1"))
                                                                                                                                                                                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                                                                                                                                                                                // Density coefficient K3.
                                                                                                                                                                                                                                                                                                                                                                                                                if (Variables.Exists(x => x.Name == "Коэффициент плотности K3"))
                                                                                                                                                                                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                                                                                                                                                                                    // Density coefficient K18.
                                                                                                                                                                                                                                                                                                                                                                                                                    if (Variables.Exists(x => x.Name == "Коэффициент плотности K18"))
                                                                                                                                                                                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                                                                                                                                                                                        // Density coefficient K19.
                                                                                                                                                                                                                                                                                                                                                                                                                        if (Variables.Exists(x => x.Name == "Коэффициент плотности K19"))
                                                                                                                                                                                                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                                                                                                                                                                                                            // Density coefficient K20.
                                                                                                                                                                                                                                                                                                                                                                                                                            if (Variables.Exists(x => x.Name == "Коэффициент плотности K20"))
                                                                                                                                                                                                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                                                                                                                                                                                                // Pressure compensation coefficient P1; P1 to P3 are
                                                                                                                                                                                                                                                                                                                                                                                                                                // each required.
                                                                                                                                                                                                                                                                                                                                                                                                                                if (Variables.Exists(x => x.Name == "Коэффициент компенсации давления P1"))
                                                                                                                                                                                                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                                                                                                                                                                                                    // Pressure compensation coefficient P2.
                                                                                                                                                                                                                                                                                                                                                                                                                                    if (Variables.Exists(x => x.Name == "Коэффициент компенсации давления P2"))
                                                                                                                                                                                                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                                                                                                                                                                                                        // Pressure compensation coefficient P3.
                                                                                                                                                                                                                                                                                                                                                                                                                                        if (Variables.Exists(x => x.Name == "Коэффициент компенсации давления P3"))
                                                                                                                                                                                                                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                                                                                                                                                                                                                            // Calibrated temperature coefficient T1.
                                                                                                                                                                                                                                                                                                                                                                                                                                            if (Variables.Exists(x => x.Name == "Калиброванный температурный коэффициент T1"))
                                                                                                                                                                                                                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                                                                                                                                                                                                                // Calibrated temperature coefficient T2.
                                                                                                                                                                                                                                                                                                                                                                                                                                                if (Variables.Exists(x => x.Name == "Калиброванный температурный коэффициент T2"))
                                                                                                                                                                                                                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                                                                                                                                                                                                                    // Ratio at correction point 1. Ratios for points 1
                                                                                                                                                                                                                                                                                                                                                                                                                                                    // to 5 come first, then the matching coefficients.
                                                                                                                                                                                                                                                                                                                                                                                                                                                    if (Variables.Exists(x => x.Name == "Отношение в точке коррекции 1"))
                                                                                                                                                                                                                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                                                                                                                                                                                                                        // Ratio at correction point 2.
                                                                                                                                                                                                                                                                                                                                                                                                                                                        if (Variables.Exists(x => x.Name == "Отношение в точке коррекции 2"))
                                                                                                                                                                                                                                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                                                                                                                                                                                                                                            // Ratio at correction point 3.
                                                                                                                                                                                                                                                                                                                                                                                                                                                            if (Variables.Exists(x => x.Name == "Отношение в точке коррекции 3"))
                                                                                                                                                                                                                                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                                                                                                                                                                                                                                // Ratio at correction point 4.
                                                                                                                                                                                                                                                                                                                                                                                                                                                                if (Variables.Exists(x => x.Name == "Отношение в точке коррекции 4"))
                                                                                                                                                                                                                                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                                                                                                                                                                                                                                    // Ratio at correction point 5.
                                                                                                                                                                                                                                                                                                                                                                                                                                                                    if (Variables.Exists(x => x.Name == "Отношение в точке коррекции 5"))
                                                                                                                                                                                                                                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                                                                                                                                                                                                                                        // Coefficient at correction point 1, the first of
                                                                                                                                                                                                                                                                                                                                                                                                                                                                        // five coefficient names paired with the ratios
                                                                                                                                                                                                                                                                                                                                                                                                                                                                        // above.
                                                                                                                                                                                                                                                                                                                                                                                                                                                                        if (Variables.Exists(x => x.Name == "Коэффициент точки коррекции 1"))
                                                                                                                                                                                                                                                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                                                                                                                                                                                                                                                            // Coefficient at correction point 2.
                                                                                                                                                                                                                                                                                                                                                                                                                                                                            if (Variables.Exists(x => x.Name == "Коэффициент точки коррекции 2"))
                                                                                                                                                                                                                                                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                // Coefficient at correction point 3.
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                if (Variables.Exists(x => x.Name == "Коэффициент точки коррекции 3"))
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                    // Coefficient at correction point 4.
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                    if (Variables.Exists(x => x.Name == "Коэффициент точки коррекции 4"))
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                        // Coefficient at correction point 5.
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                        if (Variables.Exists(x => x.Name == "Коэффициент точки коррекции 5"))
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                            // This CH2 name has a plain space before CH2 and no
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                            // dash, unlike the CH1 name earlier, so each must be
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                            // stored in the resource exactly as written here.
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                            if (Variables.Exists(x => x.Name == "Выход токового контура CH2"))
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                // The bare current-loop output name, with no channel
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                // suffix; exact matching means the CH1 and CH2 names
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                // do not satisfy it. validateEnumerations requires a
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                // value list with this same name.
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                if (Variables.Exists(x => x.Name == "Выход токового контура"))
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                    // Grd1 is matched as written, with Latin letters and
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                    // case-sensitive comparison.
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                    if (Variables.Exists(x => x.Name == "Grd1"))
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                        // Grd1C is a separate name from Grd1; both are
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                        // required.
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                        if (Variables.Exists(x => x.Name == "Grd1C"))
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                            // Grd2, matched exactly.
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                            if (Variables.Exists(x => x.Name == "Grd2"))
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                // Grd2C, required alongside Grd2.
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                if (Variables.Exists(x => x.Name == "Grd2C"))
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                    // CoT, matched with exact case.
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                    if (Variables.Exists(x => x.Name == "CoT"))
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                        // CoS, matched with exact case; it is not the same
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                        // name as DoS.
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                        if (Variables.Exists(x => x.Name == "CoS"))
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                            // DoS, matched exactly.
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                            if (Variables.Exists(x => x.Name == "DoS"))
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                // ATH, matched exactly in upper case.
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                if (Variables.Exists(x => x.Name == "ATH"))
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                    // DoF, matched exactly.
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                    if (Variables.Exists(x => x.Name == "DoF"))
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                        // HART polling address entry; the Latin letters HART
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                        // are part of the exact name.
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                        if (Variables.Exists(x => x.Name == "Адрес опроса HART"))
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                            // The innermost test: its result becomes the
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                            // method's result, so true comes back only when this
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                            // scan and every enclosing one have found a match.
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                            return Variables.Exists(x => x.Name == "Модель преобразователя");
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
            // Reached when any enclosing test failed, whichever name was missing; the caller gets
            // no indication of which one, and LoadVariables reports a generic program error.
            return false;
        }
        /// <summary>
        /// Returns true only when Enumerations contains a list for each of seventeen exact names.
        /// The first missing name skips all inner tests and leads to return false. Comparison is
        /// exact and case-sensitive through List.Exists, which scans linearly and stops at the
        /// first match, and a null entry reached by a scan throws NullReferenceException, which
        /// LoadEnumerations reports as a program error.
        /// </summary>
        private static bool validateEnumerations()
        {
            // Flow direction value list; validateSpecification requires a variable with the same
            // name.
            if (Enumerations.Exists(x => x.Name == "Направление потока"))
            {
                // Current-output mode value list. Its wording differs from the mode variable's
                // name, so each check is met only by its own spelling.
                if (Enumerations.Exists(x => x.Name == "Режим токового выхода"))
                {
                    // Current-output configuration list, with no channel suffix; the CH1 and CH2
                    // variable names do not satisfy it.
                    if (Enumerations.Exists(x => x.Name == "Конфигурация токового выхода"))
                    {
                        // Frequency-output configuration list, spelled the same as the matching
                        // variable.
                        if (Enumerations.Exists(x => x.Name == "Конфигурация частотного выхода"))
                        {
                            // Mass-flow units list.
                            if (Enumerations.Exists(x => x.Name == "Единицы измерения массового расхода"))
                            {
                                // Total-mass units list.
                                if (Enumerations.Exists(x => x.Name == "Единицы измерения суммарной массы"))
                                {
                                    // Volume-flow units list.
                                    if (Enumerations.Exists(x => x.Name == "Единицы измерения объемного расхода"))
                                    {
                                        // Total-volume units list.
                                        if (Enumerations.Exists(x => x.Name == "Единицы измерения суммарного объема"))
                                        {
                                            // Process-temperature units list.
                                            if (Enumerations.Exists(x => x.Name == "Единицы измерения температуры процесса"))
                                            {
                                                // Process-medium density units list, the last of the
                                                // six plain unit lists.
                                                if (Enumerations.Exists(x => x.Name == "Единицы измерения плотности технологической среды"))
                                                {
                                                    // Error code value list.
                                                    if (Enumerations.Exists(x => x.Name == "Код ошибки"))
                                                    {
                                                        // Language selection list.
                                                        if (Enumerations.Exists(x => x.Name == "Выбор языка"))
                                                        {
                                                            // Mass-flow range units list, a different string
                                                            // from the plain mass-flow units list, so both are
                                                            // needed.
                                                            if (Enumerations.Exists(x => x.Name == "Единицы измерения диапазона массового расхода"))
                                                            {
                                                                // Volume-flow range units list.
                                                                if (Enumerations.Exists(x => x.Name == "Единицы измерения диапазона объемного расхода"))
                                                                {
                                                                    // Density range units list.
                                                                    if (Enumerations.Exists(x => x.Name == "Единицы измерения диапазона плотности"))
                                                                    {
                                                                        // Temperature range units list.
                                                                        if (Enumerations.Exists(x => x.Name == "Единицы измерения диапазона температуры"))
                                                                        {
                                                                            // The innermost test's result is returned directly,
                                                                            // so the method yields true only when this list and
                                                                            // all sixteen before it are present.
                                                                            return Enumerations.Exists(x => x.Name == "Выход токового контура");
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
            // Reached when any list is missing; no detail on which one reaches the caller.
            return false;
        }
    }
}
