/*
 * Represents one DTM as a child item, named by a prefix plus the DTM ID, of a table-level
 * persistent item. Under that child it stores engineering data as bytes, custom attributes as a
 * string and a nested instance-data collection. The constructor finds or creates the child and
 * builds the instance data at once, which in turn finds or creates its own item. Both Save methods
 * throw unless the inherited record lock is held, and only SaveCustomAttributes raises the
 * data-changed event. The Load methods need no lock and return null or an empty string when
 * nothing is stored.
 */
using OEMFDTContainer.Runtime.Callbacks;
using PWUtil5;
using PWID.Interfaces;


namespace PWDO_FDT.DbAdapter
{
    internal class DTMRecord2 : DBRecord2, IDTMRecord2
    {
        /// <summary>
        /// Created in the constructor and disposed with this record; callers reach it through
        /// InstanceData.
        /// </summary>
        private DTMInstanceData m_DtmInstanceData;
        private IQuaneVelPersistentDataItem m_PWPersistentDataItem;

        public DTMRecord2(clsLanguage language, IQuaneVelPersistentDataItem persistentdataitem, string dtmId)
            : base(language)
        {
            DTMID = dtmId;

            // DTMTable2 scans for this same name when it lists records, so an item created here is
            // found again on reload.
            m_PWPersistentDataItem = persistentdataitem.GetItem(DatabaseConsts.CDTMRECORDDTMIDPREFIX + dtmId);

            if (m_PWPersistentDataItem == null)
            {
                m_PWPersistentDataItem = persistentdataitem.AddItem(DatabaseConsts.CDTMRECORDDTMIDPREFIX + dtmId, null);
            }

            // Passes this record's own item, so the instance data is stored beneath it, under a
            // name derived from that item's name.
            m_DtmInstanceData = new DTMInstanceData(language, m_PWPersistentDataItem);
        }

        protected override bool Dispose(bool disposing)
        {
            if (disposing == true)
            {
                lock (this)
                {
                    if (m_DtmInstanceData != null)
                    {
                        // The instance data in turn disposes the records it has loaded.
                        m_DtmInstanceData.Dispose();
                    }
                }
            }

            m_DtmInstanceData = null;
            m_PWPersistentDataItem = null;

            return base.Dispose(disposing);
        }

        public string DTMID { get; private set; }

        public IDTMInstanceData InstanceData { get { return m_DtmInstanceData; } }

        /// <summary>
        /// Writes the bytes into the engineering-data child, updating it or creating it. The lock
        /// check comes first, so nothing changes on an unlocked record, and no data-changed event
        /// is raised here.
        /// </summary>
        public void SaveEngineeringData(byte[] engineeringData)
        {
            //stop if data record is locked for writing
            if (IsLocked == false)
            {
                throw new Exceptions.DataRecordNotLockedException
                    (Language.GetString(Consts.CLANG_SECTION,
                                        "DataRecordNotLockedExceptionCouldNotWriteEngineeringData",
                                        "Could not write engineering data of DTM record without locked data record."));
            }

            //has already values been read
            if (m_PWPersistentDataItem != null)
            {
                //yes, get engineering element
                IQuaneVelPersistentDataItem eng = m_PWPersistentDataItem.GetItem(DatabaseConsts.CENGINEERINGDATA);

                //engineering element available
                if (eng != null)
                {
                    //-> update engineering element
                    eng.Value = engineeringData;
                }
                else
                {
                    //no -> create engineering element
                    m_PWPersistentDataItem.AddItem(DatabaseConsts.CENGINEERINGDATA, engineeringData);
                }
            }
        }

        /// <summary>
        /// Returns the stored bytes, or null when the child is missing or its value is not a byte
        /// array; a missing child is also written to the debug log.
        /// </summary>
        public byte[] LoadEngineeringData()
        {
            byte[] data = null;
            
            //has already values been read
            if (m_PWPersistentDataItem != null)
            {
                //yes, get engineering element
				IQuaneVelPersistentDataItem eng = m_PWPersistentDataItem.GetItem(DatabaseConsts.CENGINEERINGDATA);

				//engineering element available
				if (eng != null)
				{
					//-> provide engineering element
					data = eng.Value as byte[];
				}
				else {
					PWDebug.ShowData(LogLevel.Debug, "DTM Enginneering data missing!");
				}
			}

            return data;
        }

        /// <summary>
        /// Follows the same find-or-create steps as SaveEngineeringData, but for a string under the
        /// custom-attributes name; unlike that method it raises the data-changed event afterwards.
        /// </summary>
        public void SaveCustomAttributes(string customAttributesData)
        {
            //stop if data record is locked for writing
            if (IsLocked == false)
            {
                throw new Exceptions.DataRecordNotLockedException
                    (Language.GetString(Consts.CLANG_SECTION,
                                        "DataRecordNotLockedExceptionCouldNotSaveTopologyCustomAttributes",
                                        "Could not save engineering data of topology without locked data record."));
            }

            //has already values been read
            if (m_PWPersistentDataItem != null)
            {
                //yes, get custom attributes element
                IQuaneVelPersistentDataItem attrib = m_PWPersistentDataItem.GetItem(Consts.CCUSTOMATTRIBUTES);

                //custom attributes element available
                if (attrib != null)
                {
                    //-> update custom attributes element
                    attrib.Value = customAttributesData;
                }
                else
                {
                    //no -> create custom attriutes element
                    m_PWPersistentDataItem.AddItem(Consts.CCUSTOMATTRIBUTES, customAttributesData);
                }
            }

            // Raised even when the persistent item is null and nothing was stored.
            RaiseDataChangedEvent();
        }

        /// <summary>
        /// Returns "" when no custom-attributes child exists, and null when the stored value is not
        /// a string.
        /// </summary>
        public string LoadCustomAttributes()
        {
            string data = "";

            //has already values been read
            if (m_PWPersistentDataItem != null)
            {
				//yes, get custom attributes element
				IQuaneVelPersistentDataItem attrib = m_PWPersistentDataItem.GetItem(Consts.CCUSTOMATTRIBUTES);

				//custom attributes element available
				if (attrib != null)
				{
					//-> provide custom attributes element
					data = attrib.Value as string;
				}
			}

            return data;
        }
    }
}
