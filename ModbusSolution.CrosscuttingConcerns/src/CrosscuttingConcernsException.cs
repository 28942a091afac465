/*
 * Exception type for failures in this shared layer. It derives from ModbusMasterException, so a
 * handler that catches ModbusMasterException also catches this type.
 */
namespace ModbusSolution.CrosscuttingConcerns
{
   using System;
   using System.Runtime.Serialization;

   public class CrosscuttingConcernsException : ModbusMasterException
   {
      public CrosscuttingConcernsException()
      {
      }

      public CrosscuttingConcernsException(string message)
          : base(message)
      {
      }

      public CrosscuttingConcernsException(string message, Exception innerException)
          : base(message, innerException)
      {
      }

      /// <summary>
      /// Deserialization constructor used by runtime serialization; all stored state is handled by
      /// the base.
      /// </summary>
      protected CrosscuttingConcernsException(SerializationInfo info, StreamingContext context)
          : base(info, context)
      {
      }
   }
}
