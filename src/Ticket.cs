/*
 * Holds one ticket row read from a SqlDataReader: its id, remaining amount and optional ticket
 * number.
 */
using System;
using System.Data.SqlClient;

namespace VellaTro
{
    public class Ticket : ISerializableObject
    {
        public int Id { get; set; }

        public decimal RemainingAmount { get; set; }
        
        public string TicketNumber { get; set; }

        public void ConvertToObject(SqlDataReader record)
        {
            Id = (int)record["Id"];

            RemainingAmount = (decimal)record["RemainingAmount"];

            // A NULL TicketNumber leaves the property at its previous value, which is null for a
            // new Ticket; Id and RemainingAmount have no such check, and their casts throw on
            // NULL.
            if(record["TicketNumber"] != DBNull.Value)
            {
                TicketNumber = record["TicketNumber"].ToString();
            }
        }
    }
}
