// Stand-in for SQL Server (a small TDS server over SQLite), used because no SQL Server can be had here.
// This file: one client connection (pre-login, login, SQL batches, RPC calls, transactions, attention).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;

namespace SqlServer
{
    sealed class Session
    {
        sealed class RpcParam
        {
            public int Ordinal;
            public string Name;
            public bool Output;
            public Column Type;
            public object Value;
        }

        /// <summary>Pre-login answer: VERSION 11.0, ENCRYPTION = ENCRYPT_NOT_SUP, INSTOPT = 0, MARS = 0.</summary>
        static readonly byte[] PreLoginResponse =
        {
            0x00, 0x00, 0x15, 0x00, 0x06,
            0x01, 0x00, 0x1B, 0x00, 0x01,
            0x02, 0x00, 0x1C, 0x00, 0x01,
            0x04, 0x00, 0x1D, 0x00, 0x01,
            0xFF,
            11, 0, 0x0C, 0x38, 0, 0,
            0x02,
            0x00,
            0x00,
        };

        readonly TcpClient client;
        readonly Database database;
        readonly TdsStream tds;
        bool inTransaction;
        long transactionId;

        public Session(TcpClient client, Database database)
        {
            this.client = client;
            this.database = database;
            tds = new TdsStream(client.GetStream());
        }

        public void Run()
        {
            try
            {
                using (client)
                    Loop();
            }
            catch (IOException)
            {
            }
            catch (SocketException)
            {
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
            }
            finally
            {
                EndTransaction("ROLLBACK");
            }
        }

        void Loop()
        {
            byte type;
            byte[] payload;
            while (tds.Read(out type, out payload))
            {
                if (type == 18)
                {
                    // Every pre-login gets this same fixed reply whatever the client sent, so
                    // encryption is never negotiated, unlike SQL Server.
                    tds.Write(4, PreLoginResponse);
                    continue;
                }
                var w = new TdsWriter();
                int packetSize = tds.PacketSize;
                switch (type)
                {
                    case 16:
                        packetSize = Login(payload, w);
                        break;
                    case 1:
                        Batch(payload, w);
                        break;
                    case 3:
                        Rpc(payload, w);
                        break;
                    case 14:
                        TransactionRequest(payload, w);
                        break;
                    case 6:
                        w.Done(TdsWriter.DoneToken, TdsWriter.DoneAttention, 0, 0);
                        break;
                    default:
                        w.Error(50000, "TDS packet type " + type + " is not supported by this server.");
                        w.Done(TdsWriter.DoneToken, TdsWriter.DoneError, 0, 0);
                        break;
                }
                tds.Write(4, w.ToArray());
                tds.PacketSize = packetSize;
            }
        }

        int Login(byte[] payload, TdsWriter w)
        {
            int size = BitConverter.ToInt32(payload, 8);
            size = size < 512 || size > 32767 ? 4096 : size;
            int offset = BitConverter.ToUInt16(payload, 68), length = BitConverter.ToUInt16(payload, 70);
            var r = new TdsReader(payload) { Pos = offset };
            // Unlike SQL Server, this stub checks neither the login's user name and password nor
            // that the named database exists. The name is only echoed back, and every connection
            // uses the one Database.
            string name = length == 0 ? "master" : r.Chars(length);
            w.EnvChange(1, name, "master");
            w.EnvChange(7, TdsWriter.Collation, new byte[0]);
            w.LoginAck();
            w.EnvChange(4, size.ToString(), "4096");
            w.Done(TdsWriter.DoneToken, 0, 0, 0);
            return size;
        }

        void Batch(byte[] payload, TdsWriter w)
        {
            var r = new TdsReader(payload);
            r.SkipAllHeaders();
            string sql = r.Chars((payload.Length - r.Pos) / 2);
            var none = new Dictionary<string, object>();
            Execute(results => database.Execute(sql, none, results), w, TdsWriter.DoneToken);
            w.Finish(TdsWriter.DoneToken);
        }

        void Rpc(byte[] payload, TdsWriter w)
        {
            var r = new TdsReader(payload);
            r.SkipAllHeaders();
            while (!r.AtEnd)
            {
                string name;
                var parameters = new List<RpcParam>();
                try
                {
                    int nameLength = r.UShort();
                    name = nameLength != 0xFFFF ? r.Chars(nameLength) : r.UShort() == 10 ? "sp_executesql" : "(procedure id)";
                    r.UShort();
                    while (!r.AtEnd && r.Peek() != 0xFF)
                    {
                        var p = new RpcParam { Ordinal = parameters.Count, Name = r.BVarChar(), Output = (r.Byte() & 1) != 0 };
                        p.Value = r.TypedValue(out p.Type);
                        parameters.Add(p);
                    }
                    if (!r.AtEnd)
                        r.Byte();
                }
                catch (Exception e)
                {
                    w.Error(50000, e.Message);
                    w.Done(TdsWriter.DoneProcToken, TdsWriter.DoneError, 0, 0);
                    break;
                }
                Call(name, parameters, w);
            }
            w.Finish(TdsWriter.DoneProcToken);
        }

        void Call(string name, List<RpcParam> parameters, TdsWriter w)
        {
            // Schema and brackets are dropped, so any schema resolves to the same procedure by its
            // last name part. SQL Server resolves the name within its schema.
            string key = name.Replace("[", "").Replace("]", "");
            key = key.Substring(key.LastIndexOf('.') + 1);
            var values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            bool ok;
            if (key.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                string sql = parameters.Count > 0 ? parameters[0].Value as string ?? "" : "";
                // The second parameter, the parameter declaration list, is skipped and never
                // checked against the values, which SQL Server would validate.
                foreach (var p in parameters.Skip(2))
                    values[p.Name] = p.Value;
                ok = Execute(results => database.Execute(sql, values, results), w, TdsWriter.DoneInProcToken);
            }
            else
            {
                Procedure procedure;
                if (!Procedures.Table.TryGetValue(key, out procedure))
                {
                    w.Error(2812, "Could not find stored procedure '" + name + "'.");
                    w.Done(TdsWriter.DoneProcToken, TdsWriter.DoneError | TdsWriter.DoneMore, 0, 0);
                    return;
                }
                foreach (var p in parameters)
                    values[p.Name] = p.Value;
                ProcedureCall call = null;
                ok = Execute(results => procedure(call = new ProcedureCall(database, values, results)), w, TdsWriter.DoneInProcToken);
                if (ok)
                    w.ReturnStatus(call.ReturnStatus);
            }
            if (ok)
            {
                foreach (var p in parameters.Where(x => x.Output))
                    w.ReturnValue(p.Ordinal, p.Name, p.Type, Database.ToClr(p.Type, values[p.Name]));
            }
            w.Done(TdsWriter.DoneProcToken, (ushort)((ok ? 0 : TdsWriter.DoneError) | TdsWriter.DoneMore), 0, 0);
        }

        /// <summary>Runs work on the database and writes its results; an exception becomes an ERROR token.</summary>
        bool Execute(Action<List<Result>> work, TdsWriter w, byte doneToken)
        {
            var results = new List<Result>();
            Exception error = null;
            lock (database.Gate)
            {
                try
                {
                    work(results);
                }
                catch (Exception e)
                {
                    error = e;
                }
            }
            foreach (var result in results)
            {
                if (result.Columns != null)
                {
                    w.ColMetadata(result.Columns);
                    foreach (var row in result.Rows)
                        w.Row(result.Columns, row);
                    w.Done(doneToken, TdsWriter.DoneMore | TdsWriter.DoneCount, TdsWriter.CmdSelect, result.Rows.Count);
                }
                else if (result.Command != 0)
                {
                    w.Done(doneToken, TdsWriter.DoneMore | TdsWriter.DoneCount, result.Command, result.RowsAffected);
                }
                else
                {
                    w.Done(doneToken, TdsWriter.DoneMore, 0, 0);
                }
            }
            if (error == null)
                return true;
            // Every failure is reported as error 50000 with the message text, while SQL Server
            // reports each error under its own number.
            w.Error(50000, Database.Message(error));
            w.Done(doneToken, TdsWriter.DoneError | TdsWriter.DoneMore, 0, 0);
            return false;
        }

        /// <summary>Transaction manager request: begin holds the database for this connection until commit or rollback.</summary>
        void TransactionRequest(byte[] payload, TdsWriter w)
        {
            var r = new TdsReader(payload);
            r.SkipAllHeaders();
            int request = r.UShort();
            try
            {
                if (request == 5)
                {
                    if (!inTransaction)
                    {
                        // The Gate stays held until commit or rollback, so every other
                        // connection's statements wait for the whole transaction. SQL Server locks
                        // only the data touched.
                        Monitor.Enter(database.Gate);
                        inTransaction = true;
                        transactionId++;
                        database.Raw("BEGIN");
                    }
                    w.EnvChange(8, BitConverter.GetBytes(transactionId), new byte[0]);
                }
                else if (request == 7 || request == 8)
                {
                    EndTransaction(request == 7 ? "COMMIT" : "ROLLBACK");
                    w.EnvChange((byte)(request == 7 ? 9 : 10), new byte[0], BitConverter.GetBytes(transactionId));
                }
            }
            catch (Exception e)
            {
                w.Error(50000, Database.Message(e));
                w.Done(TdsWriter.DoneToken, TdsWriter.DoneError, 0, 0);
                return;
            }
            w.Done(TdsWriter.DoneToken, 0, 0, 0);
        }

        void EndTransaction(string sql)
        {
            if (!inTransaction)
                return;
            inTransaction = false;
            try
            {
                database.Raw(sql);
            }
            finally
            {
                Monitor.Exit(database.Gate);
            }
        }
    }
}
