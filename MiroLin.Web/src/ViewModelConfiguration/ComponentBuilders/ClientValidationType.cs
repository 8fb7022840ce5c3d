/*
 * Flags enum naming jQuery Validation rules, one bit per rule, so a field can carry several rules
 * at once.
 */
using System;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
   /// <summary>
   /// Types of client validation
   /// </summary>
   /// see http://docs.jquery.com/Plugins/Validation
   [Flags]
   public enum ClientValidationType
   {
      /// <summary>
      /// Each value is a distinct power of two: required plus email plus maxlength is 1 + 4 + 2048
      /// = 2053, and 0 means no rule.
      /// </summary>
      None = 0,
      @required = 1,
      remote = 2,
      email = 4,
      url = 8,
      date = 16,
      dateISO = 32,
      number = 64,
      digits = 128,
      creditcard = 256,
      equalTo = 512,
      accept = 1024,
      maxlength = 2048,
      minlength = 4096,
      rangelength = 8192,
      range = 16384,
      max = 32768,
      min = 65536
   }
}
