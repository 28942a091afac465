namespace Gets.Utils
{
  using System.CodeDom.Compiler;
  using System.ComponentModel;
  using System.Diagnostics;
  using System.Diagnostics.CodeAnalysis;
  using System.Globalization;
  using System.Resources;
  
  [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
  [DebuggerNonUserCode()]
  internal class Localization
  {
    
    private static ResourceManager resourceMan;
    
    private static CultureInfo resourceCulture;
    
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal Localization()
    {
    }
    
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static ResourceManager ResourceManager
    {
      get
      {
        if ((Localization.resourceMan == null))
        {
          var temp = new ResourceManager("Gets.Utils.Localization", typeof(Localization).Assembly);
          Localization.resourceMan = temp;
        }
        return Localization.resourceMan;
      }
    }
    
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static CultureInfo Culture
    {
      get
      {
        return Localization.resourceCulture;
      }
      set
      {
        Localization.resourceCulture = value;
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Invalid attribute value (source value: {0}).
    /// </summary>
    internal static string strAtrributeValueConversionFail
    {
      get
      {
        return ResourceManager.GetString("strAtrributeValueConversionFail", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Expected attribute isn&apos;t found..
    /// </summary>
    internal static string strExpectedAttibuteIsNotFound
    {
      get
      {
        return ResourceManager.GetString("strExpectedAttibuteIsNotFound", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Incorrect parameters for call &apos;RemoveRange&apos;..
    /// </summary>
    internal static string strIncorrectParametersForRemoveRangeCall
    {
      get
      {
        return ResourceManager.GetString("strIncorrectParametersForRemoveRangeCall", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Invalid attribute value..
    /// </summary>
    internal static string strInvalidAttributeValue
    {
      get
      {
        return ResourceManager.GetString("strInvalidAttributeValue", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Key is not found..
    /// </summary>
    internal static string strKeyIsNotFound
    {
      get
      {
        return ResourceManager.GetString("strKeyIsNotFound", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to ==[ {0} END ]=========================
    ///.
    /// </summary>
    internal static string strRegionEndFormatter
    {
      get
      {
        return ResourceManager.GetString("strRegionEndFormatter", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to =========================[ {0} START ]==
    ///.
    /// </summary>
    internal static string strRegionStartFormatter
    {
      get
      {
        return ResourceManager.GetString("strRegionStartFormatter", resourceCulture);
      }
    }
  }
}
