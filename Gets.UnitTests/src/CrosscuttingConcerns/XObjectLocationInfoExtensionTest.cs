/*
 * Checks GetLocationInfo on an XElement loaded from a settings file that MSTest deploys into a
 * subfolder of the test run directory. One test loads the file with the base URI and line info
 * recorded, and expects the file name plus a line and a position in the text. The other test loads
 * it without them and expects the fallback text. What the extension can report therefore depends
 * entirely on the LoadOptions used when the XML is read.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using Gets.CrosscuttingConcerns;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Gets.UnitTests.CrosscuttingConcerns
{
   /// <summary>
   /// Contains test cases for XObjectLocationExtension class methods.
   /// </summary>
   [TestClass]
   [DeploymentItem(@"UnitTests/CoreUnitTests/InputData/Settings/ValidSettings.xml", 
      @"XObjectLocationInfoExtensionTestInputs")]
   public class XObjectLocationInfoExtensionTest
   {
      /// <summary>
      /// This path is relative to the run directory and matches the DeploymentItem output folder
      /// and the deployed file name; Path.GetFullPath resolves it against the current directory.
      /// </summary>
      private const string validFileName = @"XObjectLocationInfoExtensionTestInputs/ValidSettings.xml";

      /// <summary>
      /// Tests whether the GetLocationInfo returns the location info properly for a file 
      /// with line info available and base Uri is set for the XObjects
      /// </summary>
      [TestMethod]
      public void XObjectLocationInfoExtensionBaseUriLineInfoInfoTest()
      {
         // Arrange
         string fileUri = Path.GetFullPath(validFileName);
         // SetBaseUri supplies the file name and SetLineInfo supplies the line and position;
         // dropping either option removes that part of the expected text.
         XElement element = XElement.Load(fileUri, LoadOptions.SetLineInfo | LoadOptions.SetBaseUri);

         // Act
         string locationInfo = element.GetLocationInfo();

         // Assert
         string fileName = Path.GetFileName(fileUri);
         // The null branch turns an unexpected null into an explicit test failure instead of an
         // exception thrown from Contains.
         if (fileName != null) 
            Assert.IsTrue(locationInfo.Contains(fileName), "The file name is not found");
         else
            Assert.Fail("Unexpected condition");

         // The expected line and position follow from where the root element sits in the deployed
         // file, so editing that file's opening lines changes this text.
         Assert.IsTrue(locationInfo.Contains("Line:2 Pos:2"), "The line info is not found");
      }

      /// <summary>
      /// Tests whether the GetLocationInfo returns the location info properly for a file 
      /// with no line info available and base Uri is not setfor the XObjects
      /// </summary>
      [TestMethod]
      public void XObjectLocationInfoExtensionNoBaseUriLineInfoInfoTest()
      {
         // Arrange
         string fileUri = Path.GetFullPath(validFileName);
         // Loading with no options records neither the base URI nor line info, which is the case
         // that must produce the fallback text.
         XElement element = XElement.Load(fileUri);

         // Act
         string locationInfo = element.GetLocationInfo();

         // Assert
         Assert.IsTrue(locationInfo.Contains("Undefined location"), "Unexpected result of the GetLocationInfo");
      }
   }
}
