// Stand-in for the FDT container (OEMFDTContainer.Runtime) that loads this adapter:
// only the interfaces, the exception base and the data class that src/ uses.
namespace OEMFDTContainer.Runtime.Callbacks
{
   using System;

   public interface IDBRecord2
   {
      bool IsLocked { get; }
      void Lock();
      void Unlock();
      event EventHandler DataChanged;
   }

   public interface IDTMTable2
   {
      IDTMRecord2 this[ string dtmId ] { get; }
      IDTMRecord2 this[ int index ] { get; }
      IDTMRecord2 Add( string dtmId );
      void RemoveDTM( string dtmId );
      int Count();
   }

   public interface IDTMRecord2 : IDBRecord2
   {
      string DTMID { get; }
      IDTMInstanceData InstanceData { get; }
      void SaveEngineeringData( byte[] engineeringData );
      byte[] LoadEngineeringData();
      void SaveCustomAttributes( string customAttributesData );
      string LoadCustomAttributes();
   }

   public interface IDTMInstanceData : IDBRecord2
   {
      Guid FormatId { get; set; }
      IDTMInstanceDataRecord this[ string key ] { get; }
      IDTMInstanceDataRecord this[ int index ] { get; }
      IDTMInstanceDataRecord AddRecord( string key );
      void RemoveRecord( string key );
      int Count();
   }

   public interface IDTMInstanceDataRecord
   {
      string Descriptor { get; set; }
      string Key { get; }
      byte[] ReadData();
      void WriteData( byte[] data );
   }

   public interface ITopologyTable2
   {
      ITopologyRecord2 this[ string nodeId ] { get; }
      ITopologyRecord2 this[ int index ] { get; }
      ITopologyRecord2 Add( string nodeId );
      void Remove( string nodeId );
      int Count();
   }

   public interface ITopologyRecord2 : IDBRecord2
   {
      string NodeID { get; }
      void SaveEngineeringData( byte[] engineeringData );
      byte[] LoadEngineeringData();
      void SaveCustomAttributes( string customAttributesData );
      string LoadCustomAttributes();
   }
}

namespace OEMFDTContainer.Runtime.Callbacks.Exceptions
{
   using System;
   using System.Runtime.Serialization;

   [Serializable]
   public class DbAdapter2Exception : Exception
   {
      public DbAdapter2Exception() { }
      public DbAdapter2Exception( string message ) : base( message ) { }
      public DbAdapter2Exception( string message, Exception innerException ) : base( message, innerException ) { }
      protected DbAdapter2Exception( SerializationInfo info, StreamingContext context ) : base( info, context ) { }
   }
}

namespace OEMFDTContainer.Runtime.Data
{
   /// <summary>
   /// Plain stand-in for the container's topology node data: it keeps the bytes it is given.
   /// </summary>
   public class TopologyNodeEngineeringData
   {
      public byte[] Data { get; private set; }

      public void Deserialize( byte[] data )
      {
         Data = data;
      }
   }
}
