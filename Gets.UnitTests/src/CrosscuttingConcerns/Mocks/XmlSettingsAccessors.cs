/*
 * Stand in for the Visual Studio 2010 private accessors the tests were written against: each
 * builds the real settings object through its internal constructor and passes every call on to
 * it, and reads the private constants of the class it stands for.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;
using Gets.CrosscuttingConcerns;

namespace Gets.UnitTests.CrosscuttingConcerns
{
   /// <summary>
   /// Reads a private static field of a settings class by reflection, so the accessors below can
   /// use its constants without the fields being made visible.
   /// </summary>
   internal static class PrivateField
   {
      /// <summary>
      /// Looks the field up among non-public static fields only and passes null to GetValue because
      /// no instance is needed; GetField returns null for an unknown name, so a misspelt name ends
      /// in a NullReferenceException, and a field of another type than T ends in an
      /// InvalidCastException.
      /// </summary>
      public static T Get<T>(Type type, string name)
      {
         return (T)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
      }
   }

   /// <summary>
   /// Holds the tag names of XmlSettings, read once when this type is initialized.
   /// </summary>
   public class XmlSettings_Accessor
   {
      /// <summary>
      /// An exception in one of these static initializers reaches the test as a
      /// TypeInitializationException the first time any member of this class is touched.
      /// </summary>
      internal static readonly string tagComponent = PrivateField.Get<string>(typeof(XmlSettings), "tagComponent");
      internal static readonly string tagSystem = PrivateField.Get<string>(typeof(XmlSettings), "tagSystem");
      internal static readonly string tagUser = PrivateField.Get<string>(typeof(XmlSettings), "tagUser");
   }

   /// <summary>
   /// Builds a real XmlSettingsSection from the given element and passes each ISettingsSection
   /// member on to it unchanged.
   /// </summary>
   public class XmlSettingsSection_Accessor : ISettingsSection
   {
      internal static readonly string tagSection = PrivateField.Get<string>(typeof(XmlSettingsSection), "tagSection");
      internal static readonly string tagName = PrivateField.Get<string>(typeof(XmlSettingsSection), "tagName");
      private readonly XmlSettingsSection target;
      /// <summary>
      /// Is the same object as target, seen through ISettingsSection; the forwarding members below
      /// call through this view, while SectionElement is read from target's class type.
      /// </summary>
      private ISettingsSection section { get { return target; } }

      /// <summary>
      /// The element goes to the XmlSettingsSection constructor as is; this accessor adds no check
      /// of its own.
      /// </summary>
      public XmlSettingsSection_Accessor(XElement settingsSectionElement) { target = new XmlSettingsSection(settingsSectionElement); }

      public XElement SectionElement { get { return target.SectionElement; } }
      public string LocationInfo { get { return section.LocationInfo; } }
      public string Name { get { return section.Name; } }
      public IEnumerable<ISettingsSection> Subsections { get { return section.Subsections; } }
      public IEnumerable<ISettingsValue> Values { get { return section.Values; } }
      public bool ContainsSubsection(string name) { return section.ContainsSubsection(name); }
      public bool ContainsValue(string name) { return section.ContainsValue(name); }
      public ISettingsSection GetSubsection(string name) { return section.GetSubsection(name); }
      public ISettingsValue GetValue(string name) { return section.GetValue(name); }
      public ISettingsSection CreateSubsection(string name) { return section.CreateSubsection(name); }
      public ISettingsValue CreateValue(string name) { return section.CreateValue(name); }
      public void DeleteSubsection(string name) { section.DeleteSubsection(name); }
      public void DeleteValue(string name) { section.DeleteValue(name); }
   }

   /// <summary>
   /// Builds a real XmlSettingsValue from the given element and passes each ISettingsValue member
   /// on to it.
   /// </summary>
   public class XmlSettingsValue_Accessor : ISettingsValue
   {
      /// <summary>
      /// These two are constants copied from XmlSettingsValue when compiled, unlike the culture
      /// below, which is read from a private field when this type is initialized.
      /// </summary>
      internal const string TagValue = XmlSettingsValue.TagValue;
      internal const string TagName = XmlSettingsValue.TagName;
      internal static readonly CultureInfo xmlSettingsCulture = PrivateField.Get<CultureInfo>(typeof(XmlSettingsValue), "xmlSettingsCulture");
      /// <summary>
      /// Only the interface type is kept, so every call below goes through ISettingsValue.
      /// </summary>
      private readonly ISettingsValue target;

      public XmlSettingsValue_Accessor(XElement settingsValueElement) { target = new XmlSettingsValue(settingsValueElement); }

      public string LocationInfo { get { return target.LocationInfo; } }
      public string Name { get { return target.Name; } }
      public bool HasValue { get { return target.HasValue; } }
      public bool IsSupported(Type type) { return target.IsSupported(type); }
      public bool IsSingleValueOf(Type type) { return target.IsSingleValueOf(type); }
      public bool IsArrayOf(Type type) { return target.IsArrayOf(type); }
      public T Read<T>() { return target.Read<T>(); }
      /// <summary>
      /// Forwards the default-value overload; what it returns when the value is absent is decided
      /// by the target.
      /// </summary>
      public T Read<T>(T defaultValue) { return target.Read(defaultValue); }
      public T[] ReadValues<T>() { return target.ReadValues<T>(); }
      public void Write<T>(T value) { target.Write(value); }
      public void WriteValues<T>(T[] values) { target.WriteValues(values); }
   }
}
