/*
 * Exception type that carries an optional numeric error code and separate text alongside the
 * standard message and inner-exception constructors.
 */
using System;

namespace BelvoZo
{
   /// <summary>
   /// Common XML エラー管理用オブジェクトクラス
   /// </summary>
   public class XmlObjectsException : Exception
   {
      public string Mes
      {
         get;
         set;
      }
      public int ErrorNo
      {
         get;
         set;
      }

      public XmlObjectsException()
         : base()
      {
      }
      public XmlObjectsException(string message)
         : base(message)
      {
      }
      public XmlObjectsException(string message, Exception inner)
         : base(message, inner)
      {
      }
      /// <summary>
      /// Stores the text in Mes instead of passing it to the base, so Message keeps the default
      /// text.
      /// </summary>
      public XmlObjectsException(string mess, int errNo)
      {
         this.Mes = mess;
         this.ErrorNo = errNo;
      }
   }
}
