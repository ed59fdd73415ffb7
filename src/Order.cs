/*
 * Fills an order line's name, price, quantity, taxes and tags from the current row of a
 * SqlDataReader.
 */
using System.Data.SqlClient;

namespace VellaTro
{
    public class Order : ISerializableObject
    {
        public string MenuItemName { get; set; }

        public decimal Price { get; set; }

        public decimal Quantity { get; set; }

        public string Taxes { get; set; }

        public string OrderTags { get; set; }

        public void ConvertToObject(SqlDataReader reader)
        {
            // Price and Quantity are unboxed straight to decimal, so those columns must be decimal
            // or money and non-NULL or the cast throws; the string columns turn NULL into an empty
            // string through DBNull.ToString.
            Price = (decimal)reader["Price"];

            Quantity = (decimal)reader["Quantity"];

            MenuItemName = reader["MenuItemName"].ToString();

            Taxes = reader["Taxes"].ToString();

            OrderTags = reader["OrderTags"].ToString();
        }
    }
}
