/*
 * Creates Syncfusion SfDataGrid columns from a field name, a caption and a GridFieldType. Each
 * column is made read-only, appended to the given GridControl and returned so the caller can
 * adjust it further. The field type decides the column class, alignment and format. With
 * GridFieldType.None, the field name alone decides between an image column and a text column. The
 * second overload also loads a font asset for header and cells, but it has no Check case and no
 * format argument.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.FENVOTRO.Droid.Utils;
using Syncfusion.SfDataGrid;
using System;

namespace SolmeVik.Droid.Controls
{
    public class GridUtils
    {
        /// <summary>
        /// Example: AddColumn(grid, "Amount", "Sum", gridFieldType: GridFieldType.Number) gives a
        /// visible, non-editable, right-aligned numeric column with format "##,##0.##". A width of
        /// 0 leaves the grid's default width.
        /// </summary>
        public static GridColumn AddColumn(
            GridControl gridControl,
            string pFieldName,
            string pCaption,
            bool pVisible = true,
            ColumnSizer columnSizer = ColumnSizer.None,
            GridFieldType gridFieldType = GridFieldType.None,
            int width = 0,
            string format = "")
        {
            //Типүү

            GridColumn column = null;

            if (gridFieldType != GridFieldType.None)
            {
                // Check maps to a switch column; Number, DateTime and every other non-None value
                // go through the chain below, and unknown types end as text.
                if (gridFieldType == GridFieldType.Check)
                    column = new GridSwitchColumn { IsHidden = !pVisible };
                else if (gridFieldType == GridFieldType.Number)
                {
                    column = new GridNumericColumn { IsHidden = !pVisible, NumberDecimalDigits = 0, NumberDecimalSeparator = "," };
                    // A null or empty format falls back to the grouped pattern; any
                    // caller-supplied format replaces it entirely.
                    column.Format = string.IsNullOrEmpty(format) ? "##,##0.##" : format;
                    column.TextAlignment = GravityFlags.CenterVertical | GravityFlags.Right;
                }
                else if (gridFieldType == GridFieldType.DateTime)
                {
                    column = new GridDateTimeColumn { IsHidden = !pVisible };
                    // Dates always use yyyy/MM/dd; the format argument has no effect for this
                    // type.
                    column.Format = "yyyy/MM/dd";
                    column.TextAlignment = GravityFlags.CenterVertical | GravityFlags.Left;
                }
                else
                {
                    column = new GridTextColumn { IsHidden = !pVisible };
                    column.TextAlignment = GravityFlags.CenterVertical | GravityFlags.Left;
                }
            }
            else
            {
                // Case-sensitive substring test: "ProductImage" yields an image column,
                // "productimage" a text column; a null field name throws here, but only on this
                // None branch.
                bool cellTypeImage = pFieldName.Contains("Image");

                if (cellTypeImage)
                    column = new GridImageColumn { IsHidden = !pVisible };
                else
                {
                    column = new GridTextColumn { IsHidden = !pVisible };
                    column.TextAlignment = GravityFlags.CenterVertical | GravityFlags.Left;
                }
            }

            //Нэр

            column.MappingName = pFieldName;

            //Толгой

            column.HeaderText = pCaption;

            //Өргөн утга

            if (width != 0)
                column.Width = width;

            //Размер

            column.ColumnSizer = columnSizer;

            //Засах эсэх

            column.AllowEditing = false;

            //Нэмэх

            gridControl.Columns.Add(column);

            // The column is already in gridControl.Columns when returned, so changes made by the
            // caller apply to the live column.
            return column;
        }

        /// <summary>
        /// Same selection as above, except that GridFieldType.Check has no branch and becomes a
        /// left-aligned text column, and numeric columns get no decimal or format settings.
        /// </summary>
        public static GridColumn AddColumn(
            Context context,
            GridControl gridControl,
            string pFieldName,
            string pCaption,
            bool pVisible,
            ColumnSizer columnSizer,
            GridFieldType gridFieldType,
            int width = 0)
        {
            //Типүү

            GridColumn column = null;

            // A new Typeface is created from the asset on every call, so there is one per column,
            // shared by header and record text.
            Typeface font = Typeface.CreateFromAsset(context.Assets, "fonts/ptsansregular.ttf");

            if (gridFieldType != GridFieldType.None)
            {
                if (gridFieldType == GridFieldType.Number)
                {
                    column = new GridNumericColumn { IsHidden = !pVisible };
                    column.TextAlignment = GravityFlags.CenterVertical | GravityFlags.Right;
                }
                else if (gridFieldType == GridFieldType.DateTime)
                {
                    column = new GridDateTimeColumn { IsHidden = !pVisible };
                    column.Format = "yyyy/MM/dd";
                    column.TextAlignment = GravityFlags.CenterVertical | GravityFlags.Left;
                }
                else
                {
                    column = new GridTextColumn { IsHidden = !pVisible };
                    column.TextAlignment = GravityFlags.CenterVertical | GravityFlags.Left;
                }
            }
            else
            {
                bool cellTypeImage = pFieldName.Contains("Image");

                if (cellTypeImage)
                    column = new GridImageColumn { IsHidden = !pVisible };
                else
                {
                    column = new GridTextColumn { IsHidden = !pVisible };
                    column.TextAlignment = GravityFlags.CenterVertical | GravityFlags.Left;
                }
            }

            //Фонт

            column.HeaderFont = font;
            column.RecordFont = font;

            //Нэр

            column.MappingName = pFieldName;

            //Толгой

            column.HeaderText = pCaption;

            //Өргөн утга

            if (width != 0)
                column.Width = width;

            //Размер

            column.ColumnSizer = columnSizer;

            //Засах эсэх

            column.AllowEditing = false;

            //Нэмэх

            gridControl.Columns.Add(column);

            return column;
        }
    }
}
