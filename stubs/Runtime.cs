// Stand-in for the runtime behind the GeneXus.* namespaces, which no package registry serves:
// only the members that this project calls, written from its callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using GeneXus.Application;
using GeneXus.Data;

namespace GeneXus.Configuration
{
public static class Config
{
	// The settings file that DataStoreUtil.LoadDataStores reads; "\config:FILE" names another.
	public static string ConfigFileName = "client.exe.config";
}
}

namespace GeneXus.Application
{
public interface IGxContext
{
	int Gx_err { get; set; }
	IGxDataStore GetDataStore( string name );
	void CommitDataStores( string programName );
	void CloseConnections( );
	void SetDefaultTheme( string theme );
	void SetSubmitInitialConfig( IGxContext submitter );
}

public class GxContext : IGxContext
{
	internal readonly Dictionary<string, GxDataStore> DataStores = new Dictionary<string, GxDataStore>();
	public int Gx_err { get; set; }
	public IGxDataStore GetDataStore( string name )
	{
		return DataStores[name];
	}
	// Commits the open transaction of every data store of the context, whichever program asks.
	public void CommitDataStores( string programName )
	{
		foreach ( GxDataStore dataStore in DataStores.Values )
			dataStore.Commit();
	}
	public void CloseConnections( )
	{
		foreach ( GxDataStore dataStore in DataStores.Values )
			dataStore.Close();
	}
	// A batch program shows nothing, so there is no theme to apply.
	public void SetDefaultTheme( string theme )
	{
	}
	// The submitted run opens its own connections, to the databases that the submitter uses.
	public void SetSubmitInitialConfig( IGxContext submitter )
	{
		foreach ( KeyValuePair<string, GxDataStore> entry in DataStores )
			entry.Value.ConnectionString = ((GxDataStore)submitter.GetDataStore(entry.Key)).ConnectionString;
	}
}
}

namespace GeneXus.Procedure
{
public abstract class GXProcedure
{
	protected IGxContext context;
	// True when the procedure owns its context and closes its connections at the end.
	protected bool IsMain;
	public virtual void initialize( )
	{
	}
	// The last step of cleanup; the connections are already closed there, so nothing is left.
	protected void exitApplication( )
	{
	}
}
}

namespace GeneXus.Utils
{
public static class StringUtil
{
	public static string Trim( string text )
	{
		return text.Trim();
	}
	// The number with that many decimals, right-aligned in a field of that width.
	public static string Str( decimal number, int length, int decimals )
	{
		return number.ToString("F" + decimals, CultureInfo.InvariantCulture).PadLeft(length);
	}
	public static int StrCmp( string left, string right )
	{
		return string.CompareOrdinal(left, right);
	}
	public static string NewLine( )
	{
		return Environment.NewLine;
	}
}

public static class NumberUtil
{
	// The number that the text holds, with that decimal point; 0 when it holds none.
	public static decimal Val( string text, string decimalPoint )
	{
		decimal number;
		return decimal.TryParse(text.Replace(decimalPoint, "."), NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : 0;
	}
}

public static class DateTimeUtil
{
	public static DateTime Today( IGxContext context )
	{
		return DateTime.Today;
	}
}

public static class GXUtil
{
	// Appends the source and the exception to error.log in the working directory.
	public static void SaveToEventLog( string source, Exception exception )
	{
		File.AppendAllText("error.log", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + source + ": " + exception + Environment.NewLine);
	}
}

public interface IGxCollection
{
	int Count { get; }
	void Add( Object item, int index );
	void Clear( );
	Object Item( int index );
}

// Positions count from 1; Add with position 0 appends.
public class GxSimpleCollection : IGxCollection
{
	readonly List<Object> items = new List<Object>();
	public int Count
	{
		get { return items.Count; }
	}
	public void Add( Object item, int index )
	{
		items.Insert(index == 0 ? items.Count : index - 1, item);
	}
	public void Clear( )
	{
		items.Clear();
	}
	public Object Item( int index )
	{
		return index > items.Count ? null : items[index - 1];
	}
}

[AttributeUsage(AttributeTargets.Field)]
public class ObjectCollectionAttribute : Attribute
{
	public Type ItemType { get; set; }
}
}
