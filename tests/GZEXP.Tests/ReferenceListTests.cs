/*
 * Drives the reference list forms as a user does, opening each on a seeded table and reaching its
 * private handlers and controls through Probe. The tests cover paging links, header sorting, the
 * search box, the clear button, the quick filter and choosing. Choosing raises ChooseModel with
 * the picked model and closes the form. Page labels read "first .. last из total".
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JalvaTor.ZalsaLio.Forms.events;
using JalvaTor.ZalsaLio.Forms.reference;
using JalvaTor.ZalsaLio.models;
using Xunit;

namespace GZEXP.Tests
{
    /// <summary>
    /// The reference lists as a user works them: page, sort, search, clear, quick filter, choose.
    /// </summary>
    public class ReferenceListTests
    {
        public ReferenceListTests()
        {
            // xUnit builds a new instance per test, so each test starts from a reset database.
            TestDatabase.Reset();
        }

        private static string[] Column(Form form, string column)
        {
            DataGridView grid = Probe.Field<DataGridView>(form, "dgvList");
            // Values become text, and an empty cell becomes an empty string.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => System.Convert.ToString(r.Cells[column].Value)).ToArray();
        }

        private static string Range(Form form)
        {
            return Probe.Field<Label>(form, "lbPagesInfo").Text;
        }

        /// <summary>
        /// Types the text into the search box with the current cell in the column and clicks Search.
        /// The current cell sits on the last row, below the rows a search leaves.
        /// </summary>
        private static void Search(Form form, string column, string text)
        {
            DataGridView grid = Probe.Field<DataGridView>(form, "dgvList");
            grid.CurrentCell = grid.Rows[grid.Rows.Count - 1].Cells[column];
            Probe.Field<RichTextBox>(form, "rtbSearch").Text = text;
            Probe.Call(form, "btnSearch_Click");
        }

        /// <summary>
        /// Clicks the middle of the link's first character, as the mouse does; the LinkLabel raises
        /// LinkClicked only for a point on its text.
        /// </summary>
        private static void Click(Form form, string link)
        {
            LinkLabel label = Probe.Field<LinkLabel>(form, link);
            // The point is the middle of the first character, measured with the label's font and
            // offset by its padding.
            Size size = TextRenderer.MeasureText(label.Text.Substring(0, 1), label.Font);
            MouseEventArgs at = new MouseEventArgs(MouseButtons.Left, 1, label.Padding.Left + size.Width / 2, label.Padding.Top + size.Height / 2, 0);
            Probe.Call(label, "OnMouseDown", at);
            Probe.Call(label, "OnMouseUp", at);
        }

        private static void SortBy(Form form, string column)
        {
            DataGridView grid = Probe.Field<DataGridView>(form, "dgvList");
            // Row index -1 is the header row, as in a real header click.
            Probe.Call(form, "dgvList_ColumnHeaderMouseClick", grid,
                new DataGridViewCellMouseEventArgs(grid.Columns[column].Index, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
        }

        [Fact]
        public void OkCodesPageSortSearchAndChoose()
        {
            // Seeds 2500 OK codes, 0001 to 2500, titled "Группа n" except code 0003, which has no
            // title; the list shows them 1000 to a page.
            TestDatabase.Execute("insert into COD_OK (ID, CODE, TITLE) select g, lpad(g::text, 4, '0'), case when g = 3 then null else 'Группа ' || g end from generate_series(1, 2500) g");
            Okcod chosen = null;
            FrmOkcode form = new FrmOkcode(1);
            form.ChooseModel += (sender, e) => chosen = e.ChoosenModel;
            form.Show();

            Assert.Equal("1 .. 1000 из 2500", Range(form));
            Probe.Field<DataGridView>(form, "dgvList").CurrentCell = Probe.Field<DataGridView>(form, "dgvList").Rows[0].Cells["columnTitle"];
            // The quick filter ignores case and moves the current row to the first title
            // containing the text, instead of removing rows.
            Probe.Field<TextBox>(form, "tbFilter").Text = "группа 5";
            Assert.Equal("0005", Probe.Field<DataGridView>(form, "dgvList").CurrentRow.Cells["columnCode"].Value);
            // The last page holds rows 2001 to 2500 and ends with code 2500, and the previous link
            // steps back one page.
            Click(form, "linkLastPage");
            Assert.Equal("2001 .. 2500 из 2500", Range(form));
            Assert.Equal("2500", Column(form, "columnCode").Last());
            Click(form, "linkPrevPage");
            Assert.Equal("1001 .. 2000 из 2500", Range(form));

            // The first click on a column header sorts it descending, putting 2500 first. Sorting
            // by title then shows the first page again with "Группа 1" on top.
            SortBy(form, "columnCode");
            Assert.Equal("2500", Column(form, "columnCode")[0]);
            Assert.Equal(SortOrder.Descending, Probe.Field<DataGridViewColumn>(form, "columnCode").HeaderCell.SortGlyphDirection);
            SortBy(form, "columnTitle");
            Assert.Equal("Группа 1", Column(form, "columnTitle")[0]);
            Assert.Equal("1 .. 1000 из 2500", Range(form));

            // A search that finds nothing leaves no current cell; the next text searches the same column.
            Search(form, "columnTitle", "Группа 0");
            Assert.Empty(Column(form, "columnCode"));
            Probe.Field<RichTextBox>(form, "rtbSearch").Text = "Группа 124";
            Probe.Call(form, "btnSearch_Click");
            // "Группа 124" matches 0124 and 1240 to 1249, eleven codes in all.
            Assert.Equal(new[] { "0124", "1240", "1241", "1242", "1243", "1244", "1245", "1246", "1247", "1248", "1249" },
                Column(form, "columnCode").OrderBy(c => c).ToArray());

            Probe.Field<DataGridView>(form, "dgvList").CurrentCell = Probe.Field<DataGridView>(form, "dgvList").Rows[0].Cells["columnTitle"];
            Probe.Field<TextBox>(form, "tbFilter").Text = "группа 1245";
            Assert.Equal("1245", Probe.Field<DataGridView>(form, "dgvList").CurrentRow.Cells["columnCode"].Value);
            // Choosing hands the current row's model to ChooseModel and disposes the form.
            Probe.Call(form, "btnChoose_Click");
            Assert.Equal("Группа 1245", chosen.Title);
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void WmiCodesSearchClearAndChoose()
        {
            // Seeds thirty factories, W1 to W30, with the first three in "Гомель".
            TestDatabase.Execute("insert into WMI (ID, TITLE, CODE, ADDRESS) select g, 'Завод ' || g, 'W' || g, case when g <= 3 then 'Гомель' else 'Минск' end from generate_series(1, 30) g");
            Wmicod chosen = null;
            FrmWmiList form = new FrmWmiList(1);
            form.ChooseModel += (sender, e) => chosen = e.ChoosenModel;
            form.Show();
            Assert.Equal("1 .. 30 из 30", Range(form));

            // "W2" matches W2 and W20 to W29. A second search in another column narrows that
            // result, leaving only W2 in "Гомель", and Clear reloads all thirty.
            Search(form, "columnCode", "W2");
            Assert.Equal(11, Column(form, "columnCode").Length);
            Search(form, "columnAddress", "Гомель");
            Assert.Equal(new[] { "W2" }, Column(form, "columnCode"));
            Probe.Call(form, "btnClear_Click", null, null);
            Assert.Equal("1 .. 30 из 30", Range(form));
            Assert.Equal("Завод 1", Column(form, "columnTitle")[0]);

            DataGridView grid = Probe.Field<DataGridView>(form, "dgvList");
            grid.CurrentCell = grid.Rows[System.Array.IndexOf(Column(form, "columnTitle"), "Завод 5")].Cells["columnTitle"];
            // A double click, even with no event arguments, chooses the current row.
            Probe.Call(form, "dgvList_CellDoubleClick", null, null);
            Assert.Equal("W5", chosen.Code);
        }

        [Fact]
        public void ProductsSearchIgnoresCaseAndAnEmptySearchReloadsAll()
        {
            TestDatabase.Execute("insert into PRODUCT (ID, TITLE) values (1, 'Сахар белый'), (2, 'САХАР тростниковый'), (3, 'Соль'), (4, null)");
            FrmProducts form = new FrmProducts(0);
            form.Show();

            // The search ignores case, finding both sugar titles, and an empty search reloads all
            // four rows, including the one without a title.
            Search(form, "columnTitle", "сахар");
            Assert.Equal(2, Column(form, "columnTitle").Length);
            Search(form, "columnTitle", "");
            Assert.Equal(4, Column(form, "columnTitle").Length);
            // The quick filter passes over a product without a title.
            Probe.Field<TextBox>(form, "tbFilter").Text = "перец";
            Assert.Equal(4, Column(form, "columnTitle").Length);
        }

        [Fact]
        public void CounterpartiesListOnlyTheirKindAndHandTheChosenOneBack()
        {
            TestDatabase.Execute(@"insert into CONTRAGENT (ID, TITLE, SIGN) values
                (1, 'ООО Ромашка', 1), (2, 'ЗАО Бета', 1), (3, 'ИП Ромашкин', 0)");
            Contragent chosen = null;
            // Only counterparties with SIGN 1 are listed, ordered by title, so "ИП Ромашкин" never
            // appears and "Ромаш" finds only "ООО Ромашка".
            FrmContragents form = new FrmContragents(1, 1);
            form.ChooseModel += (sender, e) => chosen = e.ChoosenModel;
            form.Show();
            Assert.Equal(new[] { "ЗАО Бета", "ООО Ромашка" }, Column(form, "columnTitle"));

            Search(form, "columnTitle", "Ромаш");
            Assert.Equal(new[] { "ООО Ромашка" }, Column(form, "columnTitle"));
            Probe.Call(form, "btnChoose_Click");
            Assert.Equal(1u, chosen.Sign);
            Assert.Equal(1, chosen.Id);
        }
    }
}
