namespace PWDO_FDT.DbAdapter
{
   using System;
   using OEMFDTContainer.Runtime.Callbacks;
   using PWDO_FDT.DbAdapter.Exceptions;
   using PWUtil5;

   /// <summary>
   /// The base of the dbrecord 2.0 implementations: locking and change notification.
   /// </summary>
   internal abstract class DBRecord2 : clsBase, IDBRecord2
   {
      #region ctor
      /// <summary>
      /// Initializes a new instance of the DBRecord2 class with language.
      /// </summary>
      /// <param name="language">Language service</param>
      protected DBRecord2( clsLanguage language )
      {
         this.Language = language;
      }
      #endregion

      #region clsBase overrides
      protected override bool Dispose( bool disposing )
      {
         this.DataChanged = null;
         this.Language    = null;
         return base.Dispose( disposing );
      }
      #endregion

      /// <summary>
      /// Localization service
      /// </summary>
      protected clsLanguage Language { get; private set; }

      /// <summary>
      /// Raises the DataChanged event
      /// </summary>
      protected void RaiseDataChangedEvent()
      {
         EventHandler handler = this.DataChanged;
         if( null != handler )
            handler( this, EventArgs.Empty );
      }

      #region IDBRecord2 Members
      /// <summary>
      /// Raised when the data of this record has changed
      /// </summary>
      public event EventHandler DataChanged;

      /// <summary>
      /// True while the record is locked for writing
      /// </summary>
      public bool IsLocked { get; private set; }

      /// <summary>
      /// Locks the record for writing
      /// </summary>
      public void Lock()
      {
         lock( this )
         {
            if( IsLocked )
               throw new LockRecordException( Language.GetString( Consts.CLANG_SECTION, "LockRecordExceptionRecordIsLockedAlready", "The record is locked already." ) );

            IsLocked = true;
         }
      }

      /// <summary>
      /// Unlocks the record
      /// </summary>
      public void Unlock()
      {
         lock( this )
         {
            if( !IsLocked )
               throw new UnlockRecordException( Language.GetString( Consts.CLANG_SECTION, "UnlockRecordExceptionRecordIsNotLocked", "The record is not locked." ) );

            IsLocked = false;
         }
      }
      #endregion
   }
}
