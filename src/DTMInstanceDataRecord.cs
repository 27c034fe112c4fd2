/*
 * Wraps one instance-data record as two child items of a shared parent: a data item holding a byte
 * array and a descriptor item holding a string, both named by a prefix plus the record key. The
 * constructor finds or creates both children, and the accessors read and write their values
 * directly, with no lock check or change event in this class.
 */
using PWID.Interfaces;
using PWUtil5;
using OEMFDTContainer.Runtime.Callbacks;

namespace PWDO_FDT.DbAdapter
{
    internal class DTMInstanceDataRecord : clsBase, IDTMInstanceDataRecord
    {
        /// <summary>
        /// Child named instance-data prefix + key; its value is read and written as a byte array.
        /// </summary>
        private IQuaneVelPersistentDataItem m_PWPersistentDataItemData;
        private IQuaneVelPersistentDataItem m_PWPersistentDataItemDescriptor;

        public DTMInstanceDataRecord(IQuaneVelPersistentDataItem persistentdataitem, string key)
        {
            //store key
            Key = key;

            // Missing children are created with a null value, so a new record reads back null data
            // and a null descriptor until they are written.
            m_PWPersistentDataItemData = persistentdataitem.GetItem(DatabaseConsts.CINSTANCEDATAPREFIX + key);

            if (m_PWPersistentDataItemData == null)
            {
                m_PWPersistentDataItemData = persistentdataitem.AddItem(DatabaseConsts.CINSTANCEDATAPREFIX + key, null);
            }

            m_PWPersistentDataItemDescriptor = persistentdataitem.GetItem(DatabaseConsts.CINSTANCEDESCRIPTORPREFIX + key);

            if (m_PWPersistentDataItemDescriptor == null)
            {
                m_PWPersistentDataItemDescriptor = persistentdataitem.AddItem(DatabaseConsts.CINSTANCEDESCRIPTORPREFIX + key, null);
            }
        }

        protected override bool Dispose(bool disposing)
        {
            m_PWPersistentDataItemData = null;
            m_PWPersistentDataItemDescriptor = null;
            return base.Dispose(disposing);
        }

        #region IDTMInstanceDataRecord Members

        public string Descriptor
        {
            get
            {
                // The empty string is returned only when the descriptor item is null, as after
                // Dispose; a stored value that is null or not a string yields null.
                string descriptor = "";

                if (m_PWPersistentDataItemDescriptor != null)
                {
                    descriptor = m_PWPersistentDataItemDescriptor.Value as string;
                }

                return descriptor;
            }
            set
            {
                //has already data been read
                if (m_PWPersistentDataItemDescriptor != null)
                {
                    m_PWPersistentDataItemDescriptor.Value = value;
                }
            }
        }

        public string Key { get; private set; }

        public byte[] ReadData()
        {
            byte[] data = null;

            if (m_PWPersistentDataItemData != null)
            {
                // A value that is not a byte array, or the null value of a new record, yields
                // null.
                data = m_PWPersistentDataItemData.Value as byte[];
            }

            return data;
        }

        public void WriteData(byte[] data)
        {
            //has already data been read
            if (m_PWPersistentDataItemData != null)
            {
                m_PWPersistentDataItemData.Value = data;
            }
        }

        #endregion IDTMInstanceDataRecord Members
    }
}
