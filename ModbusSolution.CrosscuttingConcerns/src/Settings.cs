/*
 * Connection and polling settings for the serial port, including an event that fires when the
 * polling period changes. Only StopBits gets a default in the constructor (One); the strings and
 * Speeds start as null. The PollingPeriod setter raises PollingPeriodUpdated on the caller's
 * thread, and only when the value actually changes.
 */
namespace ModbusSolution.CrosscuttingConcerns
{
   using System;
   using System.Collections.Generic;
   using System.IO.Ports;
   using ModbusSolution.CrosscuttingConcerns.Enums;

   public class Settings
   {
      #region Constants and Fields

      private uint pollingPeriod;

      #endregion

      #region Constructors and Destructors

      public Settings()
      {
         this.StopBits = StopBits.One;
      }

      #endregion

      #region Properties

      public string Password { get; set; }

      public string PortName { get; set; }

      public bool Logging { get; set; }

      public byte StartPoolAddress { get; set; }

      public byte EndPoolAddress { get; set; }

      public List<ExchangeSpeed> Speeds { get; set; }

      public uint PollingPeriod
      {
         get
         {
            return this.pollingPeriod;
         }

         set
         {
            // An equal value is ignored, so setting 0 on a new instance, where the period is
            // already 0, raises no event.
            if (this.pollingPeriod != value)
            {
               this.pollingPeriod = value;
               if (this.PollingPeriodUpdated != null)
               {
                  this.PollingPeriodUpdated(this, EventArgs.Empty);
               }
            }
         }
      }

      public ParityEnum Parity { get; set; }

      public StopBits StopBits { get; set; }

      #endregion

      #region Events

      public event EventHandler PollingPeriodUpdated;

      #endregion
   }
}
