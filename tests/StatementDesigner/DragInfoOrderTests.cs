/*
 * Checks that ItemDragInfo and RowRestoreInfo compare by their index, so List.Sort puts dragged
 * items and restored rows in ascending order. Temporary user folders are set up first, as in the
 * other test classes.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrireTro.StatementDesigner;
using Xunit;

namespace PrireTro.Tests.StatementDesigner
{
    public class DragInfoOrderTests
    {
        public DragInfoOrderTests()
        {
            TestFolders.UseTemporaryUserFolders();
        }

        [Fact]
        public void DraggedItemsAndRestoredRowsSortAscendingByIndex()
        {
            DataTable table = new DataTable();
            table.Columns.Add("A");
            table.Rows.Add("first");
            table.Rows.Add("second");
            // Items are added out of order and mix a DataRowView with a plain string, showing that
            // the index alone decides the order.
            List<ItemDragInfo> rows = new List<ItemDragInfo>
            {
                new ItemDragInfo(table.DefaultView[1], 7),
                new ItemDragInfo("C2", 2),
                new ItemDragInfo(table.DefaultView[0], 4)
            };
            rows.Sort();
            Assert.Equal(new[] { 2, 4, 7 }, rows.Select(r => r.ItemIndex));
            // The entry built from view row 1 keeps that row's values as its DragItems, so
            // "second" travels with index 7.
            Assert.Equal(new object[] { "second" }, rows[2].DragItems);

            List<RowRestoreInfo> restore = new List<RowRestoreInfo>
            {
                new RowRestoreInfo(false, new[] { "Sales" }, 9),
                new RowRestoreInfo(true, new[] { "Rent" }, 3)
            };
            // The boolean flag plays no part in the order; only RowIndex decides it.
            restore.Sort();
            Assert.Equal(new[] { 3, 9 }, restore.Select(r => r.RowIndex));
        }
    }
}
