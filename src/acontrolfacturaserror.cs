/*
 * For each company, scans today's invoices that the interface marked finished ('S') for three
 * error cases: state 'BE', state 'BS', and no signature timestamp. Each invoice found adds one
 * message and one subject to the company's lists, and its FEFinInterfase is rewritten to 'E'.
 * After the three scans, the collected messages are saved as outgoing SdtMailMensaje records for
 * up to three configured recipients, either one per invoice or one combined text when the
 * UNICOMAIL parameter is 1. Cursor indices 0 to 6 in executePrivate are positions in
 * acontrolfacturaserror__default.getCursors. The one-element buffers registered in initialize are
 * refilled by getResults on each execute or readNext.
 */
using System;
using GeneXus.Data;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
using System.Threading;
namespace GeneXus.Programs {
public class acontrolfacturaserror : GXProcedure {
	/// <summary>
	/// Returns 0 on success. An exception escaping execute is written to the event log under
	/// "Design", printed, and turned into exit code 1.
	/// </summary>
	public static int Main( string [] args )
	{

		try
		{
			foreach ( string arg in args )
			{
				// "\config:" is 8 characters, so Substring(8) leaves only the file name.
				if ( arg.StartsWith("\\config:"))
					GeneXus.Configuration.Config.ConfigFileName = arg.Substring(8);
			}
			new acontrolfacturaserror().execute();
			return 0;
		}
		catch (Exception e)
		{
			GXUtil.SaveToEventLog("Design", e);
			System.Console.WriteLine(e.ToString());
			return 1;
		}
	}
	/// <summary>
	/// The arguments are ignored here; the "\config:" prefix is only handled in Main.
	/// </summary>
	public void executeCmdLine( string [] args)
	{
		execute();
	}
	/// <summary>
	/// Standalone constructor. It builds its own context and default data store, and sets IsMain so
	/// cleanup closes the connections.
	/// </summary>
	public acontrolfacturaserror( )
	{
		context = new GxContext( );
		DataStoreUtil.LoadDataStores( context);
		dsDefault = context.GetDataStore("Default");
		IsMain = true;
		context.SetDefaultTheme("Classic");
	}
	/// <summary>
	/// Constructor for a call from another program. It shares the caller's context, and IsMain is
	/// false, so cleanup leaves the caller's connections open.
	/// </summary>
	public acontrolfacturaserror( IGxContext context )
	{
		this.context = context;
		IsMain = false;
		dsDefault = context.GetDataStore("Default");
	}
	public void release( )
	{
	}
	/// <summary>
	/// initialize must run first, because it creates the buffers, the cursor provider and Gx_date
	/// that executePrivate reads.
	/// </summary>
	public void execute( )
	{
		initialize();
		executePrivate();
	}

	/// <summary>
	/// Runs the work on a thread-pool thread with a fresh instance whose context copies this one's
	/// submit settings. The call returns at once, and failures are only logged.
	/// </summary>
	public void executeSubmit( )
	{
		acontrolfacturaserror objacontrolfacturaserror;
		objacontrolfacturaserror = new acontrolfacturaserror();
		objacontrolfacturaserror.context.SetSubmitInitialConfig(context);
		objacontrolfacturaserror.initialize();
		ThreadPool.QueueUserWorkItem( new WaitCallback(executePrivateCatch), objacontrolfacturaserror);
	}

	/// <summary>
	/// The worker is the instance passed as state, not this. Catching here keeps an exception from
	/// escaping the pool thread, which in .NET would end the process.
	/// </summary>
	void executePrivateCatch( object stateInfo )
	{
		try
		{
			((acontrolfacturaserror)stateInfo).executePrivate();
		}
		catch ( Exception e )
		{
			GXUtil.SaveToEventLog("Design", e);
			System.Console.WriteLine(e.ToString());
		}
	}

	/// <summary>
	/// The outer loop visits companies in EmpresaId order, runs the three invoice scans for each,
	/// and then writes that company's mail records.
	/// </summary>
	void executePrivate( )
	{
		/* Using cursor P006U2 */
		new prcdebugfile(context ).execute( AV29Pgmname, "antes de empresa");
		pr_default.execute(0);
		// Status 101 ends the loop, so a table with no companies goes straight to cleanup.
		while ( (pr_default.getStatus(0) != 101) )
		{
			// The cursor buffers hold only the current row, so values are copied out before the
			// next readNext overwrites them.
			A1EmpresaId = P006U2_A1EmpresaId[0];
			A174EmpresaCorreo = P006U2_A174EmpresaCorreo[0];
			// Both lists are cleared per company, so one company's messages never reach another
			// company's recipients.
			AV18mensaje.Clear();
			AV10asunto.Clear();
			new prcdebugfile(context ).execute( AV29Pgmname, "En empresa");
			/* Using cursor P006U3 */
			pr_default.execute(1, new Object[] {A1EmpresaId, Gx_date});
			while ( (pr_default.getStatus(1) != 101) )
			{
				A103FECabEstadoFactura = P006U3_A103FECabEstadoFactura[0];
				n103FECabEstadoFactura = P006U3_n103FECabEstadoFactura[0];
				A344FEFinInterfase = P006U3_A344FEFinInterfase[0];
				n344FEFinInterfase = P006U3_n344FEFinInterfase[0];
				A102FECabTmstFirma = P006U3_A102FECabTmstFirma[0];
				n102FECabTmstFirma = P006U3_n102FECabTmstFirma[0];
				A3FECabId = P006U3_A3FECabId[0];
				A2FEFechaAlta = P006U3_A2FEFechaAlta[0];
				// Str pads the number to width 15. The body trims it, while the subject keeps the
				// padding; for example, id 42 gets 13 leading spaces in the subject.
				AV18mensaje.Add("FACTURA CON FECABID =  : "+StringUtil.Trim( StringUtil.Str( A3FECabId, 15, 0))+" DGI RECHAZO COMPROBANTE ", 0);
				AV10asunto.Add("ERROR FACTURA CON FECABID =  : "+StringUtil.Str( A3FECabId, 15, 0)+" DGI RECHAZO COMPROBANTE ", 0);
				// Clearing the null flag makes setParameters bind 'E' rather than NULL.
				A344FEFinInterfase = "E";
				n344FEFinInterfase = false;
				/* Using cursor P006U4 */
				pr_default.execute(2, new Object[] {n344FEFinInterfase, A344FEFinInterfase, A1EmpresaId, A2FEFechaAlta, A3FECabId});
				pr_default.close(2);
				// Marks FEFactura as changed in the smart cache, so cached reads of that table are
				// not reused after the update.
				dsDefault.SmartCacheProvider.SetUpdated("FEFactura") ;
				pr_default.readNext(1);
			}
			pr_default.close(1);
			/* Using cursor P006U5 */
			pr_default.execute(3, new Object[] {A1EmpresaId, Gx_date});
			while ( (pr_default.getStatus(3) != 101) )
			{
				A103FECabEstadoFactura = P006U5_A103FECabEstadoFactura[0];
				n103FECabEstadoFactura = P006U5_n103FECabEstadoFactura[0];
				A344FEFinInterfase = P006U5_A344FEFinInterfase[0];
				n344FEFinInterfase = P006U5_n344FEFinInterfase[0];
				A102FECabTmstFirma = P006U5_A102FECabTmstFirma[0];
				n102FECabTmstFirma = P006U5_n102FECabTmstFirma[0];
				A3FECabId = P006U5_A3FECabId[0];
				A2FEFechaAlta = P006U5_A2FEFechaAlta[0];
				AV18mensaje.Add("FACTURA CON FECABID =  : "+StringUtil.Trim( StringUtil.Str( A3FECabId, 15, 0))+" SE RECHAZO SOBRE POR PARTE DE DGI  ", 0);
				AV10asunto.Add("ERROR FACTURA CON FECABID =  : "+StringUtil.Str( A3FECabId, 15, 0)+" SE RECHAZO SOBRE POR PARTE DE DGI  ", 0);
				A344FEFinInterfase = "E";
				n344FEFinInterfase = false;
				/* Using cursor P006U6 */
				pr_default.execute(4, new Object[] {n344FEFinInterfase, A344FEFinInterfase, A1EmpresaId, A2FEFechaAlta, A3FECabId});
				pr_default.close(4);
				dsDefault.SmartCacheProvider.SetUpdated("FEFactura") ;
				pr_default.readNext(3);
			}
			pr_default.close(3);
			/* Using cursor P006U7 */
			pr_default.execute(5, new Object[] {A1EmpresaId, Gx_date});
			while ( (pr_default.getStatus(5) != 101) )
			{
				A103FECabEstadoFactura = P006U7_A103FECabEstadoFactura[0];
				n103FECabEstadoFactura = P006U7_n103FECabEstadoFactura[0];
				A344FEFinInterfase = P006U7_A344FEFinInterfase[0];
				n344FEFinInterfase = P006U7_n344FEFinInterfase[0];
				A102FECabTmstFirma = P006U7_A102FECabTmstFirma[0];
				n102FECabTmstFirma = P006U7_n102FECabTmstFirma[0];
				A3FECabId = P006U7_A3FECabId[0];
				A2FEFechaAlta = P006U7_A2FEFechaAlta[0];
				AV18mensaje.Add("FACTURA CON FECABID =  : "+StringUtil.Trim( StringUtil.Str( A3FECabId, 15, 0))+" SE GENERO ERROR AL FIRMAR ", 0);
				AV10asunto.Add("ERROR FACTURA CON FECABID =  : "+StringUtil.Str( A3FECabId, 15, 0)+" SE GENERO ERROR AL FIRMAR ", 0);
				A344FEFinInterfase = "E";
				n344FEFinInterfase = false;
				/* Using cursor P006U8 */
				pr_default.execute(6, new Object[] {n344FEFinInterfase, A344FEFinInterfase, A1EmpresaId, A2FEFechaAlta, A3FECabId});
				pr_default.close(6);
				dsDefault.SmartCacheProvider.SetUpdated("FEFactura") ;
				pr_default.readNext(5);
			}
			pr_default.close(5);
			// A174EmpresaCorreo still holds the outer cursor's current company, and is used as the
			// sender of every mail below.
			AV16EmpresaCorreo = A174EmpresaCorreo;
			new prcdebugfile(context ).execute( AV29Pgmname, "Recorriendo");
			// The first recipient is always used. The second and third are only used when they are
			// non-blank after trimming.
			new prcgetempresaparm(context ).execute(  A1EmpresaId,  "EMAIL_DESTINATARIO_AVISOS", out  AV13destinatario) ;
			new prcgetempresaparm(context ).execute(  A1EmpresaId,  "EMAIL_DESTINATARIO_AVISOS_2", out  AV14destinatario2) ;
			new prcgetempresaparm(context ).execute(  A1EmpresaId,  "EMAIL_DESTINATARIO_AVISOS_3", out  AV15destinatario3) ;
			new prcgetparm(context ).execute(  "UNICOMAIL", out  AV21ParametroValor) ;
			// Only the numeric value 1 selects combined mode; any other value keeps one mail per
			// message.
			AV26unicoMail = (short)(NumberUtil.Val( AV21ParametroValor, "."));
			// MensajeDesde is the first list index to send. It stays 1 unless combined mode
			// applies.
			AV20MensajeDesde = 1;
			// A company with no collected message gets no mail in either mode.
			if ( ( AV26unicoMail == 1 ) && ( AV18mensaje.Count > 0 ) )
			{
				AV19mensajeConcatenado = "";
				// Collections are 1-based. With 3 messages the combined text lands at position 4,
				// where MensajeDesde points.
				AV20MensajeDesde = (short)(AV18mensaje.Count+1);
				AV17i = 1;
				while ( AV17i <= AV18mensaje.Count )
				{
					// Each message is followed by a line break. With messages A and B, the
					// combined text is A, newline, B, newline.
					AV19mensajeConcatenado = AV19mensajeConcatenado+((string)AV18mensaje.Item(AV17i))+StringUtil.NewLine( );
					AV17i = (short)(AV17i+1);
				}
				AV18mensaje.Add(AV19mensajeConcatenado, 0);
			}
			// In per-message mode with 3 messages, items 1 to 3 are sent. In combined mode, only
			// item 4, the combined text, is sent. With no messages, 1 > 0, so nothing is sent.
			AV17i = AV20MensajeDesde;
			while ( AV17i <= AV18mensaje.Count )
			{
				new prcdebugfile(context ).execute( AV29Pgmname, StringUtil.Str( AV17i, 4, 0));
				new prcdebugfile(context ).execute( AV29Pgmname, (string)(AV18mensaje.Item(AV17i)));
				// The same SdtMailMensaje object is reused for every record. Each field is set
				// again before Save, so nothing carries over from the previous record.
				AV9MailMensaje.gxTpr_Empresaid = A1EmpresaId;
				// Each saved record takes a fresh id for the company, including the copies for
				// recipients 2 and 3.
				new prcgetnextmailmensajeid(context ).execute(  A1EmpresaId, out  nextMailMensajeId) ;
				AV9MailMensaje.gxTpr_Mailmensajeid = nextMailMensajeId;
				AV9MailMensaje.gxTpr_Mailmensajefrom = AV16EmpresaCorreo;
				AV9MailMensaje.gxTpr_Mailmensajeto = AV13destinatario;
				// New records get minimum send and receive times, direction "S" and processed 0.
				AV9MailMensaje.gxTpr_Mailmensajefechahoraenvio = DateTime.MinValue;
				AV9MailMensaje.gxTpr_Mailmensajefechahorarecepcion = DateTime.MinValue;
				AV9MailMensaje.gxTpr_Mailmensajeentradasalida = "S";
				AV9MailMensaje.gxTpr_Mailmensajeprocesado = 0;
				// MensajeDesde stays 1 only in per-message mode. Otherwise every recipient gets a
				// fixed generic subject in place of the per-invoice one.
				if ( AV20MensajeDesde == 1 )
				{
					AV9MailMensaje.gxTpr_Mailmensajesubject = ((string)AV10asunto.Item(AV17i));
				}
				else
				{
					AV9MailMensaje.gxTpr_Mailmensajesubject = "Advertencias o Errores Varios - Facturación Electrónica";
				}
				AV9MailMensaje.gxTpr_Mailmensajebodyhtml = (string)(AV18mensaje.Item(AV17i));
				AV9MailMensaje.gxTpr_Mailmensajeuniqueid = "";
				AV9MailMensaje.gxTpr_Mailmensajeerror = "";
				AV9MailMensaje.Save();
				// Every saved mail record is committed at once, instead of waiting for cleanup.
				context.CommitDataStores("ControlFacturasError");
				// This block copies the same message for the second recipient, with a new id.
				if ( StringUtil.StrCmp(StringUtil.Trim( AV14destinatario2), "") != 0 )
				{
					AV9MailMensaje.gxTpr_Empresaid = A1EmpresaId;
					new prcgetnextmailmensajeid(context ).execute(  A1EmpresaId, out  nextMailMensajeId) ;
					AV9MailMensaje.gxTpr_Mailmensajeid = nextMailMensajeId;
					AV9MailMensaje.gxTpr_Mailmensajefrom = AV16EmpresaCorreo;
					AV9MailMensaje.gxTpr_Mailmensajeto = AV14destinatario2;
					AV9MailMensaje.gxTpr_Mailmensajefechahoraenvio = DateTime.MinValue;
					AV9MailMensaje.gxTpr_Mailmensajefechahorarecepcion = DateTime.MinValue;
					AV9MailMensaje.gxTpr_Mailmensajeentradasalida = "S";
					AV9MailMensaje.gxTpr_Mailmensajeprocesado = 0;
					// Uses the same subject rule as the first recipient: the per-invoice subject
					// in per-message mode, the generic one otherwise.
					AV9MailMensaje.gxTpr_Mailmensajesubject = ((AV20MensajeDesde == 1) ? (string)(AV10asunto.Item(AV17i)) : "Advertencias o Errores Varios - Facturación Electrónica");
					AV9MailMensaje.gxTpr_Mailmensajebodyhtml = (string)(AV18mensaje.Item(AV17i));
					AV9MailMensaje.gxTpr_Mailmensajeuniqueid = "";
					AV9MailMensaje.gxTpr_Mailmensajeerror = "";
					AV9MailMensaje.Save();
					context.CommitDataStores("ControlFacturasError");
				}
				// A third copy is saved only when a third recipient is configured.
				if ( StringUtil.StrCmp(StringUtil.Trim( AV15destinatario3), "") != 0 )
				{
					AV9MailMensaje.gxTpr_Empresaid = A1EmpresaId;
					new prcgetnextmailmensajeid(context ).execute(  A1EmpresaId, out  nextMailMensajeId) ;
					AV9MailMensaje.gxTpr_Mailmensajeid = nextMailMensajeId;
					AV9MailMensaje.gxTpr_Mailmensajefrom = AV16EmpresaCorreo;
					AV9MailMensaje.gxTpr_Mailmensajeto = AV15destinatario3;
					AV9MailMensaje.gxTpr_Mailmensajefechahoraenvio = DateTime.MinValue;
					AV9MailMensaje.gxTpr_Mailmensajefechahorarecepcion = DateTime.MinValue;
					AV9MailMensaje.gxTpr_Mailmensajeentradasalida = "S";
					AV9MailMensaje.gxTpr_Mailmensajeprocesado = 0;
					AV9MailMensaje.gxTpr_Mailmensajesubject = ((AV20MensajeDesde == 1) ? (string)(AV10asunto.Item(AV17i)) : "Advertencias o Errores Varios - Facturación Electrónica");
					AV9MailMensaje.gxTpr_Mailmensajebodyhtml = (string)(AV18mensaje.Item(AV17i));
					AV9MailMensaje.gxTpr_Mailmensajeuniqueid = "";
					AV9MailMensaje.gxTpr_Mailmensajeerror = "";
					AV9MailMensaje.Save();
					context.CommitDataStores("ControlFacturasError");
				}
				AV17i = (short)(AV17i+1);
			}
			/* End For */
			pr_default.readNext(0);
		}
		pr_default.close(0);
		new prcdebugfile(context ).execute( AV29Pgmname, "fin empresa");
		// cleanup commits any remaining work and ends the program.
		cleanup();
	}

	/// <summary>
	/// Commits, then closes connections only for a standalone run, because a shared context belongs
	/// to the caller. Then it exits.
	/// </summary>
	public void cleanup( )
	{
		context.CommitDataStores("ControlFacturasError");
		CloseOpenCursors();
		if ( IsMain )
		{
			context.CloseConnections();
		}
		exitApplication();
	}

	protected void CloseOpenCursors( )
	{
	}

	/// <summary>
	/// Creates the one-element arrays that the cursors fill. The Object[][] order must match the
	/// cursor indices 0 to 6, and the three update cursors get empty buffers.
	/// </summary>
	public override void initialize( )
	{
		AV29Pgmname = "";
		P006U2_A1EmpresaId = new long[1];
		P006U2_A174EmpresaCorreo = new string[] {""} ;
		A174EmpresaCorreo = "";
		Gx_date = DateTime.MinValue;
		P006U3_A1EmpresaId = new long[1];
		P006U3_A103FECabEstadoFactura = new string[] {""} ;
		P006U3_n103FECabEstadoFactura = new bool[] {false} ;
		P006U3_A344FEFinInterfase = new string[] {""} ;
		P006U3_n344FEFinInterfase = new bool[] {false} ;
		P006U3_A102FECabTmstFirma = new DateTime[] {DateTime.MinValue} ;
		P006U3_n102FECabTmstFirma = new bool[] {false} ;
		P006U3_A3FECabId = new long[1];
		P006U3_A2FEFechaAlta = new DateTime[] {DateTime.MinValue} ;
		A103FECabEstadoFactura = "";
		A344FEFinInterfase = "";
		A102FECabTmstFirma = DateTime.MinValue;
		A2FEFechaAlta = DateTime.MinValue;
		AV18mensaje = new GxSimpleCollection();
		AV10asunto = new GxSimpleCollection();
		P006U5_A1EmpresaId = new long[1];
		P006U5_A103FECabEstadoFactura = new string[] {""} ;
		P006U5_n103FECabEstadoFactura = new bool[] {false} ;
		P006U5_A344FEFinInterfase = new string[] {""} ;
		P006U5_n344FEFinInterfase = new bool[] {false} ;
		P006U5_A102FECabTmstFirma = new DateTime[] {DateTime.MinValue} ;
		P006U5_n102FECabTmstFirma = new bool[] {false} ;
		P006U5_A3FECabId = new long[1];
		P006U5_A2FEFechaAlta = new DateTime[] {DateTime.MinValue} ;
		P006U7_A1EmpresaId = new long[1];
		P006U7_A103FECabEstadoFactura = new string[] {""} ;
		P006U7_n103FECabEstadoFactura = new bool[] {false} ;
		P006U7_A344FEFinInterfase = new string[] {""} ;
		P006U7_n344FEFinInterfase = new bool[] {false} ;
		P006U7_A102FECabTmstFirma = new DateTime[] {DateTime.MinValue} ;
		P006U7_n102FECabTmstFirma = new bool[] {false} ;
		P006U7_A3FECabId = new long[1];
		P006U7_A2FEFechaAlta = new DateTime[] {DateTime.MinValue} ;
		AV16EmpresaCorreo = "";
		AV13destinatario = "";
		AV14destinatario2 = "";
		AV15destinatario3 = "";
		AV21ParametroValor = "";
		AV19mensajeConcatenado = "";
		AV9MailMensaje = new SdtMailMensaje(context);
		pr_default = new DataStoreProvider(context, new acontrolfacturaserror__default(),
			new Object[][] {
				new Object[] {
				P006U2_A1EmpresaId, P006U2_A174EmpresaCorreo
				}
				, new Object[] {
				P006U3_A1EmpresaId, P006U3_A103FECabEstadoFactura, P006U3_n103FECabEstadoFactura, P006U3_A344FEFinInterfase, P006U3_n344FEFinInterfase, P006U3_A102FECabTmstFirma, P006U3_n102FECabTmstFirma, P006U3_A3FECabId, P006U3_A2FEFechaAlta
				}
				, new Object[] {
				}
				, new Object[] {
				P006U5_A1EmpresaId, P006U5_A103FECabEstadoFactura, P006U5_n103FECabEstadoFactura, P006U5_A344FEFinInterfase, P006U5_n344FEFinInterfase, P006U5_A102FECabTmstFirma, P006U5_n102FECabTmstFirma, P006U5_A3FECabId, P006U5_A2FEFechaAlta
				}
				, new Object[] {
				}
				, new Object[] {
				P006U7_A1EmpresaId, P006U7_A103FECabEstadoFactura, P006U7_n103FECabEstadoFactura, P006U7_A344FEFinInterfase, P006U7_n344FEFinInterfase, P006U7_A102FECabTmstFirma, P006U7_n102FECabTmstFirma, P006U7_A3FECabId, P006U7_A2FEFechaAlta
				}
				, new Object[] {
				}
			}
		);
		// Today is read once, so every company is scanned with the same date even if the run
		// crosses midnight.
		Gx_date = DateTimeUtil.Today( context);
		/* GeneXus formulas. */
		AV29Pgmname = "AControlFacturasError";
		context.Gx_err = 0;
	}

	private short AV26unicoMail ;
	/// <summary>
	/// This is 1 in per-message mode, or the message count plus 1 in combined mode.
	/// </summary>
	private short AV20MensajeDesde ;
	/// <summary>
	/// A short loop index, so the message lists are indexed as short values.
	/// </summary>
	private short AV17i ;
	private long A1EmpresaId ;
	private long A3FECabId ;
	private long nextMailMensajeId ;
	private string AV29Pgmname ;
	private string A103FECabEstadoFactura ;
	private string A344FEFinInterfase ;
	private DateTime A102FECabTmstFirma ;
	private DateTime Gx_date ;
	private DateTime A2FEFechaAlta ;
	private bool n103FECabEstadoFactura ;
	private bool n344FEFinInterfase ;
	private bool n102FECabTmstFirma ;
	private string A174EmpresaCorreo ;
	private string AV16EmpresaCorreo ;
	private string AV13destinatario ;
	private string AV14destinatario2 ;
	private string AV15destinatario3 ;
	private string AV21ParametroValor ;
	private string AV19mensajeConcatenado ;
	private IGxDataStore dsDefault ;
	private IDataStoreProvider pr_default ;
	private long[] P006U2_A1EmpresaId ;
	private string[] P006U2_A174EmpresaCorreo ;
	private long[] P006U3_A1EmpresaId ;
	private string[] P006U3_A103FECabEstadoFactura ;
	private bool[] P006U3_n103FECabEstadoFactura ;
	private string[] P006U3_A344FEFinInterfase ;
	private bool[] P006U3_n344FEFinInterfase ;
	private DateTime[] P006U3_A102FECabTmstFirma ;
	private bool[] P006U3_n102FECabTmstFirma ;
	private long[] P006U3_A3FECabId ;
	private DateTime[] P006U3_A2FEFechaAlta ;
	private long[] P006U5_A1EmpresaId ;
	private string[] P006U5_A103FECabEstadoFactura ;
	private bool[] P006U5_n103FECabEstadoFactura ;
	private string[] P006U5_A344FEFinInterfase ;
	private bool[] P006U5_n344FEFinInterfase ;
	private DateTime[] P006U5_A102FECabTmstFirma ;
	private bool[] P006U5_n102FECabTmstFirma ;
	private long[] P006U5_A3FECabId ;
	private DateTime[] P006U5_A2FEFechaAlta ;
	private long[] P006U7_A1EmpresaId ;
	private string[] P006U7_A103FECabEstadoFactura ;
	private bool[] P006U7_n103FECabEstadoFactura ;
	private string[] P006U7_A344FEFinInterfase ;
	private bool[] P006U7_n344FEFinInterfase ;
	private DateTime[] P006U7_A102FECabTmstFirma ;
	private bool[] P006U7_n102FECabTmstFirma ;
	private long[] P006U7_A3FECabId ;
	private DateTime[] P006U7_A2FEFechaAlta ;
	/// <summary>
	/// AV18mensaje and AV10asunto run in parallel: item i of each belongs to the same invoice. The
	/// combined text has no matching subject, which is why combined mode uses the generic subject.
	/// </summary>
	[ObjectCollection(ItemType=typeof( string ))]
	private IGxCollection AV18mensaje ;
	[ObjectCollection(ItemType=typeof( string ))]
	private IGxCollection AV10asunto ;
	private SdtMailMensaje AV9MailMensaje ;
}

/// <summary>
/// Holds the SQL text and the parameter binding for the seven cursors used by
/// acontrolfacturaserror.
/// </summary>
public class acontrolfacturaserror__default : DataStoreHelperBase
{
	// Today's invoices of the company that the interface finished with ('S'), in key order.
	const string selectFacturas = "SELECT EmpresaId, FECabEstadoFactura, FEFinInterfase, FECabTmstFirma, FECabId, FEFechaAlta FROM FEFactura WHERE EmpresaId = $1 AND FEFechaAlta = $2 AND FEFinInterfase = 'S' AND ";
	/// <summary>
	/// Ordering by the full key gives a fixed processing order, which fixes the message order
	/// within each scan.
	/// </summary>
	const string orderFacturas = " ORDER BY EmpresaId, FEFechaAlta, FECabId";
	/// <summary>
	/// The parameters are $1 for the new FEFinInterfase value, then the three key columns.
	/// </summary>
	const string updateFacturas = "UPDATE FEFactura SET FEFinInterfase = $1 WHERE EmpresaId = $2 AND FEFechaAlta = $3 AND FECabId = $4";
	/// <summary>
	/// A cursor's position in this array is its index in the pr_default calls. The update cursors
	/// sit at 2, 4 and 6, after the selects they follow.
	/// </summary>
	public override Cursor[] getCursors( )
	{
		return new Cursor[] {
			/* P006U2 */ new ForEachCursor("SELECT EmpresaId, EmpresaCorreo FROM Empresa ORDER BY EmpresaId"),
			/* P006U3 */ new ForEachCursor(selectFacturas + "FECabEstadoFactura = 'BE'" + orderFacturas),
			/* P006U4 */ new UpdateCursor(updateFacturas),
			/* P006U5 */ new ForEachCursor(selectFacturas + "FECabEstadoFactura = 'BS'" + orderFacturas),
			/* P006U6 */ new UpdateCursor(updateFacturas),
			/* P006U7 */ new ForEachCursor(selectFacturas + "FECabTmstFirma IS NULL" + orderFacturas),
			/* P006U8 */ new UpdateCursor(updateFacturas)
		};
	}

	/// <summary>
	/// Copies one fetched row into the buffers registered in initialize. Column numbers are
	/// 1-based, and each wasNull result feeds the matching n-flag.
	/// </summary>
	public override void getResults( int cursor, FieldGetter rslt, Object[] buf )
	{
		switch ( cursor )
		{
			// Cursor 0 reads only the company id and its mail address.
			case 0 :
				((long[]) buf[0])[0] = rslt.getLong(1);
				((string[]) buf[1])[0] = rslt.getString(2);
				return;
			// The three invoice scans share one column layout, so they share one branch.
			case 1 :
			case 3 :
			case 5 :
				((long[]) buf[0])[0] = rslt.getLong(1);
				((string[]) buf[1])[0] = rslt.getString(2);
				((bool[]) buf[2])[0] = rslt.wasNull(2);
				((string[]) buf[3])[0] = rslt.getString(3);
				((bool[]) buf[4])[0] = rslt.wasNull(3);
				((DateTime[]) buf[5])[0] = rslt.getDateTime(4);
				((bool[]) buf[6])[0] = rslt.wasNull(4);
				((long[]) buf[7])[0] = rslt.getLong(5);
				((DateTime[]) buf[8])[0] = rslt.getDateTime(6);
				return;
		}
	}

	// The values of the update cursors begin with the null flag of FEFinInterfase.
	public override void setParameters( int cursor, FieldSetter stmt, Object[] parms )
	{
		switch ( cursor )
		{
			case 2 :
			case 4 :
			case 6 :
				// The parms order follows executePrivate's array: null flag, value, company, date,
				// id, bound to $1 through $4.
				if ( (bool)parms[0] )
				{
					stmt.setNull(1);
				}
				else
				{
					stmt.setValue(1, parms[1]);
				}
				stmt.setValue(2, parms[2]);
				stmt.setValue(3, parms[3]);
				stmt.setValue(4, parms[4]);
				return;
		}
		// The select cursors, with their company and date parameters, fall through to the base
		// binding.
		base.setParameters(cursor, stmt, parms);
	}
}

}
