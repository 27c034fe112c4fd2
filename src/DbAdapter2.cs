namespace PWDO_FDT.DbAdapter
{
   using OEMFDTContainer.Runtime.Callbacks;
   using PWID.Interfaces;
   using PWUtil5;

   /// <summary>
   /// The database adapter 2.0: the DTM table and the topology table of a project.
   /// </summary>
   public class DbAdapter2 : clsBase
   {
      /// <summary>
      /// The DTM table of the project
      /// </summary>
      private DTMTable2 m_DTMTable = null;

      /// <summary>
      /// The topology table of the project
      /// </summary>
      private TopologyTable2 m_TopologyTable = null;

      /// <summary>
      /// Initializes a new DbAdapter2 over the project's persistent data
      /// </summary>
      /// <param name="language">localization service</param>
      /// <param name="persistentdataitem">Persistentdata item of the project</param>
      public DbAdapter2( clsLanguage language, IQuaneVelPersistentDataItem persistentdataitem )
      {
         m_DTMTable      = new DTMTable2( language, persistentdataitem );
         m_TopologyTable = new TopologyTable2( language, persistentdataitem );
      }

      #region clsBase overrides
      protected override bool Dispose( bool disposing )
      {
         if( disposing )
         {
            if( null != m_DTMTable )
               m_DTMTable.Dispose();
            if( null != m_TopologyTable )
               m_TopologyTable.Dispose();
         }

         m_DTMTable      = null;
         m_TopologyTable = null;

         return base.Dispose( disposing );
      }
      #endregion

      /// <summary>
      /// The DTM table
      /// </summary>
      public IDTMTable2 DTMTable { get { return m_DTMTable; } }

      /// <summary>
      /// The topology table
      /// </summary>
      public ITopologyTable2 TopologyTable { get { return m_TopologyTable; } }
   }
}
