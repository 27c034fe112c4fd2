// Does the host's part: a project data tree, a DbAdapter2 that writes to it, and a second one that reads it back.
using System;
using System.Text;
using OEMFDTContainer.Runtime.Callbacks;
using PWDO_FDT.DbAdapter;
using PWID.Interfaces;
using PWUtil5;

clsLanguage language = new clsLanguage();
IQuaneVelPersistentDataItem project = new QuaneVelPersistentDataItem( "Project", null );

// The first adapter only writes into the project item; leaving this using block disposes it, and
// with it its DTM and topology tables, before the second adapter is built.
using( DbAdapter2 adapter = new DbAdapter2( language, project ) )
{
   IDTMRecord2 dtm = adapter.DTMTable.Add( "DTM1" );
   // Each write sits between Lock and Unlock; for records built on DBRecord2, locking twice or
   // unlocking an unlocked record throws.
   dtm.Lock();
   dtm.SaveEngineeringData( Encoding.UTF8.GetBytes( "dtm engineering data" ) );
   dtm.SaveCustomAttributes( "dtm attributes" );
   dtm.Unlock();

   // The instance data has its own lock, taken only after the DTM record itself is unlocked.
   dtm.InstanceData.Lock();
   dtm.InstanceData.FormatId = new Guid( "6f1c2a4e-3b5d-4e7f-8a9b-0c1d2e3f4a5b" );
   IDTMInstanceDataRecord record = dtm.InstanceData.AddRecord( "Channel1" );
   record.Descriptor = "channel descriptor";
   record.WriteData( Encoding.UTF8.GetBytes( "channel data" ) );
   dtm.InstanceData.Unlock();

   ITopologyRecord2 node = adapter.TopologyTable.Add( "Node1" );
   node.Lock();
   node.SaveEngineeringData( Encoding.UTF8.GetBytes( "node engineering data" ) );
   node.SaveCustomAttributes( "node attributes" );
   node.Unlock();
}

// This adapter gets only the language service and the same project item, so what it prints must
// come from that item.
using( DbAdapter2 adapter = new DbAdapter2( language, project ) )
{
   Console.WriteLine( "DTM records: " + adapter.DTMTable.Count() );
   // Index 0 should be the record added as DTM1, since only one was added.
   IDTMRecord2 dtm = adapter.DTMTable[ 0 ];
   Console.WriteLine( "DTM " + dtm.DTMID + ": " + Encoding.UTF8.GetString( dtm.LoadEngineeringData() ) + ", " + dtm.LoadCustomAttributes() );
   Console.WriteLine( "  format ID: " + dtm.InstanceData.FormatId + ", instance data records: " + dtm.InstanceData.Count() );
   IDTMInstanceDataRecord record = dtm.InstanceData[ 0 ];
   Console.WriteLine( "  " + record.Key + ": " + record.Descriptor + ", " + Encoding.UTF8.GetString( record.ReadData() ) );

   Console.WriteLine( "Topology records: " + adapter.TopologyTable.Count() );
   ITopologyRecord2 node = adapter.TopologyTable[ 0 ];
   Console.WriteLine( "Node " + node.NodeID + ": " + Encoding.UTF8.GetString( node.LoadEngineeringData() ) + ", " + node.LoadCustomAttributes() );
}
