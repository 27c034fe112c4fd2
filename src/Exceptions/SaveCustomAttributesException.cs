namespace PWDO_FDT.DbAdapter.Exceptions
{
   using System;
   using System.Runtime.Serialization;
   using OEMFDTContainer.Runtime.Callbacks.Exceptions;

   /// <summary>
   /// Exception to indicate that Custom Attributes could not be saved.
   /// </summary>
   [Serializable]
   public class SaveCustomAttributesException : DbAdapter2Exception
   {
      /// <summary>
      /// Exception to indicate that custom attributes could not be saved with empty constructor.
      /// </summary>
      public SaveCustomAttributesException()
      {
      }

      /// <summary>
      /// Exception to indicate that custom attributes could not be saved with message.
      /// </summary>
      /// <param name="message">The exception message</param>
      public SaveCustomAttributesException( string message ) : base( message )
      {
      }

      /// <summary>
      /// Exception to indicate that custom attributes could not be saved with message and inner exception.
      /// </summary>
      /// <param name="message">The exception message</param>
      /// <param name="innerException">The inner exception causing this exception</param>
      public SaveCustomAttributesException( string message, Exception innerException )
         : base( message, innerException )
      {
      }

      /// <summary>
      /// Exception to indicate that custom attributes could not be saved with serialization info and streaming context.
      /// </summary>
      /// <param name="info">Serialization info object.</param>
      /// <param name="context">Serialization streaming context object.</param>
      protected SaveCustomAttributesException( SerializationInfo info, StreamingContext context )
         : base( info, context )
      {
      }
   }
}
