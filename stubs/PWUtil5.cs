// Stand-in for the frame application's utility library PWUtil5: the base class, the language
// service (no translation tables loaded: it returns the default text) and the debug output.
namespace PWUtil5
{
   using System;
   using System.Diagnostics;

   public class clsBase : IDisposable
   {
      public void Dispose()
      {
         Dispose( true );
         GC.SuppressFinalize( this );
      }

      protected virtual bool Dispose( bool disposing )
      {
         return true;
      }
   }

   public class clsLanguage
   {
      public string GetString( string section, string id, string defaultText )
      {
         return defaultText;
      }
   }

   public enum LogLevel
   {
      Debug
   }

   public static class PWDebug
   {
      public enum DEBUG_LEVEL
      {
         MESSAGE
      }

      public static void ShowData( int level, string text )
      {
         Trace.WriteLine( text, level.ToString() );
      }

      public static void ShowData( LogLevel level, string text )
      {
         Trace.WriteLine( text, level.ToString() );
      }
   }
}
