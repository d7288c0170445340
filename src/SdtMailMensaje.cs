/*
 * Holds one MailMensaje row in twelve properties and writes it with a single INSERT through the
 * context's "Default" data store. Save binds the properties as $1 to $12 in the INSERT's column
 * order. The row stays in the data store's open transaction, so other connections see it only
 * after the context commits.
 */
using System;
using GeneXus.Application;
using GeneXus.Data.NTier;
namespace GeneXus.Programs {
/// <summary>
/// The MailMensaje record. Save inserts it as it stands, within the context's transaction.
/// </summary>
public class SdtMailMensaje {
	public SdtMailMensaje( IGxContext context )
	{
		this.context = context;
	}

	public long gxTpr_Empresaid { get; set; }
	public long gxTpr_Mailmensajeid { get; set; }
	public string gxTpr_Mailmensajefrom { get; set; }
	public string gxTpr_Mailmensajeto { get; set; }
	/// <summary>
	/// Left unset, a DateTime stays DateTime.MinValue, which FieldSetter binds as NULL; an unset
	/// string binds as NULL too.
	/// </summary>
	public DateTime gxTpr_Mailmensajefechahoraenvio { get; set; }
	public DateTime gxTpr_Mailmensajefechahorarecepcion { get; set; }
	public string gxTpr_Mailmensajeentradasalida { get; set; }
	public short gxTpr_Mailmensajeprocesado { get; set; }
	public string gxTpr_Mailmensajesubject { get; set; }
	public string gxTpr_Mailmensajebodyhtml { get; set; }
	public string gxTpr_Mailmensajeuniqueid { get; set; }
	public string gxTpr_Mailmensajeerror { get; set; }

	public void Save( )
	{
		// The insert reads no rows, so its one buffer is empty.
		IDataStoreProvider pr_default = new DataStoreProvider(context, new SdtMailMensaje__default(), new Object[][] { new Object[] {} });
		// Values bind by position, so this array must follow the column list of the INSERT
		// exactly.
		pr_default.execute(0, new Object[] {gxTpr_Empresaid, gxTpr_Mailmensajeid, gxTpr_Mailmensajefrom, gxTpr_Mailmensajeto, gxTpr_Mailmensajefechahoraenvio, gxTpr_Mailmensajefechahorarecepcion, gxTpr_Mailmensajeentradasalida, gxTpr_Mailmensajeprocesado, gxTpr_Mailmensajesubject, gxTpr_Mailmensajebodyhtml, gxTpr_Mailmensajeuniqueid, gxTpr_Mailmensajeerror});
		pr_default.close(0);
	}

	private IGxContext context ;
}

public class SdtMailMensaje__default : DataStoreHelperBase
{
	public override Cursor[] getCursors( )
	{
		return new Cursor[] {
			new UpdateCursor("INSERT INTO MailMensaje (EmpresaId, MailMensajeId, MailMensajeFrom, MailMensajeTo, MailMensajeFechaHoraEnvio, MailMensajeFechaHoraRecepcion, MailMensajeEntradaSalida, MailMensajeProcesado, MailMensajeSubject, MailMensajeBodyHtml, MailMensajeUniqueId, MailMensajeError) VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12)")
		};
	}
}

}
