using System;

namespace Gets.UnitTests.CrosscuttingConcerns.Mocks
{
   /// <summary>
   /// Enum mock class
   /// </summary>
   public enum SimpleEnumMock
   {
      /// <summary>
      /// One of the SimpleEnumMock class
      /// </summary>
      One = 1,

      /// <summary>
      /// Two of the SimpleEnumMock class
      /// </summary>
      Two = 2,

      /// <summary>
      /// Three of the SimpleEnumMock class
      /// </summary>
      Free = 3,

      /// <summary>
      /// Four of the SimpleEnumMock class
      /// </summary>
      Four = 4,

      /// <summary>
      /// Five of the SimpleEnumMock class
      /// </summary>
      Five = 5,
   }
}
