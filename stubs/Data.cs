// Stand-in for the data layer of the runtime behind the GeneXus.* namespaces, which no package
// registry serves: only the members that this project calls, run on PostgreSQL through Npgsql.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using GeneXus.Application;
using GeneXus.Configuration;
using GeneXus.Data.NTier.ADO;
using Npgsql;

namespace GeneXus.Data
{
public interface IGxDataStore
{
	SmartCacheProvider SmartCacheProvider { get; }
}

// This stand-in caches no reads, so a table's change leaves nothing stale to drop.
public class SmartCacheProvider
{
	public void SetUpdated( string table )
	{
	}
}

// One database of a context: its connection opens at first use, with a transaction that runs
// until the next commit.
public class GxDataStore : IGxDataStore
{
	public string ConnectionString;
	NpgsqlConnection connection;
	NpgsqlTransaction transaction;
	public SmartCacheProvider SmartCacheProvider { get; } = new SmartCacheProvider();
	internal NpgsqlCommand Command( string sql )
	{
		if ( connection == null )
		{
			connection = new NpgsqlConnection(ConnectionString);
			connection.Open();
		}
		transaction ??= connection.BeginTransaction();
		return new NpgsqlCommand(sql, connection, transaction);
	}
	internal void Commit( )
	{
		transaction?.Commit();
		transaction = null;
	}
	// A closed data store stays closed: what is not committed is rolled back.
	internal void Close( )
	{
		connection?.Dispose();
	}
}

public static class DataStoreUtil
{
	// Data store "Default", from the appSettings key Connection-Default-ConnectionString.
	public static void LoadDataStores( IGxContext context )
	{
		XElement setting = XDocument.Load(Config.ConfigFileName).Descendants("add")
			.First(add => (string)add.Attribute("key") == "Connection-Default-ConnectionString");
		((GxContext)context).DataStores["Default"] = new GxDataStore { ConnectionString = (string)setting.Attribute("value") };
	}
}
}

namespace GeneXus.Data.NTier
{
public interface IDataStoreProvider
{
	void execute( int cursor );
	void execute( int cursor, Object[] parms );
	int getStatus( int cursor );
	void readNext( int cursor );
	void close( int cursor );
}

// A statement of a cursor class: a for-each cursor reads rows, an update cursor writes them.
public abstract class Cursor
{
	public readonly string Sql;
	protected Cursor( string sql )
	{
		Sql = sql;
	}
}

public class ForEachCursor : Cursor
{
	public ForEachCursor( string sql ) : base(sql)
	{
	}
}

public class UpdateCursor : Cursor
{
	public UpdateCursor( string sql ) : base(sql)
	{
	}
}

// Base of a program's cursor class: its statements, how a row fills the buffers and how the
// values are bound.
public abstract class DataStoreHelperBase
{
	public abstract Cursor[] getCursors( );
	public virtual void getResults( int cursor, FieldGetter rslt, Object[] buf )
	{
	}
	// Binds the values in order as $1, $2, ...; a cursor whose values begin with a null flag
	// binds them itself.
	public virtual void setParameters( int cursor, FieldSetter stmt, Object[] parms )
	{
		for ( int i = 0; i < parms.Length; i++ )
			stmt.setValue(i + 1, parms[i]);
	}
}

// Runs a cursor class's statements on the context's data store "Default", in its transaction.
public class DataStoreProvider : IDataStoreProvider
{
	const int EndOfData = 101;
	readonly IGxContext context;
	readonly DataStoreHelperBase helper;
	readonly Cursor[] cursors;
	readonly Object[][] buffers;
	readonly List<Object[]>[] rows;
	readonly int[] positions;
	public DataStoreProvider( IGxContext context, DataStoreHelperBase helper, Object[][] buffers )
	{
		this.context = context;
		this.helper = helper;
		this.buffers = buffers;
		cursors = helper.getCursors();
		rows = new List<Object[]>[cursors.Length];
		positions = new int[cursors.Length];
	}
	public void execute( int cursor )
	{
		execute(cursor, new Object[0]);
	}
	// A for-each cursor reads its whole result here, so that the cursors nested in its loop run
	// on the same connection, and hands its first row into the buffers.
	public void execute( int cursor, Object[] parms )
	{
		using NpgsqlCommand command = ((GxDataStore)context.GetDataStore("Default")).Command(cursors[cursor].Sql);
		helper.setParameters(cursor, new FieldSetter(command), parms);
		if ( cursors[cursor] is UpdateCursor )
		{
			command.ExecuteNonQuery();
			return;
		}
		rows[cursor] = new List<Object[]>();
		using ( NpgsqlDataReader reader = command.ExecuteReader() )
			while ( reader.Read() )
			{
				Object[] row = new Object[reader.FieldCount];
				reader.GetValues(row);
				rows[cursor].Add(row);
			}
		positions[cursor] = -1;
		readNext(cursor);
	}
	public int getStatus( int cursor )
	{
		return rows[cursor] != null && positions[cursor] >= rows[cursor].Count ? EndOfData : 0;
	}
	public void readNext( int cursor )
	{
		positions[cursor]++;
		if ( positions[cursor] < rows[cursor].Count )
			helper.getResults(cursor, new FieldGetter(rows[cursor][positions[cursor]]), buffers[cursor]);
	}
	public void close( int cursor )
	{
		rows[cursor] = null;
	}
}
}

namespace GeneXus.Data.NTier.ADO
{
// A row that a for-each cursor read; columns count from 1, NULL reads as the empty value and a
// date as a DateTime.
public class FieldGetter
{
	readonly Object[] row;
	public FieldGetter( Object[] row )
	{
		this.row = row;
	}
	public bool wasNull( int column )
	{
		return row[column - 1] is DBNull;
	}
	public long getLong( int column )
	{
		return wasNull(column) ? 0 : Convert.ToInt64(row[column - 1]);
	}
	public string getString( int column )
	{
		return wasNull(column) ? "" : (string)row[column - 1];
	}
	public DateTime getDateTime( int column )
	{
		if ( row[column - 1] is DateOnly date )
			return date.ToDateTime(TimeOnly.MinValue);
		return wasNull(column) ? DateTime.MinValue : (DateTime)row[column - 1];
	}
}

// The parameters $1, $2, ... of a statement; null and the empty date go in as NULL.
public class FieldSetter
{
	readonly NpgsqlCommand command;
	public FieldSetter( NpgsqlCommand command )
	{
		this.command = command;
	}
	public void setValue( int parameter, Object value )
	{
		while ( command.Parameters.Count < parameter )
			command.Parameters.Add(new NpgsqlParameter());
		command.Parameters[parameter - 1].Value = value == null || value.Equals(DateTime.MinValue) ? DBNull.Value : value;
	}
	public void setNull( int parameter )
	{
		setValue(parameter, null);
	}
}
}
