/*
 * Base exception for the master side. Each constructor only passes its arguments on to Exception
 * and adds no state.
 */
namespace ModbusSolution.CrosscuttingConcerns
{
   using System;
   using System.Runtime.Serialization;

   public class ModbusMasterException : Exception
   {
      public ModbusMasterException()
      {
      }

      public ModbusMasterException(string message)
          : base(message)
      {
      }

      public ModbusMasterException(string message, Exception innerException)
          : base(message, innerException)
      {
      }

      /// <summary>
      /// Lets instances cross serialization boundaries and serves derived types' serialization
      /// constructors.
      /// </summary>
      protected ModbusMasterException(SerializationInfo info, StreamingContext context)
          : base(info, context)
      {
      }
   }
}
