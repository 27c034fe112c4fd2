namespace PWDO_FDT.DbAdapter
{
   using OEMFDTContainer.Runtime.Callbacks;
   using OEMFDTContainer.Runtime.Data;
   using PWDO_FDT.DbAdapter.Exceptions;
   using PWID.Interfaces;
   using PWUtil5;

   /// <summary>
   /// The topology record 2.0 implementation.
   /// </summary>
   internal class TopologyRecord2 : DBRecord2, ITopologyRecord2
   {
      #region Fields
      /// <summary>
      /// The persistent data item associated with this dbrecord 2.0 implementation object
      /// </summary>
      private IQuaneVelPersistentDataItem m_PWPersistentDataItem = null;      
      #endregion

      #region ctor
      /// <summary>
      /// Initializes a new instance of the TopologyRecord2 class with language,
      /// persistent data item and node ID.
      /// </summary>
      /// <param name="language">Language service</param>
      /// <param name="persistentdataitem">Persistent data item associated with this dbrecord 2.0 implementation</param>
      /// <param name="nodeId">Node ID of this dbrecord 2.0 implementation</param>
      public TopologyRecord2( clsLanguage language, IQuaneVelPersistentDataItem persistentdataitem, string nodeId )
         : base( language )
      {
         this.NodeID = nodeId;
         // Reuses an existing TOPOLOGY_<nodeId> child, so records read back from the table keep
         // their stored data; an empty child is added only when none exists.
         m_PWPersistentDataItem = persistentdataitem.GetItem( DatabaseConsts.CTOPOLOGYRECORDPREFIX + nodeId );
         if( null == m_PWPersistentDataItem )
            m_PWPersistentDataItem = persistentdataitem.AddItem( DatabaseConsts.CTOPOLOGYRECORDPREFIX + nodeId, null );
      }
      #endregion

      #region clsBase overrides
      /// <summary>
      /// Drops only the reference; the stored item stays in the parent until TopologyTable2.Remove
      /// deletes it.
      /// </summary>
      protected override bool Dispose( bool disposing )
      {
         m_PWPersistentDataItem = null;
         return base.Dispose( disposing );
      }
      #endregion

      #region ITopologyRecord Members
      /// <summary>
      /// The unique ID
      /// </summary>
      public string NodeID { get; private set; }

      /// <summary>
      /// Saves engineering data
      /// </summary>
      /// <param name="engineeringData">Byte array containing the engineering data to save</param>
      public void SaveEngineeringData( byte[] engineeringData )
      {
         // The lock check runs before any write, so an unlocked call changes nothing.
         if( !IsLocked )
            throw new DataRecordNotLockedException(
               Language.GetString( Consts.CLANG_SECTION, "DataRecordNotLockedExceptionCouldNotSaveTopologyEngineeringData", "Could not save engineering data of topology without locked data record." )
            );

         if( null != m_PWPersistentDataItem )
         {
            // Overwrites the value in place when the child exists, so a record never holds two
            // ENGINEERINGDATA items.
            IQuaneVelPersistentDataItem item = m_PWPersistentDataItem.GetItem( DatabaseConsts.CENGINEERINGDATA );
            if( null != item )
               item.Value = engineeringData;
            else
               m_PWPersistentDataItem.AddItem( DatabaseConsts.CENGINEERINGDATA, engineeringData );
         }

         // Raised even when the record has no persistent item and nothing was written.
         RaiseDataChangedEvent();
      }

      /// <summary>
      /// Loads engineering data
      /// </summary>
      /// <returns>Byte array containing the engineering data read</returns>
      public byte[] LoadEngineeringData()
      {
         // Stays null when the record item or its ENGINEERINGDATA child is missing.
         byte[] result = null;
         if( null != m_PWPersistentDataItem )
         {
            IQuaneVelPersistentDataItem item = m_PWPersistentDataItem.GetItem( DatabaseConsts.CENGINEERINGDATA );
            if( null != item )
            {
               // Null when the stored value is not a byte array.
               result = item.Value as byte[];

               // The parsed object is discarded; the caller gets the raw bytes unchanged.
               TopologyNodeEngineeringData engineeringData = new TopologyNodeEngineeringData();
               engineeringData.Deserialize( result );
            }
            else
            {
               PWDebug.ShowData( (int)PWDebug.DEBUG_LEVEL.MESSAGE, "Topology Enginneering data missing!" );
            }
         }
         return result;
      }

      /// <summary>
      /// Save custom attributes
      /// </summary>
      /// <param name="customAttributesData">The string containing the custom attributes to save</param>
      public void SaveCustomAttributes( string customAttributesData )
      {
         // Same rule as engineering data: no write happens without a lock.
         if( !IsLocked )
            throw new DataRecordNotLockedException(
               Language.GetString( Consts.CLANG_SECTION, "DataRecordNotLockedExceptionCouldNotSaveTopologyCustomAttributes", "Could not save custom attributs of topology without locked data record." )
            );

         if( null != m_PWPersistentDataItem )
         {
            // Stored under the record's own item, beside ENGINEERINGDATA, with the same
            // overwrite-or-add rule.
            IQuaneVelPersistentDataItem item = m_PWPersistentDataItem.GetItem( Consts.CCUSTOMATTRIBUTES );
            if( null != item )
               item.Value = customAttributesData;
            else
               m_PWPersistentDataItem.AddItem( Consts.CCUSTOMATTRIBUTES, customAttributesData );
         }

         RaiseDataChangedEvent();
      }

      /// <summary>
      /// Load custom attributes
      /// </summary>
      /// <returns>The custom attributes</returns>
      public string LoadCustomAttributes()
      {
         // Empty string when nothing is stored, but null when the stored value is not a string.
         string result = "";
         if( null != m_PWPersistentDataItem )
         {
            IQuaneVelPersistentDataItem item = m_PWPersistentDataItem.GetItem( Consts.CCUSTOMATTRIBUTES );
            if( null != item )
               result = item.Value as string;
         }
         return result;
      }
      #endregion
   }
}
