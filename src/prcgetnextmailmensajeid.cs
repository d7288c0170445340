/*
 * Computes the next MailMensajeId of one company by reading only its highest existing id, sorted
 * descending and limited to one row, and adding 1.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
namespace GeneXus.Programs {
/// <summary>
/// Gives the company's next free MailMensajeId: its highest + 1, and 1 for its first mail.
/// </summary>
public class prcgetnextmailmensajeid : GXProcedure {
	public prcgetnextmailmensajeid( IGxContext context )
	{
		this.context = context;
		IsMain = false;
	}

	public void execute( long aP0_EmpresaId ,
	                     out long aP1_MailMensajeId )
	{
		this.AV8EmpresaId = aP0_EmpresaId;
		initialize();
		executePrivate();
		aP1_MailMensajeId = this.AV9MailMensajeId;
	}

	void executePrivate( )
	{
		/* Using cursor P00732 */
		pr_default.execute(0, new Object[] {AV8EmpresaId});
		// With no row for the company the status is end of data and the id stays 1 from
		// initialize; if the highest id is 7, the result is 8.
		if ( pr_default.getStatus(0) != 101 )
		{
			AV9MailMensajeId = P00732_A11MailMensajeId[0] + 1;
		}
		pr_default.close(0);
	}

	public override void initialize( )
	{
		AV9MailMensajeId = 1;
		P00732_A11MailMensajeId = new long[1];
		pr_default = new DataStoreProvider(context, new prcgetnextmailmensajeid__default(),
			new Object[][] {
				new Object[] {
				P00732_A11MailMensajeId
				}
			}
		);
	}

	private long AV8EmpresaId ;
	private long AV9MailMensajeId ;
	private IDataStoreProvider pr_default ;
	private long[] P00732_A11MailMensajeId ;
}

public class prcgetnextmailmensajeid__default : DataStoreHelperBase
{
	public override Cursor[] getCursors( )
	{
		// Only the first row is used, so the descending order is what makes it the highest id.
		return new Cursor[] {
			/* P00732 */ new ForEachCursor("SELECT MailMensajeId FROM MailMensaje WHERE EmpresaId = $1 ORDER BY MailMensajeId DESC LIMIT 1")
		};
	}

	public override void getResults( int cursor, FieldGetter rslt, Object[] buf )
	{
		((long[]) buf[0])[0] = rslt.getLong(1);
	}
}

}
