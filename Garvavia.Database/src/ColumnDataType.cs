/*
 * Turns the OLE DB type reported for a column into the library's own ColumnStorageType, and holds
 * that storage type together with a size. FromAccess is a static switch that reads no fields, so
 * it needs no instance. It returns only the storage type. A caller building a ColumnDataType
 * assigns StorageType from its result and sets Size separately. Nine OleDbType cases return a
 * value, and each maps to the ColumnStorageType member of the same name, except Date.
 */
using System;
using System.Data.OleDb;

namespace Garvavia.Database
{
    /// <summary>
    /// Pairs a storage type with a size; nothing here ties Size to StorageType or checks its range,
    /// so the two are set independently.
    /// </summary>
    public class ColumnDataType
    {
        public ColumnStorageType StorageType { get; set; }
        public int Size { get; set; }

        /// <summary>
        /// Matches on the exact enum value with no fallback branch, so each supported type must
        /// appear as its own case to yield a result.
        /// </summary>
        public static ColumnStorageType FromAccess(OleDbType oleType)
        {
            switch (oleType)
            {
                case OleDbType.Empty:
                    throw new NotImplementedException();
                // The integer widths map one to one: SmallInt, Integer, TinyInt and BigInt each
                // return the member of the same name.
                case OleDbType.SmallInt:
                    return ColumnStorageType.SmallInt;
                case OleDbType.Integer:
                    return ColumnStorageType.Integer;
                case OleDbType.Single:
                    throw new NotImplementedException();
                case OleDbType.Double:
                    throw new NotImplementedException();
                case OleDbType.Currency:
                    throw new NotImplementedException();
                // OLE DB's Date is an Automation date that carries both a calendar date and a time
                // of day, so it maps to DateTime rather than to the Date member, keeping the time
                // part.
                case OleDbType.Date:
                    return ColumnStorageType.DateTime;
                case OleDbType.BSTR:
                    throw new NotImplementedException();
                case OleDbType.IDispatch:
                    throw new NotImplementedException();
                case OleDbType.Error:
                    throw new NotImplementedException();
                case OleDbType.Boolean:
                    return ColumnStorageType.Boolean;
                case OleDbType.Variant:
                    throw new NotImplementedException();
                case OleDbType.IUnknown:
                    throw new NotImplementedException();
                case OleDbType.Decimal:
                    throw new NotImplementedException();
                case OleDbType.TinyInt:
                    return ColumnStorageType.TinyInt;
                case OleDbType.UnsignedTinyInt:
                    throw new NotImplementedException();
                case OleDbType.UnsignedSmallInt:
                    throw new NotImplementedException();
                case OleDbType.UnsignedInt:
                    throw new NotImplementedException();
                case OleDbType.BigInt:
                    return ColumnStorageType.BigInt;
                case OleDbType.UnsignedBigInt:
                    throw new NotImplementedException();
                case OleDbType.Filetime:
                    throw new NotImplementedException();
                case OleDbType.Guid:
                    throw new NotImplementedException();
                case OleDbType.Binary:
                    throw new NotImplementedException();
                // Char and WChar return separate members, so single-byte and wide fixed-length
                // text stay distinguishable in the result.
                case OleDbType.Char:
                    return ColumnStorageType.Char;
                case OleDbType.WChar:
                    return ColumnStorageType.WChar;
                case OleDbType.Numeric:
                    throw new NotImplementedException();
                case OleDbType.DBDate:
                    throw new NotImplementedException();
                case OleDbType.DBTime:
                    throw new NotImplementedException();
                case OleDbType.DBTimeStamp:
                    throw new NotImplementedException();
                case OleDbType.PropVariant:
                    throw new NotImplementedException();
                case OleDbType.VarNumeric:
                    throw new NotImplementedException();
                // VarChar gets its own member rather than sharing Char's, keeping variable-length
                // and fixed-length text apart.
                case OleDbType.VarChar:
                    return ColumnStorageType.VarChar;
                case OleDbType.LongVarChar:
                    throw new NotImplementedException();
                case OleDbType.VarWChar:
                    throw new NotImplementedException();
                case OleDbType.LongVarWChar:
                    throw new NotImplementedException();
                case OleDbType.VarBinary:
                    throw new NotImplementedException();
                case OleDbType.LongVarBinary:
                    throw new NotImplementedException();
            }

            throw new NotImplementedException();
        }
    }
}
