/*
 * Reads a global parameter that is not tied to a company. execute stores the code, initialize
 * clears the result and binds the one-element buffer, and executePrivate copies the first matching
 * row's value out of that buffer.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
namespace GeneXus.Programs {
/// <summary>
/// Gives the ParametroValor of the Parametro row with the given code, and "" when there is none.
/// </summary>
public class prcgetparm : GXProcedure {
	public prcgetparm( IGxContext context )
	{
		this.context = context;
		IsMain = false;
	}

	public void execute( string aP0_ParametroCodigo ,
	                     out string aP1_ParametroValor )
	{
		this.AV8ParametroCodigo = aP0_ParametroCodigo;
		initialize();
		executePrivate();
		aP1_ParametroValor = this.AV9ParametroValor;
	}

	void executePrivate( )
	{
		/* Using cursor P00712 */
		pr_default.execute(0, new Object[] {AV8ParametroCodigo});
		// On end of data (101) the value stays "", so a missing code and an empty or NULL value
		// look the same to the caller.
		if ( pr_default.getStatus(0) != 101 )
		{
			AV9ParametroValor = P00712_A9ParametroValor[0];
		}
		pr_default.close(0);
	}

	public override void initialize( )
	{
		AV9ParametroValor = "";
		// The provider's getResults writes each fetched row into this array, which is why
		// executePrivate reads element 0.
		P00712_A9ParametroValor = new string[] {""} ;
		pr_default = new DataStoreProvider(context, new prcgetparm__default(),
			new Object[][] {
				new Object[] {
				P00712_A9ParametroValor
				}
			}
		);
	}

	private string AV8ParametroCodigo ;
	private string AV9ParametroValor ;
	private IDataStoreProvider pr_default ;
	private string[] P00712_A9ParametroValor ;
}

public class prcgetparm__default : DataStoreHelperBase
{
	public override Cursor[] getCursors( )
	{
		return new Cursor[] {
			/* P00712 */ new ForEachCursor("SELECT ParametroValor FROM Parametro WHERE ParametroCodigo = $1")
		};
	}

	public override void getResults( int cursor, FieldGetter rslt, Object[] buf )
	{
		((string[]) buf[0])[0] = rslt.getString(1);
	}
}

}
