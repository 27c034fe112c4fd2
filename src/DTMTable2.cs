/*
 * Lists all DTM records stored as children of one table item. It builds an in-memory sorted list
 * of DTMRecord2 objects on first use and keeps it in step with the store on Add and RemoveDTM. The
 * constructor finds or creates the table item under the given parent. Each accessor first calls
 * FillDtmRecords, then works on the list under its SyncRoot lock. The table checks no lock of its
 * own: Add needs none, and RemoveDTM only refuses a record that reports itself locked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PWUtil5;
using PWID.Interfaces;
using OEMFDTContainer.Runtime.Callbacks;

namespace PWDO_FDT.DbAdapter
{
    internal class DTMTable2 : clsBase, IDTMTable2
    {
        /// <summary>
        /// Null until first loaded; it is keyed by DTM ID in sorted order, which decides what each
        /// integer index returns.
        /// </summary>
        private SortedList<string, IDTMRecord2> m_DtmRecords;
        private IQuaneVelPersistentDataItem m_PWPersistentDataItem;
        /// <summary>
        /// Kept to build each DTMRecord2 and to look up localized exception messages.
        /// </summary>
        private clsLanguage m_Language;

        public DTMTable2(clsLanguage language, IQuaneVelPersistentDataItem persistentdataitem)
        {
            m_Language = language;
            m_PWPersistentDataItem = persistentdataitem.GetItem(DatabaseConsts.CDTMTABLE);
            if (m_PWPersistentDataItem == null)
            {
                m_PWPersistentDataItem = persistentdataitem.AddItem(DatabaseConsts.CDTMTABLE, null);
            }
        }

        protected override bool Dispose(bool disposing)
        {
            if (disposing == true)
            {
                lock (this)
                {
                    if (m_DtmRecords != null)
                    {
                        // Every entry is created in this class as a DTMRecord2, so the foreach
                        // cast holds; each record disposes its own instance data in turn.
                        foreach (DTMRecord2 item in m_DtmRecords.Values)
                        {
                            item.Dispose();
                        }
                        m_DtmRecords.Clear();
                    }
                }
            }

            m_DtmRecords = null;
            m_PWPersistentDataItem = null;
            m_Language = null;

            return base.Dispose(disposing);
        }

        /// <summary>
        /// Runs its body once. The first call creates the list and adds one record for each child
        /// whose name starts with the DTM-record prefix, taking the rest of the name as the ID, so
        /// prefix + "Dev7" gives ID "Dev7". Building each DTMRecord2 also finds or creates its
        /// instance-data item, so loading can add items to the store.
        /// </summary>
        private void FillDtmRecords()
        {
            lock (this)
            {
                if (m_DtmRecords == null)
                {
                    m_DtmRecords = new SortedList<string, IDTMRecord2>();

                    if (m_PWPersistentDataItem != null)
                    {
                        //get all dtms
                        foreach (IQuaneVelPersistentDataItem item in m_PWPersistentDataItem.Items)
                        {
                            if (item.Name.StartsWith(DatabaseConsts.CDTMRECORDDTMIDPREFIX))
                            {
                                string dtmId = item.Name.Substring(DatabaseConsts.CDTMRECORDDTMIDPREFIX.Length);
                                m_DtmRecords.Add(dtmId, new DTMRecord2(m_Language, m_PWPersistentDataItem, dtmId));
                            }
                        }//end foreach
                    }//end if
                }//end if
            }//end lock
        }

        #region IDTMTable2 Member

        /// <summary>
        /// Any failure, including an unknown ID, is rethrown as the adapter's KeyNotFoundException,
        /// whose message is just "DTM ID", with the original exception inside.
        /// </summary>
        public IDTMRecord2 this[string dtmId]
        {
            get
            {
                FillDtmRecords();
                try
                {
                    lock (((ICollection)m_DtmRecords).SyncRoot)
                    {
                        return m_DtmRecords[dtmId];
                    }
                }
                catch(Exception e)
                {
                    throw new Exceptions.KeyNotFoundException("DTM ID", e);
                }
            }
        }

        /// <summary>
        /// The index follows sorted ID order, so IDs "B" and "A" put "A" at 0. An out-of-range
        /// index is rethrown as the adapter's IndexOutOfRangeException.
        /// </summary>
        public IDTMRecord2 this[int index]
        {
            get
            {
                FillDtmRecords();
                try
                {
                    lock (((ICollection)m_DtmRecords).SyncRoot)
                    {
                        return m_DtmRecords.Values[index];
                    }
                }
                catch(Exception e)
                {
                    throw new Exceptions.IndexOutOfRangeException
                        (m_Language.GetString(Consts.CLANG_SECTION,
                                              "IndexOutOfRangeExceptionIndexOfDtmRecordInDtmTable",
                                              "Index of DTM record in DTM table."), e);
                }
            }
        }

        /// <summary>
        /// Creates and returns a record for a new ID; building it at once creates its persistent
        /// child and instance-data item. An existing ID throws AddDTMRecordException before
        /// anything is created, and no lock is needed and no change event is raised.
        /// </summary>
        public IDTMRecord2 Add(string dtmId)
        {
            FillDtmRecords();
            lock (((ICollection)m_DtmRecords).SyncRoot)
            {
                if (m_DtmRecords.ContainsKey(dtmId) == true)
                {
                    throw new Exceptions.AddDTMRecordException
                        (m_Language.GetString(Consts.CLANG_SECTION, 
                                              "AddDtmRecordExceptionDtmRecordWithGivenIdAlreadyExists",
                                              "A DTM record with the given ID already exists."));
                }

                DTMRecord2 record = new DTMRecord2(m_Language, m_PWPersistentDataItem, dtmId);
                m_DtmRecords.Add(dtmId, record);

                return record;
            }
        }

        public void RemoveDTM(string dtmId)
        {
            FillDtmRecords();
            lock (((ICollection)m_DtmRecords).SyncRoot)
            {
                if (m_DtmRecords.ContainsKey(dtmId) == false)
                {
                    throw new Exceptions.RemoveDTMRecordException
                        (m_Language.GetString(Consts.CLANG_SECTION,
                                              "RemoveDtmRecordExceptionCouldNotRemoveANotExistingRecord",
                                              "Could not remove a not existing DTM record."));
                }

                // The record is read through IDBRecord2 so its own lock state can be checked; a
                // locked record stays in both the list and the store.
                IDBRecord2 record = m_DtmRecords[dtmId];
                if ((record != null) && (record.IsLocked == true))
                {
                    throw new Exceptions.RemoveLockedRecordException
                        (m_Language.GetString(Consts.CLANG_SECTION,
                                              "RemoveLockedRecordExceptionLockedEntryCouldNotBeRemoved",
                                              "Locked entry could not be removed!"));
                }

                // The list entry and the persistent child named prefix + ID are removed together,
                // so a table built later over the same store does not find the record again.
                m_DtmRecords.Remove(dtmId);
                m_PWPersistentDataItem.RemoveItem(DatabaseConsts.CDTMRECORDDTMIDPREFIX + dtmId);
            }
        }

        /// <summary>
        /// Forces the lazy load before counting.
        /// </summary>
        public int Count()
        {
            FillDtmRecords();
            return m_DtmRecords.Count;
        }

        #endregion
    }
}
