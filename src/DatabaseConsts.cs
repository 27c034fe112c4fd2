/*
 * Fixed names under which the adapter stores and finds persistent data items. The topology table
 * and record classes look items up by these names and create them when missing, so changing a
 * value stops existing items from being found.
 */
namespace PWDO_FDT.DbAdapter
{
   public static class DatabaseConsts
   {
      public const string CPERSISTENTDATANODEVERSION = "50";

      #region node name strings
      public const string CNODE_DATAID = "DataId";
      public const string CNODE_DATA = "Data";
      public const string CNODE_CREATIONDATE = "CreationDate";
      public const string CNODE_CHANGEDATE = "ChangeDate";
      public const string CNODE_COMMENT = "Comment";
      public const string CNODE_VERSION = "Version";
      public const string CNODE_PROGID = "ProgId";
      public const string CNODE_DTMID = "DtmId";
      public const string CNODE_DTMROOTPATH = "DtmRootPath";
      public const string CNODE_SINGLECHANNEL = "SingleChannel";
      public const string CNODE_VENDOR = "Vendor";
      public const string CNODE_NAME = "Name";
      public const string CNODE_VISIBLE = "Visible";
      public const string CNODE_CAPTION = "Caption";
      public const string CNODE_TAGNAME = "Tagname";
      public const string CNODE_ADDRESS = "Address";
      public const string CNODETYPE_NODE = "NODE";
      public const string CNODETYPE_CHANNEL = "CHANNEL";

      public const string CDTMTABLE = "DTMTable";
      public const string CFORMATID = "FORMATID";
      public const string CDTMINSTANCEDATA = "DTMINSTANCEDATA_";
      #endregion

      #region dbrecords
      /// <summary>
      /// Name of the child item inside each topology record item that holds its engineering data
      /// bytes.
      /// </summary>
      public const string CENGINEERINGDATA = "ENGINEERINGDATA";
      /// <summary>
      /// Name of the item that holds the topology records; the table gets it or creates it.
      /// </summary>
      public const string CTOPOLOGYTABLE = "TopologyTable";
      #endregion

      #region PWPersistentDataItem 2.0 strings
      public const string CINSTANCEDATAPREFIX = "DATA_";
      public const string CINSTANCEDESCRIPTORPREFIX = "DESCRIPTOR_";
      public const string CDTMRECORDDTMIDPREFIX = "DTM_";
      /// <summary>
      /// The table treats any child whose name starts with this as a record, so "TOPOLOGY_7" yields
      /// node ID "7".
      /// </summary>
      public const string CTOPOLOGYRECORDPREFIX = "TOPOLOGY_";
      #endregion
   }
}
