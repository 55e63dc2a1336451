// Stand-in for SQL Server, which can't be had here. It answers SqlClient over TDS on 127.0.0.1 from
// one in-memory SQLite database attached as dbo, with only what this project's statements need: the
// scripts given at start (GO batches, procedures kept by name and run when called), SQL batches,
// sp_executesql with output parameters, and transaction requests, which it acknowledges while each
// statement commits at once.
// Usage: dotnet run --project stubs/SqlServer -- PORT SCRIPT...
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

class Procedure
{
    public List<string> Parameters = new List<string>();
    public HashSet<string> Outputs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
    public string Body;
}

static class Program
{
    const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
    const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
    static readonly SqliteConnection Db = new SqliteConnection("Data Source=:memory:");
    static readonly Dictionary<string, Procedure> Procedures = new Dictionary<string, Procedure>(StringComparer.OrdinalIgnoreCase);
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    static long transactions;

    static void Main(string[] args)
    {
        Db.Open();
        // serverproperty gives 3 for EngineEdition and null for every other name, whereas SQL
        // Server answers many properties.
        Db.CreateFunction("serverproperty", (string name) => name == "EngineEdition" ? 3 : (int?)null);
        var discard = new BinaryWriter(Stream.Null);
        Execute("ATTACH DATABASE ':memory:' AS dbo", Variables(), discard, Done);
        foreach (var script in args.Skip(1))
        {
            foreach (var batch in Regex.Split(File.ReadAllText(script), @"^\s*GO\s*$", RegexOptions.IgnoreCase | RegexOptions.Multiline))
            {
                RunBatch(batch, Variables(), discard, Done);
            }
        }
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine("Listening on 127.0.0.1:" + args[0]);
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    static Dictionary<string, object> Variables()
    {
        return new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
    }

    static void Serve(TcpClient client)
    {
        using (client)
        {
            var stream = client.GetStream();
            try
            {
                while (true)
                {
                    var header = new byte[8];
                    var message = new MemoryStream();
                    do
                    {
                        stream.ReadExactly(header);
                        var body = new byte[(header[2] << 8 | header[3]) - 8];
                        stream.ReadExactly(body);
                        message.Write(body);
                    }
                    while ((header[1] & 0x01) == 0);
                    message.Position = 0;
                    var reply = new MemoryStream();
                    lock (Db)
                    {
                        Handle(header[0], new BinaryReader(message), new BinaryWriter(reply));
                    }
                    Send(stream, reply.ToArray());
                }
            }
            catch (IOException)
            {
            }
        }
    }

    static void Send(Stream stream, byte[] data)
    {
        int offset = 0;
        byte packet = 1;
        do
        {
            // Replies are cut into packets of at most 4096 bytes, header included, whatever packet
            // size the client asked for; SQL Server uses the size agreed at login.
            int length = Math.Min(4088, data.Length - offset);
            byte status = (byte)(offset + length == data.Length ? 0x01 : 0x00);
            stream.Write(new byte[] { 0x04, status, (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packet++, 0 });
            stream.Write(data, offset, length);
            offset += length;
        }
        while (offset < data.Length);
    }

    static void Handle(byte type, BinaryReader r, BinaryWriter w)
    {
        if (type == 0x12)
        {
            // PRELOGIN: VERSION, ENCRYPTION (not supported), INSTOPT, THREADID (empty), MARS.
            w.Write(new byte[] { 0x00, 0, 26, 0, 6, 0x01, 0, 32, 0, 1, 0x02, 0, 33, 0, 1, 0x03, 0, 34, 0, 0, 0x04, 0, 34, 0, 1, 0xFF });
            w.Write(new byte[] { 11, 0, 0, 0, 0, 0, 0x02, 0, 0 });
            return;
        }
        if (type == 0x10)
        {
            var program = "SQL Server stand-in";
            w.Write((byte)0xAD);
            w.Write((ushort)(10 + program.Length * 2));
            w.Write((byte)1);
            w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            Write(w, program);
            w.Write(new byte[] { 11, 0, 0, 0 });
            // ENVCHANGE: the collation that SqlClient sends with its string parameters.
            w.Write(new byte[] { 0xE3, 8, 0, 7, 5 });
            w.Write(Collation);
            w.Write((byte)0);
            WriteDone(w, Done, 0x00, 0);
            return;
        }
        r.BaseStream.Position = r.ReadInt32();
        if (type == 0x0E)
        {
            // Transaction manager: 5 begins, 7 commits, 8 rolls back.
            var request = r.ReadUInt16();
            w.Write((byte)0xE3);
            w.Write((ushort)11);
            if (request == 5)
            {
                w.Write(new byte[] { 8, 8 });
                w.Write(++transactions);
                w.Write((byte)0);
            }
            else
            {
                w.Write(new byte[] { (byte)(request == 7 ? 9 : 10), 0, 8 });
                w.Write(transactions);
            }
            WriteDone(w, Done, 0x00, 0);
            return;
        }
        var final = type == 0x03 ? DoneProc : Done;
        try
        {
            if (type == 0x01)
            {
                var text = Encoding.Unicode.GetString(r.ReadBytes((int)(r.BaseStream.Length - r.BaseStream.Position)));
                RunBatch(text, Variables(), w, Done);
            }
            else
            {
                Rpc(r, w);
            }
        }
        catch (Exception e)
        {
            w.Write((byte)0xAA);
            w.Write((ushort)(14 + e.Message.Length * 2));
            w.Write(50000);
            w.Write((byte)1);
            w.Write((byte)16);
            w.Write((ushort)e.Message.Length);
            w.Write(Encoding.Unicode.GetBytes(e.Message));
            Write(w, "");
            Write(w, "");
            w.Write(0);
            WriteDone(w, final, 0x02, 0);
            return;
        }
        WriteDone(w, final, 0x00, 0);
    }

    // sp_executesql: @stmt, @params, then the statement's own parameters.
    static void Rpc(BinaryReader r, BinaryWriter w)
    {
        if (r.ReadUInt16() != 0xFFFF || r.ReadUInt16() != 10)
        {
            throw new NotSupportedException("Only sp_executesql is served.");
        }
        r.ReadUInt16();
        var names = new List<string>();
        var outputs = new List<string>();
        var values = new List<object>();
        while (r.BaseStream.Position < r.BaseStream.Length)
        {
            names.Add(Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2)).TrimStart('@'));
            if ((r.ReadByte() & 0x01) != 0)
            {
                outputs.Add(names.Last());
            }
            values.Add(ReadValue(r));
        }
        var variables = Variables();
        for (int i = 2; i < names.Count; i++)
        {
            variables[names[i]] = values[i];
        }
        RunBatch((string)values[0], variables, w, DoneInProc);
        foreach (var name in outputs)
        {
            var value = variables[name];
            var kind = Kind(null, value);
            w.Write((byte)0xAC);
            w.Write((ushort)names.IndexOf(name));
            Write(w, "@" + name);
            w.Write((byte)0x01);
            w.Write(0);
            w.Write((ushort)0x0001);
            WriteType(w, kind, Scale(value));
            WriteValue(w, kind, Scale(value), value);
        }
    }

    static object ReadValue(BinaryReader r)
    {
        var type = r.ReadByte();
        if (type == 0xE7)
        {
            r.ReadBytes(7);
            var size = r.ReadUInt16();
            return size == 0xFFFF ? null : Encoding.Unicode.GetString(r.ReadBytes(size));
        }
        // Only NVARCHAR, INTN and BITN parameters are read; a parameter of any other type, which
        // SQL Server would accept, ends the call with an error.
        if (type != 0x26 && type != 0x68)
        {
            throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not served.");
        }
        r.ReadByte();
        var bytes = r.ReadBytes(r.ReadByte());
        if (bytes.Length == 0)
        {
            return null;
        }
        return type == 0x68 ? bytes[0] != 0 : (object)BitConverter.ToInt32(bytes);
    }

    static void RunBatch(string text, Dictionary<string, object> variables, BinaryWriter w, byte done)
    {
        text = Regex.Replace(text, @"--.*$", "", RegexOptions.Multiline);
        var create = Regex.Match(text, @"^\s*CREATE\s+PROCEDURE\s+(\S+)(.*?)\bAS\s+BEGIN\b(.*)\bEND\W*$", Options);
        if (create.Success)
        {
            var procedure = new Procedure { Body = create.Groups[3].Value };
            foreach (Match parameter in Regex.Matches(create.Groups[2].Value, @"@(\w+)\s+\w+(\([^)]*\))?(\s+OUT(PUT)?\b)?", RegexOptions.IgnoreCase))
            {
                procedure.Parameters.Add(parameter.Groups[1].Value);
                if (parameter.Groups[3].Success)
                {
                    procedure.Outputs.Add(parameter.Groups[1].Value);
                }
            }
            Procedures[Regex.Replace(create.Groups[1].Value, @"^\[?dbo\]?\.|[\[\]]", "")] = procedure;
            return;
        }
        foreach (var statement in Regex.Split(text, @";(?=(?:[^']*'[^']*')*[^']*$)"))
        {
            if (statement.Trim().Length > 0)
            {
                Execute(statement.Trim(), variables, w, done);
            }
        }
    }

    static void Execute(string sql, Dictionary<string, object> variables, BinaryWriter w, byte done)
    {
        var call = Regex.Match(sql, @"^(?:EXEC(?:UTE)?\s+)?(?:\[?dbo\]?\.)?\[?(\w+)\]?(\s.*)?$", Options);
        if (call.Success && Procedures.TryGetValue(call.Groups[1].Value, out var procedure))
        {
            // Arguments map by position; an argument marked out takes the parameter's value back.
            var arguments = call.Groups[2].Value.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            var locals = Variables();
            for (int i = 0; i < arguments.Length; i++)
            {
                var variable = Regex.Match(arguments[i], @"^@(\w+)");
                locals[procedure.Parameters[i]] = variable.Success ? variables.GetValueOrDefault(variable.Groups[1].Value) : Scalar("SELECT " + arguments[i], variables);
            }
            RunBatch(procedure.Body, locals, w, done);
            for (int i = 0; i < arguments.Length; i++)
            {
                var output = Regex.Match(arguments[i], @"^@(\w+)\s+OUT(PUT)?$", RegexOptions.IgnoreCase);
                if (output.Success && procedure.Outputs.Contains(procedure.Parameters[i]))
                {
                    variables[output.Groups[1].Value] = locals[procedure.Parameters[i]];
                }
            }
            return;
        }
        var assignment = Regex.Match(sql, @"^SELECT\s+@(\w+)\s*=(.*)$", Options);
        if (assignment.Success)
        {
            variables[assignment.Groups[1].Value] = Scalar("SELECT " + assignment.Groups[2].Value, variables);
            return;
        }
        // Only OFFSET…FETCH, a leading TOP (n) and INSERT without INTO are rewritten; any other
        // T-SQL reaches SQLite as written, so syntax SQL Server accepts may fail here.
        sql = Regex.Replace(sql, @"OFFSET\s+(\S+)\s+ROWS\s+FETCH\s+NEXT\s+(\S+)\s+ROWS\s+ONLY", "LIMIT $2 OFFSET $1", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"^SELECT\s+TOP\s*\((\S+)\)(.*)$", "SELECT$2 LIMIT $1", Options);
        sql = Regex.Replace(sql, @"^INSERT\s+(?!INTO\b)", "INSERT INTO ", RegexOptions.IgnoreCase);
        using (var command = Command(sql, variables))
        using (var reader = command.ExecuteReader())
        {
            if (reader.FieldCount == 0)
            {
                WriteDone(w, done, (ushort)(reader.RecordsAffected < 0 ? 0x01 : 0x11), Math.Max(reader.RecordsAffected, 0));
                return;
            }
            var rows = new List<object[]>();
            var kinds = new char[reader.FieldCount];
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                rows.Add(row);
                for (int i = 0; i < kinds.Length && rows.Count == 1; i++)
                {
                    // Column types come from SQLite's declared type, or else from the first row's
                    // values, rather than from a table schema as in SQL Server, so later rows are
                    // written with the first row's type.
                    kinds[i] = Kind(reader.GetDataTypeName(i), row[i]);
                }
            }
            w.Write((byte)0x81);
            w.Write((ushort)kinds.Length);
            var scales = new byte[kinds.Length];
            for (int i = 0; i < kinds.Length; i++)
            {
                if (rows.Count == 0)
                {
                    kinds[i] = Kind(reader.GetDataTypeName(i), null);
                }
                // Decimal scale is the largest scale among the values sent and precision is always
                // 38, whereas SQL Server reports the column's declared precision and scale.
                scales[i] = rows.Select(row => Scale(row[i])).DefaultIfEmpty().Max();
                w.Write(0);
                w.Write((ushort)0x0001);
                WriteType(w, kinds[i], scales[i]);
                Write(w, reader.GetName(i));
            }
            foreach (var row in rows)
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < kinds.Length; i++)
                {
                    WriteValue(w, kinds[i], scales[i], row[i]);
                }
            }
            WriteDone(w, done, 0x11, rows.Count);
        }
    }

    static SqliteCommand Command(string sql, Dictionary<string, object> variables)
    {
        var command = Db.CreateCommand();
        command.CommandText = sql;
        foreach (var variable in variables)
        {
            command.Parameters.AddWithValue("@" + variable.Key, variable.Value ?? DBNull.Value);
        }
        return command;
    }

    static object Scalar(string sql, Dictionary<string, object> variables)
    {
        using (var command = Command(sql, variables))
        {
            return command.ExecuteScalar();
        }
    }

    // i: INTN, b: BITN, d: DECIMALN, f: FLTN, s: NVARCHAR; from the declared type, else from the value.
    static char Kind(string type, object value)
    {
        type = (type ?? "").ToUpperInvariant();
        if (type.Length == 0)
        {
            type = value is long || value is int ? "INT" : value is bool ? "BIT" : value is decimal ? "DEC" : value is double ? "REAL" : "";
        }
        if (type.Contains("INT"))
        {
            return 'i';
        }
        if (type.Contains("BIT"))
        {
            return 'b';
        }
        if (type.Contains("DEC") || type.Contains("NUM"))
        {
            return 'd';
        }
        return type.Contains("REAL") || type.Contains("FLOA") ? 'f' : 's';
    }

    static byte Scale(object value)
    {
        return value is long || value is double || value is decimal ? (byte)(decimal.GetBits(Convert.ToDecimal(value))[3] >> 16) : (byte)0;
    }

    static void WriteType(BinaryWriter w, char kind, byte scale)
    {
        switch (kind)
        {
            case 'i':
                // Every integer column is sent as a 4-byte int, whereas SQL Server sends bigint
                // columns as 8-byte values.
                w.Write(new byte[] { 0x26, 4 });
                break;
            case 'b':
                w.Write(new byte[] { 0x68, 1 });
                break;
            case 'd':
                w.Write(new byte[] { 0x6A, 17, 38, scale });
                break;
            case 'f':
                w.Write(new byte[] { 0x6D, 8 });
                break;
            default:
                w.Write((byte)0xE7);
                w.Write((ushort)8000);
                // Every text column is described as NVARCHAR of 8000 bytes, whatever its declared
                // length, unlike SQL Server.
                w.Write(Collation);
                break;
        }
    }

    static void WriteValue(BinaryWriter w, char kind, byte scale, object value)
    {
        if (value == null || value is DBNull)
        {
            w.Write(kind == 's' ? new byte[] { 0xFF, 0xFF } : new byte[] { 0 });
            return;
        }
        switch (kind)
        {
            case 'i':
                w.Write((byte)4);
                w.Write(Convert.ToInt32(value));
                break;
            case 'b':
                w.Write((byte)1);
                w.Write(Convert.ToBoolean(value));
                break;
            case 'd':
                var number = Convert.ToDecimal(value);
                var bits = decimal.GetBits(Math.Round(Math.Abs(number) * (decimal)Math.Pow(10, scale)));
                w.Write(new byte[] { 17, (byte)(number < 0 ? 0 : 1) });
                w.Write(bits[0]);
                w.Write(bits[1]);
                w.Write(bits[2]);
                w.Write(0);
                break;
            case 'f':
                w.Write((byte)8);
                w.Write(Convert.ToDouble(value));
                break;
            default:
                var bytes = Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
                w.Write((ushort)bytes.Length);
                w.Write(bytes);
                break;
        }
    }

    static void WriteDone(BinaryWriter w, byte token, ushort status, long count)
    {
        w.Write(token);
        w.Write(status);
        w.Write((ushort)0);
        w.Write(count);
    }

    static void Write(BinaryWriter w, string text)
    {
        w.Write((byte)text.Length);
        w.Write(Encoding.Unicode.GetBytes(text));
    }
}
