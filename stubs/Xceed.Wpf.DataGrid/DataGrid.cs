// Stand-in for the Xceed DataGrid for WPF, which no registry serves. It keeps the members that
// Nominal calls: a grid over an items source with named columns, edit events, CSV/Excel export,
// printing through the WPF print dialog, and the collection view with its auto-filter settings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/datagrid", "Xceed.Wpf.DataGrid")]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/datagrid", "Xceed.Wpf.DataGrid.Views")]

namespace Xceed.Wpf.DataGrid
{
    /// <summary>
    /// Only And is defined here, while Xceed's AutoFilterMode also has None and Or.
    /// </summary>
    public enum AutoFilterMode { And = 1 }

    /// <summary>What SaveUserSettings/LoadUserSettings carry.</summary>
    [Flags]
    public enum UserSettings
    {
        ColumnPositions = 1,
        ColumnWidths = 2,
        ColumnVisibilities = 4,
        All = 65535,
    }
    public enum DistinctValuesConstraint { All }

    public delegate void CancelRoutedEventHandler(object sender, CancelRoutedEventArgs e);

    public class CancelRoutedEventArgs : RoutedEventArgs
    {
        public CancelRoutedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source) { }
        public bool Cancel { get; set; }
    }

    public class DataGridSelectionChangedEventArgs : RoutedEventArgs { }

    public class DataGridCurrentChangedEventArgs : RoutedEventArgs { }

    public class QueryDistinctValueEventArgs : EventArgs
    {
        public QueryDistinctValueEventArgs(object dataSourceValue) { DataSourceValue = dataSourceValue; DistinctValue = dataSourceValue; }
        public object DataSourceValue { get; private set; }
        public object DistinctValue { get; set; }
    }

    /// <summary>A column bound to one field of the row items.</summary>
    public abstract class ColumnBase : DependencyObject
    {
        public string FieldName { get; set; }
        public object Title { get; set; }
        public bool ReadOnly { get; set; }
        bool visible = true;
        internal DataGridControl Owner;
        public bool Visible
        {
            get { return visible; }
            set { visible = value; Owner?.RefreshVisibleColumns(); }
        }
        public bool ShowInColumnChooser { get; set; } = true;
        public bool IsMainColumn { get; set; }
        public double Width { get; set; } = 100;
        public CellEditor CellEditor { get; set; }
        public DataTemplate CellContentTemplate { get; set; }
    }

    public class Column : ColumnBase { }

    public class ColumnCollection : ObservableCollection<ColumnBase>
    {
        public ColumnBase this[string fieldName]
        {
            get { return this.FirstOrDefault(c => c.FieldName == fieldName); }
        }
    }

    public class CellEditor : DependencyObject
    {
        public DataTemplate EditTemplate { get; set; }
    }

    /// <summary>The binding an edit template uses to reach the content of the cell it edits.</summary>
    public class CellEditorBinding : Binding
    {
        public CellEditorBinding() : base("Content")
        {
            RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(Cell), 1);
            Mode = BindingMode.TwoWay;
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        }
    }

    /// <summary>
    /// A cell shows its row item's field. A cell of a column that is not read-only goes into edit on
    /// a click or a typed key: it shows the column's edit template, or a text box, bound to its
    /// content. Enter or leaving the cell ends the edit (Escape cancels it): EditEnding may cancel
    /// the end, then the content is written to the item and EditEnded follows.
    /// </summary>
    public class Cell : ContentControl
    {
        public static readonly RoutedEvent EditEndingEvent = EventManager.RegisterRoutedEvent(
            "EditEnding", RoutingStrategy.Bubble, typeof(CancelRoutedEventHandler), typeof(Cell));
        public static readonly RoutedEvent EditEndedEvent = EventManager.RegisterRoutedEvent(
            "EditEnded", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Cell));

        public static void AddEditEndingHandler(DependencyObject d, CancelRoutedEventHandler handler) { ((UIElement)d).AddHandler(EditEndingEvent, handler); }
        public static void AddEditEndedHandler(DependencyObject d, RoutedEventHandler handler) { ((UIElement)d).AddHandler(EditEndedEvent, handler); }

        /// <summary>The editor of a column without a CellEditor: a text box.</summary>
        static readonly DataTemplate TextEditor = NewTextEditor();

        static DataTemplate NewTextEditor()
        {
            var box = new FrameworkElementFactory(typeof(TextBox));
            box.SetBinding(TextBox.TextProperty, new CellEditorBinding());
            var template = new DataTemplate { VisualTree = box };
            template.Seal();
            return template;
        }

        public string FieldName { get; set; }
        public bool IsBeingEdited { get; private set; }
        /// <summary>Whether the content entered fails the binding's conversion or the item's validation.</summary>
        public bool HasValidationError { get; private set; }
        object oldContent;
        DataTemplate viewTemplate;

        /// <summary>
        /// Starts an edit when the cell shows a field of a column that can be edited; the cell being
        /// edited elsewhere in the grid ends its edit first. The row becomes the grid's selected item.
        /// </summary>
        public void BeginEdit()
        {
            var grid = DataRow.FindGrid(this);
            var column = grid?.Columns[FieldName];
            if (IsBeingEdited || column == null || column.ReadOnly || grid.ReadOnly || GetBindingExpression(ContentProperty) == null) return;
            grid.EditingCell?.EndEdit();
            if (grid.EditingCell != null) return;
            var row = Row.FindParent<Row>(this);
            if (row != null && grid.Items.Contains(row.DataContext)) grid.SelectedItem = row.DataContext;
            grid.CurrentColumn = column;
            oldContent = Content;
            viewTemplate = ContentTemplate;
            IsBeingEdited = true;
            grid.EditingCell = this;
            ContentTemplate = column.CellEditor?.EditTemplate ?? TextEditor;
            UpdateLayout();
            var editor = FirstFocusable(this);
            if (editor != null) Keyboard.Focus(editor);
        }

        public void EndEdit()
        {
            if (!IsBeingEdited) return;
            var value = GetBindingExpression(ContentProperty);
            HasValidationError = !value.ValidateWithoutUpdate();
            var ending = new CancelRoutedEventArgs(EditEndingEvent, this);
            RaiseEvent(ending);
            // Cancel keeps the cell in edit; a handler that called CancelEdit has ended it already.
            if (ending.Cancel || !IsBeingEdited) return;
            value.UpdateSource();
            HasValidationError = value.HasError;
            Leave();
            RaiseEvent(new RoutedEventArgs(EditEndedEvent, this));
        }

        public void CancelEdit()
        {
            if (!IsBeingEdited) return;
            Content = oldContent;
            HasValidationError = false;
            Leave();
        }

        void Leave()
        {
            IsBeingEdited = false;
            var grid = DataRow.FindGrid(this);
            if (grid != null && grid.EditingCell == this) grid.EditingCell = null;
            ContentTemplate = viewTemplate;
        }

        static UIElement FirstFocusable(DependencyObject d)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(d); i++)
            {
                var child = VisualTreeHelper.GetChild(d, i);
                if (child is UIElement u && u.Focusable && u.IsEnabled) return u;
                var inner = FirstFocusable(child);
                if (inner != null) return inner;
            }
            return null;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            BeginEdit();
        }

        /// <summary>A key typed on the cell starts the edit with that text in the editor's text box.</summary>
        protected override void OnTextInput(TextCompositionEventArgs e)
        {
            base.OnTextInput(e);
            if (e.Handled || IsBeingEdited || string.IsNullOrEmpty(e.Text)) return;
            BeginEdit();
            if (IsBeingEdited && Keyboard.FocusedElement is TextBox box)
            {
                box.Text = e.Text;
                box.CaretIndex = box.Text.Length;
                e.Handled = true;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || !IsBeingEdited || (e.Key != Key.Enter && e.Key != Key.Escape)) return;
            if (e.Key == Key.Enter) EndEdit();
            else CancelEdit();
            // The cell keeps the keyboard, so typing starts its next edit.
            if (!IsBeingEdited) Focus();
            e.Handled = true;
        }

        protected override void OnIsKeyboardFocusWithinChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnIsKeyboardFocusWithinChanged(e);
            if (IsBeingEdited && !(bool)e.NewValue) EndEdit();
        }
    }

    public class DataCell : Cell
    {
        public Row ParentRow { get { return Row.FindParent<Row>(this); } }
        public ColumnBase ParentColumn
        {
            get { return DataRow.FindGrid(this)?.Columns[FieldName]; }
        }
    }

    public class CellCollection
    {
        readonly Row row;
        internal CellCollection(Row row) { this.row = row; }
        public Cell this[string fieldName]
        {
            get { return row.CellList.FirstOrDefault(c => c.FieldName == fieldName); }
        }
        public int Count { get { return row.CellList.Count; } }
    }

    public abstract class Row : Control
    {
        internal readonly List<Cell> CellList = new List<Cell>();
        protected Row() { Cells = new CellCollection(this); }
        public CellCollection Cells { get; private set; }

        internal static T FindParent<T>(DependencyObject d) where T : DependencyObject
        {
            d = d == null ? null : (VisualTreeHelper.GetParent(d) ?? LogicalTreeHelper.GetParent(d));
            while (d != null && !(d is T))
                d = VisualTreeHelper.GetParent(d) ?? LogicalTreeHelper.GetParent(d);
            return d as T;
        }
    }

    /// <summary>A row that shows one item; it makes a cell for each column of its grid.</summary>
    public class DataRow : Row
    {
        public DataRow()
        {
            Loaded += (s, e) => BuildCells();
        }

        /// <summary>
        /// Cells are built once, on the row's first load, from the columns as they are then. Later
        /// changes to Columns, a column's Width or its Visible reach only VisibleColumns, not rows
        /// already built, whereas Xceed updates its rows when columns change.
        /// </summary>
        void BuildCells()
        {
            var grid = FindGrid(this);
            if (grid == null || CellList.Count > 0) return;
            var panel = new StackPanel { Orientation = Orientation.Horizontal };
            foreach (var col in grid.Columns)
            {
                var cell = new DataCell { FieldName = col.FieldName, Width = col.Width, Visibility = col.Visible ? Visibility.Visible : Visibility.Collapsed };
                if (!string.IsNullOrEmpty(col.FieldName) && DataContext != null)
                    cell.SetBinding(ContentControl.ContentProperty, new Binding(col.FieldName)
                    {
                        Source = DataContext,
                        Mode = col.ReadOnly ? BindingMode.OneWay : BindingMode.TwoWay,
                        // an edit reaches the item when it ends (Cell.EndEdit)
                        UpdateSourceTrigger = UpdateSourceTrigger.Explicit,
                        ValidatesOnDataErrors = true,
                        ValidatesOnExceptions = true
                    });
                CellList.Add(cell);
                panel.Children.Add(cell);
            }
            AddVisualChild(panel);
            AddLogicalChild(panel);
            content = panel;
        }

        UIElement content;
        protected override int VisualChildrenCount { get { return content == null ? 0 : 1; } }
        protected override Visual GetVisualChild(int index) { return content; }
        protected override Size MeasureOverride(Size constraint) { if (content == null) return new Size(); content.Measure(constraint); return content.DesiredSize; }
        protected override Size ArrangeOverride(Size arrangeBounds) { content?.Arrange(new Rect(arrangeBounds)); return arrangeBounds; }

        internal static DataGridControl FindGrid(DependencyObject d)
        {
            while (d != null && !(d is DataGridControl))
                d = VisualTreeHelper.GetParent(d) ?? LogicalTreeHelper.GetParent(d);
            return d as DataGridControl;
        }
    }

    /// <summary>The collection view Xceed grids bind to: a list view with auto-filter settings.</summary>
    public class DataGridCollectionView : ListCollectionView
    {
        /// <summary>
        /// AutoFilterMode, DistinctValuesConstraint and StatFunctions are only stored here: this
        /// view applies no auto-filter and computes no statistics, unlike Xceed's collection view.
        /// </summary>
        public DataGridCollectionView(IEnumerable source) : base(source as IList ?? source.Cast<object>().ToList()) { }
        public AutoFilterMode AutoFilterMode { get; set; }
        public DistinctValuesConstraint DistinctValuesConstraint { get; set; }
        public ObservableCollection<object> StatFunctions { get; } = new ObservableCollection<object>();
    }

    /// <summary>
    /// This source keeps its settings without using them, and it yields whatever view the base
    /// CollectionViewSource creates, not a DataGridCollectionView as Xceed's source does.
    /// </summary>
    public class DataGridCollectionViewSource : CollectionViewSource
    {
        public bool AutoCreateItemProperties { get; set; } = true;
        public AutoFilterMode AutoFilterMode { get; set; }
        public DistinctValuesConstraint DistinctValuesConstraint { get; set; }
    }

    /// <summary>The grid's view of one level of items; master/detail grids have one per expanded item.</summary>
    public class DataGridContext
    {
        readonly HashSet<object> expanded = new HashSet<object>();
        public DataGridContext ParentDataGridContext { get; internal set; }
        public object ParentItem { get; internal set; }
        /// <summary>
        /// Expanding and collapsing only record the item in a set; no detail rows are shown, unlike
        /// Xceed, which displays the item's details.
        /// </summary>
        public void ExpandDetails(object item) { expanded.Add(item); }
        public void CollapseDetails(object item) { expanded.Remove(item); }
    }

    /// <summary>The grid: an items control with selection, named columns, editing and export.</summary>
    public class DataGridControl : MultiSelector
    {
        readonly DataGridContext rootContext;

        public DataGridControl()
        {
            CanSelectMultipleItems = true;
            Columns.CollectionChanged += (s, e) => RefreshVisibleColumns();
            rootContext = new DataGridContext();
            base.SelectionChanged += (s, e) =>
            {
                CurrentItem = SelectedItem;
                SelectionChanged?.Invoke(this, new DataGridSelectionChangedEventArgs());
            };
        }

        public new event EventHandler<DataGridSelectionChangedEventArgs> SelectionChanged;

        public ColumnCollection Columns { get; } = new ColumnCollection();
        /// <summary>Whether rows may be dragged out of the grid.</summary>
        public bool AllowDrag { get; set; }
        /// <summary>The visible columns in order; it is reset whenever the columns change.</summary>
        public ObservableCollection<ColumnBase> VisibleColumns { get { return visible; } }
        readonly VisibleColumnCollection visible = new VisibleColumnCollection();

        class VisibleColumnCollection : ObservableCollection<ColumnBase>
        {
            /// <summary>Replaces the contents and raises a single Reset.</summary>
            public void ResetTo(IEnumerable<ColumnBase> columns)
            {
                Items.Clear();
                foreach (var c in columns) Items.Add(c);
                OnPropertyChanged(new PropertyChangedEventArgs("Count"));
                OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
            }
        }

        internal void RefreshVisibleColumns()
        {
            foreach (var c in Columns) c.Owner = this;
            visible.ResetTo(Columns.Where(c => c.Visible).ToList());
        }

        /// <summary>
        /// The view is stored but never read. Rows are always laid out as a horizontal stack of
        /// cells, so TableView and CardView settings change nothing on screen, unlike Xceed.
        /// </summary>
        public Views.ViewBase View { get; set; }
        public bool ReadOnly { get; set; }
        public bool AutoCreateColumns { get; set; } = true;
        public SelectionMode SelectionMode
        {
            get { return CanSelectMultipleItems ? SelectionMode.Extended : SelectionMode.Single; }
            set { CanSelectMultipleItems = value != SelectionMode.Single; }
        }
        public event EventHandler<DataGridCurrentChangedEventArgs> CurrentChanged;

        object currentItem;
        public object CurrentItem
        {
            get { return currentItem; }
            set
            {
                if (Equals(value, currentItem)) return;
                currentItem = value;
                CurrentChanged?.Invoke(this, new DataGridCurrentChangedEventArgs());
            }
        }
        public ColumnBase CurrentColumn { get; set; }
        /// <summary>The cell in edit, if any.</summary>
        internal Cell EditingCell;
        public bool IsBeingEdited { get { return EditingCell != null; } }

        public void EndEdit() { EditingCell?.EndEdit(); }
        public void CancelEdit() { EditingCell?.CancelEdit(); }

        protected override DependencyObject GetContainerForItemOverride() { return new DataRow(); }
        protected override bool IsItemItsOwnContainerOverride(object item) { return item is Row; }
        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            if (AutoCreateColumns && Columns.Count == 0 && newValue != null)
            {
                foreach (PropertyDescriptor p in ItemProperties(newValue))
                    Columns.Add(new Column { FieldName = p.Name, Title = p.DisplayName, ReadOnly = p.IsReadOnly });
            }
        }

        public DependencyObject GetContainerFromItem(object item) { return ItemContainerGenerator.ContainerFromItem(item); }
        public int GetIndexFromContainer(DependencyObject container) { return ItemContainerGenerator.IndexFromContainer(container); }
        public void BringItemIntoView(object item)
        {
            (GetContainerFromItem(item) as FrameworkElement)?.BringIntoView();
        }

        public IEnumerable<DataGridContext> GetChildContexts()
        {
            // A fresh context is made for every item on each call, whether its details are
            // expanded or not. Xceed returns the contexts of expanded details only, so
            // ExpandDetails on one of these contexts does not carry over to the next call.
            return Items.Cast<object>().Select(i => new DataGridContext { ParentDataGridContext = rootContext, ParentItem = i });
        }

        static PropertyDescriptorCollection ItemProperties(IEnumerable source)
        {
            if (source is ITypedList typed) return typed.GetItemProperties(null);
            var first = source.Cast<object>().FirstOrDefault();
            return first == null ? PropertyDescriptorCollection.Empty : TypeDescriptor.GetProperties(first);
        }

        /// <summary>The visible columns and the row values as text, in the grid's order.</summary>
        List<string[]> Table()
        {
            var cols = Columns.Where(c => c.Visible && !string.IsNullOrEmpty(c.FieldName)).ToList();
            var rows = new List<string[]> { cols.Select(c => Convert.ToString(c.Title ?? c.FieldName)).ToArray() };
            foreach (var item in Items)
            {
                var props = TypeDescriptor.GetProperties(item);
                rows.Add(cols.Select(c => Convert.ToString(props[c.FieldName]?.GetValue(item))).ToArray());
            }
            return rows;
        }

        static string CsvField(string s)
        {
            s = s ?? "";
            return s.IndexOfAny(new[] { ',', '"', '\n', '\r' }) >= 0 ? "\"" + s.Replace("\"", "\"\"") + "\"" : s;
        }

        public void ExportToCsv(string fileName)
        {
            File.WriteAllLines(fileName, Table().Select(r => string.Join(",", r.Select(CsvField))));
        }

        /// <summary>Writes the grid as an Excel 2003 XML spreadsheet.</summary>
        public void ExportToExcel(string fileName)
        {
            var sb = new StringBuilder();
            sb.AppendLine("<?xml version=\"1.0\"?>");
            sb.AppendLine("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\"><Worksheet ss:Name=\"Sheet1\"><Table>");
            foreach (var r in Table())
            {
                sb.Append("<Row>");
                foreach (var v in r) sb.Append("<Cell><Data ss:Type=\"String\">").Append(System.Security.SecurityElement.Escape(v)).Append("</Data></Cell>");
                sb.AppendLine("</Row>");
            }
            sb.AppendLine("</Table></Worksheet></Workbook>");
            File.WriteAllText(fileName, sb.ToString());
        }

        public void ExportToXps(string fileName)
        {
            using (var package = System.IO.Packaging.Package.Open(fileName, FileMode.Create))
            using (var doc = new System.Windows.Xps.Packaging.XpsDocument(package))
                System.Windows.Xps.Packaging.XpsDocument.CreateXpsDocumentWriter(doc).Write(this);
        }

        /// <summary>
        /// No preview window is shown: the grid goes straight to Print. The fitToPage, pageSize and
        /// printableSize arguments are ignored, and progress is reported once, as page 1. Xceed
        /// opens a print preview window instead.
        /// </summary>
        public void ShowPrintPreviewWindow(string title, bool showPrintDialog, EventHandler<Print.ProgressEventArgs> progress,
            bool fitToPage, Size pageSize, Size printableSize)
        {
            Print(title, showPrintDialog);
            progress?.Invoke(this, new Print.ProgressEventArgs(new Print.ProgressInfo { CurrentPageNumber = 1 }));
        }

        /// <summary>
        /// pageSize and fitToPage are ignored here; the grid is written exactly as the one-argument
        /// overload writes it.
        /// </summary>
        public void ExportToXps(string fileName, Size pageSize, bool fitToPage) { ExportToXps(fileName); }

        /// <summary>Stores the position, width and visibility of each column under its field name.</summary>
        public void SaveUserSettings(Settings.SettingsRepository repository, UserSettings settings)
        {
            // The settings flags are ignored: position, width and visibility are always saved for
            // every column, unlike Xceed, which saves only the requested kinds. LoadUserSettings
            // does honour the flags.
            repository.Columns.Clear();
            for (int i = 0; i < Columns.Count; i++)
                repository.Columns.Add(new Settings.ColumnSettings { FieldName = Columns[i].FieldName, Position = i, Width = Columns[i].Width, Visible = Columns[i].Visible });
        }

        public void LoadUserSettings(Settings.SettingsRepository repository, UserSettings settings)
        {
            if (repository == null) return;
            foreach (var saved in repository.Columns.OrderBy(c => c.Position))
            {
                var col = Columns[saved.FieldName];
                if (col == null) continue;
                if ((settings & UserSettings.ColumnWidths) != 0) col.Width = saved.Width;
                if ((settings & UserSettings.ColumnVisibilities) != 0) col.Visible = saved.Visible;
                if ((settings & UserSettings.ColumnPositions) != 0 && saved.Position < Columns.Count)
                    Columns.Move(Columns.IndexOf(col), saved.Position);
            }
            RefreshVisibleColumns();
        }

        /// <summary>
        /// The grid's visual is printed as it is laid out on screen, as a single page, instead of
        /// the rows being paginated as Xceed does.
        /// </summary>
        public void Print(string jobDescription, bool showPrintDialog)
        {
            var dlg = new PrintDialog();
            if (!showPrintDialog || dlg.ShowDialog() == true)
                dlg.PrintVisual(this, jobDescription);
        }
    }
}

namespace Xceed.Wpf.DataGrid.Views
{
    public abstract class ViewBase : DependencyObject
    {
        public bool UseDefaultHeadersFooters { get; set; } = true;
        public ObservableCollection<DataTemplate> FixedHeaders { get; } = new ObservableCollection<DataTemplate>();
        public ObservableCollection<DataTemplate> FixedFooters { get; } = new ObservableCollection<DataTemplate>();
    }
    public class TableView : ViewBase
    {
        public bool ShowRowSelectorPane { get; set; } = true;
        public bool ShowFixedColumnSplitter { get; set; } = true;
        public bool IsAlternatingRowStyleEnabled { get; set; }
    }
    public class CardView : ViewBase
    {
        public bool AllowCardResize { get; set; }
        public bool HideEmptyCells { get; set; }
        public bool ShowScrollTip { get; set; }
    }
}

namespace Xceed.Wpf.DataGrid.Settings
{
    /// <summary>Saved column settings of grids, kept by name; serialisable with XmlSerializer.</summary>
    public class SettingsRepository
    {
        public List<ColumnSettings> Columns { get; set; } = new List<ColumnSettings>();
    }

    public class ColumnSettings
    {
        public string FieldName { get; set; }
        public int Position { get; set; }
        public double Width { get; set; }
        public bool Visible { get; set; }
    }
}

namespace Xceed.Wpf.DataGrid.Print
{
    public class ProgressInfo
    {
        public int CurrentPageNumber { get; set; }
    }

    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(ProgressInfo info) { ProgressInfo = info; }
        public ProgressInfo ProgressInfo { get; private set; }
    }
}
