/*
 * Drives a point-of-sale payment screen. On load, or after the settings are saved, it looks up the
 * licence to fill the ÖKC list, then signs in to the message server, registers a terminal and
 * reads the open tickets from the "pos" database. Picking a ticket loads its orders from the same
 * database. A payment button then loads, updates and locks that ticket on the terminal, and pays,
 * closes and refreshes it. The shared SybenoHttpClient.Instance token and the terminalId field
 * carry state from sign-in to payment, and every failure ends in Hata.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Forms;
using VellaTro.Properties;

namespace VellaTro
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Set while SybenoHttpClient.logging writes log.txt.
        /// </summary>
        public static bool LOCKED = false;

        /// <summary>
        /// "1" makes SybenoHttpClient log the server's answers.
        /// </summary>
        public static string debugmode;

        /// <summary>
        /// Set by Baglan from RegisterTerminal's answer and passed to every terminal call in Ode.
        /// It is null until the first successful sign-in, and a failed sign-in leaves the earlier
        /// value in place.
        /// </summary>
        private string terminalId;

        public Form1()
        {
            InitializeComponent();
            // The grid edits Settings.Default directly, so edits reach disk only when Kaydet saves
            // them.
            propertyGrid1.SelectedObject = Settings.Default;
        }

        private async void Form1_Load(object sender, EventArgs e)
        {
            await Baslat();
        }

        private async void kaydetButton_Click(object sender, EventArgs e)
        {
            await Kaydet();
        }

        internal async Task Kaydet()
        {
            // Saving first means the restart below uses the values just edited in the grid.
            Settings.Default.Save();
            await Baslat();
        }

        /// <summary>
        /// The start sequence: the licence lookup lists the customer's ÖKC registration numbers.
        /// Only a found licence opens the ticket and payment part.
        /// </summary>
        internal async Task Baslat()
        {
            // Reread on every start, so a debugmode changed in the grid takes effect after Kaydet
            // without restarting the program.
            debugmode = Settings.Default.debugmode;
            // Disabling the panel and clearing the list first means a failed restart leaves no
            // stale ÖKC numbers or usable payment buttons from an earlier run.
            odemePanel.Enabled = false;
            okcListBox.Items.Clear();

            HashSet<string> okcler;
            try
            {
                okcler = await SybenoHttpClient.Instance.GetOKCList(Settings.Default.eposta);
            }
            catch (Exception ex)
            {
                Hata("Lisans bulunamadı: ", ex);
                return;
            }

            // The set holds each number once, so a repeated registration number appears only one
            // time in the list.
            foreach (var okc in okcler)
            {
                okcListBox.Items.Add(okc);
            }

            await LisansBulundu();
        }

        /// <summary>
        /// Runs after a found licence: signs in, registers the terminal and lists the open tickets.
        /// </summary>
        internal async Task LisansBulundu()
        {
            // When sign-in fails, Baglan has already shown the error, so the panel simply stays
            // disabled.
            if (await Baglan())
            {
                // AdisyonlariOku reports its own database errors, so the panel is enabled even if
                // the ticket list could not be read.
                AdisyonlariOku();
                odemePanel.Enabled = true;
            }
        }

        /// <summary>
        /// GetOKCList clears the client's headers, so this signs in again after it.
        /// </summary>
        private async Task<bool> Baglan()
        {
            var ayar = Settings.Default;
            try
            {
                await SybenoHttpClient.Instance.SetAccessToken("http://" + ayar.mesaj_sunucu + ":" + ayar.port, ayar.kullanici, ayar.sifre, ayar.uygulama_adi);
                // Reached only after SetAccessToken returns. If either call throws, false is
                // returned and terminalId is not overwritten.
                terminalId = await SybenoHttpClient.Instance.RegisterTerminal(ayar.kullanici, ayar.adisyon_tipi, ayar.terminal, ayar.departman);
                return true;
            }
            catch (Exception ex)
            {
                Hata("Bağlantı hatası: ", ex);
                return false;
            }
        }

        /// <summary>
        /// Fills one T per row of the POS database's answer.
        /// </summary>
        private static List<T> Oku<T>(string sql, params SqlParameter[] parametreler) where T : ISerializableObject, new()
        {
            var liste = new List<T>();
            // Each call opens and disposes its own connection from the "pos" connection string, so
            // no connection is shared between reads.
            using (var baglanti = new SqlConnection(ConfigurationManager.ConnectionStrings["pos"].ConnectionString))
            using (var komut = new SqlCommand(sql, baglanti))
            {
                komut.Parameters.AddRange(parametreler);
                baglanti.Open();
                using (var reader = komut.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // The new() constraint allows a fresh object for every row, and
                        // ConvertToObject is handed the reader positioned on that row.
                        var nesne = new T();
                        nesne.ConvertToObject(reader);
                        liste.Add(nesne);
                    }
                }
            }

            // A query with no rows gives an empty list, not null.
            return liste;
        }

        private void AdisyonlariOku()
        {
            try
            {
                // Only tickets with IsClosed = 0 are listed, so a ticket closed by Ode drops out
                // on the next reload.
                ticketGrid.DataSource = Oku<Ticket>("SELECT Id, RemainingAmount, TicketNumber FROM Tickets WHERE IsClosed = 0");
            }
            catch (Exception ex)
            {
                Hata("Veritabanı hatası: ", ex);
            }
        }

        private void ticketGrid_SelectionChanged(object sender, EventArgs e)
        {
            // With no current row, for example after the grid was emptied, the order grid is
            // cleared instead of keeping the previous ticket's orders.
            if (!(ticketGrid.CurrentRow?.DataBoundItem is Ticket ticket))
            {
                orderGrid.DataSource = null;
                return;
            }

            try
            {
                orderGrid.DataSource = Oku<Order>("SELECT MenuItemName, Price, Quantity, Taxes, OrderTags FROM Orders WHERE TicketId = @TicketId", new SqlParameter("@TicketId", ticket.Id));
            }
            catch (Exception ex)
            {
                Hata("Veritabanı hatası: ", ex);
            }
        }

        private async void nakitButton_Click(object sender, EventArgs e)
        {
            await Ode(Settings.Default.nakit_adi);
        }

        private async void krediKartiButton_Click(object sender, EventArgs e)
        {
            await Ode(Settings.Default.kredi_karti_adi);
        }

        private async void yemekCekiButton_Click(object sender, EventArgs e)
        {
            await Ode(Settings.Default.yemek_ceki_adi);
        }

        /// <summary>
        /// Pays the selected ticket's whole remaining amount with the named payment type. When a
        /// step after the lock fails, the ticket is unlocked and closed.
        /// </summary>
        internal async Task Ode(string odemeTipi)
        {
            // Nothing is sent to the server unless a ticket row is selected.
            if (!(ticketGrid.CurrentRow?.DataBoundItem is Ticket ticket))
            {
                durumLabel.Text = "Adisyon seçilmedi.";
                return;
            }

            var client = SybenoHttpClient.Instance;
            // An empty or null token means no sign-in is in effect, so the client signs in and
            // registers a terminal again before paying. If that fails, Baglan has already shown
            // the error.
            if (string.IsNullOrEmpty(client._accessToken) && !await Baglan())
            {
                return;
            }

            // Records whether the lock command ran, so the catch unlocks only a ticket that was
            // actually locked.
            bool kilitli = false;
            try
            {
                await client.LoadTerminalTicket(terminalId, ticket.Id);
                await client.UpdateTerminalTicket(terminalId);
                await client.ExecuteAutomationCommandForTerminalTicket(terminalId, Settings.Default.kilitle_otomasyon);
                kilitli = true;
                // The invariant culture formats 12.75 as "12.75", not "12,75" as a Turkish locale
                // would.
                client.PayTerminalTicket(terminalId, odemeTipi, ticket.RemainingAmount.ToString(CultureInfo.InvariantCulture));
                client.CloseTerminalTicket(terminalId);
                client.PostTicketRefreshMessage();
                durumLabel.Text = ticket.TicketNumber + " " + odemeTipi + " ile ödendi.";
            }
            catch (Exception ex)
            {
                if (kilitli)
                {
                    try
                    {
                        // Unlocks and closes the terminal ticket. A failure here is only logged,
                        // so the original error still reaches Hata.
                        await client.ExecuteAutomationCommandForTerminalTicket(terminalId, Settings.Default.kilitac_otomasyon);
                        client.CloseTerminalTicket(terminalId);
                    }
                    catch (Exception ex2)
                    {
                        client.logging("Kilit açılamadı: " + ex2);
                    }
                }

                Hata("Ödeme hatası: ", ex);
            }

            // Reloads after both success and failure, so a closed ticket leaves the list and the
            // remaining amounts stay current.
            AdisyonlariOku();
        }

        private void Hata(string mesaj, Exception ex)
        {
            // The full exception, with its stack, goes to the log, while the label shows the
            // prefix plus only the innermost exception's message.
            SybenoHttpClient.Instance.logging(mesaj + ex);
            durumLabel.Text = mesaj + ex.GetBaseException().Message;
        }
    }
}
