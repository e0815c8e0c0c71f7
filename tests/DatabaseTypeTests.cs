using System;
using System.Data.OleDb;
using Garvavia.Database;
using Xunit;

namespace Garvavia.Tests {
	public class DatabaseTypeTests {
		[Theory]
		[InlineData("SQL", DatabaseType.SQLServer)]
		[InlineData("ACCESS", DatabaseType.Access)]
		[InlineData("Oracle", DatabaseType.Oracle)]
		[InlineData("sim", DatabaseType.Simulation)]
		[InlineData("no such kind", DatabaseType.SQLServer)]
		public void ToDatabaseType_ParsesTextIgnoringCase(string text, DatabaseType expected) {
			Assert.Equal(expected, DatabaseTypeConverter.ToDatabaseType(text));
		}

		[Fact]
		public void ConvertToString_RoundTripsEveryKindThroughToDatabaseType() {
			// Every kind must convert to text that parses back to itself, so a new kind needs both
			// directions.
			foreach (DatabaseType type in Enum.GetValues(typeof(DatabaseType)))
				Assert.Equal(type, DatabaseTypeConverter.ToDatabaseType(type.ConvertToString()));
			// A value outside the enum also becomes "SQL Server", so the fallback holds both ways.
			Assert.Equal("SQL Server", ((DatabaseType)99).ConvertToString());
		}

		[Theory]
		[InlineData(OleDbType.SmallInt, ColumnStorageType.SmallInt)]
		[InlineData(OleDbType.Integer, ColumnStorageType.Integer)]
		[InlineData(OleDbType.BigInt, ColumnStorageType.BigInt)]
		[InlineData(OleDbType.TinyInt, ColumnStorageType.TinyInt)]
		[InlineData(OleDbType.Boolean, ColumnStorageType.Boolean)]
		[InlineData(OleDbType.Date, ColumnStorageType.DateTime)]
		[InlineData(OleDbType.Char, ColumnStorageType.Char)]
		[InlineData(OleDbType.WChar, ColumnStorageType.WChar)]
		[InlineData(OleDbType.VarChar, ColumnStorageType.VarChar)]
		public void FromAccess_MapsTheSupportedTypes(OleDbType oleType, ColumnStorageType expected) {
			Assert.Equal(expected, ColumnDataType.FromAccess(oleType));
		}

		[Theory]
		[InlineData(OleDbType.Guid)]
		[InlineData((OleDbType)9999)]
		public void FromAccess_RefusesOtherTypes(OleDbType oleType) {
			// Unmapped types, including a known one like Guid, throw rather than fall back.
			Assert.Throws<NotImplementedException>(() => ColumnDataType.FromAccess(oleType));
		}
	}
}
