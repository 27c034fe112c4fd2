/*
 * Holds the keyed instance-data records of one DTM as children of a single persistent data item.
 * It loads them lazily and keeps an in-memory sorted list in step with the store. The constructor
 * finds or creates the parent item, and the first call to either indexer, AddRecord, RemoveRecord
 * or Count builds the list from children whose names carry the instance-data prefix. Setting
 * FormatId and AddRecord need the inherited record lock and raise the data-changed event, while
 * RemoveRecord refuses a record that is itself locked. Each record wraps two persistent children,
 * data and descriptor, both named after the record key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using OEMFDTContainer.Runtime.Callbacks;
using PWUtil5;
using PWID.Interfaces;

namespace PWDO_FDT.DbAdapter
{
    internal class DTMInstanceData : DBRecord2, IDTMInstanceData
    {
        /// <summary>
        /// Null until FillInstanceRecords runs; afterwards it holds one entry per record key,
        /// sorted by key, so integer indexes follow key order.
        /// </summary>
        private SortedList<string, IDTMInstanceDataRecord> m_DtmInstanceDataRecords;
        /// <summary>
        /// Parent item under which the format ID and all record items live; it is set in the
        /// constructor and cleared only by Dispose.
        /// </summary>
        private IQuaneVelPersistentDataItem m_PWPersistentDataItem;

        public DTMInstanceData(clsLanguage language, IQuaneVelPersistentDataItem persistentdataitem)
            : base(language)
        {
            // The name joins a fixed constant with the name of the item passed in, and it is
            // looked up as a child of that same item, so reopening the same parent finds the data
            // written earlier.
            string itemName = DatabaseConsts.CDTMINSTANCEDATA + persistentdataitem.Name;
            m_PWPersistentDataItem = persistentdataitem.GetItem(itemName);

            // A missing item is created with a null value, so the rest of the class can rely on
            // the parent existing.
            if (m_PWPersistentDataItem == null)
            {
                m_PWPersistentDataItem = persistentdataitem.AddItem(itemName, null);
            }
        }

        protected override bool Dispose(bool disposing)
        {
            if (disposing == true)
            {
                lock (this)
                {
                    // Records are created only when the list is loaded, so a list that was never
                    // filled has nothing to dispose.
                    if (m_DtmInstanceDataRecords != null)
                    {
                        // Every entry is created in this class as a DTMInstanceDataRecord, so the
                        // cast made by the foreach holds.
                        foreach (DTMInstanceDataRecord item in m_DtmInstanceDataRecords.Values)
                        {
                            item.Dispose();
                        }
                        m_DtmInstanceDataRecords.Clear();
                    }
                }
            }

            // These fields are cleared whether or not disposing is true; only the disposal of the
            // records depends on it.
            m_DtmInstanceDataRecords = null;
            m_PWPersistentDataItem = null;

            return base.Dispose(disposing);
        }

        /// <summary>
        /// Runs its body once, because later calls find a non-null list. Only children whose names
        /// start with the instance-data prefix become records, and other children are skipped. The
        /// key is the rest of the name, so a child named prefix + "A1" yields key "A1".
        /// </summary>
        private void FillInstanceRecords()
        {
            lock (this)
            {
                if (m_DtmInstanceDataRecords == null)
                {
                    m_DtmInstanceDataRecords = new SortedList<string, IDTMInstanceDataRecord>();

                    if (m_PWPersistentDataItem != null)
                    {
                        foreach (IQuaneVelPersistentDataItem item in m_PWPersistentDataItem.Items)
                        {
                            if (item.Name.StartsWith(DatabaseConsts.CINSTANCEDATAPREFIX))
                            {
                                string key = item.Name.Substring(DatabaseConsts.CINSTANCEDATAPREFIX.Length);
                                // The record constructor finds this existing data child and finds
                                // or creates the matching descriptor child.
                                m_DtmInstanceDataRecords.Add(key, new DTMInstanceDataRecord(m_PWPersistentDataItem, key));
                            }
                        }//end foreach
                    }//end if
                }//end if
            }//end lock
        }

        public Guid FormatId
        {
            get
            {
                Guid id = Guid.Empty;

                //has already values been read
                if (m_PWPersistentDataItem != null)
                {
                    //yes, get format id
                    IQuaneVelPersistentDataItem format = m_PWPersistentDataItem.GetItem(DatabaseConsts.CFORMATID);

                    //format available
                    if (format != null)
                    {
                        // The text is parsed back with the Guid constructor, which reads the form
                        // the setter writes with Guid.ToString(). When no format child exists,
                        // Guid.Empty is returned.
                        id = new Guid(format.Value as string);
                    }
                }
                return id;
            }
            set
            {
                // The lock check comes first, so an unlocked record throws before anything is read
                // or written.
                if (IsLocked == false)
                {
                    throw new Exceptions.DataRecordNotLockedException
                        (Language.GetString(Consts.CLANG_SECTION,
                                            "DataRecordNotLockedExceptionCouldNotSetDtmInstanceData",
                                            "Could not set format ID of DTM instance data without locked data record."));
                }

                //has already values been read
                if (m_PWPersistentDataItem != null)
                {
                    //yes, get format id
                    IQuaneVelPersistentDataItem format = m_PWPersistentDataItem.GetItem(DatabaseConsts.CFORMATID);

                    //format available
                    if (format != null)
                    {
                        // The Guid is kept as its default string form, the same form the getter
                        // parses.
                        format.Value = value.ToString();
                    }
                    else
                    {
                        //no -> create format entry
                        m_PWPersistentDataItem.AddItem(DatabaseConsts.CFORMATID, value.ToString());
                    }
                }

                //id has changed
                RaiseDataChangedEvent();
            }
        }

        /// <summary>
        /// Looks up a record by key after loading the list. Any failure, including a missing key,
        /// is rethrown as the adapter's KeyNotFoundException, whose message is only "key", with the
        /// original exception inside.
        /// </summary>
        public IDTMInstanceDataRecord this[string key]
        {
            get
            {
                FillInstanceRecords();
                try
                {
                    // Locks the list's SyncRoot, the same object AddRecord and RemoveRecord lock,
                    // so a lookup cannot see the list while it is being changed there.
                    lock (((ICollection)m_DtmInstanceDataRecords).SyncRoot)
                    {
                        return m_DtmInstanceDataRecords[key];
                    }
                }
                catch(Exception e)
                {
                    throw new Exceptions.KeyNotFoundException("key", e);
                }
            }
        }

        /// <summary>
        /// Returns the record at a position in key order; with keys "B" and "A" loaded, index 0
        /// gives "A". A negative or too large index is rethrown as the adapter's
        /// IndexOutOfRangeException with the original exception inside.
        /// </summary>
        public IDTMInstanceDataRecord this[int index]
        {
            get
            {
                FillInstanceRecords();
                try
                {
                    lock (((ICollection)m_DtmInstanceDataRecords).SyncRoot)
                    {
                        return m_DtmInstanceDataRecords.Values[index];
                    }
                }
                catch(Exception e)
                {
                    throw new Exceptions.IndexOutOfRangeException
                        (Language.GetString(Consts.CLANG_SECTION,
                                            "IndexOutOfRangeExceptionIndexOfDtmInstanceDataRecord",
                                            "Index of DTM instance data record in DTM instance data."), e);
                }
            }
        }

        /// <summary>
        /// Adds a record under a new key and returns it; the record's persistent data and
        /// descriptor children are created at once by its constructor.
        /// </summary>
        public IDTMInstanceDataRecord AddRecord(string key)
        {
            FillInstanceRecords();

            lock (((ICollection)m_DtmInstanceDataRecords).SyncRoot)
            {
                // The duplicate check runs before the lock check, so an existing key is reported
                // as AddDTMInstanceDataRecordException even on an unlocked record.
                if (m_DtmInstanceDataRecords.ContainsKey(key))
                {
                    throw new Exceptions.AddDTMInstanceDataRecordException
                        (Language.GetString(Consts.CLANG_SECTION,
                                            "AddDtmInstanceDataRecordExceptionDtmInstanceRecordExistsAlready",
                                            "Add a DTM instance record whose ID already exist."));
                }

                if (IsLocked == false)
                {
                    throw new Exceptions.DataRecordNotLockedException
                        (Language.GetString(Consts.CLANG_SECTION,
                                            "DataRecordNotLockedExceptionCouldNotAddDtmInstanceData",
                                            "Could not add DTM instance data without locked data record."));
                }

                // The persistent children are created before the list entry is added, so the store
                // and the list agree once the method returns.
                DTMInstanceDataRecord record = new DTMInstanceDataRecord(m_PWPersistentDataItem, key);
                m_DtmInstanceDataRecords.Add(key, record);
                RaiseDataChangedEvent();
                return record;
            }
        }

        /// <summary>
        /// Deletes the record from the list and its two persistent children from the store, then
        /// raises the data-changed event. A missing key, or a record that reports itself locked,
        /// throws before anything is removed.
        /// </summary>
        public void RemoveRecord(string key)
        {
            FillInstanceRecords();

            lock (((ICollection)m_DtmInstanceDataRecords).SyncRoot)
            {
                if (m_DtmInstanceDataRecords.ContainsKey(key) == false)
                {
                    throw new Exceptions.RemoveDTMInstanceDataRecordException
                        (Language.GetString(Consts.CLANG_SECTION,
                                            "RemoveDtmInstanceDataRecordExceptionDtmInstanceRecordDoesNotExist",
                                            "Remove a not exist DTM instance record."));
                }

                // The entry is tested through IDBRecord2; a record that does not implement it
                // yields null and skips the lock test.
                IDBRecord2 record = m_DtmInstanceDataRecords[key] as IDBRecord2;
                if ((record != null) && (record.IsLocked))
                {
                    throw new Exceptions.RemoveLockedRecordException
                        (Language.GetString(Consts.CLANG_SECTION,
                                            "DataRecordNotLockedExceptionCouldNotRemoveDtmInstanceData",
                                            "DTM instance data record is locked now. It cannot be removed."));
                }

                //remove from the list and from the persistent data
                m_DtmInstanceDataRecords.Remove(key);
                // These names mirror those the record's constructor builds: descriptor prefix +
                // key and data prefix + key.
                m_PWPersistentDataItem.RemoveItem(DatabaseConsts.CINSTANCEDESCRIPTORPREFIX + key);
                m_PWPersistentDataItem.RemoveItem(DatabaseConsts.CINSTANCEDATAPREFIX + key);

                RaiseDataChangedEvent();
            }
        }

        /// <summary>
        /// Forces the lazy load, so the first count reads the store.
        /// </summary>
        public int Count()
        {
            FillInstanceRecords();
            return m_DtmInstanceDataRecords.Count;
        }
    }
}
