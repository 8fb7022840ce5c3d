/*
 * Names the kinds of stored filter values. Since these strings are persisted with the values,
 * renaming one would leave earlier stored values with a key that no constant matches.
 */
namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
   /// <summary>
   /// 	String identifiers used for storing filter values. This identifiers determine the possible filter types.
   /// </summary>
   public static class FilterValueType
   {
      public const string STRING = "string";
      public const string BOOL = "bool";
      public const string ENUM = "enum";
      public const string DATETIME = "datetime";
      public const string TIMEINTERVAL = "timeinterval";
      public const string DATE = "date";
      public const string LOOKUP = "lookup";
      /// <summary>
      /// Casing is mixed, lookupById and dropDownTree being camelCase while most are lowercase, so
      /// a case-sensitive comparison needs the exact spelling.
      /// </summary>
      public const string LOOKUPBYID = "lookupById";
      public const string DROPDOWNTREE = "dropDownTree";
      public const string DECIMAL = "decimal";
      public const string NUMBER = "number";
      public const string COLLECTION = "collection";
      public const string ROLLINGDATE = "rollingdate";
      public const string GENERALSEARCH = "generalSearch";
      public const string FAKE = "fake";
   }
}
