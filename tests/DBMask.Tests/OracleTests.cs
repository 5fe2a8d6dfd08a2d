/*
 * Checks DataController against the Oracle sample. The constructor builds the database, points
 * MaskConfig at it and connects, keeping the returned message, and Dispose disconnects. No server
 * process is started.
 */
using System;
using System.Collections.Generic;
using DBMask.common;
using DBMaskCommon;
using Xunit;

namespace DBMask.Tests
{
    public class OracleTests : IDisposable
    {
        private string _Message;

        public OracleTests()
        {
            Db.MakeOracle();
            DataController.DbConnect(out _Message);
        }

        public void Dispose()
        {
            DataController.DbDisConnect();
        }

        [Fact]
        public void ConnectsAndRefusesAnUnknownTnsName()
        {
            Assert.Equal("Oracle: SCOTT@ORCL", _Message);
            // Disconnects first. A TNS name with no entry must then throw an error whose message
            // carries ORA-12154.
            DataController.DbDisConnect();
            MaskConfig.OR_Tns = "NOSUCH";
            string msg;
            Exception ex = Assert.ThrowsAny<Exception>(() => DataController.DbConnect(out msg));
            Assert.Contains("ORA-12154", ex.Message);
        }

        [Fact]
        public void ListsTablesAndFieldsWithoutKeyOrUniqueFields()
        {
            // Tables come back sorted by name. The key field ID is not among the listed columns.
            Assert.Equal(new[] { "ACCESS_LOG", "CUSTOMER", "MEMBER", "MEMBER_LOG", "ORDERS" }, DataController.GetAllTableName());
            List<MaskColumn> cols = DataController.GetAllColumn("CUSTOMER");
            Assert.Equal(new[] { "NAME", "KANA", "PHONE", "AGE", "BIRTHDAY" }, cols.ConvertAll(c => c.ColName));
            Assert.Equal(new[] { "VARCHAR2", "VARCHAR2", "CHAR", "NUMBER", "DATE" }, cols.ConvertAll(c => c.ColType));
            Assert.Equal(new[] { 40, 40, 13, 22, 7 }, cols.ConvertAll(c => c.ColLength));
        }

        [Fact]
        public void FindsTriggersAndForeignKeys()
        {
            Assert.True(DataController.IsUsedTrigger("MEMBER"));
            Assert.False(DataController.IsUsedTrigger("CUSTOMER"));
            Assert.True(DataController.IsUsedForeignKey("ORDERS"));
            Assert.False(DataController.IsUsedForeignKey("CUSTOMER"));
        }

        [Fact]
        public void ReadsSampleRowsUpToTheCount()
        {
            // The count argument caps the number of rows read.
            System.Data.DataTable dt = DataController.GetSampleRecords("CUSTOMER", new List<string> { "NAME", "AGE" }, 2);
            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal("山田太郎", dt.Rows[0]["NAME"]);
        }
    }
}
