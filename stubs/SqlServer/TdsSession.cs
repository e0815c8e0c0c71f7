// Stand-in for Microsoft SQL Server for this project's tests and local runs; it is not a SQL Server.
// TdsSession serves one client connection: PRELOGIN (no encryption), LOGIN7 (any user and password),
// SQL batches run on SQLite and answered as NVARCHAR(MAX) text columns, and ATTENTION.
// Only TDS 7.2 and later (Mono's System.Data.SqlClient sends 7.4) are spoken.
using System;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

namespace Garvavia.Stubs.SqlServer
{
	public class TdsSession
	{
		#region TDS constants
		// Packet types.
		private const int PacketSqlBatch = 0x01;
		private const int PacketRpc = 0x03;
		private const int PacketReply = 0x04;
		private const int PacketAttention = 0x06;
		private const int PacketTransactionManager = 0x0E;
		private const int PacketLogin7 = 0x10;
		private const int PacketPrelogin = 0x12;
		// Packet status bits.
		private const int StatusEndOfMessage = 0x01;
		private const int StatusIgnore = 0x02;
		private const int StatusResetConnection = 0x08;
		private const int StatusResetConnectionSkipTran = 0x10;
		// Tokens.
		private const int TokenColMetadata = 0x81;
		private const int TokenError = 0xAA;
		private const int TokenLoginAck = 0xAD;
		private const int TokenRow = 0xD1;
		private const int TokenEnvChange = 0xE3;
		private const int TokenDone = 0xFD;
		private const int TokenDoneProc = 0xFE;
		// DONE status bits.
		private const int DoneMore = 0x01;
		private const int DoneError = 0x02;
		private const int DoneCount = 0x10;
		private const int DoneAttention = 0x20;
		// DONE CurCmd of a SELECT.
		private const int CurCmdSelect = 0xC1;
		// ENVCHANGE types.
		private const int EnvDatabase = 1;
		private const int EnvLanguage = 2;
		private const int EnvPacketSize = 4;
		private const int EnvCollation = 7;
		private const int EnvResetAck = 18;
		// NVARCHAR, sent with the MAX length so values travel as PLP chunks.
		private const int TypeNVarChar = 0xE7;
		private const ulong PlpNull = 0xFFFFFFFFFFFFFFFF;
		// Latin1_General_CI_AS: LCID 0x0409, sort id 52.
		private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
		// Server version 12.0.2000.
		private static readonly byte[] ServerVersion = { 12, 0, 0x07, 0xD0 };
		#endregion TDS constants

		private readonly TcpClient m_Client;
		private readonly NetworkStream m_Stream;
		private readonly string m_DatabaseFile;
		private readonly int m_Spid;
		private int m_PacketSize = 4096;
		private int m_PacketId = 1;
		private SqliteConnection m_Sqlite;

		public TdsSession(TcpClient client, string databaseFile, int spid)
		{
			m_Client = client;
			m_Stream = client.GetStream();
			m_DatabaseFile = databaseFile;
			m_Spid = spid;
		}

		/// <summary>
		/// Serves requests until the client closes the connection.
		/// </summary>
		public void Run()
		{
			try
			{
				int type, status;
				byte[] message;
				while ((message = ReadMessage(out type, out status)) != null)
				{
					switch (type)
					{
						case PacketPrelogin:
							Send(Prelogin());
							break;
						case PacketLogin7:
							Login(message);
							break;
						case PacketSqlBatch:
							Send(Batch(message, IsReset(status)));
							break;
						case PacketAttention:
							Send(DoneOnly(TokenDone, DoneAttention));
							break;
						case PacketRpc:
							Send(Rpc(message, IsReset(status)));
							break;
						case PacketTransactionManager:
							Send(Failure("Transaction manager requests are not supported by the SQL Server stand-in.", TokenDone));
							break;
						default:
							Send(Failure(string.Format("Request type {0} is not supported by the SQL Server stand-in.", type), TokenDone));
							break;
					}
				}
			}
			catch (IOException)
			{
				// The client went away.
			}
			catch (SocketException)
			{
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("connection {0}: {1}", m_Spid, e);
			}
			finally
			{
				if (m_Sqlite != null)
					m_Sqlite.Dispose();
				m_Client.Close();
			}
		}

		#region Packets
		/// <summary>
		/// Reads the packets of one message; null when the client closed the connection. A message
		/// the client marked to be ignored (it gave up sending it) is skipped.
		/// </summary>
		private byte[] ReadMessage(out int type, out int status)
		{
			byte[] message;
			bool ignore;
			do
				message = ReadPackets(out type, out status, out ignore);
			while (message != null && ignore);
			return message;
		}

		private byte[] ReadPackets(out int type, out int status, out bool ignore)
		{
			ignore = false;
			type = 0;
			status = 0;
			MemoryStream message = new MemoryStream();
			byte[] header = new byte[8];
			bool first = true;
			while (true)
			{
				if (!ReadExactly(header, 8))
					return null;
				int length = (header[2] << 8) | header[3];
				if (length < 8)
					throw new IOException("bad TDS packet length");
				byte[] payload = new byte[length - 8];
				if (!ReadExactly(payload, payload.Length))
					return null;
				if (first)
				{
					type = header[0];
					status = header[1];
					first = false;
				}
				message.Write(payload, 0, payload.Length);
				if ((header[1] & StatusEndOfMessage) != 0)
				{
					ignore = (header[1] & StatusIgnore) != 0;
					return message.ToArray();
				}
			}
		}

		private bool ReadExactly(byte[] buffer, int count)
		{
			int done = 0;
			while (done < count)
			{
				int read = m_Stream.Read(buffer, done, count - done);
				if (read == 0)
					return false;
				done += read;
			}
			return true;
		}

		/// <summary>
		/// Sends one reply message, split into packets of the negotiated size.
		/// </summary>
		private void Send(TdsBuffer tokens)
		{
			byte[] data = tokens.ToArray();
			int chunk = m_PacketSize - 8;
			int offset = 0;
			do
			{
				int length = Math.Min(chunk, data.Length - offset);
				bool last = offset + length >= data.Length;
				byte[] packet = new byte[length + 8];
				packet[0] = PacketReply;
				packet[1] = (byte)(last ? StatusEndOfMessage : 0);
				packet[2] = (byte)((length + 8) >> 8);
				packet[3] = (byte)(length + 8);
				packet[4] = (byte)(m_Spid >> 8);
				packet[5] = (byte)m_Spid;
				packet[6] = (byte)m_PacketId;
				packet[7] = 0;
				m_PacketId = (m_PacketId + 1) & 0xFF;
				Array.Copy(data, offset, packet, 8, length);
				m_Stream.Write(packet, 0, packet.Length);
				offset += length;
			}
			while (offset < data.Length);
			m_Stream.Flush();
		}

		private static bool IsReset(int status)
		{
			return (status & (StatusResetConnection | StatusResetConnectionSkipTran)) != 0;
		}
		#endregion Packets

		#region Requests
		/// <summary>
		/// PRELOGIN answer: server version, encryption not supported, no instance, no MARS.
		/// </summary>
		private TdsBuffer Prelogin()
		{
			byte[][] options =
			{
				new byte[] { 0x00, ServerVersion[0], ServerVersion[1], ServerVersion[2], ServerVersion[3], 0, 0 },	// VERSION
				new byte[] { 0x01, 0x02 },	// ENCRYPTION: ENCRYPT_NOT_SUP
				new byte[] { 0x02, 0x00 },	// INSTOPT: instance name matches
				new byte[] { 0x04, 0x00 },	// MARS: off
			};
			TdsBuffer reply = new TdsBuffer();
			int offset = options.Length * 5 + 1;
			foreach (byte[] option in options)
			{
				reply.Byte(option[0]);
				reply.UShortBigEndian(offset);
				reply.UShortBigEndian(option.Length - 1);
				offset += option.Length - 1;
			}
			reply.Byte(0xFF);
			foreach (byte[] option in options)
				for (int i = 1; i < option.Length; i++)
					reply.Byte(option[i]);
			return reply;
		}

		/// <summary>
		/// LOGIN7: any user and password are accepted; the SQLite file is opened for the session.
		/// </summary>
		private void Login(byte[] login)
		{
			uint tdsVersion = BitConverter.ToUInt32(login, 4);
			int packetSize = (int)BitConverter.ToUInt32(login, 8);
			string database = LoginString(login, 68);
			if (string.IsNullOrEmpty(database))
				database = "master";
			if (packetSize < 512 || packetSize > 32767)
				packetSize = 4096;

			OpenSqlite();

			TdsBuffer reply = new TdsBuffer();
			EnvChange(reply, EnvDatabase, database, "master");
			reply.Byte(TokenEnvChange);
			reply.WithLength(() =>
			{
				reply.Byte(EnvCollation);
				reply.Byte(Collation.Length);
				reply.Bytes(Collation);
				reply.Byte(0);
			});
			EnvChange(reply, EnvLanguage, "us_english", "");
			EnvChange(reply, EnvPacketSize, packetSize.ToString(CultureInfo.InvariantCulture), m_PacketSize.ToString(CultureInfo.InvariantCulture));
			reply.Byte(TokenLoginAck);
			reply.WithLength(() =>
			{
				reply.Byte(1);	// SQL_TSQL
				// The TDS version the client asked for, most significant byte first.
				reply.Byte((int)(tdsVersion >> 24));
				reply.Byte((int)(tdsVersion >> 16));
				reply.Byte((int)(tdsVersion >> 8));
				reply.Byte((int)tdsVersion);
				reply.BVarChar("SQL Server stand-in (SQLite)");
				reply.Bytes(ServerVersion);
			});
			Done(reply, TokenDone, 0, 0, 0);
			Send(reply);
			m_PacketSize = packetSize;
		}

		/// <summary>
		/// Reads one of LOGIN7's offset/length (in characters) text fields.
		/// </summary>
		private static string LoginString(byte[] login, int field)
		{
			int offset = BitConverter.ToUInt16(login, field);
			int length = BitConverter.ToUInt16(login, field + 2);
			if (length == 0 || offset + length * 2 > login.Length)
				return "";
			return Encoding.Unicode.GetString(login, offset, length * 2);
		}

		/// <summary>
		/// SQL batch: the text after ALL_HEADERS runs on SQLite; every result set goes back as
		/// COLMETADATA, ROWs and DONE with the row count.
		/// </summary>
		private TdsBuffer Batch(byte[] message, bool reset)
		{
			TdsBuffer reply = new TdsBuffer();
			if (reset)
				ResetSession(reply);
			int start = reply.Length;
			int skip = SkipAllHeaders(message);
			string sql = Encoding.Unicode.GetString(message, skip, message.Length - skip);

			int lastDone = -1;
			try
			{
				using (SqliteCommand command = m_Sqlite.CreateCommand())
				{
					command.CommandText = sql;
					using (SqliteDataReader reader = command.ExecuteReader())
					{
						int counted = 0;
						bool resultSets = false;
						do
						{
							if (reader.FieldCount == 0)
								continue;
							// Rows changed by statements before this result set.
							int changed = Math.Max(reader.RecordsAffected, 0);
							if (changed > counted)
							{
								lastDone = Done(reply, TokenDone, DoneCount | DoneMore, 0, changed - counted);
								counted = changed;
							}
							ColMetadata(reply, reader);
							long rows = 0;
							while (reader.Read())
							{
								Row(reply, reader);
								rows++;
							}
							lastDone = Done(reply, TokenDone, DoneCount | DoneMore, CurCmdSelect, rows);
							resultSets = true;
						}
						while (reader.NextResult());
						int total = Math.Max(reader.RecordsAffected, 0);
						if (!resultSets || total > counted)
							lastDone = Done(reply, TokenDone, DoneCount | DoneMore, 0, total - counted);
					}
				}
			}
			catch (Exception e)
			{
				reply.Truncate(start);
				Error(reply, e.Message);
				lastDone = Done(reply, TokenDone, DoneError | DoneMore, 0, 0);
			}
			// Only the last DONE of the reply says there is nothing more.
			reply.Patch(lastDone, reply.ReadByteAt(lastDone) & ~DoneMore);
			return reply;
		}

		/// <summary>
		/// RPC: only sp_reset_connection is answered (with DONEPROC); stored procedures and
		/// parameterized commands are not supported.
		/// </summary>
		private TdsBuffer Rpc(byte[] message, bool reset)
		{
			TdsBuffer reply = new TdsBuffer();
			if (reset)
				ResetSession(reply);
			int skip = SkipAllHeaders(message);
			string name = "";
			if (skip + 2 <= message.Length)
			{
				int nameLength = BitConverter.ToUInt16(message, skip);
				if (nameLength == 0xFFFF)
					name = "procedure id " + (skip + 4 <= message.Length ? BitConverter.ToUInt16(message, skip + 2) : 0);
				else if (skip + 2 + nameLength * 2 <= message.Length)
					name = Encoding.Unicode.GetString(message, skip + 2, nameLength * 2);
			}
			if (string.Equals(name, "sp_reset_connection", StringComparison.OrdinalIgnoreCase))
			{
				if (!reset)
					ResetSession(reply);
				Done(reply, TokenDoneProc, 0, 0, 0);
				return reply;
			}
			Error(reply, string.Format("RPC '{0}' (stored procedures, parameterized commands) is not supported by the SQL Server stand-in.", name));
			Done(reply, TokenDoneProc, DoneError, 0, 0);
			return reply;
		}
		#endregion Requests

		#region Sessions
		private void OpenSqlite()
		{
			if (m_Sqlite != null)
				m_Sqlite.Dispose();
			SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
			builder.DataSource = m_DatabaseFile;
			// A reset must give a fresh SQLite session, not one kept in SQLite's own pool.
			builder.Pooling = false;
			m_Sqlite = new SqliteConnection(builder.ToString());
			m_Sqlite.Open();
		}

		/// <summary>
		/// The client asked for a reset (a pooled connection taken again): start a new SQLite
		/// session and acknowledge.
		/// </summary>
		private void ResetSession(TdsBuffer reply)
		{
			OpenSqlite();
			reply.Byte(TokenEnvChange);
			reply.WithLength(() =>
			{
				reply.Byte(EnvResetAck);
				reply.Byte(0);
				reply.Byte(0);
			});
		}

		/// <summary>
		/// Length of the ALL_HEADERS block at the start of a batch or RPC (TDS 7.2 and later).
		/// </summary>
		private static int SkipAllHeaders(byte[] message)
		{
			if (message.Length < 4)
				return 0;
			uint length = BitConverter.ToUInt32(message, 0);
			return length >= 4 && length <= message.Length ? (int)length : 0;
		}
		#endregion Sessions

		#region Tokens
		private static void EnvChange(TdsBuffer reply, int type, string newValue, string oldValue)
		{
			reply.Byte(TokenEnvChange);
			reply.WithLength(() =>
			{
				reply.Byte(type);
				reply.BVarChar(newValue);
				reply.BVarChar(oldValue);
			});
		}

		/// <summary>
		/// Writes a DONE or DONEPROC token; returns where its status byte is.
		/// </summary>
		private static int Done(TdsBuffer reply, int token, int status, int curCmd, long count)
		{
			reply.Byte(token);
			int position = reply.Length;
			reply.UShort(status);
			reply.UShort(curCmd);
			reply.ULong((ulong)count);
			return position;
		}

		private static TdsBuffer DoneOnly(int token, int status)
		{
			TdsBuffer reply = new TdsBuffer();
			Done(reply, token, status, 0, 0);
			return reply;
		}

		private static TdsBuffer Failure(string message, int doneToken)
		{
			TdsBuffer reply = new TdsBuffer();
			Error(reply, message);
			Done(reply, doneToken, DoneError, 0, 0);
			return reply;
		}

		/// <summary>
		/// ERROR token of class 16, which the client raises as a SqlException.
		/// </summary>
		private static void Error(TdsBuffer reply, string message)
		{
			reply.Byte(TokenError);
			reply.WithLength(() =>
			{
				reply.UInt(50000);	// number
				reply.Byte(1);	// state
				reply.Byte(16);	// class
				reply.USVarChar(message);
				reply.BVarChar("SqlServerStandIn");
				reply.BVarChar("");
				reply.UInt(1);	// line number
			});
		}

		/// <summary>
		/// COLMETADATA: every column is a nullable NVARCHAR(MAX).
		/// </summary>
		private static void ColMetadata(TdsBuffer reply, SqliteDataReader reader)
		{
			reply.Byte(TokenColMetadata);
			reply.UShort(reader.FieldCount);
			for (int i = 0; i < reader.FieldCount; i++)
			{
				reply.UInt(0);	// user type
				reply.UShort(0x0001);	// flags: nullable
				reply.Byte(TypeNVarChar);
				reply.UShort(0xFFFF);	// MAX
				reply.Bytes(Collation);
				string name = reader.GetName(i) ?? "";
				reply.BVarChar(name.Length > 128 ? name.Substring(0, 128) : name);
			}
		}

		/// <summary>
		/// ROW: each value as text in PLP chunks, NULL as the PLP null length.
		/// </summary>
		private static void Row(TdsBuffer reply, SqliteDataReader reader)
		{
			reply.Byte(TokenRow);
			for (int i = 0; i < reader.FieldCount; i++)
			{
				object value = reader.GetValue(i);
				if (value == null || value is DBNull)
				{
					reply.ULong(PlpNull);
					continue;
				}
				byte[] text = Encoding.Unicode.GetBytes(Text(value));
				reply.ULong((ulong)text.Length);
				if (text.Length > 0)
				{
					reply.UInt((uint)text.Length);
					reply.Bytes(text);
				}
				reply.UInt(0);	// end of chunks
			}
		}

		private static string Text(object value)
		{
			byte[] bytes = value as byte[];
			if (bytes != null)
				return "0x" + Convert.ToHexString(bytes);
			if (value is double)
				return ((double)value).ToString("R", CultureInfo.InvariantCulture);
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}
		#endregion Tokens
	}
}
