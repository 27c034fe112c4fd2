/*
 * Declares the exception types of the database adapter. Each is a serializable subclass of
 * DbAdapter2Exception with the same four constructors: none, message, message plus inner
 * exception, and the protected serialization constructor. None adds fields or behavior, so callers
 * tell failures apart only by type, and a catch for DbAdapter2Exception catches every one of them.
 * The record and table classes throw several of them, usually with a message looked up through
 * clsLanguage.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using OEMFDTContainer.Runtime.Callbacks.Exceptions;

namespace PWDO_FDT.DbAdapter.Exceptions
{
    /// <summary>
    /// Thrown by DTMInstanceData.AddRecord when the key is already in use; this is checked before
    /// the record lock.
    /// </summary>
    [Serializable]
    public class AddDTMInstanceDataRecordException : DbAdapter2Exception
    {
        public AddDTMInstanceDataRecordException() { }
        public AddDTMInstanceDataRecordException(string message) : base(message) { }
        public AddDTMInstanceDataRecordException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Needed for the [Serializable] pattern: deserialization calls this constructor, which
        /// hands the serialized data to the base class.
        /// </summary>
        protected AddDTMInstanceDataRecordException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Thrown by DTMTable2.Add when a record with the same DTM ID already exists.
    /// </summary>
    [Serializable]
    public class AddDTMRecordException : DbAdapter2Exception
    {
        public AddDTMRecordException () { }
        public AddDTMRecordException (string message) : base (message) { }
        public AddDTMRecordException (string message, Exception innerException) : base (message, innerException) { }
        protected AddDTMRecordException (SerializationInfo info, StreamingContext context) : base (info, context) { }
    }

    [Serializable]
    public class AddTopologyRecordException : DbAdapter2Exception
    {
        public AddTopologyRecordException () { }
        public AddTopologyRecordException (string message) : base (message) { }
        public AddTopologyRecordException (string message, Exception innerException) : base (message, innerException) { }
        protected AddTopologyRecordException (SerializationInfo info, StreamingContext context) : base (info, context) { }
    }
    
    [Serializable]
    public class ProjectFileNotOpenedException : DbAdapter2Exception
    {
        public ProjectFileNotOpenedException () { }
        public ProjectFileNotOpenedException (string message) : base (message) { }
        public ProjectFileNotOpenedException (string message, Exception innerException) : base (message, innerException) { }
        protected ProjectFileNotOpenedException (SerializationInfo info, StreamingContext context) : base (info, context) { }
    }
    
    [Serializable]
    public class CreateProjectRecordException : DbAdapter2Exception
    {
        public CreateProjectRecordException () { }
        public CreateProjectRecordException (string message) : base (message) { }
        public CreateProjectRecordException (string message, Exception innerException) : base (message, innerException) { }
        protected CreateProjectRecordException (SerializationInfo info, StreamingContext context) : base (info, context) { }
    }

    [Serializable]
    public class ProjectFileNotFoundException : DbAdapter2Exception
    {
        public ProjectFileNotFoundException () { }
        public ProjectFileNotFoundException (string message) : base (message) { }
        public ProjectFileNotFoundException (string message, Exception innerException) : base (message, innerException) { }
        protected ProjectFileNotFoundException (SerializationInfo info, StreamingContext context) : base (info, context) { }
    }

    /// <summary>
    /// Thrown by both DTMInstanceData.RemoveRecord and DTMTable2.RemoveDTM when the record to
    /// delete reports IsLocked as true; nothing is removed in that case.
    /// </summary>
    [Serializable]
    public class RemoveLockedRecordException : DbAdapter2Exception
    {
        public RemoveLockedRecordException () { }
        public RemoveLockedRecordException (string message) : base (message) { }
        public RemoveLockedRecordException (string message, Exception innerException) : base (message, innerException) { }
        protected RemoveLockedRecordException (SerializationInfo info, StreamingContext context) : base (info, context) { }
    }

    /// <summary>
    /// Thrown before any write when the caller has not locked the record: on setting FormatId and
    /// in AddRecord, SaveEngineeringData and SaveCustomAttributes.
    /// </summary>
    [Serializable]
    public class DataRecordNotLockedException : DbAdapter2Exception
    {
        public DataRecordNotLockedException () { }
        public DataRecordNotLockedException (string message) : base (message) { }
        public DataRecordNotLockedException (string message, Exception innerException) : base (message, innerException) { }
        protected DataRecordNotLockedException (SerializationInfo info, StreamingContext context) : base (info, context) { }
    }

    [Serializable]
    public class DeleteProjectRecordException : DbAdapter2Exception
    {
        public DeleteProjectRecordException () { }
        public DeleteProjectRecordException (string message) : base (message) { }
        public DeleteProjectRecordException (string message, Exception innerException) : base (message, innerException) { }
        protected DeleteProjectRecordException (SerializationInfo info, StreamingContext context) : base (info, context) { }
    }

    /// <summary>
    /// Shares its simple name with System.IndexOutOfRangeException but derives from
    /// DbAdapter2Exception, so a catch for the system type does not catch it. The integer indexers
    /// reach this type by writing Exceptions.IndexOutOfRangeException and pass the original failure
    /// as the inner exception.
    /// </summary>
    [Serializable]
    public class IndexOutOfRangeException : DbAdapter2Exception
    {
        public IndexOutOfRangeException () { }
        public IndexOutOfRangeException (string message) : base (message) { }
        public IndexOutOfRangeException (string message, Exception innerException) : base (message, innerException) { }
        protected IndexOutOfRangeException (SerializationInfo info, StreamingContext context) : base (info, context) { }
    }

    /// <summary>
    /// Inside this namespace the name refers to this class rather than
    /// System.Collections.Generic.KeyNotFoundException, despite the using directive, because types
    /// declared in the namespace take precedence over imported ones. The string indexers throw it
    /// with the original lookup failure inside.
    /// </summary>
    [Serializable]
    public class KeyNotFoundException : DbAdapter2Exception
    {
        public KeyNotFoundException () { }
        public KeyNotFoundException (string message) : base (message) { }
        public KeyNotFoundException (string message, Exception innerException) : base (message, innerException) { }
        protected KeyNotFoundException (SerializationInfo info, StreamingContext context) : base (info, context) { }
    }

    [Serializable]
    public class LoadCustomAttributesException : DbAdapter2Exception
    {
        public LoadCustomAttributesException () { }
        public LoadCustomAttributesException (string message) : base (message) { }
        public LoadCustomAttributesException (string message, Exception innerException) : base (message, innerException) { }
        protected LoadCustomAttributesException (SerializationInfo info, StreamingContext context) : base (info, context) { }
    }

    [Serializable]
    public class LoadEngineeringDataException : DbAdapter2Exception
    {
        public LoadEngineeringDataException () { }
        public LoadEngineeringDataException (string message) : base (message) { }
        public LoadEngineeringDataException (string message, Exception innerException) : base (message, innerException) { }
        protected LoadEngineeringDataException (SerializationInfo info, StreamingContext context) : base (info, context) { }
    }

    [Serializable]
    public class LockRecordException : DbAdapter2Exception
    {
        public LockRecordException () { }
        public LockRecordException (string message) : base (message) { }
        public LockRecordException (string message, Exception innerException) : base (message, innerException) { }
        protected LockRecordException (SerializationInfo info, StreamingContext context) : base (info, context) { }
    }

    /// <summary>
    /// Thrown by DTMInstanceData.RemoveRecord when no record has the given key.
    /// </summary>
    [Serializable]
    public class RemoveDTMInstanceDataRecordException : DbAdapter2Exception
    {
        public RemoveDTMInstanceDataRecordException() { }
        public RemoveDTMInstanceDataRecordException(string message) : base(message) { }
        public RemoveDTMInstanceDataRecordException(string message, Exception innerException) : base(message, innerException) { }

        protected RemoveDTMInstanceDataRecordException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Thrown by DTMTable2.RemoveDTM when no record has the given DTM ID.
    /// </summary>
    [Serializable]
    public class RemoveDTMRecordException : DbAdapter2Exception
    {
        public RemoveDTMRecordException () { }
        public RemoveDTMRecordException (string message) : base (message) { }
        public RemoveDTMRecordException (string message, Exception innerException) : base (message, innerException) { }
        protected RemoveDTMRecordException (SerializationInfo info, StreamingContext context) : base (info, context) { }
    }

    [Serializable]
    public class RemoveTopologyRecordException : DbAdapter2Exception
    {
        public RemoveTopologyRecordException () { }
        public RemoveTopologyRecordException (string message) : base (message) { }
        public RemoveTopologyRecordException (string message, Exception innerException) : base (message, innerException) { }
        protected RemoveTopologyRecordException (SerializationInfo info, StreamingContext context) : base (info, context) { }
    }
}
