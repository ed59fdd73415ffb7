/*
 * Contract for types that fill their own properties from the current row of a SqlDataReader.
 */
using System.Data.SqlClient;

namespace VellaTro
{
    public interface ISerializableObject
    {
        void ConvertToObject(SqlDataReader record);
    }
}
