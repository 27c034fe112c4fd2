namespace QuaneVel
{
    using System;

    //----------------------------------- Product Version -----------------------------------

    static class PWVersion
    {
        #region Constants
        /// <summary>
        /// The leading 5.0 of this version matches the 5.0 named in CPRODUCT.
        /// </summary>
        public const string CVERSION = "5.0.5.31";
        public const string CCOMPANY = "QuaneVel Consortium e.V.";
        public const string CPRODUCT = "QuaneVel 5.0";
        public const string CCOPYRIGHT = "Copyright © QuaneVel Consortium e.V.";
        #endregion
    }
}
