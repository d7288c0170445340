using System;
using System.IO;
using GeneXus.Application;
using GeneXus.Procedure;
namespace GeneXus.Programs {
/// <summary>
/// Appends one line, the time, the program name and the text, to debug.log in the working
/// directory.
/// </summary>
public class prcdebugfile : GXProcedure {
	public prcdebugfile( IGxContext context )
	{
		this.context = context;
		IsMain = false;
	}

	public void execute( string aP0_Pgmname ,
	                     string aP1_Texto )
	{
		File.AppendAllText("debug.log", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + aP0_Pgmname + " " + aP1_Texto + Environment.NewLine);
	}
}

}
