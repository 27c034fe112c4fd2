// Stand-in for the frame application's project data (PWID.Interfaces): the interface of the
// persistent data tree, and a small in-memory tree that implements it.
namespace PWID.Interfaces
{
   using System.Collections.Generic;

   public interface IQuaneVelPersistentDataItem
   {
      string Name { get; }
      object Value { get; set; }
      IEnumerable<IQuaneVelPersistentDataItem> Items { get; }
      IQuaneVelPersistentDataItem GetItem( string name );
      IQuaneVelPersistentDataItem AddItem( string name, object value );
      void RemoveItem( string name );
   }

   /// <summary>
   /// In-memory tree of named items that keeps what is added, found and removed.
   /// </summary>
   public class QuaneVelPersistentDataItem : IQuaneVelPersistentDataItem
   {
      private readonly List<IQuaneVelPersistentDataItem> m_Items = new List<IQuaneVelPersistentDataItem>();

      public QuaneVelPersistentDataItem( string name, object value )
      {
         Name  = name;
         Value = value;
      }

      public string Name { get; private set; }

      public object Value { get; set; }

      public IEnumerable<IQuaneVelPersistentDataItem> Items { get { return m_Items; } }

      public IQuaneVelPersistentDataItem GetItem( string name )
      {
         return m_Items.Find( item => item.Name == name );
      }

      public IQuaneVelPersistentDataItem AddItem( string name, object value )
      {
         QuaneVelPersistentDataItem item = new QuaneVelPersistentDataItem( name, value );
         m_Items.Add( item );
         return item;
      }

      public void RemoveItem( string name )
      {
         m_Items.RemoveAll( item => item.Name == name );
      }
   }
}
