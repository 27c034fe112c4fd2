/*
 * xUnit tests drive DbAdapter2 over an in-memory project tree and check its DTM and topology
 * tables, their records and each DTM record's instance data through the container interfaces.
 * xUnit builds a new class instance for each test, so each test starts from an empty tree. Open
 * makes a fresh adapter over that same tree, so a second Open reads back what the first one wrote.
 * Record writes in the first region follow a Lock. The second region checks the exceptions for
 * missing locks, duplicate or unknown ids, bad indexes and lock misuse.
 */
namespace PWDO_FDT.DbAdapter.Tests
{
   using System;
   using OEMFDTContainer.Runtime.Callbacks;
   using PWDO_FDT.DbAdapter.Exceptions;
   using PWID.Interfaces;
   using PWUtil5;
   using Xunit;

   public class DbAdapter2Tests
   {
      /// <summary>
      /// Every Open in one test wraps this one tree, so data outlives an adapter within a test,
      /// while each new test instance starts with its own empty tree.
      /// </summary>
      private readonly IQuaneVelPersistentDataItem m_Project = new QuaneVelPersistentDataItem( "Project", null );

      private DbAdapter2 Open()
      {
         // The language service here returns the default text, so exception messages are the
         // fallback strings passed in by the adapter code.
         return new DbAdapter2( new clsLanguage(), m_Project );
      }

      #region jobs
      [Fact]
      public void DtmTableAddsFindsCountsAndRemoves()
      {
         IDTMTable2 table = Open().DTMTable;
         IDTMRecord2 b = table.Add( "B" );
         IDTMRecord2 a = table.Add( "A" );

         Assert.Equal( 2, table.Count() );
         Assert.Same( b, table[ "B" ] );
         // The assertion expects indexes not to follow insertion order: "A", added after "B", is
         // at index 0.
         Assert.Same( a, table[ 0 ] );

         // The save needs the lock, and Unlock comes before RemoveDTM because removing a locked
         // record throws, as the error tests expect.
         a.Lock();
         a.SaveEngineeringData( new byte[] { 1 } );
         a.Unlock();
         table.RemoveDTM( "A" );

         Assert.Equal( 1, table.Count() );
         // A second adapter over the same tree also counts one record, so the removal is expected
         // to reach the persistent data and not just this table object.
         Assert.Equal( 1, Open().DTMTable.Count() );
         // Re-adding "A" gives a record with no engineering data, so removal is expected to drop
         // the saved bytes along with the entry.
         Assert.Null( table.Add( "A" ).LoadEngineeringData() );
      }

      [Fact]
      public void DtmRecordSavesAndLoadsEngineeringData()
      {
         IDTMRecord2 record = Open().DTMTable.Add( "A" );
         // A record that never saved engineering data loads null, not an empty array.
         Assert.Null( record.LoadEngineeringData() );

         record.Lock();
         record.SaveEngineeringData( new byte[] { 1, 2 } );
         // Saving again replaces the data rather than appending: {1, 2} then {3} loads {3}.
         record.SaveEngineeringData( new byte[] { 3 } );

         Assert.Equal( new byte[] { 3 }, record.LoadEngineeringData() );
      }

      [Fact]
      public void DtmRecordSavesAndLoadsCustomAttributes()
      {
         IDTMRecord2 record = Open().DTMTable.Add( "A" );
         record.Lock();
         record.SaveCustomAttributes( "first" );
         record.SaveCustomAttributes( "second" );

         Assert.Equal( "second", record.LoadCustomAttributes() );
      }

      [Fact]
      public void DtmInstanceDataKeepsFormatIdAndRecords()
      {
         IDTMInstanceData data = Open().DTMTable.Add( "A" ).InstanceData;
         Guid formatId = Guid.NewGuid();
         // The instance data is locked on its own, apart from the DTM record that owns it;
         // FormatId and AddRecord are guarded by this lock.
         data.Lock();
         data.FormatId = Guid.Empty;
         // Only the last assignment is kept, so Empty followed by formatId reads back formatId.
         data.FormatId = formatId;
         IDTMInstanceDataRecord y = data.AddRecord( "Y" );
         IDTMInstanceDataRecord x = data.AddRecord( "X" );

         Assert.Equal( formatId, data.FormatId );
         Assert.Equal( 2, data.Count() );
         Assert.Same( y, data[ "Y" ] );
         // As with the tables, "X", added after "Y", is expected at index 0.
         Assert.Same( x, data[ 0 ] );

         data.RemoveRecord( "X" );

         Assert.Equal( 1, data.Count() );
         // A reopened adapter sees one instance data record left, so RemoveRecord is expected to
         // reach the persistent tree.
         Assert.Equal( 1, Open().DTMTable[ "A" ].InstanceData.Count() );
      }

      [Fact]
      public void DtmInstanceDataRecordKeepsDescriptorAndData()
      {
         IDTMInstanceData data = Open().DTMTable.Add( "A" ).InstanceData;
         data.Lock();
         IDTMInstanceDataRecord record = data.AddRecord( "X" );
         // IDTMInstanceDataRecord has no Lock of its own, so these writes run under the lock taken
         // on the instance data above.
         record.Descriptor = "descriptor";
         record.WriteData( new byte[] { 7 } );

         Assert.Equal( "X", record.Key );
         Assert.Equal( "descriptor", record.Descriptor );
         Assert.Equal( new byte[] { 7 }, record.ReadData() );
      }

      [Fact]
      public void TopologyTableAddsFindsCountsAndRemoves()
      {
         ITopologyTable2 table = Open().TopologyTable;
         ITopologyRecord2 b = table.Add( "B" );
         ITopologyRecord2 a = table.Add( "A" );

         Assert.Equal( 2, table.Count() );
         Assert.Same( b, table[ "B" ] );
         Assert.Same( a, table[ 0 ] );

         table.Remove( "A" );

         Assert.Equal( 1, table.Count() );
         Assert.Equal( 1, Open().TopologyTable.Count() );
      }

      [Fact]
      public void TopologyRecordSavesAndLoadsEngineeringDataAndCustomAttributes()
      {
         ITopologyRecord2 record = Open().TopologyTable.Add( "N" );
         Assert.Null( record.LoadEngineeringData() );

         record.Lock();
         record.SaveEngineeringData( new byte[] { 1 } );
         record.SaveEngineeringData( new byte[] { 2 } );
         record.SaveCustomAttributes( "first" );
         record.SaveCustomAttributes( "second" );

         Assert.Equal( new byte[] { 2 }, record.LoadEngineeringData() );
         Assert.Equal( "second", record.LoadCustomAttributes() );
      }

      [Fact]
      public void LockingGuardsWritesAndSavesRaiseDataChanged()
      {
         ITopologyRecord2 record = Open().TopologyTable.Add( "N" );
         int changes = 0;
         // Counts every DataChanged raised by this record.
         record.DataChanged += ( sender, e ) => changes++;

         record.Lock();
         Assert.True( record.IsLocked );
         record.SaveCustomAttributes( "attributes" );
         record.Unlock();

         Assert.False( record.IsLocked );
         // The count of 1 after Lock, one save and Unlock means only the save is expected to raise
         // DataChanged, not Lock or Unlock.
         Assert.Equal( 1, changes );
      }

      [Fact]
      public void ReopenedAdapterReadsWhatWasSaved()
      {
         // The first adapter is disposed with its records still locked, so the second adapter has
         // to read the saved values back from the shared tree.
         using( DbAdapter2 adapter = Open() )
         {
            IDTMRecord2 dtm = adapter.DTMTable.Add( "A" );
            dtm.Lock();
            dtm.SaveEngineeringData( new byte[] { 1 } );
            dtm.InstanceData.Lock();
            dtm.InstanceData.AddRecord( "X" ).WriteData( new byte[] { 2 } );
            ITopologyRecord2 node = adapter.TopologyTable.Add( "N" );
            node.Lock();
            node.SaveCustomAttributes( "attributes" );
         }

         using( DbAdapter2 adapter = Open() )
         {
            Assert.Equal( new byte[] { 1 }, adapter.DTMTable[ "A" ].LoadEngineeringData() );
            Assert.Equal( new byte[] { 2 }, adapter.DTMTable[ "A" ].InstanceData[ "X" ].ReadData() );
            Assert.Equal( "attributes", adapter.TopologyTable[ "N" ].LoadCustomAttributes() );
         }
      }
      #endregion

      #region error paths
      [Fact]
      public void WritingWithoutLockThrows()
      {
         DbAdapter2 adapter = Open();
         IDTMRecord2 dtm = adapter.DTMTable.Add( "A" );
         ITopologyRecord2 node = adapter.TopologyTable.Add( "N" );

         // A fresh record starts unlocked, so each write here, instance data included, is expected
         // to throw DataRecordNotLockedException.
         Assert.Throws<DataRecordNotLockedException>( () => dtm.SaveEngineeringData( new byte[ 0 ] ) );
         Assert.Throws<DataRecordNotLockedException>( () => dtm.SaveCustomAttributes( "" ) );
         Assert.Throws<DataRecordNotLockedException>( () => dtm.InstanceData.FormatId = Guid.Empty );
         Assert.Throws<DataRecordNotLockedException>( () => dtm.InstanceData.AddRecord( "X" ) );
         Assert.Throws<DataRecordNotLockedException>( () => node.SaveEngineeringData( new byte[ 0 ] ) );
         Assert.Throws<DataRecordNotLockedException>( () => node.SaveCustomAttributes( "" ) );
      }

      [Fact]
      public void AddingAnExistingIdThrows()
      {
         DbAdapter2 adapter = Open();
         IDTMInstanceData data = adapter.DTMTable.Add( "A" ).InstanceData;
         adapter.TopologyTable.Add( "N" );
         data.Lock();
         data.AddRecord( "X" );

         // Each container has its own duplicate-id exception type rather than one shared type.
         Assert.Throws<AddDTMRecordException>( () => adapter.DTMTable.Add( "A" ) );
         Assert.Throws<AddTopologyRecordException>( () => adapter.TopologyTable.Add( "N" ) );
         Assert.Throws<AddDTMInstanceDataRecordException>( () => data.AddRecord( "X" ) );
      }

      [Fact]
      public void RemovingAMissingOrLockedRecordThrows()
      {
         DbAdapter2 adapter = Open();
         IDTMRecord2 dtm = adapter.DTMTable.Add( "A" );
         adapter.TopologyTable.Add( "N" ).Lock();
         dtm.Lock();

         Assert.Throws<RemoveDTMRecordException>( () => adapter.DTMTable.RemoveDTM( "B" ) );
         Assert.Throws<RemoveTopologyRecordException>( () => adapter.TopologyTable.Remove( "M" ) );
         // No "X" was ever added, so this is a missing-key case, not a lock case.
         Assert.Throws<RemoveDTMInstanceDataRecordException>( () => dtm.InstanceData.RemoveRecord( "X" ) );
         // Both ids exist, but their records were locked above, so removal throws
         // RemoveLockedRecordException.
         Assert.Throws<RemoveLockedRecordException>( () => adapter.DTMTable.RemoveDTM( "A" ) );
         Assert.Throws<RemoveLockedRecordException>( () => adapter.TopologyTable.Remove( "N" ) );
      }

      [Fact]
      public void UnknownIdOrIndexThrows()
      {
         DbAdapter2 adapter = Open();
         IDTMInstanceData data = adapter.DTMTable.Add( "A" ).InstanceData;

         // An unknown string id throws KeyNotFoundException, including on a table that is still
         // empty.
         Assert.Throws<KeyNotFoundException>( () => adapter.DTMTable[ "B" ] );
         Assert.Throws<KeyNotFoundException>( () => adapter.TopologyTable[ "N" ] );
         Assert.Throws<KeyNotFoundException>( () => data[ "X" ] );
         // The qualifier resolves through the enclosing namespace to
         // PWDO_FDT.DbAdapter.Exceptions, so the adapter's own type is expected, not System's.
         // With one record, index 1 is already out of range, and the empty tables reject index 0.
         Assert.Throws<Exceptions.IndexOutOfRangeException>( () => adapter.DTMTable[ 1 ] );
         Assert.Throws<Exceptions.IndexOutOfRangeException>( () => adapter.TopologyTable[ 0 ] );
         Assert.Throws<Exceptions.IndexOutOfRangeException>( () => data[ 0 ] );
      }

      [Fact]
      public void LockingTwiceOrUnlockingUnlockedThrows()
      {
         IDTMRecord2 record = Open().DTMTable.Add( "A" );

         // A fresh record is unlocked, so Unlock throws at once. After one Lock, a second Lock
         // throws, which is the same check on IsLocked that DBRecord2 makes.
         Assert.Throws<UnlockRecordException>( () => record.Unlock() );
         record.Lock();
         Assert.Throws<LockRecordException>( () => record.Lock() );
      }
      #endregion
   }
}
