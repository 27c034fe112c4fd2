namespace PWDO_FDT.DbAdapter.Exceptions
{
   using System;
   using System.Runtime.Serialization;
   using OEMFDTContainer.Runtime.Callbacks.Exceptions;

   /// <summary>
   /// Exception to indicate that Engineering Data could not be saved.
   /// </summary>
   [Serializable]
   public class SaveEngineeringDataException : DbAdapter2Exception
   {
      /// <summary>
      /// Exception to indicate that the engineering data could not be saved with empty constructor.
      /// </summary>
      public SaveEngineeringDataException()
      {
      }

      /// <summary>
      /// Exception to indicate that the engineering data could not be saved with message.
      /// </summary>
      /// <param name="message">The exception message</param>
      public SaveEngineeringDataException( string message )
         : base( message )
      {
      }

      /// <summary>
      /// Exception to indicate that the engineering data could not be saved with message and inner exception.
      /// </summary>
      /// <param name="message">The exception message</param>
      /// <param name="innerException">The inner exception causing this exception</param>
      public SaveEngineeringDataException( string message, Exception innerException )
         : base( message, innerException )
      {
      }

      /// <summary>
      /// Exception to indicate that the engineering data could not be saved with serialization info and streaming context.
      /// </summary>
      /// <param name="info">Serialization info object.</param>
      /// <param name="context">Serialization streaming context object.</param>
      protected SaveEngineeringDataException( SerializationInfo info, StreamingContext context )
         : base( info, context )
      {
      }
   }
}
