/*
 * Shows one employee's career path as a tree diagram of circular nodes. The employee picker
 * (cdeEmployee) supplies the id, and each Filled or Cleared event reruns LoadData. LoadData
 * fetches the career steps and binds them to the diagram through their Id and ParentId properties.
 * The diagram then raises BeginNodeRender for each node, which sets its style, its Name and two
 * labels. EndNodeLayout later depends on that Name parsing as an integer and on the labels' order.
 * Tapping a node opens CareerDevelopmentLineActivity with that node's model.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Views;
using AndroidX.Core.Content;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using Syncfusion.SfDiagram.Android;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Карьер хөгжил", ScreenOrientation = ScreenOrientation.Portrait)]
    public class CereerDevelopmentActivity : BaseAppCompatActivity
    {
        SfDiagram diagram;
        AndroidX.CardView.Widget.CardView cvNull;
        AndroidX.CardView.Widget.CardView llFilter;
        CodeEdit cdeEmployee;
        /// <summary>
        /// Gives 0 when the picker has no selection. LoadData reads 0 as "no employee" and skips
        /// the query.
        /// </summary>
        long EmployeePkId
        {
            get { return (cdeEmployee.GetPkId() == null ? 0 : (cdeEmployee.GetPkId())).GetValueOrDefault(); }
            set { cdeEmployee.PkId = value; }
        }
        public CereerDevelopmentActivity()
        {
            LayoutName = "career_development";
        }
        public override void InitControls()
        {
            try
            {
                diagram = ResourcesUtils.FindViewById<SfDiagram>(this, "diagram_control");
                cvNull = ResourcesUtils.FindViewById<AndroidX.CardView.Widget.CardView>(this, "cvNull");
                cdeEmployee = ResourcesUtils.FindViewById<CodeEdit>(this, "cdeEmployee");
                llFilter = ResourcesUtils.FindViewById<AndroidX.CardView.Widget.CardView>(this, "llFilter");

                // Selects which lookup list the picker uses. The same id is set in
                // EmployeeSupplyListActivity.
                cdeEmployee.SolmeVik.CodeEditId = "MobileEmployee";
                // These handlers are attached before any data source is set, so they also fire for
                // the nodes LoadData builds later.
                diagram.BeginNodeRender += Diagram_BeginNodeRender;
                diagram.NodeClicked += Diagram_NodeClicked;
                diagram.EndNodeLayout += Diagram_EndNodeLayout;
                diagram.EnableZoomAndPan = true;
                diagram.IsReadOnly = true;
                diagram.TextAlignment = Android.Views.TextAlignment.Gravity;
                this.Window.SetSoftInputMode(SoftInput.StateHidden);

                cdeEmployee.Filled += CdeEmployeeCoinAmount_Filled;
                cdeEmployee.Cleared += CdeEmployeeCoinAmount_Cleared;
                HRMobileUtils.IsShowEmployeeFilter(llFilter, cdeEmployee); 
            }
            catch (Exception ex) { UserInterfaceUtils.ShowError(this, ex, "Алдаа"); }
        }
        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                List<EmployeeCareerDevelopmentModel> employeeCareerDevelopmentModel = new List<EmployeeCareerDevelopmentModel>();
                // With no employee selected, or after the picker is cleared, the list stays empty
                // and the empty-state card is shown instead of the diagram.
                if (EmployeePkId != 0)
                {
                    using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                    {
                        employeeCareerDevelopmentModel = await businessLogic.GetEmployeeCareerDevelopment(EmployeePkId);
                    }
                }

                // A null result is treated the same as an empty one.
                if (employeeCareerDevelopmentModel != null && employeeCareerDevelopmentModel.Count > 0)
                {
                    diagram.Visibility = ViewStates.Visible;
                    cvNull.Visibility = ViewStates.Gone;

                    // "Id" and "ParentId" are property names on EmployeeCareerDevelopmentModel.
                    // The diagram links each row to the row whose Id equals its ParentId, so a row
                    // whose parent is not in the list becomes a root.
                    diagram.DataSourceSettings = new DataSourceSettings { DataSource = employeeCareerDevelopmentModel, Id = "Id", ParentId = "ParentId" };
                    // The tree grows from right to left. EndNodeLayout later overrides each node's
                    // horizontal position.
                    DirectedTreeLayout directedTreeLayout = new DirectedTreeLayout
                    {
                        HorizontalSpacing = 120,
                        VerticalSpacing = 150,
                        TreeOrientation = TreeOrientation.RightToLeft,
                        Type = LayoutType.Both
                    };

                    diagram.LayoutManager = new LayoutManager() { Layout = directedTreeLayout };
                }
                else
                {
                    diagram.Visibility = ViewStates.Gone;
                    cvNull.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception ex) { UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна."); }
            finally { UserInterfaceUtils.CloseLoading(); }
        }

        /// <summary>
        /// Runs for each node before it is drawn. node.Content is the
        /// EmployeeCareerDevelopmentModel row the node was built from.
        /// </summary>
        private void Diagram_BeginNodeRender(object sender, BeginNodeRenderEventArgs args)
        {
            Node node = args.Item;

            // Filled steps take the app colour resource BC13 for both fill and outline; unfilled
            // steps are light gray.
            Android.Graphics.Color color = new Android.Graphics.Color(ContextCompat.GetColor(this, Resource.Color.BC13));
            EmployeeCareerDevelopmentModel item = node.Content as EmployeeCareerDevelopmentModel;
            Style style = new Style
            {
                Brush = item.IsFilled ? new SolidBrush(color) : new SolidBrush(Android.Graphics.Color.LightGray),
                StrokeBrush = item.IsFilled ? new SolidBrush(color) : new SolidBrush(Android.Graphics.Color.LightGray)
            };
            node.Style = style;
            node.ShapeType = ShapeType.Circle;
            node.Width = 200;
            node.Height = 200;
            // EndNodeLayout converts Name back to an int, so each Id must be a numeric string.
            node.Name = item.Id;

            // The Id label is added first (index 0) and the position label second (index 1).
            // EndNodeLayout moves the label at index 1, so this order must be kept.
            node.Annotations.Add(
                new Annotation
                {
                    Content = item.Id,
                    FontSize = 34,
                    TextBrush = new SolidBrush(Android.Graphics.Color.White),
                });
            node.Annotations.Add(
                new Annotation
                {
                    Content = item.PositionName + " / " + item.PositionDegreeName,
                    FontSize = 26,
                    TextBrush = new SolidBrush(Android.Graphics.Color.Black),
                });
        }

        private void Diagram_NodeClicked(object sender, NodeClickedEventArgs args)
        {
            try
            {
                Node node = args.Item;
                EmployeeCareerDevelopmentModel item = node.Content as EmployeeCareerDevelopmentModel;

                Dictionary<string, Object> dictionary = new Dictionary<string, Object>();
                // The receiving activity reads the model under the key "CareerModel".
                dictionary.Add("CareerModel", item);

                ActivityUtils.StartActivity(typeof(CareerDevelopmentLineActivity), this, dictionary);
            }
            catch (Exception ex) { UserInterfaceUtils.ShowError(this, ex, "Алдаа"); }
        }

        /// <summary>
        /// Runs after the tree layout has placed every node. It replaces the layout's X positions
        /// with two fixed columns, chosen by the parity of the node's Id.
        /// </summary>
        private void Diagram_EndNodeLayout(object sender, EventArgs e)
        {
            var diagram = sender as SfDiagram;
            foreach (Node node in diagram.Nodes)
            {
                int id = Convert.ToInt32(node.Name);
                // Even Ids go to X = 200 with their position label pushed to the right (OffsetX
                // 1.7). Odd Ids go to X = 650 with the label shifted left (-0.5). For example, Id
                // "4" lands at 200 and Id "5" at 650, so consecutive steps zigzag between the
                // columns.
                if (id % 2 == 0)
                {
                    node.OffsetX = 200;
                    Annotation anno = node.Annotations[1];
                    anno.AnnotationPositions = AnnotationPositions.Below;
                    anno.OffsetX = 1.7;
                    anno.OffsetY = 0.5;
                }
                else
                {
                    node.OffsetX = 650;
                    Annotation anno = node.Annotations[1];
                    anno.AnnotationPositions = AnnotationPositions.Below;
                    anno.OffsetX = -0.5;
                    anno.OffsetY = 0.5;
                }

                // Only the first incoming and the first outgoing connector are switched to
                // right-angled segments.
                Connector incommingConnector = node.InConnectors.FirstOrDefault();
                if (incommingConnector != null)
                    incommingConnector.SegmentType = SegmentType.Orthogonal;

                Connector outgoingConnector = node.OutConnectors.FirstOrDefault();
                if (outgoingConnector != null)
                    outgoingConnector.SegmentType = SegmentType.Orthogonal;
            }
        }
        private void CdeEmployeeCoinAmount_Filled(object sender, EventArgs e)
        {
            LoadData();
        }
        private void CdeEmployeeCoinAmount_Cleared(object sender, EventArgs e)
        {
            LoadData();
        }
    }
}
