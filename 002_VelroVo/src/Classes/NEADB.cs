namespace VelroVo.Classes
{
    /// <summary>
    /// The database's codes for the data types of stored procedure parameters: the DataTypeID
    /// values the report parameter rows (ReportParam, read through GetWordRptParams) store.
    /// </summary>
    static class NEADB
    {
        public enum SQLDatatypes
        {
            _varchar = 1,
            _int = 2,
            _uniquiedentifier = 3,
            _decDec18_2 = 4,
            _decDec18_4 = 5,
            _decDec18_5 = 6,
            _decDec18_6 = 7,
            _Bit = 8,
            _DateTime = 9
        }
    }
}
