// Stand-in for Microsoft SQL Server for this project's tests and local runs; it is not a SQL Server.
// TdsBuffer builds the token stream of one TDS response (integers little-endian, text UCS-2).
using System;
using System.IO;
using System.Text;

namespace Garvavia.Stubs.SqlServer
{
	public class TdsBuffer
	{
		private readonly MemoryStream m_Stream = new MemoryStream();

		public int Length { get { return (int)m_Stream.Length; } }

		public byte[] ToArray()
		{
			return m_Stream.ToArray();
		}

		/// <summary>
		/// Drops everything written after the first length bytes.
		/// </summary>
		public void Truncate(int length)
		{
			m_Stream.SetLength(length);
			m_Stream.Position = length;
		}

		public void Byte(int value)
		{
			m_Stream.WriteByte((byte)value);
		}

		public void Bytes(byte[] value)
		{
			m_Stream.Write(value, 0, value.Length);
		}

		public void UShort(int value)
		{
			Byte(value);
			Byte(value >> 8);
		}

		public void UShortBigEndian(int value)
		{
			Byte(value >> 8);
			Byte(value);
		}

		public void UInt(uint value)
		{
			UShort((int)(value & 0xFFFF));
			UShort((int)(value >> 16));
		}

		public void ULong(ulong value)
		{
			UInt((uint)value);
			UInt((uint)(value >> 32));
		}

		/// <summary>
		/// B_VARCHAR: a one-byte length in characters, then UCS-2 text.
		/// </summary>
		public void BVarChar(string value)
		{
			if (value.Length > 255)
				value = value.Substring(0, 255);
			Byte(value.Length);
			Bytes(Encoding.Unicode.GetBytes(value));
		}

		/// <summary>
		/// US_VARCHAR: a two-byte length in characters, then UCS-2 text.
		/// </summary>
		public void USVarChar(string value)
		{
			if (value.Length > 65535)
				value = value.Substring(0, 65535);
			UShort(value.Length);
			Bytes(Encoding.Unicode.GetBytes(value));
		}

		/// <summary>
		/// Writes a two-byte length, then what body writes, then puts the body's size in the length.
		/// </summary>
		public void WithLength(Action body)
		{
			long start = m_Stream.Position;
			UShort(0);
			body();
			long end = m_Stream.Position;
			int length = (int)(end - start - 2);
			m_Stream.Position = start;
			UShort(length);
			m_Stream.Position = end;
		}

		/// <summary>
		/// Overwrites one byte already written (used to set or clear DONE status bits).
		/// </summary>
		public void Patch(int position, int value)
		{
			long end = m_Stream.Position;
			m_Stream.Position = position;
			Byte(value);
			m_Stream.Position = end;
		}

		public int ReadByteAt(int position)
		{
			return m_Stream.GetBuffer()[position];
		}
	}
}
