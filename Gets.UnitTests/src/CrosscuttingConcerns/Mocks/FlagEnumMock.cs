using System;

namespace Gets.UnitTests.CrosscuttingConcerns.Mocks
{
   /// <summary>
   /// Mock for an enum for flags
   /// </summary>
   [Flags]
   public enum FlagEnumMock
   {
      /// <summary>
      /// None flag
      /// </summary>
      None = 0x0,

      /// <summary>
      /// First flag
      /// </summary>
      First = 0x1,

      /// <summary>
      /// Second flag
      /// </summary>
      Second = 0x2,

      /// <summary>
      /// Third flag
      /// </summary>
      Third = 0x4,

      /// <summary>
      /// Eighth flag
      /// </summary>
      Eighth = 0x8
   }
}
