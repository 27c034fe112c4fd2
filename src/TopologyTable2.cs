namespace PWDO_FDT.DbAdapter
{
   using System;
   using System.Collections;
   using System.Collections.Generic;
   using OEMFDTContainer.Runtime.Callbacks;
   using OEMFDTContainer.Runtime.Data;
   using PWDO_FDT.DbAdapter.Exceptions;
   using PWID.Interfaces;
   using PWUtil5;

   /// <summary>
   /// The topology table 2.0 implementation.
   /// </summary>
   internal class TopologyTable2 : clsBase, ITopologyTable2
   {
      /// <summary>
      /// The list of topology records associated with this topology table 2.0 implementation object
      /// </summary>
      private SortedList<string, ITopologyRecord2> m_TopologyRecords = null;

      /// <summary>
      /// The persistent data item associated with this topology table 2.0 implementation object
      /// </summary>
      private IQuaneVelPersistentDataItem m_PWPersistentDataItem = null;

      /// <summary>
      /// Localization service
      /// </summary>
      private clsLanguage m_Language;

      /// <summary>
      /// Initializes a new TopologyTable
      /// </summary>
      /// <param name="language">localization service</param>
      /// <param name="persistentdataitem">Persistentdata item</param>
      public TopologyTable2( clsLanguage language, IQuaneVelPersistentDataItem persistentdataitem )
      {
         m_Language               = language;
         // Finds or creates the TopologyTable child, so an existing table keeps its records and a
         // new one starts empty.
         m_PWPersistentDataItem   = persistentdataitem.GetItem( DatabaseConsts.CTOPOLOGYTABLE );
         if( null == m_PWPersistentDataItem )
            m_PWPersistentDataItem = persistentdataitem.AddItem( DatabaseConsts.CTOPOLOGYTABLE, null );
      }

      #region clsBase overrides
      protected override bool Dispose( bool disposing )
      {
         if( disposing )
         {
            // Locks on this, as FillTopologyRecords does, so disposal cannot interleave with the
            // lazy load.
            lock( this )
            {
               if( null != m_TopologyRecords )
               {
                  // The cast holds because FillTopologyRecords and Add only ever insert
                  // TopologyRecord2 instances.
                  foreach( TopologyRecord2 record in m_TopologyRecords.Values )
                  {
                     record.Dispose();
                  }
                  m_TopologyRecords.Clear();
               }
            }
         }

         m_Language               = null;
         m_TopologyRecords        = null;
         m_PWPersistentDataItem   = null;

         return base.Dispose( disposing );
      }
      #endregion

      /// <summary>
      /// Fills the local private datacollection if necessary
      /// </summary>
      private void FillTopologyRecords()
      {
         // Loads once, on first access; later calls find a non-null list and skip the scan, so the
         // list then tracks changes made through Add and Remove.
         lock( this )
         {
            if( null == m_TopologyRecords )
            {
               m_TopologyRecords = new SortedList<string, ITopologyRecord2>();

               if( null != m_PWPersistentDataItem )
               {
                  foreach( IQuaneVelPersistentDataItem child in m_PWPersistentDataItem.Items )
                  {
                     // Only children named TOPOLOGY_<id> become records; all other children are
                     // skipped.
                     if( child.Name.StartsWith( DatabaseConsts.CTOPOLOGYRECORDPREFIX ) )
                     {
                        string nodeId = child.Name.Substring( DatabaseConsts.CTOPOLOGYRECORDPREFIX.Length );
                        // The table item is passed, not the child, so the record finds its
                        // existing child by the same prefixed name instead of adding a new one.
                        m_TopologyRecords.Add( nodeId, new TopologyRecord2( m_Language, m_PWPersistentDataItem, nodeId ) );
                     }
                  }
               }
            }
         }
      }

      #region ITopologyTable Members
      /// <summary>
      /// Get TopolgyRecord matching the node ID
      /// </summary>
      /// <param name="nodeId">The internal node ID</param>
      /// <returns>The topology record</returns>
      public ITopologyRecord2 this[ string nodeId ]
      {
         get
         {
            this.FillTopologyRecords();
            try
            {
               lock( ( (ICollection)m_TopologyRecords ).SyncRoot )
               {
                  return m_TopologyRecords[ nodeId ];
               }
            }
            catch( Exception ex )
            {
               // Any lookup failure, including an unknown or null ID, surfaces as the adapter's
               // KeyNotFoundException.
               throw new Exceptions.KeyNotFoundException( "Node ID", ex );
            }
         }
      }

      /// <summary>
      /// Get TopologyRecord at index in table
      /// </summary>
      /// <param name="index">zero based index</param>
      /// <returns>The topology record</returns>
      public ITopologyRecord2 this[ int index ]
      {
         get
         {
            this.FillTopologyRecords();
            try
            {
               lock( ( (ICollection)m_TopologyRecords ).SyncRoot )
               {
                  // Values is ordered by node ID as the default string comparer sorts them, so
                  // indices shift when records are added or removed.
                  return m_TopologyRecords.Values[ index ];
               }
            }
            catch( Exception )
            {
               throw new Exceptions.IndexOutOfRangeException( this.m_Language.GetString( Consts.CLANG_SECTION, "IndexOutOfRangeExceptionTopologyRecordInTopologyTable", "Index of topology record in topology table." ) );
            }
         }
      }

      /// <summary>
      /// Adds a new topology record to the collection
      /// </summary>
      /// <param name="nodeId">Internal node ID</param>
      /// <returns>The new record</returns>
      public ITopologyRecord2 Add( string nodeId )
      {
         this.FillTopologyRecords();
         lock( ( (ICollection)m_TopologyRecords ).SyncRoot )
         {
            // Duplicates are refused before the record is built, because building it would reuse
            // the existing persistent child.
            if( m_TopologyRecords.ContainsKey( nodeId ) )
               throw new AddTopologyRecordException( this.m_Language.GetString( Consts.CLANG_SECTION, "AddTopologyRecordExceptionTopologyRecordWithGivenIdAlreadyExists", "A topology record with the given ID already exist." ) );

            // Creating the record adds its TOPOLOGY_<nodeId> child to the table item if that child
            // is missing.
            TopologyRecord2 topologyRecord = new TopologyRecord2( this.m_Language, this.m_PWPersistentDataItem, nodeId );
            m_TopologyRecords.Add( nodeId, topologyRecord );

            return topologyRecord;
         }
      }

      /// <summary>
      /// Removes a record from this topology table.
      /// </summary>
      /// <param name="nodeId">Internal node ID</param>
      public void Remove( string nodeId )
      {
         this.FillTopologyRecords();
         lock( ( (ICollection)m_TopologyRecords ).SyncRoot )
         {
            if( !m_TopologyRecords.ContainsKey( nodeId ) )
               throw new RemoveTopologyRecordException( this.m_Language.GetString( Consts.CLANG_SECTION, "RemoveTopologyRecordExceptionCouldNotRemoveANotExistingRecord", "Could not remove a not existing record." ) );

            IDBRecord2 record = m_TopologyRecords[ nodeId ];
            // A locked record cannot be removed; both checks come before any removal, so a failure
            // leaves the list and the store unchanged.
            if( null != record && record.IsLocked )
               throw new RemoveLockedRecordException( this.m_Language.GetString( Consts.CLANG_SECTION, "RemoveLockedRecordExceptionLockedEntryCouldNotBeRemoved", "Locked entry could not be removed!" ) );

            m_TopologyRecords.Remove( nodeId );
            // Deletes the stored data as well, so the record does not reappear when the table is
            // loaded again.
            m_PWPersistentDataItem.RemoveItem( DatabaseConsts.CTOPOLOGYRECORDPREFIX + nodeId );
         }
      }

      /// <summary>
      /// Gets count of topology records
      /// </summary>
      /// <returns>The Count of Topology records</returns>
      public int Count()
      {
         this.FillTopologyRecords();
         // Counts the cached records; after the first load this includes records added through
         // Add.
         return m_TopologyRecords.Count;
      }
      #endregion
   }
}
