/*
 * Looks up one company parameter. execute stores the company id and the code, initialize resets
 * the result to "" and builds the data provider, and executePrivate runs the single SELECT and
 * copies the first row's value out of the shared buffer. The read runs in the context's open
 * transaction and closes no connection.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
namespace GeneXus.Programs {
/// <summary>
/// Gives the EmpresaParametroValor of the company's EmpresaParametro row with the given code, and
/// "" when there is none.
/// </summary>
public class prcgetempresaparm : GXProcedure {
	public prcgetempresaparm( IGxContext context )
	{
		this.context = context;
		IsMain = false;
	}

	public void execute( long aP0_EmpresaId ,
	                     string aP1_ParametroCodigo ,
	                     out string aP2_EmpresaParametroValor )
	{
		this.AV8EmpresaId = aP0_EmpresaId;
		this.AV9ParametroCodigo = aP1_ParametroCodigo;
		// initialize must come first: it creates pr_default and clears the result, so a reused
		// instance does not return the previous call's value.
		initialize();
		executePrivate();
		aP2_EmpresaParametroValor = this.AV10EmpresaParametroValor;
	}

	void executePrivate( )
	{
		/* Using cursor P00722 */
		pr_default.execute(0, new Object[] {AV8EmpresaId, AV9ParametroCodigo});
		// 101 is the provider's end-of-data status. With no matching row the result keeps the ""
		// set by initialize, and a NULL value also reads as "".
		if ( pr_default.getStatus(0) != 101 )
		{
			AV10EmpresaParametroValor = P00722_A10EmpresaParametroValor[0];
		}
		pr_default.close(0);
	}

	public override void initialize( )
	{
		AV10EmpresaParametroValor = "";
		P00722_A10EmpresaParametroValor = new string[] {""} ;
		pr_default = new DataStoreProvider(context, new prcgetempresaparm__default(),
			new Object[][] {
				new Object[] {
				P00722_A10EmpresaParametroValor
				}
			}
		);
	}

	private long AV8EmpresaId ;
	private string AV9ParametroCodigo ;
	private string AV10EmpresaParametroValor ;
	private IDataStoreProvider pr_default ;
	private string[] P00722_A10EmpresaParametroValor ;
}

public class prcgetempresaparm__default : DataStoreHelperBase
{
	public override Cursor[] getCursors( )
	{
		return new Cursor[] {
			/* P00722 */ new ForEachCursor("SELECT EmpresaParametroValor FROM EmpresaParametro WHERE EmpresaId = $1 AND ParametroCodigo = $2")
		};
	}

	public override void getResults( int cursor, FieldGetter rslt, Object[] buf )
	{
		((string[]) buf[0])[0] = rslt.getString(1);
	}
}

}
