/*
 * Describes one column through its data type, the only property held here.
 */
namespace Garvavia.Database
{
    public class ColumnDescription
    {
        public ColumnDataType DataType { get; set; }
    }
}
