// Stands in for SQL Server's side of TDS 7.4 (MS-TDS), just what System.Data.SqlClient needs to log in and call
// stored procedures: PRELOGIN (no encryption), LOGIN7, SQL_BATCH (empty DONE), RPC, ATTENTION.
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace RenvoBex.Stubs.SqlServer
{
    internal delegate List<Tds.ResultSet> Runner(string proc, Dictionary<string, object> args, out int changed);

    internal sealed class Tds
    {
        internal sealed class ResultSet
        {
            public string[] Names, Types; // Types: SQLite declared type, or the storage class of the first row's value
            public List<object[]> Rows = new List<object[]>();
        }

        internal sealed class SqlError : Exception
        {
            public readonly int Number;
            public SqlError(int number, string message) : base(message) { Number = number; }
        }

        const int PacketSize = 4096;
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
        static readonly DateTime Epoch = new DateTime(1900, 1, 1);
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        readonly Stream s;
        readonly Runner run;
        public Tds(Stream stream, Runner runner) { s = stream; run = runner; }

        public void Serve()
        {
            var h = new byte[8];
            while (true)
            {
                var msg = new MemoryStream();
                do
                {
                    try { s.ReadExactly(h); } catch (EndOfStreamException) { return; }
                    var body = new byte[(h[2] << 8 | h[3]) - 8];
                    s.ReadExactly(body);
                    msg.Write(body);
                } while ((h[1] & 1) == 0);
                var w = new W();
                switch (h[0])
                {
                    case 0x12: PreLogin(w); break;
                    // LOGIN7 is never parsed, so any user name, password and database are
                    // accepted, unlike SQL Server.
                    case 0x10: Login(w); break;
                    case 0x03: Rpc(w, msg.ToArray()); break;
                    case 0x06: w.Done(0xFD, 0x20, 0, 0); break; // attention acknowledged
                    // The batch text is discarded unread and only an empty DONE goes back, whereas
                    // SQL Server would execute it.
                    default: w.Done(0xFD, 0, 0, 0); break;       // SQL_BATCH and anything else: nothing to say
                }
                Send(w.ToArray());
            }
        }

        void Send(byte[] d)
        {
            byte id = 1;
            for (int o = 0; ; id++)
            {
                int n = Math.Min(PacketSize - 8, d.Length - o);
                bool last = o + n == d.Length;
                var p = new byte[n + 8];
                p[0] = 4; p[1] = (byte)(last ? 1 : 0); p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8); p[5] = 51; p[6] = id;
                Buffer.BlockCopy(d, o, p, 8, n);
                s.Write(p);
                o += n;
                if (last) break;
            }
            s.Flush();
        }

        static void PreLogin(W w)
        {
            // options VERSION, ENCRYPTION (NOT_SUP), INSTOPT (ok), THREADID (empty), MARS (off); offsets after the 26-byte table
            (byte opt, byte[] data)[] o = { (0, new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (3, new byte[0]), (4, new byte[] { 0 }) };
            int off = o.Length * 5 + 1;
            foreach (var (opt, data) in o) { w.Write(opt); w.BE(off); w.BE(data.Length); off += data.Length; }
            w.Write((byte)0xFF);
            foreach (var (_, data) in o) w.Write(data);
        }

        static void Login(W w)
        {
            w.Env(1, B("SIDNEA"), B("master"));
            w.Env(7, new byte[] { 5 }.Concat(Collation).ToArray(), new byte[] { 0 });
            const string name = "Microsoft SQL Server";
            w.Write((byte)0xAD); w.Write((ushort)(10 + name.Length * 2));
            w.Write((byte)1); w.Write(new byte[] { 0x74, 0, 0, 4 }); w.BVar(name); w.Write(new byte[] { 15, 0, 0x07, 0xD0 });
            // The packet size is reported as 4096 whatever the client asked for in LOGIN7.
            w.Env(4, B(PacketSize.ToString()), B(PacketSize.ToString()));
            w.Done(0xFD, 0, 0, 0);
        }

        static byte[] B(string v) => new[] { (byte)v.Length }.Concat(Encoding.Unicode.GetBytes(v)).ToArray();

        void Rpc(W w, byte[] msg)
        {
            var r = new BinaryReader(new MemoryStream(msg));
            r.BaseStream.Position = r.ReadInt32(); // ALL_HEADERS
            while (r.BaseStream.Position < msg.Length)
            {
                string proc = "?";
                try
                {
                    int n = r.ReadUInt16();
                    proc = n == 0xFFFF ? "#" + r.ReadUInt16() : Encoding.Unicode.GetString(r.ReadBytes(n * 2));
                    r.ReadUInt16(); // option flags
                    var args = new Dictionary<string, object>();
                    while (r.BaseStream.Position < msg.Length)
                    {
                        byte len = r.ReadByte();
                        if (len == 0xFF || len == 0x80 || len == 0xFE) break; // next RPC of the batch
                        string name = Encoding.Unicode.GetString(r.ReadBytes(len * 2));
                        r.ReadByte(); // status: by-ref / default value
                        args[name] = Value(r);
                    }
                    var sets = run(proc, args, out int changed);
                    foreach (var set in sets) Rows(w, set);
                    if (sets.Count == 0 && changed >= 0) w.Done(0xFF, 0x11, 0xC3, changed);
                }
                catch (Exception e)
                {
                    var m = new W();
                    m.Write(e is SqlError se ? se.Number : 50000); m.Write((byte)1); m.Write((byte)16);
                    m.Write((ushort)e.Message.Length); m.Write(Encoding.Unicode.GetBytes(e.Message));
                    m.BVar("SIDNEA"); m.BVar(proc.Length > 128 ? proc.Substring(0, 128) : proc); m.Write(1);
                    var body = m.ToArray();
                    w.Write((byte)0xAA); w.Write((ushort)body.Length); w.Write(body);
                    w.Done(0xFE, 0x02, 0xE0, 0);
                    return;
                }
                // The return status is always 0 and no output parameters are sent back, because
                // the by-ref status of each parameter is skipped; SQL Server returns the
                // procedure's RETURN value and its output parameters.
                w.Write((byte)0x79); w.Write(0); // RETURNSTATUS 0
                w.Done(0xFE, r.BaseStream.Position < msg.Length ? 1 : 0, 0xE0, 0);
            }
        }

        // one parameter value: TYPE_INFO then the data, for the types SqlClient sends
        static object Value(BinaryReader r)
        {
            byte t = r.ReadByte();
            switch (t)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6F: // INTN, BITN, FLTN, DATETIMN
                    {
                        r.ReadByte();
                        int n = r.ReadByte();
                        if (n == 0) return null;
                        var b = r.ReadBytes(n);
                        if (t == 0x68) return b[0] != 0;
                        if (t == 0x6D) return n == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b);
                        if (t == 0x6F) return n == 4
                            ? Epoch.AddDays(BitConverter.ToUInt16(b)).AddMinutes(BitConverter.ToUInt16(b, 2))
                            : Epoch.AddDays(BitConverter.ToInt32(b)).AddTicks((long)Math.Round(BitConverter.ToUInt32(b, 4) * (100000 / 3.0)));
                        return n switch { 1 => b[0], 2 => BitConverter.ToInt16(b), 4 => BitConverter.ToInt32(b), _ => (object)BitConverter.ToInt64(b) };
                    }
                case 0x6A: case 0x6C: // DECIMALN, NUMERICN
                    {
                        r.ReadByte();
                        byte prec = r.ReadByte(), scale = r.ReadByte();
                        int n = r.ReadByte();
                        if (n == 0) return null;
                        bool positive = r.ReadByte() == 1;
                        var b = new byte[16];
                        r.ReadBytes(n - 1).CopyTo(b, 0);
                        var data = new int[4];
                        Buffer.BlockCopy(b, 0, data, 0, 16);
                        return new SqlDecimal(prec, scale, positive, data).Value;
                    }
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD: // (N)VARCHAR, (N)CHAR, VARBINARY, BINARY
                    {
                        int max = r.ReadUInt16();
                        if (t != 0xA5 && t != 0xAD) r.ReadBytes(5);
                        byte[] v;
                        if (max == 0xFFFF) v = Plp(r);
                        else { int n = r.ReadUInt16(); v = n == 0xFFFF ? null : r.ReadBytes(n); }
                        return Text(t, v);
                    }
                case 0x22: case 0x23: case 0x63: // IMAGE, TEXT, NTEXT
                    {
                        r.ReadInt32();
                        if (t != 0x22) r.ReadBytes(5);
                        int n = r.ReadInt32();
                        return Text(t, n == -1 ? null : r.ReadBytes(n));
                    }
                // Other parameter types, such as uniqueidentifier, money, date, datetime2 and
                // table-valued parameters, are refused with error 8016, though SQL Server accepts
                // them.
                default: throw new SqlError(8016, $"Unsupported parameter type 0x{t:X2}.");
            }
        }

        static object Text(byte t, byte[] v) => v == null ? null
            : t is 0xE7 or 0xEF or 0x63 ? Encoding.Unicode.GetString(v)
            : t is 0xA7 or 0xAF or 0x23 ? Encoding.Latin1.GetString(v) : v;

        static byte[] Plp(BinaryReader r)
        {
            if (r.ReadUInt64() == ulong.MaxValue) return null;
            var m = new MemoryStream();
            for (int n; (n = r.ReadInt32()) > 0;) m.Write(r.ReadBytes(n));
            return m.ToArray();
        }

        // COLMETADATA, ROWs and DONEINPROC for one result set; column types from the declared types, else the values
        static void Rows(W w, ResultSet set)
        {
            int cols = set.Names.Length;
            var kinds = new char[cols];
            var scale = new byte[cols];
            var big = new bool[cols];
            var vals = new object[set.Rows.Count, cols];
            for (int c = 0; c < cols; c++)
            {
                var raw = set.Rows.Select(x => x[c] is DBNull ? null : x[c]).ToArray();
                var first = raw.FirstOrDefault(v => v != null);
                string d = (set.Types[c] ?? "").ToUpperInvariant();
                if (d is "INTEGER" or "REAL" or "TEXT" or "BLOB") d = ""; // SQLite's storage class, not a declared type
                char k = Has(d, "BIT", "BOOL") ? 'b' : Has(d, "DATE", "TIME") ? 't' : Has(d, "DEC", "NUM", "REAL", "FLOA", "DOUB", "MONEY") ? 'd'
                    : Has(d, "INT") ? 'i' : Has(d, "CHAR", "TEXT", "CLOB") ? 's' : Has(d, "BLOB", "BIN", "IMAGE") ? 'x' : '?';
                foreach (var kind in new[] { k, first switch { long => 'i', double => 'd', byte[] => 'x', string => 't', _ => 's' }, 's' }.Where(x => x != '?'))
                    try
                    {
                        for (int i = 0; i < raw.Length; i++) vals[i, c] = raw[i] == null ? null : Convert(kind, raw[i]);
                        kinds[c] = kind;
                        break;
                    }
                    catch (Exception) { }
                for (int i = 0; i < raw.Length; i++)
                    switch (vals[i, c])
                    {
                        case long l: big[c] |= l < int.MinValue || l > int.MaxValue; break;
                        case decimal m: scale[c] = Math.Max(scale[c], (byte)((decimal.GetBits(m)[3] >> 16) & 0xFF)); break;
                        case string str: big[c] |= str.Length > 4000; break;
                        case byte[] bin: big[c] |= bin.Length > 8000; break;
                    }
            }
            // Column metadata comes from SQLite's declared types or from the values, so result
            // types can differ from the procedure's on SQL Server: dates always come back as
            // datetime, integers as int or bigint, numbers as decimal(38, s), text as
            // nvarchar(8000) or nvarchar(max) and bytes as varbinary.
            w.Write((byte)0x81); w.Write((ushort)cols);
            for (int c = 0; c < cols; c++)
            {
                w.Write(0); w.Write((ushort)1); // user type; flags: nullable
                switch (kinds[c])
                {
                    case 'i': w.Write(new byte[] { 0x26, (byte)(big[c] ? 8 : 4) }); break;
                    case 'b': w.Write(new byte[] { 0x68, 1 }); break;
                    case 't': w.Write(new byte[] { 0x6F, 8 }); break;
                    case 'd': w.Write(new byte[] { 0x6A, 17, 38, scale[c] }); break;
                    case 's': w.Write((byte)0xE7); w.Write((ushort)(big[c] ? 0xFFFF : 8000)); w.Write(Collation); break;
                    default: w.Write((byte)0xA5); w.Write((ushort)(big[c] ? 0xFFFF : 8000)); break;
                }
                w.BVar(set.Names[c]);
            }
            for (int i = 0; i < set.Rows.Count; i++)
            {
                w.Write((byte)0xD1);
                for (int c = 0; c < cols; c++)
                {
                    var v = vals[i, c];
                    if (v == null && kinds[c] is 'i' or 'b' or 't' or 'd') { w.Write((byte)0); continue; }
                    switch (kinds[c])
                    {
                        case 'i': if (big[c]) { w.Write((byte)8); w.Write((long)v); } else { w.Write((byte)4); w.Write((int)(long)v); } break;
                        case 'b': w.Write((byte)1); w.Write((bool)v); break;
                        case 't':
                            var dt = (DateTime)v;
                            w.Write((byte)8); w.Write((dt.Date - Epoch).Days);
                            w.Write((uint)Math.Min(25919999, Math.Round(dt.TimeOfDay.Ticks * 3 / 100000.0)));
                            break;
                        case 'd':
                            var sd = SqlDecimal.ConvertToPrecScale(new SqlDecimal((decimal)v), 38, scale[c]);
                            w.Write((byte)17); w.Write(sd.IsPositive); foreach (int x in sd.Data) w.Write(x);
                            break;
                        default:
                            var b = v as byte[] ?? (v == null ? null : Encoding.Unicode.GetBytes((string)v));
                            if (!big[c]) { w.Write((ushort)(b?.Length ?? 0xFFFF)); if (b != null) w.Write(b); }
                            else if (b == null) w.Write(ulong.MaxValue);
                            else { w.Write((ulong)b.Length); if (b.Length > 0) { w.Write(b.Length); w.Write(b); } w.Write(0); }
                            break;
                    }
                }
            }
            w.Done(0xFF, 0x11, 0xC1, set.Rows.Count); // DONEINPROC: more, count
        }

        static bool Has(string d, params string[] keys) => keys.Any(d.Contains);

        static object Convert(char kind, object v) => kind switch
        {
            'i' => System.Convert.ToInt64(v, Inv),
            'b' => System.Convert.ToInt64(v, Inv) != 0,
            'd' => System.Convert.ToDecimal(v, Inv),
            't' => DateTime.ParseExact((string)v, new[] { "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm", "yyyy-MM-dd" }, Inv, 0),
            'x' => (byte[])v,
            's' => v is byte[] ? throw new FormatException() : System.Convert.ToString(v, Inv),
            _ => throw new FormatException(),
        };

        sealed class W : BinaryWriter
        {
            public W() : base(new MemoryStream()) { }
            public byte[] ToArray() => ((MemoryStream)OutStream).ToArray();
            public void BE(int v) { Write((byte)(v >> 8)); Write((byte)v); }
            public void BVar(string v) { Write((byte)v.Length); Write(Encoding.Unicode.GetBytes(v)); }
            public void Env(byte type, byte[] now, byte[] before)
            {
                Write((byte)0xE3); Write((ushort)(1 + now.Length + before.Length)); Write(type); Write(now); Write(before);
            }
            public void Done(byte token, int status, int cmd, long count)
            {
                Write(token); Write((ushort)status); Write((ushort)cmd); Write(count);
            }
        }
    }
}
