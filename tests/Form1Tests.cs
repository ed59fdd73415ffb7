using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using VellaTro;
using VellaTro.Properties;
using Xunit;

/// <summary>
/// Runs Form1 against the stand-ins of stubs/ (tests/run starts them on a fresh SQLite file).
/// Jobs behind the licence begin at LisansBulundu, the method that runs after a found licence.
/// </summary>
public class Form1Tests
{
    private readonly Form1 form;

    public Form1Tests()
    {
        var ayar = Settings.Default;
        ayar.mesaj_sunucu = "127.0.0.1";
        ayar.port = "9000";
        ayar.kullanici = "admin";
        ayar.sifre = "admin";
        ayar.uygulama_adi = "vellatro";
        ayar.nakit_adi = "Nakit";
        ayar.kredi_karti_adi = "Kredi Kartı";
        ayar.kilitle_otomasyon = "Kilitle";
        ayar.kilitac_otomasyon = "Kilidi Aç";
        ayar.debugmode = "";
        // Turned off so that creating the form installs no WinForms synchronization context.
        // Awaits in the tests can then resume without a running message loop.
        WindowsFormsSynchronizationContext.AutoInstall = false;
        form = new Form1();
    }

    /// <summary>
    /// Opens a fresh connection per query and returns the first column of the first row. It is used
    /// both to read data and to change it.
    /// </summary>
    private static object Sorgu(string sql)
    {
        using (var baglanti = new SqlConnection(ConfigurationManager.ConnectionStrings["pos"].ConnectionString))
        {
            baglanti.Open();
            return new SqlCommand(sql, baglanti).ExecuteScalar();
        }
    }

    private void Sec(int ticketId)
    {
        // Single throws unless exactly one listed ticket has that Id, so selecting a closed or
        // unlisted ticket fails the test.
        var satir = form.ticketGrid.Rows.Cast<DataGridViewRow>().Single(r => ((Ticket)r.DataBoundItem).Id == ticketId);
        // Setting CurrentCell moves CurrentRow, which raises SelectionChanged and loads that
        // ticket's orders into orderGrid.
        form.ticketGrid.CurrentCell = satir.Cells[0];
    }

    [Fact]
    public async Task StartRefusesLicenceAndKeepsTicketPartDisabled()
    {
        await form.Baslat();

        Assert.StartsWith("Lisans bulunamadı", form.durumLabel.Text);
        Assert.False(form.odemePanel.Enabled);
        Assert.Empty(form.okcListBox.Items);

        // The ticket grid was never filled, so Ode stops at its selection check.
        await form.Ode("Nakit");
        Assert.Equal("Adisyon seçilmedi.", form.durumLabel.Text);
    }

    [Fact]
    public async Task KaydetSavesSettings()
    {
        var terminal = "Kasa " + System.Guid.NewGuid();
        Settings.Default.terminal = terminal;
        await form.Kaydet();
        // Blanking and reloading from disk means the assertion passes only if Kaydet really saved
        // the value.
        Settings.Default.terminal = "";
        Settings.Default.Reload();

        Assert.Equal(terminal, Settings.Default.terminal);
    }

    [Fact]
    public async Task ConnectListsOpenTicketsAndOrders()
    {
        await form.LisansBulundu();

        Assert.True(form.odemePanel.Enabled);
        var tickets = (List<Ticket>)form.ticketGrid.DataSource;
        // Ticket 6 is expected to be closed, so the IsClosed = 0 filter must leave it out.
        Assert.DoesNotContain(tickets, t => t.Id == 6);
        // A ticket with a null TicketNumber is still read and listed.
        Assert.Null(tickets.Single(t => t.Id == 2).TicketNumber);
        Assert.Equal(87.50m, tickets.Single(t => t.Id == 1).RemainingAmount);

        Sec(1);
        var orders = (List<Order>)form.orderGrid.DataSource;
        Assert.Equal(new[] { "Adana Kebap", "Ayran" }, orders.Select(o => o.MenuItemName));
        Assert.Equal(65m, orders[0].Price);
        Assert.Equal("", orders[0].OrderTags);
        Assert.Equal(11.25m, orders[1].Price);
        Assert.Equal(2m, orders[1].Quantity);
    }

    [Fact]
    public async Task PayClosesTicketAndRecordsPayment()
    {
        // Turns on logging of the server's answers, so log.txt later holds the payTerminalTicket
        // response.
        Settings.Default.debugmode = "1";
        // Baslat copies debugmode into Form1.debugmode. LisansBulundu then runs directly, so the
        // payment does not depend on the licence lookup.
        await form.Baslat();
        await form.LisansBulundu();
        Sec(3);

        await form.Ode("Kredi Kartı");

        Assert.Equal(1, Sorgu("SELECT IsClosed FROM Tickets WHERE Id = 3"));
        Assert.Equal("Kredi Kartı 12.75", Sorgu("SELECT PaymentTypeName || ' ' || Amount FROM Payments WHERE TicketId = 3"));
        // Only the lock command is recorded, which shows the unlock branch never ran.
        Assert.Equal("Kilitle", Sorgu("SELECT Name FROM AutomationCommands WHERE TicketId = 3"));
        Assert.DoesNotContain((List<Ticket>)form.ticketGrid.DataSource, t => t.Id == 3);
        Assert.Contains("{\"data\": {\"payTerminalTicket\"", File.ReadAllText("log.txt"));
    }

    [Fact]
    public async Task WrongPasswordShowsErrorAndRegistersNoTerminal()
    {
        Settings.Default.sifre = "yanlis";
        var terminaller = Sorgu("SELECT COUNT(*) FROM Terminals");

        await form.LisansBulundu();

        Assert.StartsWith("Bağlantı hatası", form.durumLabel.Text);
        Assert.False(form.odemePanel.Enabled);
        // An unchanged count shows that RegisterTerminal never ran, because SetAccessToken failed
        // first.
        Assert.Equal(terminaller, Sorgu("SELECT COUNT(*) FROM Terminals"));
    }

    [Fact]
    public async Task RevokedTokenFailsPaymentThenNextPaymentSignsInAgain()
    {
        await form.LisansBulundu();
        Sec(4);
        // Removing the stored tokens makes the server refuse the token the client still holds.
        Sorgu("DELETE FROM Tokens");

        await form.Ode("Nakit");

        Assert.Contains("Unauthorized", form.durumLabel.Text);
        // The failed payment leaves the client's token empty and the ticket still open.
        Assert.Empty(SybenoHttpClient.Instance._accessToken);
        Assert.Equal(0, Sorgu("SELECT IsClosed FROM Tickets WHERE Id = 4"));

        // The ticket is selected again because the failed payment reloaded the grid. Its empty
        // token makes Ode sign in again, so this attempt closes the ticket.
        Sec(4);
        await form.Ode("Nakit");

        Assert.Equal(1, Sorgu("SELECT IsClosed FROM Tickets WHERE Id = 4"));
        Assert.Equal("Nakit", Sorgu("SELECT PaymentTypeName FROM Payments WHERE TicketId = 4"));
    }
}
