/*
 * Checks DataController against the SQL Server stub over a fresh sample database. The constructor
 * starts the stub, connects and keeps the returned message. Dispose disconnects before killing the
 * process. The tests cover connecting, listing tables and columns, detecting constraints, and
 * reading sample and mask rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using DBMask.common;
using DBMaskCommon;
using Xunit;

namespace DBMask.Tests
{
    public class SqlServerTests : IDisposable
    {
        private Process _Server;
        private string _Db;
        private string _Message;

        public SqlServerTests()
        {
            _Server = Db.StartSqlServer(out _Db);
            DataController.DbConnect(out _Message);
        }

        public void Dispose()
        {
            DataController.DbDisConnect();
            _Server.Kill();
        }

        [Fact]
        public void ConnectsAndRefusesAWrongPassword()
        {
            Assert.Equal(string.Format("SQLServer: {0}[MASKDB]", MaskConfig.SS_Server), _Message);
            DataController.DbDisConnect();
            MaskConfig.SS_Password = "wrong";
            string msg;
            SqlException ex = Assert.Throws<SqlException>(() => DataController.DbConnect(out msg));
            // 18456 is SQL Server's login-failed error number.
            Assert.Equal(18456, ex.Number);
        }

        [Fact]
        public void ListsTablesAndFieldsWithoutKeyOrUniqueFields()
        {
            // Tables come back sorted by name. The key field ID is absent from the columns.
            Assert.Equal(new[] { "ACCESS_LOG", "CUSTOMER", "EMPLOYEE", "MEMBER", "MEMBER_LOG", "SALES", "SHOP" }, DataController.GetAllTableName());
            List<MaskColumn> cols = DataController.GetAllColumn("CUSTOMER");
            Assert.Equal(new[] { "NAME", "KANA", "PHONE", "AGE", "BIRTHDAY" }, cols.ConvertAll(c => c.ColName));
            Assert.Equal(new[] { "nvarchar", "nvarchar", "varchar", "int", "datetime" }, cols.ConvertAll(c => c.ColType));
            // Lengths are storage sizes in bytes: nvarchar counts two bytes per character, int
            // takes 4 and datetime takes 8.
            Assert.Equal(new[] { 80, 80, 13, 4, 8 }, cols.ConvertAll(c => c.ColLength));
        }

        [Fact]
        public void FindsTriggersForeignKeysAndCheckConstraints()
        {
            Assert.True(DataController.IsUsedTrigger("MEMBER"));
            Assert.False(DataController.IsUsedTrigger("CUSTOMER"));
            Assert.True(DataController.IsUsedForeignKey("SHOP"));
            Assert.False(DataController.IsUsedForeignKey("CUSTOMER"));
            Assert.True(DataController.IsUsedCheckConstraints("EMPLOYEE"));
            Assert.False(DataController.IsUsedCheckConstraints("CUSTOMER"));
        }

        [Fact]
        public void ReadsSampleRowsAndMaskRecordsWithTheirKey()
        {
            DataTable dt = DataController.GetSampleRecords("CUSTOMER", new List<string> { "NAME", "BIRTHDAY" }, 3);
            Assert.Equal(3, dt.Rows.Count);
            Assert.Equal(new DateTime(1990, 4, 1), dt.Rows[0]["BIRTHDAY"]);

            // With every column and the flag set, all five rows come back with ID as PrimaryKey.
            // Rows.Find(3) needs that key to look a row up by its ID value.
            dt = DataController.GetMaskRecord("CUSTOMER", DataController.GetAllColumn("CUSTOMER"), true);
            Assert.Equal(5, dt.Rows.Count);
            Assert.Equal("ID", dt.PrimaryKey[0].ColumnName);
            Assert.Equal("鈴木次郎", dt.Rows.Find(3)["NAME"]);
        }
    }
}
