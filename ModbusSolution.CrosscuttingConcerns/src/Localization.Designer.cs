namespace ModbusSolution.CrosscuttingConcerns
{
   using System.CodeDom.Compiler;
   using System.ComponentModel;
   using System.Diagnostics;
   using System.Diagnostics.CodeAnalysis;
   using System.Globalization;
   using System.Resources;
   
   [GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
   [DebuggerNonUserCodeAttribute()]
   internal class Localization {
      
      private static ResourceManager resourceMan;
      
      private static CultureInfo resourceCulture;
      
      [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
      internal Localization() {
      }
      
      [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
      internal static ResourceManager ResourceManager {
         get {
            if ((resourceMan == null)) {
               ResourceManager temp = new ResourceManager("ModbusSolution.CrosscuttingConcerns.Localization", typeof(Localization).Assembly);
               resourceMan = temp;
            }
            return resourceMan;
         }
      }
      
      [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
      internal static CultureInfo Culture {
         get {
            return resourceCulture;
         }
         set {
            resourceCulture = value;
         }
      }

      internal static string strContentInvalid {
         get {
            return ResourceManager.GetString("strContentInvalid", resourceCulture);
         }
      }

      internal static string strFileDoesNotExist {
         get {
            return ResourceManager.GetString("strFileDoesNotExist", resourceCulture);
         }
      }

      internal static string strFilePathMustNotBeEmpty {
         get {
            return ResourceManager.GetString("strFilePathMustNotBeEmpty", resourceCulture);
         }
      }
   }
}
