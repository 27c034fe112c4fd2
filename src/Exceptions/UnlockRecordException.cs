namespace PWDO_FDT.DbAdapter.Exceptions
{
   using System;
   using System.Runtime.Serialization;
   using OEMFDTContainer.Runtime.Callbacks.Exceptions;

   /// <summary>
   /// Exception to indicate that Unlock Record failed.
   /// </summary>
   [Serializable]
   public class UnlockRecordException : DbAdapter2Exception
   {
      /// <summary>
      /// Initializes a new instance of the UnlockRecordException with no parameters.
      /// </summary>
      public UnlockRecordException()
      {
      }

      /// <summary>
      /// Initializes a new instance of the UnlockRecordException with a specified message.
      /// </summary>
      /// <param name="message">The exception message.</param>
      public UnlockRecordException( string message )
         : base( message )
      {
      }

      /// <summary>
      /// Initializes a new instance of the UnlockRecordException with a specified message and a reference to the inner exception.
      /// </summary>
      /// <param name="message">The exception message.</param>
      /// <param name="innerException">The inner exception causing this exception.</param>
      public UnlockRecordException( string message, Exception innerException )
         : base( message, innerException )
      {
      }

      /// <summary>
      /// Initializes a new instance of the UnlockRecordException with serialized data.
      /// </summary>
      /// <param name="info">SerializationInfo object.</param>
      /// <param name="context">StreamingContext object.</param>
      protected UnlockRecordException( SerializationInfo info, StreamingContext context )
         : base( info, context )
      {
      }
   }
}
