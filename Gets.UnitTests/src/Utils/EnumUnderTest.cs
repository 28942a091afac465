/*
 * Supplies an enum in which only First, Second and Third carry StringValue text, with plain
 * members around them.
 */
using Gets.Utils;

namespace Gets.UnitTests.Utils
{
   /// <summary>
   /// This enum is defined for testing StringValueAttribute.
   /// <see cref="StringValueAttributeTest"/>
   /// </summary>
   enum EnumUnderTest
   {
       Item0, Item1, Item2, Item3, Nop4, Item5, Item6, Item7, Item8, Item9,
       /// <summary>
       /// The attribute texts use different letter cases, so a lookup that changes case would show
       /// up. First has the value 10, which shifts the later members: Item10 is 11, Second is 21
       /// and Third is 32.
       /// </summary>
       [StringValue("FIRST")]
       First,
       Item10, Item11, Item12, Item13, Item14, Item15, Item16, Item17, Item18, Item19,
       [StringValue("SeCoNd")]
       Second,
       Item20, Item21, Item22, Item23, Item24, Item25, Item26, Item27, Item28, Item29,
       [StringValue("third")]
       Third,
       Item30, Item31, Item32, Item33, Item34, Item35, Item36, Item37, Item38, Item39,
       Item40, Item41, Item42, Item43, Item44, Item45, Item46, Item47, Item48, Item49
   }
}
