/*
 * Draws the department hierarchy as a read-only organisation chart using a Syncfusion SfDiagram.
 * LoadData fetches a list of DepartmentModel objects and binds it as the diagram's data source,
 * telling the diagram which properties hold each node's id and its parent's id, and then arranges
 * the nodes with a top-to-bottom directed tree layout. As the diagram renders each node,
 * Diagram_BeginNodeRender gives it a fixed size, an outlined style and a text label taken from
 * that node's DepartmentModel.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Newtonsoft.Json;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using Syncfusion.SfDiagram.Android;
using System;
using System.Collections.Generic;


namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Хэлтэс, тасаг", ScreenOrientation = ScreenOrientation.Portrait)]
    public class DepartmentListActivity : BaseAppCompatActivity
    {
        private SfDiagram diagram;

        public DepartmentListActivity ()
        {
            LayoutName = "department_list";
        }

        public override void InitControls()
        {
            try
            {
                diagram = FindViewById<SfDiagram>("diagram_control");
                // The render handler is attached before LoadData assigns the data source, so it is
                // already in place when the nodes generated from that data are drawn.
                diagram.BeginNodeRender += Diagram_BeginNodeRender;
                Window.SetSoftInputMode(SoftInput.StateHidden);
                LoadData();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        protected override async void LoadData ()
        {
            try
            {
                // Begins as an empty list, so if the await throws, the catch block runs and no
                // data source is assigned at all.
                List<DepartmentModel> DepartmentModel = new List<DepartmentModel>();
                UserInterfaceUtils.ShowLoading(this);
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    DepartmentModel = await businessLogic.GetDepartments();
                }
                // Id and ParentId are the names of DepartmentModel properties; the diagram makes a
                // node a child of the node whose DepartmentPkId matches its DepartmentParentPkId.
                diagram.DataSourceSettings = new DataSourceSettings()
                {
                    DataSource = DepartmentModel,
                    Id = "DepartmentPkId",
                    ParentId = "DepartmentParentPkId",
                };

                // Sibling departments are spaced 120 units apart horizontally, while levels have a
                // vertical spacing of 0.
                var tree = new DirectedTreeLayout
                {
                    HorizontalSpacing = 120,
                    VerticalSpacing = 0,
                    TreeOrientation = TreeOrientation.TopTobottom
                    
                };
                
                diagram.LayoutManager = new LayoutManager() { Layout = tree };
                diagram.TextAlignment = TextAlignment.Gravity;
                diagram.EnableZoomAndPan = true;
                // Users can zoom and pan around the chart, but read-only mode stops them from
                // editing the nodes.
                diagram.IsReadOnly = true;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Called once per node while the diagram is rendering, and styles each node in the same
        /// way.
        /// </summary>
        private void Diagram_BeginNodeRender(object sender, BeginNodeRenderEventArgs args)
        {


            // Item.Content holds the DepartmentModel the node was generated from, and the
            // annotation below reads its name from there.
            Node node = args.Item;
            node.Style = new Syncfusion.SfDiagram.Android.Style()
            {
                Brush = new Syncfusion.SfDiagram.Android.SolidBrush(Android.Graphics.Color.Transparent),
                StrokeBrush = new Syncfusion.SfDiagram.Android.SolidBrush(Android.Graphics.Color.DarkSlateGray),
            };

            // Every node gets the same 150 by 100 box no matter how long its department name is.
            node.Width = 150;
            node.Height = 100;

            var annotations = node.Annotations;
            Annotation annotation = new Annotation
            {
                Content = (node.Content as DepartmentModel).DepartmentName,
                FontSize = 14,
                TextBrush = new Syncfusion.SfDiagram.Android.SolidBrush(Android.Graphics.Color.Black)
            };

            // Adds to the node's existing annotations rather than replacing them.
            annotations.Add(annotation);
        }
    }
}
