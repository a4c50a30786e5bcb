// Stand-in for the DevExpress WinForms grid: GridControl is a DataGridView showing its DataSource,
// its GridView answers rows, focus and selection from it, GridColumn is one of its columns.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// Focused-row events: with no current cell this stub reports row -1, while DevExpress reports
    /// GridControl.InvalidRowHandle (int.MinValue). The event args here carry only the new handle,
    /// not the previous one that DevExpress also supplies.
    /// </summary>
    public class GridControl : DataGridView, ISupportInitialize
    {
        int linhaFocada = -1;

        public GridControl()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            MultiSelect = false;
            RowHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        public BaseView MainView { get; set; }
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();

        GridView Vista => MainView as GridView;

        public new object DataSource
        {
            get { return base.DataSource; }
            set { Montar(); base.DataSource = value; }
        }

        public void BeginUpdate() { SuspendLayout(); }
        public void EndUpdate() { ResumeLayout(); }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { Montar(); }

        /// <summary>Takes the view's columns (in VisibleIndex order), options and appearance.</summary>
        internal void Montar()
        {
            var v = Vista;
            if (v == null) return;
            if (Columns.Count == 0)
            {
                AutoGenerateColumns = v.Columns.Count == 0;
                foreach (var c in v.Columns.OrderBy(c => c.VisibleIndex)) Columns.Add(c);
            }
            ReadOnly = v.OptionsBehavior.ReadOnly || !v.OptionsBehavior.Editable;
            if (v.Appearance.Row.Options.UseFont && v.Appearance.Row.Font != null) DefaultCellStyle.Font = v.Appearance.Row.Font;
            if (v.Appearance.Empty.Options.UseBackColor) BackgroundColor = v.Appearance.Empty.BackColor;
        }

        // Every column reads its FieldName (a property path such as "Plano.Descricao") off the row object.
        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            var c = e.ColumnIndex >= 0 ? Columns[e.ColumnIndex] as GridColumn : null;
            if (c != null && e.RowIndex >= 0 && e.RowIndex < Rows.Count && !string.IsNullOrEmpty(c.FieldName))
            {
                object valor = Rows[e.RowIndex].DataBoundItem;
                foreach (var nome in c.FieldName.Split('.'))
                    valor = valor?.GetType().GetProperty(nome)?.GetValue(valor, null);
                e.Value = c.DisplayFormat.Formatar(valor);
                e.FormattingApplied = true;
            }
            base.OnCellFormatting(e);
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            int linha = CurrentCell?.RowIndex ?? -1;
            if (linha == linhaFocada) return;
            linhaFocada = linha;
            Vista?.AoFocarLinha(linha);
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            Vista?.AoSelecionar();
        }

        // Enter reaches the view's KeyDown instead of moving to the next row.
        protected override bool IsInputKey(Keys keyData) => (keyData & Keys.KeyCode) == Keys.Enter || base.IsInputKey(keyData);

        protected override bool ProcessDialogKey(Keys keyData) =>
            (keyData & Keys.KeyCode) != Keys.Enter && base.ProcessDialogKey(keyData);

        protected override void OnKeyDown(KeyEventArgs e)
        {
            MainView?.AoTeclar(e);
            if (!e.Handled && e.KeyCode != Keys.Enter) base.OnKeyDown(e);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        GridControl grade;

        public string Name { get; set; }

        public GridControl GridControl
        {
            get { return grade; }
            set { grade = value; if (value != null && value.MainView == null) value.MainView = this; }
        }

        public event KeyEventHandler KeyDown;

        internal void AoTeclar(KeyEventArgs e) { KeyDown?.Invoke(this, e); }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { grade?.Montar(); }
    }

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int focusedRowHandle) { FocusedRowHandle = focusedRowHandle; }

        public int FocusedRowHandle { get; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridViewAppearances
    {
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
    }

    public class GridOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
    }

    public class GridOptionsSelection
    {
        /// <summary>
        /// This flag is stored but never read, so the focused cell looks like the rest of the
        /// full-row selection. In DevExpress, false stops the focused cell being painted apart from
        /// its row.
        /// </summary>
        public bool EnableAppearanceFocusedCell { get; set; } = true;
    }

    public class GridOptionsView
    {
        /// <summary>
        /// This flag is stored only, and this stub has no group panel at all. In DevExpress, true
        /// shows a panel above the column headers for grouping by column.
        /// </summary>
        public bool ShowGroupPanel { get; set; } = true;
    }

    /// <summary>Rows are the objects of the grid's DataSource; a row handle is the row index.</summary>
    public class GridView : BaseView
    {
        public List<GridColumn> Columns { get; } = new List<GridColumn>();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event DevExpress.Data.SelectionChangedEventHandler SelectionChanged;

        public int RowCount => GridControl?.Rows.Count ?? 0;

        public object GetRow(int rowHandle) =>
            rowHandle >= 0 && rowHandle < RowCount ? GridControl.Rows[rowHandle].DataBoundItem : null;

        public object GetFocusedRow() => GridControl?.CurrentRow?.DataBoundItem;

        public int[] GetSelectedRows()
        {
            if (GridControl == null) return new int[0];
            var linhas = GridControl.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();
            return linhas.Length == 0 && GridControl.CurrentRow != null ? new[] { GridControl.CurrentRow.Index } : linhas;
        }

        internal void AoFocarLinha(int linha) { FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(linha)); }

        internal void AoSelecionar() { SelectionChanged?.Invoke(this, new DevExpress.Data.SelectionChangedEventArgs()); }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>A grid column showing the FieldName property of each row in DisplayFormat.</summary>
    public class GridColumn : DataGridViewTextBoxColumn
    {
        public string Caption { get { return HeaderText; } set { HeaderText = value; } }
        public string FieldName { get; set; }
        public int VisibleIndex { get; set; }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public int MinWidth { get { return MinimumWidth; } set { MinimumWidth = Math.Max(value, 2); } }
        /// <summary>
        /// MaxWidth is kept but never applied, so users can widen the column freely. In DevExpress
        /// a nonzero MaxWidth caps the column's width.
        /// </summary>
        public int MaxWidth { get; set; }

        public new int Width { get { return base.Width; } set { base.Width = Math.Max(value, MinimumWidth); } }
    }
}
