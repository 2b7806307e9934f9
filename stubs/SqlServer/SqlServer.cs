// A stand-in for SQL Server, not SQL Server: it answers System.Data.SqlClient with the part of TDS that the
// project's commands need and runs each command on SQLite, in one in-memory database shared by all connections.
// Start: SqlServer [port, 1433 by default] [.sql files run at start]
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

public static class SqlServer
{
    static readonly SqliteConnection Db = new("Data Source=:memory:");
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

    static void Main(string[] args)
    {
        int port = Start(args.Length > 0 ? int.Parse(args[0]) : 1433, args.Skip(1).ToArray());
        Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
        Thread.Sleep(Timeout.Infinite);
    }

    // Runs the .sql files, then listens on 127.0.0.1 (port 0 takes a free one) and returns the port.
    public static int Start(int port, params string[] sqlFiles)
    {
        Db.Open();
        foreach (string file in sqlFiles) Run(new BinaryWriter(new MemoryStream()), File.ReadAllText(file), new());
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        new Thread(() => { while (true) { var client = listener.AcceptTcpClient(); new Thread(() => Serve(client)) { IsBackground = true }.Start(); } }) { IsBackground = true }.Start();
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    static void Serve(TcpClient client)
    {
        using var stream = client.GetStream();
        var header = new byte[8];
        try
        {
            while (true)
            {
                var message = new MemoryStream();
                do
                {
                    stream.ReadExactly(header);
                    var data = new byte[(header[2] << 8 | header[3]) - 8];
                    stream.ReadExactly(data);
                    message.Write(data);
                } while ((header[1] & 1) == 0);
                var m = message.ToArray();
                var o = new BinaryWriter(new MemoryStream());
                if (header[0] == 0x12) o.Write(new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 15, 0, 0, 0, 0, 0, 2 }); // PRELOGIN: VERSION, ENCRYPTION not supported
                if (header[0] == 0x10) // LOGIN7: collation, LOGINACK (TDS 7.4), DONE
                {
                    // Any LOGIN7 is acknowledged without reading the user name or password,
                    // whereas SQL Server rejects a login with wrong credentials.
                    o.Write(new byte[] { 0xE3, 8, 0, 7, 5 }); o.Write(Collation);
                    o.Write(new byte[] { 0, 0xAD, 16, 0, 1, 0x74, 0, 0, 4, 3 }); o.Write(Encoding.Unicode.GetBytes("SQL")); o.Write(1);
                    Done(o, 0, 0);
                }
                if (header[0] == 0x01) Execute(o, Encoding.Unicode.GetString(m, BitConverter.ToInt32(m), m.Length - BitConverter.ToInt32(m)), new());
                if (header[0] == 0x03) Rpc(o, m, BitConverter.ToInt32(m) + 6);
                var bytes = ((MemoryStream)o.BaseStream).ToArray();
                for (int i = 0; i == 0 || i < bytes.Length; i += 4088)
                {
                    int n = Math.Min(4088, bytes.Length - i);
                    stream.Write(new byte[] { 4, (byte)(i + n == bytes.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, 1, 0 });
                    stream.Write(bytes, i, n);
                }
            }
        }
        catch (IOException) { }
    }

    // sp_executesql's parameters: the statement and the declarations, unnamed, then each named value.
    static void Rpc(BinaryWriter o, byte[] m, int p)
    {
        var values = new Dictionary<string, object>();
        string statement = null;
        while (p < m.Length)
        {
            string name = Encoding.Unicode.GetString(m, p + 1, m[p] * 2);
            p += 2 + m[p] * 2;
            object value = DBNull.Value;
            if (m[p++] == 0x26) // INTN
            {
                if (m[p + 1] == 4) value = BitConverter.ToInt32(m, p + 2);
                p += 2 + m[p + 1];
            }
            else if (BitConverter.ToUInt16(m, p) == 0xFFFF) // NVARCHAR(max): total length, then PLP chunks
            {
                p += 15;
                if (BitConverter.ToInt64(m, p - 8) != -1)
                {
                    var text = new MemoryStream();
                    for (int n; (n = BitConverter.ToInt32(m, p)) > 0; p += 4 + n) text.Write(m, p + 4, n);
                    value = Encoding.Unicode.GetString(text.ToArray());
                    p += 4;
                }
            }
            else // NVARCHAR
            {
                int length = BitConverter.ToUInt16(m, p + 7);
                if (length != 0xFFFF) value = Encoding.Unicode.GetString(m, p + 9, length);
                p += 9 + length % 0xFFFF;
            }
            if (name != "") values[name] = value; else statement ??= (string)value;
        }
        Execute(o, statement, values);
    }

    static void Execute(BinaryWriter o, string sql, Dictionary<string, object> values)
    {
        try
        {
            // Commands from every connection run one at a time under this lock on the single
            // shared database, while SQL Server runs sessions concurrently.
            lock (Db) Run(o, sql, values);
        }
        catch (Exception e)
        {
            o.BaseStream.SetLength(0);
            // Any failure, from SQLite or from the SQL rewriting, replaces the pending output with
            // one error carrying the exception's message, not SQL Server's own error numbers and
            // texts.
            byte[] text = Encoding.Unicode.GetBytes(e.Message);
            o.Write((byte)0xAA); o.Write((ushort)(14 + text.Length)); o.Write(50000); o.Write(new byte[] { 1, 16 });
            o.Write((ushort)e.Message.Length); o.Write(text); o.Write((ushort)0); o.Write(1);
            Done(o, 2, 0);
        }
    }

    static void Run(BinaryWriter o, string sql, Dictionary<string, object> values)
    {
        const RegexOptions options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        // SCOPE_IDENTITY() becomes SQLite's last_insert_rowid(), an integer that is then sent as
        // INT. SQL Server's SCOPE_IDENTITY() returns a decimal limited to the current scope.
        sql = Regex.Replace(sql, @"@@IDENTITY|SCOPE_IDENTITY\(\)", "last_insert_rowid()", options);
        sql = Regex.Replace(sql, @"int identity\(1, ?1\)", "integer", options);
        sql = Regex.Replace(sql, @"^\s*select\s+top\s+(\d+)\s+(.*)$", "select $2 limit $1", options);
        using var command = new SqliteCommand(sql, Db);
        foreach (var value in values) command.Parameters.AddWithValue(value.Key, value.Value);
        using var reader = command.ExecuteReader();
        for (; reader.FieldCount > 0; reader.NextResult())
        {
            var rows = new List<object[]>();
            while (reader.Read()) rows.Add(Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue).ToArray());
            o.Write((byte)0x81); o.Write((ushort)reader.FieldCount); // COLMETADATA: INT where every value is an integer, else NVARCHAR
            var isInt = new bool[reader.FieldCount];
            for (int i = 0; i < isInt.Length; i++)
            {
                isInt[i] = rows.All(row => row[i] is long || row[i] is DBNull);
                o.Write(0); o.Write((ushort)1);
                if (isInt[i]) o.Write(new byte[] { 0x26, 4 }); else { o.Write((byte)0xE7); o.Write((ushort)8000); o.Write(Collation); }
                o.Write((byte)reader.GetName(i).Length); o.Write(Encoding.Unicode.GetBytes(reader.GetName(i)));
            }
            foreach (var row in rows)
            {
                o.Write((byte)0xD1);
                for (int i = 0; i < row.Length; i++)
                {
                    if (isInt[i]) { o.Write((byte)(row[i] is long ? 4 : 0)); if (row[i] is long n) o.Write((int)n); }
                    else if (row[i] is DBNull) o.Write((ushort)0xFFFF);
                    else { byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(row[i])); o.Write((ushort)text.Length); o.Write(text); }
                }
            }
            Done(o, 1, rows.Count);
        }
        Done(o, 0x10, Math.Max(reader.RecordsAffected, 0));
    }

    static void Done(BinaryWriter o, ushort status, long count)
    {
        o.Write((byte)0xFD); o.Write(status); o.Write((ushort)0); o.Write(count);
    }
}
