namespace PWDO_FDT.DbAdapter
{
    /// <summary>
    /// Class containing Constants for DbAdapter
    /// </summary>
    static class Consts
    {
        public const string CCUSTOMATTRIBUTES = "CUSTOMATTRIBUTES";         // must not begin with DESCRIPTOR_ or TOPOLOGY_ !
        /// <summary>
        /// Section name passed to Language.GetString for every localized message in this adapter.
        /// </summary>
        public const string CLANG_SECTION = "DbAdapter";
    }
}
