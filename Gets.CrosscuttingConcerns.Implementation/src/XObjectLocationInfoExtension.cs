/*
 * Builds a location string for error messages from a node's base URI, or a fallback text, adding
 * the line and column when the node was loaded with line information.
 */
using System;
using System.Diagnostics.Contracts;
using System.Xml;
using System.Xml.Linq;
using Gets.CrosscuttingConcerns.Extensions;

namespace Gets.CrosscuttingConcerns
{
   internal static class XObjectLocationInfoExtension
   {
      public static string GetLocationInfo(this XObject value)
      {
         Contract.Requires<ArgumentNullException>(value != null, "value");
         // The cast always succeeds, because XObject implements IXmlLineInfo.
         var lineInfo = (IXmlLineInfo)value;
         string sourceInfo = string.IsNullOrWhiteSpace(value.BaseUri) ? Localization.strXObjectUndefinedLocation : value.BaseUri;
         string resultValue = lineInfo.HasLineInfo() == false ? sourceInfo : Localization.strXObjectLocationInfoFormatter.AsFormat(sourceInfo, lineInfo.LineNumber, lineInfo.LinePosition);
         return resultValue;
      }
   }
}
