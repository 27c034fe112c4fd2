namespace PWDO_FDT.DbAdapter.Exceptions
{
   using System;
   using System.Runtime.Serialization;
   using OEMFDTContainer.Runtime.Callbacks.Exceptions;

   /// <summary>
   /// Exception to indicate that Sql Ce is not installed.
   /// </summary>
   [Serializable]
   public class SqlCeNotInstalledException : DbAdapter2Exception
   {
      /// <summary>
      /// Initializes a new instance of the SqlCeNotInstalledException with no parameters.
      /// </summary>
      public SqlCeNotInstalledException()
      {
      }

      /// <summary>
      /// Initializes a new instance of the SqlCeNotInstalledException with a specified message.
      /// </summary>
      /// <param name="message">The exception message.</param>
      public SqlCeNotInstalledException( string message )
         : base( message )
      {
      }

      /// <summary>
      /// Initializes a new instance of the SqlCeNotInstalledException with a specified message and a reference to the inner exception.
      /// </summary>
      /// <param name="message">The exception message.</param>
      /// <param name="innerException">The inner exception causing this exception.</param>
      public SqlCeNotInstalledException( string message, Exception innerException )
         : base( message, innerException )
      {
      }

      /// <summary>
      /// Initializes a new instance of the SqlCeNotInstalledException with serialized data.
      /// </summary>
      /// <param name="info">SerializationInfo object.</param>
      /// <param name="context">StreamingContext object.</param>
      protected SqlCeNotInstalledException( SerializationInfo info, StreamingContext context )
         : base( info, context )
      {
      }
   }
}
