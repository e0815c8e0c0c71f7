/*
 * Lists the column storage kinds by group: date and time, integer widths, then boolean and text.
 * Values are implicit, so reordering members renumbers them.
 */
namespace Garvavia.Database
{
    public enum ColumnStorageType
    {
        Date,
        Time,
        DateTime,

        TinyInt,
        SmallInt,
        Integer,
        BigInt,

        Boolean,
        Char,
        NChar,
        NVarChar,
        VarChar,
        WChar,
        Text,
        NText
    }
}
