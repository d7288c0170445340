/*
 * Exercises the invoice-error program end to end on PostgreSQL, seeding rows and checking tables
 * through the tests' own connections. Each test resets the tables in the constructor, then runs
 * the program through Main, on a caller's context, or submitted. It compares FEFactura's flags and
 * the queued MailMensaje rows with the expected invoices, recipients and message bodies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GeneXus.Application;
using GeneXus.Configuration;
using GeneXus.Data;
using GeneXus.Programs;
using Npgsql;
using Xunit;

// Runs the program against the test database of db/setup.sh. Each test starts from two companies:
// company 1 with recipients 1 and 2 and a blank recipient 3, company 2 with a blank recipient 2
// and a recipient 3.
public class ControlFacturasErrorTests
{
	const string Connection = "Host=localhost;Database=facturas_test;Username=facturas;Password=facturas";
	const string Rechazo = "FACTURA CON FECABID =  : {0} DGI RECHAZO COMPROBANTE ";
	const string Sobre = "FACTURA CON FECABID =  : {0} SE RECHAZO SOBRE POR PARTE DE DGI  ";
	const string Firma = "FACTURA CON FECABID =  : {0} SE GENERO ERROR AL FIRMAR ";
	/// <summary>
	/// A non-null value for the firma column; the tests pass null for the other case.
	/// </summary>
	static readonly DateTime Signed = DateTime.Now;

	public ControlFacturasErrorTests()
	{
		Config.ConfigFileName = "test.config";
		Sql("TRUNCATE Empresa, FEFactura, MailMensaje, Parametro, EmpresaParametro");
		Sql("INSERT INTO Empresa VALUES (1, $1), (2, $2)", "empresa1@x", "empresa2@x");
		// Blank recipients, "  " for company 1 and " " for company 2, get no mail in the expected
		// results.
		Sql("INSERT INTO EmpresaParametro VALUES (1, $1, $2), (1, $3, $4), (1, $5, $6), (2, $1, $7), (2, $3, $8), (2, $5, $9)",
			"EMAIL_DESTINATARIO_AVISOS", "a1@x", "EMAIL_DESTINATARIO_AVISOS_2", "b1@x", "EMAIL_DESTINATARIO_AVISOS_3", "  ", "a2@x", " ", "c2@x");
	}

	/// <summary>
	/// Runs outside the program's transaction, so it sees only committed rows; each row comes back
	/// as its columns joined by "|", with NULL as an empty field.
	/// </summary>
	static List<string> Sql( string sql, params object[] values )
	{
		using NpgsqlConnection connection = new NpgsqlConnection(Connection);
		connection.Open();
		using NpgsqlCommand command = new NpgsqlCommand(sql, connection);
		foreach ( object value in values )
			command.Parameters.Add(new NpgsqlParameter { Value = value ?? DBNull.Value });
		List<string> rows = new List<string>();
		using NpgsqlDataReader reader = command.ExecuteReader();
		while ( reader.Read() )
		{
			object[] row = new object[reader.FieldCount];
			reader.GetValues(row);
			rows.Add(string.Join("|", row));
		}
		return rows;
	}

	static void Factura( long empresa, long id, string estado, string fin, object firma, int daysAgo = 0 )
	{
		Sql("INSERT INTO FEFactura VALUES ($1, $2, $3, $4, $5, $6)", empresa, DateTime.Today.AddDays(-daysAgo), id, estado, fin, firma);
	}

	static List<string> Mails( long empresa )
	{
		return Sql("SELECT MailMensajeId, MailMensajeTo, MailMensajeBodyHtml FROM MailMensaje WHERE EmpresaId = $1 ORDER BY 1", empresa);
	}

	static string Mail( long id, string to, string body, long fecabid )
	{
		return id + "|" + to + "|" + string.Format(body, fecabid);
	}

	[Fact]
	public void CommandLineRunMarksTheRejectedInvoicesAndQueuesOneMailPerMessageAndRecipient()
	{
		Factura(1, 10, "BE", "S", Signed);
		Factura(1, 11, "BS", "S", Signed);
		Factura(1, 12, "AC", "S", null);
		Factura(1, 13, "BE", "S", null);
		Factura(1, 14, "AC", "S", Signed);
		Factura(1, 15, "BE", "E", Signed);
		Factura(1, 16, "BE", "S", null, 1);
		Factura(2, 20, "BS", "S", Signed);
		// An existing id 7 makes company 2's new mails start at 8.
		Sql("INSERT INTO MailMensaje (EmpresaId, MailMensajeId) VALUES (2, 7)");
		File.Delete("debug.log");

		Assert.Equal(0, acontrolfacturaserror.Main(new[] { "\\config:test.config" }));

		// Invoices 14 and 16 keep S: 14 is AC and signed, and 16 is dated one day back; 15 was
		// already E and gets no mail.
		Assert.Equal(new[] { "10|E", "11|E", "12|E", "13|E", "14|S", "15|E", "16|S", "20|E" },
			Sql("SELECT FECabId, FEFinInterfase FROM FEFactura ORDER BY 1"));
		Assert.Equal(new[] {
			Mail(1, "a1@x", Rechazo, 10), Mail(2, "b1@x", Rechazo, 10), Mail(3, "a1@x", Rechazo, 13), Mail(4, "b1@x", Rechazo, 13),
			Mail(5, "a1@x", Sobre, 11), Mail(6, "b1@x", Sobre, 11), Mail(7, "a1@x", Firma, 12), Mail(8, "b1@x", Firma, 12) }, Mails(1));
		Assert.Equal(new[] { "7||", Mail(8, "a2@x", Sobre, 20), Mail(9, "c2@x", Sobre, 20) }, Mails(2));
		// The subject is ERROR followed by the body text with the id right-aligned in a wide
		// field, and the unset send time comes back empty.
		Assert.Equal(new[] { "empresa1@x|S|0||ERROR FACTURA CON FECABID =  :              10 DGI RECHAZO COMPROBANTE " },
			Sql("SELECT MailMensajeFrom, MailMensajeEntradaSalida, MailMensajeProcesado, MailMensajeFechaHoraEnvio, MailMensajeSubject FROM MailMensaje WHERE EmpresaId = 1 AND MailMensajeId = 1"));
		// Ten mails in all, eight for company 1 and two new ones for company 2, each outgoing from
		// its company's address and unprocessed.
		Assert.Equal(new[] { "10" }, Sql("SELECT count(*) FROM MailMensaje WHERE MailMensajeFrom = 'empresa' || EmpresaId || '@x' AND MailMensajeEntradaSalida = 'S' AND MailMensajeProcesado = 0"));
		Assert.Contains("AControlFacturasError fin empresa", File.ReadAllText("debug.log"));
	}

	[Fact]
	public void CombinedModeQueuesOneMailPerRecipientWithTheCompanysMessagesJoinedAndNoneWithoutMessages()
	{
		Sql("INSERT INTO Parametro VALUES ('UNICOMAIL', '1')");
		Factura(1, 10, "BE", "S", Signed);
		Factura(1, 11, "BS", "S", Signed);

		Assert.Equal(0, acontrolfacturaserror.Main(new[] { "\\config:test.config" }));

		// Combined mode puts every message of the company on its own line, with a line break after
		// the last one.
		string joined = string.Format(Rechazo, 10) + Environment.NewLine + string.Format(Sobre, 11) + Environment.NewLine;
		Assert.Equal(new[] { "1|a1@x|" + joined, "2|b1@x|" + joined }, Mails(1));
		Assert.Empty(Mails(2));
		Assert.Equal(new[] { "Advertencias o Errores Varios - Facturación Electrónica" },
			Sql("SELECT DISTINCT coalesce(MailMensajeSubject, 'NULL') FROM MailMensaje"));
	}

	[Fact]
	public void RunWithTheCallersContextLeavesItsConnectionOpen()
	{
		Sql("INSERT INTO Parametro VALUES ('UNICOMAIL', '0')");
		Factura(2, 20, "XX", "S", null);
		GxContext context = new GxContext();
		DataStoreUtil.LoadDataStores(context);

		new acontrolfacturaserror(context).execute();

		// Reading through the same context after execute shows that the program left its
		// connection open; Mails then reads on its own connection, so it sees only what the
		// program committed.
		new prcgetparm(context).execute("UNICOMAIL", out string valor);
		context.CloseConnections();
		Assert.Equal("0", valor);
		Assert.Equal(new[] { Mail(1, "a2@x", Firma, 20), Mail(2, "c2@x", Firma, 20) }, Mails(2));
	}

	[Fact]
	public void SubmittedRunDoesTheWorkOnABackgroundThread()
	{
		Factura(1, 10, "BE", "S", Signed);

		new acontrolfacturaserror().executeSubmit();

		// executeSubmit returns before the work is done, so this polls up to 300 times at 100 ms,
		// 30 seconds in all.
		for ( int wait = 0; wait < 300 && Mails(1).Count < 2; wait++ )
			Thread.Sleep(100);
		Assert.Equal(new[] { Mail(1, "a1@x", Rechazo, 10), Mail(2, "b1@x", Rechazo, 10) }, Mails(1));
		Assert.Equal(new[] { "E" }, Sql("SELECT FEFinInterfase FROM FEFactura"));
	}

	[Fact]
	public void MainReturnsOneWhenTheDatabaseCannotBeReached()
	{
		// Port 1 makes the connection fail, which Main reports as exit code 1.
		File.WriteAllText("unreachable.config", File.ReadAllText("test.config").Replace("Host=localhost", "Host=localhost;Port=1"));

		Assert.Equal(1, acontrolfacturaserror.Main(new[] { "\\config:unreachable.config" }));
	}
}
