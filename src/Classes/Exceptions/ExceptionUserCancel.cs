/*
 * Exception type with no message or data of its own, used to mark a user cancel.
 */
using System;

namespace SELBERO.DeviceSelector.Classes.Exceptions
{
   /// <summary>
   /// User cancel implementation
   /// </summary>
   public class ExceptionUserCancel:Exception 
   {
       public ExceptionUserCancel() : base()
       {
       }
   }
}
