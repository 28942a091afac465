/*
 * Lookup tables for one device model that turn the display strings of each parameter into the raw
 * codes sent to the device, with one Dictionary per parameter. Keys must match exactly, including
 * spaces and decimal commas, and the indexer throws KeyNotFoundException for any other text. The
 * collection initializers call Add, so a duplicate key throws on first use of the class and makes
 * every table here unusable. The readonly modifier fixes only the field reference; entries can
 * still be changed at run time.
 */
namespace ModbusSolution.CrosscuttingConcerns
{
   using System.Collections.Generic;

   /// <summary>
   /// Содержит константные словари с сопоставлением модбас значений со строковыми (удобочитаемыми)
   /// Для М370
   /// </summary>
   public static class ModbusDictionaryM370
   {
      #region Constants and Fields

      /// <summary>
      /// The codes for this model differ from ModbusDictionary.SpeedToByte: "9600" gives 5 here but
      /// 3 there, so the two tables cannot be swapped.
      /// </summary>
      public static readonly Dictionary<string, byte> SpeedToByteM370 = new Dictionary<string, byte>
      {
         { "300", 0 },
         { "600", 1 },
         { "1200", 2 },
         { "2400", 3 },
         { "4800", 4 },
         { "9600", 5 },
         { "14400", 6},
         { "19200", 7 }
      };

      /// <summary>
      /// Turns a numeric baud rate into a key of SpeedToByteM370; for example, 19200 gives "19200",
      /// which gives code 7. Any rate other than the eight listed throws on the indexer.
      /// </summary>
      public static readonly Dictionary<int, string> BaudRateToSpeedM370 = new Dictionary<int, string>
      {
         { 300, "300" },
         { 600, "600" },
         { 1200, "1200" },
         { 2400, "2400" },
         { 4800, "4800" },
         { 9600, "9600" },
         { 14400, "14400" },
         { 19200, "19200" }
      };

      public static readonly Dictionary<string, ushort> EnableAlarmMsgToUShortM370 = new Dictionary<string, ushort>
      {
         { "Выключено", 0 },
         { "Включено", 1 },
         { "Вкл. с сигн. тревоги", 2}
      };

      /// <summary>
      /// Each code is the entry's position in the list, from 0 for 10 s to 9 for 60 s. The steps
      /// are 5 s apart except the last, which goes from 50 to 60 s.
      /// </summary>
      public static readonly Dictionary<string, ushort> UnfilledPipelineDampingToUShortM370 = new Dictionary<string, ushort>
      {
         { "10 секунд", 0 },
         { "15 секунд", 1 },
         { "20 секунд", 2 },
         { "25 секунд", 3 },
         { "30 секунд", 4 },
         { "35 секунд", 5},
         { "40 секунд", 6},
         { "45 секунд", 7 },
         { "50 секунд", 8 },
         { "60 секунд", 9 }
      };

      public static readonly Dictionary<string, ushort> PulseAndFreqOutputToUShortM370 = new Dictionary<string, ushort>
      {
         { "Частотный", 0 },
         { "Импульсный", 1 },         
      };     

      /// <summary>
      /// The units are in the same order as the unit groups of FlowUnitsToUShortM370 and
      /// TotalizerUnitsToUShortM370, so code n here is unit index n there.
      /// </summary>
      public static readonly Dictionary<string, ushort> PulseOutputUnitsToUShortM370 = new Dictionary<string, ushort>
      {
         { "л", 0 },
         { "м3", 1 },
         { "UKG", 2 },        
         { "USG", 3 },
         { "кг", 4 },
         { "т", 5 }
      };     

      public static readonly Dictionary<string, ushort> FlowDirectionToUShortM370 = new Dictionary<string, ushort>
      {
         { "Прямое", 0 },
         { "Обратное", 1 },         
      };     

      /// <summary>
      /// The codes form a grid of six units times three time bases (second, minute, hour), with
      /// code = 3 × unit index + time index. For example, м3/ч is 3 × 1 + 2 = 5 and т/м is 3 × 5 +
      /// 1 = 16.
      /// </summary>
      public static readonly Dictionary<string, ushort> FlowUnitsToUShortM370 = new Dictionary<string, ushort>
      {
         { "л/с", 0 },
         { "л/м", 1 },
         { "л/ч", 2 },        
         { "м3/с", 3 },
         { "м3/м", 4 },
         { "м3/ч", 5 },
         { "UK/с", 6},
         { "UK/м", 7 },
         { "UK/ч", 8 },
         { "US/с", 9 },
         { "US/м", 10 },
         { "US/ч", 11 },
         { "кг/с", 12 },
         { "кг/м", 13 },
         { "кг/ч", 14 },
         { "т/с", 15},
         { "т/м", 16},
         { "т/ч", 17 }
      };     

      /// <summary>
      /// Each code is a list position, not a number of seconds. "10 секунд" is 5 here but 0 in
      /// UnfilledPipelineDampingToUShortM370, so a seconds string cannot be moved from one table to
      /// another.
      /// </summary>
      public static readonly Dictionary<string, ushort> DampingToUShortM370 = new Dictionary<string, ushort>
      {
         { "1 секунда", 0 },
         { "2 секунды", 1 },
         { "4 секунды", 2 },        
         { "6 секунд", 3 },
         { "8 секунд", 4 },
         { "10 секунд", 5 },
         { "16 секунд", 6 },
         { "30 секунд", 7 },
         { "40 секунд", 8 },
         { "60 секунд", 9 }
      };      

      /// <summary>
      /// Each unit has four resolutions, in the same unit order as the flow table: code = 4 × unit
      /// index + resolution index, with 0.001, 0.01, 0.1 and 1 as 0–3. For example, "0,1 м3" is 4 ×
      /// 1 + 2 = 6 and "1 т" is 4 × 5 + 3 = 23.
      /// </summary>
      public static readonly Dictionary<string, ushort> TotalizerUnitsToUShortM370 = new Dictionary<string, ushort>
      {
         { "0,001 л", 0 },
         { "0,01 л", 1 },
         { "0,1 л", 2 },        
         { "1 л", 3 },
         { "0,001 м3", 4 },
         { "0,01 м3", 5 },
         { "0,1 м3", 6 },
         { "1 м3", 7 },
         { "0,001 UKG", 8 },
         { "0,01 UKG", 9 },
         { "0,1 UKG", 10 },        
         { "1 UKG", 11 },
         { "0,001 USG", 12 },
         { "0,01 USG", 13 },
         { "0,1 USG", 14 },        
         { "1 USG", 15 },
         { "0,001 кг", 16 },
         { "0,01 кг", 17 },
         { "0,1 кг", 18 },        
         { "1 кг", 19 },
         { "0,001 т", 20 },
         { "0,01 т", 21 },
         { "0,1 т", 22 },        
         { "1 т", 23 }
      };    

      /// <summary>
      /// The codes 0–9 follow list order; the seconds start at 2, so no code equals its number of
      /// seconds.
      /// </summary>
      public static readonly Dictionary<string, ushort> NoiseTimeToUShortM370 = new Dictionary<string, ushort>
      {
         { "2 секунда", 0 },
         { "3 секунды", 1 },
         { "4 секунды", 2 },        
         { "5 секунд", 3 },
         { "6 секунд", 4 },
         { "8 секунд", 5 },
         { "10 секунд", 6},
         { "15 секунд", 7 },
         { "20 секунд", 8 },
         { "30 секунд", 9 }
      };  

      public static readonly Dictionary<string, ushort> UnstableFlowToUShortM370 = new Dictionary<string, ushort>
      {
         { "0 секунд", 0 },
         { "10 секунд", 1 },
         { "15 секунд", 2 },        
         { "20 секунд", 3 },
         { "30 секунд", 4 },
         { "40 секунд", 5 },
         { "50 секунд", 6},
         { "60 секунд", 7 },
         { "70 секунд", 8 },
         { "99 секунд", 9 }
      }; 

      public static readonly Dictionary<string, ushort> EnableFlowLinearizationToUShortM370 = new Dictionary<string, ushort>
      {
         { "Выкл.", 0 },
         { "Вкл.", 1 },         
      };    

      public static readonly Dictionary<string, ushort> CurrentOutputModeToUShortM370 = new Dictionary<string, ushort>
      {
         { "4-20 мА", 0 },
         { "4 мА", 1 },
         { "4-12, 12-20 мА", 2 } 
      };            

      /// <summary>
      /// The codes are not contiguous: 1, 2, 4 and 20 have no entry, so a code cannot be worked out
      /// from an entry's list position. Each code appears at most once, so a reverse lookup by
      /// value finds at most one key.
      /// </summary>
      public static readonly Dictionary<string, ushort> NominalDiameterToUShortM370 = new Dictionary<string, ushort>
      {
         { "ДУ03", 0  },
         { "ДУ06", 3  },    
         { "ДУ10", 5  },
         { "ДУ15", 6  },
         { "ДУ20", 7  },
         { "ДУ25", 8  },
         { "ДУ32", 9  },
         { "ДУ40", 10 },
         { "ДУ50", 11 },
         { "ДУ65", 12 },
         { "ДУ80", 13 },
         { "ДУ100", 14 },
         { "ДУ125", 15 },
         { "ДУ150", 16 },
         { "ДУ200", 17 },
         { "ДУ250", 18 },
         { "ДУ300", 19 },
         { "ДУ350", 21 },
         { "ДУ400", 22 },
         { "ДУ450", 23 },
         { "ДУ500", 24 },
         { "ДУ600", 25 },
         { "ДУ700", 26 },
         { "ДУ800", 27 },
         { "ДУ900", 28 },
         { "ДУ1000", 29 }
      };     
      
      #endregion
    }
}
