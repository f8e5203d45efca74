/*
 * Shows a Parameter's data as an OxyPlot chart inside a Windows Forms user control, either as live
 * samples appended by value-change events or as a list of records drawn in one pass. Init
 * subscribes to the parameter's events, takes size, colours and range from the matching stored
 * component, builds the model in SetGraph and then adjusts its axes in ModGraph. Live samples go
 * to the series in lineDataSets or to the shared series fields s1, b1, c1 and sc1, while drawList
 * rebuilds the whole model from localList for master and detail lists. ClearAll empties every
 * series and reruns ModGraph, and a left click near a line or scatter point copies its x value to
 * the parameter's CurrentIndex. In expert mode, releasing the mouse writes position and size back
 * to the component, and a popup menu offers a print preview of the title and a bitmap of the plot.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.WindowsForms;
using System.Collections.Generic;
using Diagnose;
using Logging;

namespace ParameterControls
{
    /// <summary>
    /// A custom-painted user control. The designer children (buttons, text boxes, track bar, title
    /// label and panel) sit on a background bitmap that OnPaintBackground builds and caches, and
    /// SetGraph docks the OxyPlot view into panel1.
    /// </summary>
    public class ParameterGraph : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Fixed id with the same value in every instance. Its strId is what stored components are
        /// matched on in the component-change handler, what UpdateParameterComponent and
        /// FindParameterComponent are asked for, and what the popup menu is built with.
        /// </summary>
        public readonly Base.IdBase Id = new Base.IdBase(new Guid("042FE266-E06C-4932-9AB2-B1F29CF806BA"));
        private Log log = new Log("", false);//handles data and evenst logging  
        private bool _logging = false;
        public bool logging
        {
            set { _logging = value; }
            get { return _logging; }
        }
        private CultureInfo culture = new CultureInfo("en-US");

        /// <summary>
        /// The OxyPlot view, created in SetGraph. drawList, ClearAll, ModGraph and GraphImage use
        /// it without a null check, so SetGraph must have run before any of them.
        /// </summary>
        private Plot plot;
        /// <summary>
        /// Series created by SetGraph or drawList, in creation order. Positions matter: live
        /// samples index it with the parameter's DataSerie and drawList with each field's Index.
        /// Both constructors create it before anything else, so Init and the event handlers always
        /// find a list.
        /// </summary>
        private List<Series> lineDataSets;
        /// <summary>
        /// Shared two-colour line used when there is no component and the parameter's unit is
        /// "value"; its click handler is s1_MouseDown, and ClearAll empties it.
        /// </summary>
        private TwoColorLineSeries s1 = new TwoColorLineSeries { Title = "", StrokeThickness = 1 };
        private TwoColorLineSeries tcl = new TwoColorLineSeries { Title = "", StrokeThickness = 1 };
        private LineSeries ls = new LineSeries { Title = "", StrokeThickness = 1 };
        /// <summary>
        /// Shared bar series for enum and boolean samples, with the sample time as value and the
        /// state or order number as category. SetGraph adds it to the model only for an enum
        /// component showing a non-value parameter.
        /// </summary>
        private BarSeries b1 = new BarSeries { Title = "", BarWidth = 2 };
        /// <summary>
        /// Shared column series that takes value samples when an enum component shows a value
        /// parameter; ClearAll empties it.
        /// </summary>
        private ColumnSeries c1 = new ColumnSeries { Title = "", ColumnWidth = 2 };
        /// <summary>
        /// Bottom x axis of SetGraph, 0..1000 by default. ModGraph sets its maximum and tick
        /// interval from the parameter Range, and one SetGraph branch replaces it with a left-side
        /// axis instead.
        /// </summary>
        private LinearAxis linearAxisx;
        /// <summary>
        /// Left y axis. ModGraph writes its interval and limits whenever the relevant unit is
        /// "value", so SetGraph or drawList must have created it before then.
        /// </summary>
        private LinearAxis linearAxisy;
        /// <summary>
        /// Created in SetGraph with the parameter name as title but not added to the model there;
        /// drawList replaces it with an axis that carries the record labels and adds that one.
        /// </summary>
        private CategoryAxis categoryAxisx;
        /// <summary>
        /// Left category axis naming enum entries or boolean states, or, for an enum component
        /// showing a value parameter, a bottom axis of numeric labels built by ModGraph, which
        /// removes any earlier instance first.
        /// </summary>
        private CategoryAxis ca;
        /// <summary>
        /// Shared scatter series for enum and boolean samples: y is the enum order number, or 0 and
        /// 1 for booleans, and x is the sample time. Clicks on it go to sc1_MouseDown.
        /// </summary>
        private ScatterSeries sc1 = new ScatterSeries();
        private PlotLineSerie LocalLineSerie;
        /// <summary>
        /// Points either at the parameter's own list or at the DetailList of its selected item, and
        /// is set right before each drawList call.
        /// </summary>
        private Base.PDBList localList;//lokale representatie van paremetertree paramList en geselecteerd paramTree

        /// <summary>
        /// Always reports no image. An assigned image is kept in logo and the base image is
        /// cleared, so the cached background painted in OnPaintBackground is the only background
        /// drawn.
        /// </summary>
        public override Image BackgroundImage
        {
            get
            {
                return null;
            }
            set
            {
                this.logo = value;
                base.BackgroundImage = null;

                // requiresRedraw makes the next OnPaintBackground rebuild the cached background
                // bitmap instead of reusing it.
                this.requiresRedraw = true;
                this.Invalidate();
            }
        }

        /// <summary>
        /// x of the last clicked point, truncated to int; every click handler that selects a point
        /// copies it to Tot and to the parameter's CurrentIndex.
        /// </summary>
        private int MessageIndex;
        private int Tot;
        /// <summary>
        /// Parameter passed to Init. It stays null when the parameterless constructor is used and
        /// Init is never called, in which case no events are wired and no plot exists.
        /// </summary>
        private Parameter _parameter;

        #region scale parameters
        /// <summary>
        /// dialColor and backGroundBrush go together: the DailColor setter rebuilds the brush with
        /// alpha 120 whenever the colour changes.
        /// </summary>
        private Color dialColor = Color.Honeydew;
        private Brush backGroundBrush = new SolidBrush(Color.FromArgb(120, Color.Honeydew));
        /// <summary>
        /// RimColorBrush is rebuilt from rimColor at alpha 120 by the RimColor setter, by
        /// UpdateParam and by every background rebuild, so its slate-grey start value is replaced
        /// before the first rim is drawn.
        /// </summary>
        private Color rimColor = Color.Red;
        private Brush RimColorBrush = new SolidBrush(Color.FromArgb(120, Color.SlateGray));
        /// <summary>
        /// Range colours taken from the component in UpdateParam. SetGraph uses outOfRangeColor and
        /// rangeColor as the two colours of the value line of a "value" component.
        /// </summary>
        private Color rangeColor = Color.Green;
        private Color outOfRangeColor = Color.Red;
        private Color preOutOfRangeColor = Color.Red;
        /// <summary>
        /// Last clamped size recorded by the resize handler.
        /// </summary>
        private int oldWidth;
        private int oldHeight;
        /// <summary>
        /// Desired size in pixels. InitControl sets it to the control size minus 10, UpdateParam to
        /// the component's stored size, and GraphImage overwrites it with the plot size; Init
        /// copies it into Width and Height.
        /// </summary>
        private int width;
        private int height;
        /// <summary>
        /// Scale range kept by the MinValue and MaxValue setters. Both start at 0, so a positive
        /// MinValue is ignored until MaxValue has been raised above it.
        /// </summary>
        private float minValue;
        private float maxValue;
        private float currentValue;
        /// <summary>
        /// Dirty flag for the cached background. Colour, size and image changes set it;
        /// OnPaintBackground clears it once the bitmap is rebuilt.
        /// </summary>
        private bool requiresRedraw;
        /// <summary>
        /// Cached background at control size, disposed and replaced on every rebuild and disposed
        /// again in Dispose.
        /// </summary>
        private Image backgroundImg;
        private Image logo;
        private Rectangle rectImg;
        /// <summary>
        /// Component whose ControlId matches Id; null until the component-change event delivers
        /// one. SetGraph, ModGraph and the value handler switch on pc.idUnit first and fall back to
        /// the parameter's own unit only when pc is null.
        /// </summary>
        private ParameterComponent pc;
        /// <summary>
        /// Shows the parameter's location when hovering over the control.
        /// </summary>
        private ToolTip toolTip1 = new ToolTip();
        /// <summary>
        /// Created only by the constructor that takes a Parameter. The print menu item previews
        /// prnDocument, whose PrintPage handler lays out the page through CreatePages.
        /// </summary>
        private System.Windows.Forms.PrintPreviewDialog prnPreview;
        private System.Drawing.Printing.PrintDocument prnDocument;
        public int LijstCount;

        /// <summary>
        /// Setting the same colour is a no-op; a new colour disposes the old brush, rebuilds it at
        /// alpha 120 and invalidates the control.
        /// </summary>
        [Category("Scale"), Description("Digital scale color")]
        public Color DailColor
        {
            get { return dialColor; }
            set
            {
                if (dialColor != value)
                {
                    dialColor = value;
                    if (backGroundBrush != null)
                    {
                        backGroundBrush.Dispose();
                    }

                    // set of brush with transparent color
                    backGroundBrush = new SolidBrush(Color.FromArgb(120, this.dialColor));
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Always rebuilds the brush and flags the background for redraw, even when the colour is
        /// unchanged; OnPaintBackground then draws the rim and border with this colour.
        /// </summary>
        [Category("Scale"), Description("Rimcolor")]
        public Color RimColor
        {
            get
            {
                return rimColor;
            }
            set
            {
                rimColor = value;
                if (RimColorBrush != null)
                {
                    RimColorBrush.Dispose();
                }

                // set of brush with transparent color
                RimColorBrush = new SolidBrush(Color.FromArgb(120, rimColor));
                this.requiresRedraw = true;
                this.Invalidate();
            }

        }

        /// <summary>
        /// A value that is not below MaxValue is ignored without error; an accepted value also
        /// pulls currentValue up to it. Example: max 100, setting 120 does nothing, while setting
        /// 20 with current 5 makes current 20.
        /// </summary>
        [Category("Scale"), Description("Mininum value on the scale"), DefaultValue(0.0f)]
        public float MinValue
        {
            get
            {
                return minValue;
            }
            set
            {
                if (value < maxValue)
                {
                    minValue = value;
                    if (currentValue < minValue)
                    {
                        currentValue = minValue;
                    }

                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// A value that is not above MinValue is ignored without error; an accepted value also
        /// pulls currentValue down to it. Example: min 20, setting 10 does nothing, while setting
        /// 50 with current 80 makes current 50.
        /// </summary>
        [Category("Scale"), Description("Maximum value on the scale"), DefaultValue(100.0f)]
        public float MaxValue
        {
            get
            {
                return maxValue;
            }
            set
            {
                if (value > minValue)
                {
                    maxValue = value;
                    if (currentValue > maxValue)
                    {
                        currentValue = maxValue;
                    }

                    this.Invalidate();
                }
            }

        }
        #endregion

        /// <summary>
        /// Wires this control to the parameter. Order matters: the component-change handler is
        /// attached before UpdateParameterComponent so that pc and the stored size are set before
        /// Width and Height are applied, and SetGraph must run before ModGraph because ModGraph
        /// changes the axes SetGraph creates.
        /// </summary>
        public void Init(Parameter SelectedParameter)
        {
            _parameter = SelectedParameter;

            // Tooltip timing in milliseconds: shown after 1 s of hovering, hidden after 5 s, 0.5 s
            // between tips; ShowAlways shows it even when the form is not active.
            toolTip1.AutoPopDelay = 5000;
            toolTip1.InitialDelay = 1000;
            toolTip1.ReshowDelay = 500;
            toolTip1.ShowAlways = true;
            // This reads _parameter.Location before the null check below, so the tooltip line
            // needs a non-null parameter.
            toolTip1.SetToolTip(this, _parameter.Location);
            
            if (_parameter != null)
            {

                _parameter.ModeChange += _parameter_ModeChange;
                _parameter.ParameterComponentChange += new EventHandler(_parameter_ParameterComponentChange);
                _parameter.UpdateParameterComponent(Id.strId);
                // width and height hold the size that UpdateParam took from the stored component,
                // if the component-change event fired for this control's id.
                this.Width = width;
                this.Height = height;
                // CurrentValueChanged and CurrentBlnValueChanged append live samples, while
                // ParameterIndexChanged only refreshes the view.
                _parameter.CurrentValueChanged += new System.EventHandler(localParameter_CurrentValueChanged);
                _parameter.ParameterIndexChanged +=new EventHandler(_parameter_ParameterIndexChanged);
                _parameter.CurrentBlnValueChanged += new System.EventHandler(localParameter_CurrentBlnValueChanged);

                // ParameterInit clears the chart and redraws a master list; RangeChange only
                // clears.
                _parameter.ParameterInit += _parameter_ParameterInit;
                _parameter.RangeChange +=_parameter_RangeChange;

                SetGraph();
                ModGraph();
                // Only detail lists follow the selected item of the master list. Master lists are
                // drawn from the ParameterInit handler.
                if (_parameter.idUnit == "list" && _parameter.ParameterList != null)
                {
                    Diagnose.ListType LT = _parameter.TypeList;
                    if (LT == ListType.detail)
                    {
                        _parameter.ParameterList.ChangedSelectedItem +=ParameterList_ChangedSelectedItem;
                    }
                }
            }
        }

        /// <summary>
        /// A range change wipes all samples, and the ModGraph call at the end of ClearAll reapplies
        /// the new Range to the x axis.
        /// </summary>
        private void _parameter_RangeChange(object sender, EventArgs e)
        {
            ClearAll();
        }

        /// <summary>
        /// Only repaints; no series data changes when the index changes.
        /// </summary>
        private void _parameter_ParameterIndexChanged(object sender, EventArgs e)
        {
           if (plot != null)
            plot.Refresh();
        }

        /// <summary>
        /// Rebuilds the whole chart from localList: one series per graph field, then the axes, then
        /// one point per record and field. It does nothing while localList is null.
        /// </summary>
        private void drawList()
        {
            if (localList != null)
            {
                // ClearAll runs before the series are removed so that its ModGraph pass still
                // finds the old axes. The chart is then emptied and rebuilt.
                ClearAll();
                // Series, axes and lineDataSets are emptied together, so positions in lineDataSets
                // start again at 0 for the field loop below.
                plot.Model.Series.Clear();
                plot.Model.Axes.Clear();
                lineDataSets.Clear();
                
                // Ends up as the description of the last graph field, written for every record in
                // the first pass; with no records it stays empty. Line and dot charts use it as
                // the y axis title instead of vTitle.
                string adiscription = "";
                // True only when the x field has XMeasureOnly set; then bars and columns are
                // placed by record position instead of by their x value.
                bool xAxisMeasureOnly = false;
                List<Base.PDBase> graphFieldList = _parameter.GetGraphFields();
                List<Base.PDBase> xgraphFieldList = _parameter.GetXaxisFields();
                // A null result, whether no x field is set or it is not a ListField, makes each
                // record's position serve as its x value and the record count the x span.
                ListField xLabelAxis = _parameter.GetXAxisField() as ListField;

                if (graphFieldList!= null && graphFieldList.Count >0)
                {
                    string vTitle = "";
                    string xTitle = "";
                    if (xLabelAxis != null)
                    {
                        // xTitle comes from the x field's Unit; line and dot charts later replace
                        // it with the field's description.
                        xTitle = xLabelAxis.Unit;
                    }
                    // vTitle is the parameter's Eenheid; it stays the y axis title only for bar
                    // and column charts.
                    vTitle = _parameter.Eenheid;
                    
                    // All bounds start at 0, so the axis ranges always include zero. Example: y
                    // values 5..40 give an axis of 0..40.
                    double maxx = 0;
                    double maxy = 0;
                    double miny = 0;
                    double minValue = 0;

                    //filter de tekenen lijst voordat het naar de grafiek gestuurd wordt.
                    localList.IsFiltered = false;

                    // Only fields whose Filter flag is set apply their FilterValue to the named
                    // property; several such fields are applied one after another on the same list
                    // object.
                    foreach (ListField PDBField in _parameter.GetFilterFields())
                    {
                        if (PDBField.Filter)
                        {
                            localList.FilterPDBaseList(PDBField.PropName , PDBField.FilterValue);
                        }
                    }

                    List<Base.PDBase> pdSource = localList.pdBaseList;
                    if(localList.IsFiltered)
                        pdSource = localList.pdBFilterList;
                        
                    // Becomes the ItemsSource of the bottom category axis; its length fixes how
                    // many category slots the axis has.
                    string[] tempTitleArray = null;
                    string[] temptArray = new string[pdSource.Count];
                    int aantalXas = 0;
                    // With no x field the x span is the record count. Example: 25 records give
                    // maxx = 25.
                    if (xLabelAxis == null)
                        maxx = pdSource.Count;

                    // Series are appended in field order. Each field's Index must equal its
                    // position in lineDataSets, because the data loop below casts
                    // lineDataSets[PDField.Index] to the type this switch created. Aerea adds no
                    // series.
                    foreach (ListField PDField in graphFieldList)
                    {
                        switch (PDField.LineSerie)
                        {
                            case PlotLineSerie.Line:
                                plot.Model.IsLegendVisible = true;
                                if (pc != null)
                                    plot.Model.LegendTitle = pc.Name;
                                plot.Model.LegendPlacement = LegendPlacement.Inside;
                                plot.Model.LegendPosition = LegendPosition.TopCenter;
                                plot.Model.LegendOrientation = LegendOrientation.Horizontal;
                                // LocalLineSerie ends up as the type of the last graph field, and
                                // that single type decides which axes are built below.
                                LocalLineSerie = PlotLineSerie.Line;

                                // Two-colour line: Color is used on one side of Limit (WaardeTo)
                                // and Color2, the out-of-range colour, on the other.
                                var d1 = new TwoColorLineSeries { Title = PDField.Discription };
                                if (pc != null)
                                    d1.StrokeThickness = pc.NeedleSize;
                                d1.MarkerStroke = OxyColor.FromArgb(PDField.MarkerColor.A, PDField.MarkerColor.R, PDField.MarkerColor.G, PDField.MarkerColor.B);
                                d1.MarkerType = (MarkerType)PDField.Marker;
                                plot.Model.Series.Add(d1);
                                d1.Color = OxyColor.FromArgb(PDField.LineColor.A, PDField.LineColor.R, PDField.LineColor.G, PDField.LineColor.B);
                                d1.Color2 = OxyColor.FromArgb(PDField.LineOORColor.A, PDField.LineOORColor.R, PDField.LineOORColor.G, PDField.LineOORColor.B);
                                d1.Limit = PDField.WaardeTo;
                                // The lambda captures d1 so that the click handler knows which
                                // series was hit.
                                d1.MouseDown += (Plot, e) =>
                                {
                                    LineSerieMousedwn(d1, plot, e);
                                };
                                lineDataSets.Add(d1);
                                break;

                            case PlotLineSerie.Bar:
                                plot.Model.IsLegendVisible = true;
                                if (pc != null)
                                    plot.Model.LegendTitle = pc.Name;
                                plot.Model.LegendPlacement = LegendPlacement.Inside;
                                plot.Model.LegendPosition = LegendPosition.TopCenter;
                                plot.Model.LegendOrientation = LegendOrientation.Horizontal;
                                LocalLineSerie = PlotLineSerie.Bar;

                                var d2 = new BarSeries { Title = PDField.Discription };
                                if (pc != null)
                                    d2.BarWidth = pc.NeedleSize;
                                plot.Model.Series.Add(d2);
                                d2.MouseDown += (Plot, e) =>
                                {
                                    BarSerieMousedwn(d2, plot, e);
                                };
                                lineDataSets.Add(d2);
                                break;

                            case PlotLineSerie.Pie:
                                plot.Model.IsLegendVisible = true;
                                if (pc != null)
                                    plot.Model.LegendTitle = pc.Name;
                                plot.Model.LegendPlacement = LegendPlacement.Inside;
                                plot.Model.LegendPosition = LegendPosition.TopCenter;
                                plot.Model.LegendOrientation = LegendOrientation.Horizontal;
                                LocalLineSerie = PlotLineSerie.Pie;

                                var d3 = new PieSeries { Title = PDField.Discription };
                                plot.Model.Series.Add(d3);
                                d3.MouseDown += (Plot, e) =>
                                {
                                    PieSerieMousedwn(d3, plot, e);
                                };
                                lineDataSets.Add(d3);
                                break;

                            case PlotLineSerie.Aerea:
                                LocalLineSerie = PlotLineSerie.Aerea;
                                break;

                            case PlotLineSerie.Coloumn:
                                plot.Model.IsLegendVisible = true;
                                plot.Model.LegendTitle = "";
                                plot.Model.LegendPlacement = LegendPlacement.Outside;
                                plot.Model.LegendPosition = LegendPosition.TopCenter;
                                plot.Model.LegendOrientation = LegendOrientation.Horizontal;
                                LocalLineSerie = PlotLineSerie.Coloumn;

                                var d4 = new ColumnSeries { Title = PDField.Discription };
                                plot.Model.Series.Add(d4);
                                if (pc != null)
                                    d4.ColumnWidth = pc.NeedleSize;
                                d4.FillColor = OxyColor.FromArgb(PDField.LineColor.A, PDField.LineColor.R, PDField.LineColor.G, PDField.LineColor.B);
                                lineDataSets.Add(d4);
                                break;
                                
                            case PlotLineSerie.Dots:
                                plot.Model.IsLegendVisible = true;
                                if (pc != null)
                                    plot.Model.LegendTitle = pc.Name;
                                plot.Model.LegendPlacement = LegendPlacement.Inside;
                                plot.Model.LegendPosition = LegendPosition.TopCenter;
                                plot.Model.LegendOrientation = LegendOrientation.Horizontal;
                                LocalLineSerie = PlotLineSerie.Dots;

                                var d5 = new ScatterSeries { Title = PDField.Discription };
                                plot.Model.Series.Add(d5);
                                d5.MarkerStroke = OxyColor.FromArgb(PDField.MarkerColor.A, PDField.MarkerColor.R, PDField.MarkerColor.G, PDField.MarkerColor.B);
                                d5.MarkerType = (MarkerType)PDField.Marker;
                                if (pc != null)
                                    d5.MarkerStrokeThickness = pc.NeedleSize;
                                d5.TextColor = OxyColor.FromArgb(PDField.LineColor.A, PDField.LineColor.R, PDField.LineColor.G, PDField.LineColor.B);
                                d5.MouseDown += (Plot, e) =>
                                {
                                    ScatterSerieMousedwn(d5, plot, e);
                                };
                                lineDataSets.Add(d5);
                                break;
                        }
                     }

                    // First pass, used only to find the x and y extents. Only double and int
                    // properties are read; any other type counts as 0.
                    foreach (Base.PDBase bl in pdSource)
                    {
                        double ValuePDB = 0;
                        if (xLabelAxis != null)
                        {
                            // The property is looked up by name through reflection, so PropName
                            // must match a public property of the record type.
                            if (bl.GetType().GetProperty(xLabelAxis.PropName).PropertyType == typeof(double))
                            {
                                ValuePDB = (double)bl.GetType().GetProperty(xLabelAxis.PropName).GetValue(bl, null);
                            }
                            else if (bl.GetType().GetProperty(xLabelAxis.PropName).PropertyType == typeof(int))
                            {
                                ValuePDB = (int)bl.GetType().GetProperty(xLabelAxis.PropName).GetValue(bl, null);
                            }
    
                            if (ValuePDB > maxx)
                            {
                                maxx = ValuePDB;
                            }
                            // minValue here is the local declared above, not the scale field, and
                            // only moves below 0 when an x value is negative.
                            if (ValuePDB < minValue)
                            {
                                minValue = ValuePDB;
                            }
                        }
                        
                        foreach (ListField PDField in graphFieldList)
                        {
                            double ValueGraph = 0;
                            if (bl.GetType().GetProperty(PDField.PropName).PropertyType == typeof(double))
                            {
                                ValueGraph = (double)bl.GetType().GetProperty(PDField.PropName).GetValue(bl, null);
                            }
                            else if (bl.GetType().GetProperty(PDField.PropName).PropertyType == typeof(int))
                            {
                                ValueGraph = (int)bl.GetType().GetProperty(PDField.PropName).GetValue(bl, null);
                            }

                            // maxy and miny take every graph field of every record, so all series
                            // share one y range. Example: fields spanning -3..12 and 0..40 give a
                            // y axis of -3..40.
                            if (ValueGraph > maxy)
                            {
                                maxy = ValueGraph;
                            }
                            if (ValueGraph < miny)
                            {
                                miny = ValueGraph;
                            }
                            adiscription = PDField.Discription;
                        }
                    }

                    // Label step ladder. Later checks override earlier ones: length 2..10 gives 2,
                    // 11..99 gives 5, 100..999 gives 10, 1000..9999 gives 100, and anything else
                    // gives 1. Example: length 26 gives a label every 5th slot: "0", "", "", "",
                    // "", "5", and so on.
                    int rangestep = 1;
                    // tel counts slots visited and controller is the next slot to label; each
                    // match advances controller by rangestep, so labels land on slots 0,
                    // rangestep, 2·rangestep and so on.
                    int tel = 0;
                    int controller = 0;
                    if (xLabelAxis == null)
                    {
                        int len = 0;
                        // One category slot per integer x from minValue to maxx. Example: maxx 25
                        // and minValue 0 give 26 slots.
                        len = (int)maxx - (int)minValue + 1;
                        tempTitleArray = new string[len];
                        if (len > 1 && len < 100)
                            rangestep = 2;
                        if (len > 10 && len < 100)
                            rangestep = 5;
                        if (len >= 100 && len < 1000)
                            rangestep = 10;
                        if (len >= 1000 && len < 10000)
                            rangestep = 100;
                        // Slots are indexed by the x value itself, so minValue is expected to be 0
                        // here.
                        for (int i = (int)minValue; i <= (int)maxx; i++)
                        {
                            if (tel == controller)
                            {
                                controller += rangestep;
                                tempTitleArray[i] = i.ToString();
                            }
                            else
                            {
                                tempTitleArray[i] = "";
                            }
                            tel += 1;
                        }
                    }
                    else
                    {
                        int mxLen = 0;
                        // In measure-only mode there is one category slot per record, not per x
                        // value. Each label is the record's own x value, shown only on every
                        // rangestep-th record.
                        if (xLabelAxis.XMeasureOnly)
                        {
                            xAxisMeasureOnly = true;
                            // One more slot than records. Example: 25 records give 26 slots;
                            // labels go only to slots 0..24, so the last slot stays empty.
                            mxLen = pdSource.Count + 1;
                        }
                        else
                        {
                            mxLen = (int)maxx - (int)minValue + 1;
                        }
                       
                        tempTitleArray = new string[mxLen];
                        if (mxLen > 1 && mxLen < 100)
                            rangestep = 2;
                        if (mxLen > 10 && mxLen < 100)
                            rangestep = 5;
                        if (mxLen >= 100 && mxLen < 1000)
                            rangestep = 10;
                        if (mxLen >= 1000 && mxLen < 10000)
                            rangestep = 100;

                        if (xLabelAxis.XMeasureOnly)
                        {
                            foreach (Base.PDBase pdBase in pdSource)
                            {
                                double ValuePDB = 0;
                                if (xLabelAxis != null)
                                {
                                    if (pdBase.GetType().GetProperty(xLabelAxis.PropName).PropertyType == typeof(double))
                                    {
                                        ValuePDB = (double)pdBase.GetType().GetProperty(xLabelAxis.PropName).GetValue(pdBase, null);
                                    }
                                    else if (pdBase.GetType().GetProperty(xLabelAxis.PropName).PropertyType == typeof(int))
                                    {
                                        ValuePDB = (int)pdBase.GetType().GetProperty(xLabelAxis.PropName).GetValue(pdBase, null);
                                    }
                                    if ( tel == controller)
                                    {
                                        controller += rangestep;
                                        // tel counts records here, so labels sit at record
                                        // positions. Example: step 5 labels records 0, 5, 10 with
                                        // their x values.
                                        tempTitleArray[tel] = ((int)ValuePDB).ToString();
                                    }
                                    tel += 1;
                                }
                            }
                        }
                        else
                        {
                            for (int i = (int)minValue; i <= (int)maxx; i++)
                            {
                                if (tel == controller)
                                {
                                    controller += rangestep;
                                    tempTitleArray[i] = i.ToString();
                                }
                                else
                                {
                                    tempTitleArray[i] = "";
                                }
                                tel += 1;
                            }
                        }
                    }

                    // Axes are built for the last field's type only. Pie and Aerea get no axes.
                    switch (LocalLineSerie)
                    {
                        case PlotLineSerie.Line:
                        case PlotLineSerie.Dots:
                            // The y axis limits are exactly the first-pass extents, so the highest
                            // and lowest points lie on the plot edges.
                            linearAxisy = new LinearAxis { Position = AxisPosition.Left, Minimum = miny, Maximum = maxy, Title = vTitle };
                            linearAxisy.MajorGridlineStyle = LineStyle.Solid;
                            linearAxisy.MinorGridlineStyle = LineStyle.Dot;
                            linearAxisy.IntervalLength = 100;

                            linearAxisy.Title = adiscription;
                            // Tick spacing: a wider interval is used when the largest y is above
                            // 500.
                            if (maxy > 500)
                                linearAxisy.IntervalLength = 100;
                            else
                                linearAxisy.IntervalLength = 10;

                            // Tick labels always show two decimals. Example: 12 is shown as 12.00.
                            linearAxisy.StringFormat = "0.00";
                            plot.Model.Axes.Add(linearAxisy);

                            // The category labels become the bottom axis. IntervalLength is set to
                            // the label step.
                            categoryAxisx = new CategoryAxis { Position = AxisPosition.Bottom, Title = xTitle, ItemsSource = tempTitleArray };
                            categoryAxisx.IntervalLength = rangestep;
                            categoryAxisx.MinorGridlineStyle = LineStyle.None;
                            categoryAxisx.MajorGridlineStyle = LineStyle.Dot;
                            categoryAxisx.ExtraGridlineStyle = LineStyle.None;
                            // For line and dot charts the x field's description replaces xTitle
                            // and its line colour tints the axis labels.
                            if (xLabelAxis != null)
                            {
                                categoryAxisx.Title = xLabelAxis.Discription;
                                categoryAxisx.TextColor = OxyColor.FromArgb(xLabelAxis.LineColor.A, xLabelAxis.LineColor.R, xLabelAxis.LineColor.G, xLabelAxis.LineColor.B);
                            }

                            plot.Model.Axes.Add(categoryAxisx);
                            break;

                        case PlotLineSerie.Bar:
                        case PlotLineSerie.Coloumn:
                            linearAxisy = new LinearAxis { Position = AxisPosition.Left, Minimum = miny, Maximum = maxy, Title = vTitle };
                            linearAxisy.MajorGridlineStyle = LineStyle.Solid;
                            linearAxisy.MinorGridlineStyle = LineStyle.Dot;
                            linearAxisy.IntervalLength = 100;

                            linearAxisy.StringFormat = "0.00";
                            // Bars and columns switch to the wider interval above 100, not above
                            // 500 as lines do.
                            if (maxy > 100)
                                linearAxisy.IntervalLength = 100;
                            else
                                linearAxisy.IntervalLength = 10;

                            plot.Model.Axes.Add(linearAxisy);
                            
                            categoryAxisx = new CategoryAxis { Position = AxisPosition.Bottom, Title = xTitle, ItemsSource = tempTitleArray };
                            categoryAxisx.IntervalLength = rangestep;
                            categoryAxisx.MinorGridlineStyle = LineStyle.None;
                            categoryAxisx.MajorGridlineStyle = LineStyle.Dot;
                            categoryAxisx.ExtraGridlineStyle = LineStyle.None;

                            // Bar and column charts keep xTitle from the x field's Unit and only
                            // take the field's colour for the labels.
                            if (xLabelAxis != null)
                            {
                                categoryAxisx.TextColor = OxyColor.FromArgb(xLabelAxis.LineColor.A, xLabelAxis.LineColor.R, xLabelAxis.LineColor.G, xLabelAxis.LineColor.B);
                            }

                            plot.Model.Axes.Add(categoryAxisx);
                            break;
                    }


                    // teller numbers the records when there is no x field, so every field of
                    // the 3rd record has x = 3, within the labels 0..pdSource.Count.
                    int teller = 0;
                    // Record position, used as the bar or column category in measure-only mode.
                    int lastDataserieIndex = 0;

                    // Second pass: each record adds one point, bar, column or slice to the series
                    // of every graph field.
                    foreach (Base.PDBase bl in pdSource)
                    {
                        // Incremented before use, so the first record gets x 1 rather than 0.
                        teller += 1;
                        foreach (ListField PDField in graphFieldList)
                        {
                            double ValueGraph = 0;
                            double ValuePDB = 0;

                            if (bl.GetType().GetProperty(PDField.PropName).PropertyType == typeof(double))
                            {
                                ValueGraph = (double)bl.GetType().GetProperty(PDField.PropName).GetValue(bl, null);
                            }
                            else if (bl.GetType().GetProperty(PDField.PropName).PropertyType == typeof(int))
                            {
                                ValueGraph = (int)bl.GetType().GetProperty(PDField.PropName).GetValue(bl, null);
                            }

                            // Three sources for x: the record number when there is no x field, the
                            // shared x field when the graph field names no own axis, or the field
                            // whose id is in Idxaxis.
                            if (xLabelAxis == null)
                            {
                                ValuePDB = teller;
                            }
                            else if(string.IsNullOrEmpty(PDField.Idxaxis))
                            {                              
                                if (bl.GetType().GetProperty(xLabelAxis.PropName).PropertyType == typeof(double))
                                    {
                                        ValuePDB = (double)bl.GetType().GetProperty(xLabelAxis.PropName).GetValue(bl, null);
                                    }
                                    else if (bl.GetType().GetProperty(xLabelAxis.PropName).PropertyType == typeof(int))
                                    {
                                        ValuePDB = (int)bl.GetType().GetProperty(xLabelAxis.PropName).GetValue(bl, null);
                                    }
                            }
                            else
                            {
                                // An Idxaxis that finds no ListField leaves x at 0 for this field
                                // and record.
                                ListField xlField = _parameter.GetFieldById(PDField.Idxaxis) as ListField;
                                if (xlField != null)
                                {
                                    if (bl.GetType().GetProperty(xlField.PropName).PropertyType == typeof(double))
                                    {
                                        ValuePDB = (double)bl.GetType().GetProperty(xlField.PropName).GetValue(bl, null);
                                    }
                                    else if (bl.GetType().GetProperty(xlField.PropName).PropertyType == typeof(int))
                                    {
                                        ValuePDB = (int)bl.GetType().GetProperty(xlField.PropName).GetValue(bl, null);
                                    }
                                }
                            }
                    
 
                            switch(PDField.LineSerie)
                            {
                                case PlotLineSerie.Line:
                                    DataPoint p0 = new DataPoint(ValuePDB, ValueGraph);
                                    (lineDataSets[PDField.Index] as TwoColorLineSeries).Points.Add(p0);
                                    break;

                                case PlotLineSerie.Bar:
                                    BarItem li = new BarItem { Value = ValueGraph };
                                    if (xAxisMeasureOnly)
                                    {
                                        // lastDataserieIndex runs from 0 with the records, so
                                        // record n goes to slot n, the same slot whose label the
                                        // measure-only branch wrote with that record's x value.
                                        li.CategoryIndex = lastDataserieIndex;
                                    }
                                    else{
                                        // Otherwise the x value, truncated to int, is the category
                                        // slot. It must fall inside the label array built above.
                                        li.CategoryIndex = (int)ValuePDB;
                                    }
                                    (lineDataSets[PDField.Index] as BarSeries).Items.Add(li);
                                    break;

                                case PlotLineSerie.Coloumn:
                                    ColumnItem ci = new ColumnItem { Value = ValueGraph };
                                    if (xAxisMeasureOnly)
                                    {
                                        ci.CategoryIndex = lastDataserieIndex;
                                    }
                                    else{
                                        ci.CategoryIndex = (int)ValuePDB;
                                    }
                                    (lineDataSets[PDField.Index] as ColumnSeries).Items.Add(ci);
                                    break;

                                case PlotLineSerie.Pie :
                                    // Every record becomes one unlabelled slice sized by its
                                    // value, so a pie shows one slice per record.
                                    PieSlice pie = new PieSlice("", ValueGraph);
                                    (lineDataSets[PDField.Index] as PieSeries).Slices.Add(pie);
                                    break;

                                case PlotLineSerie.Dots:
                                    // Dots use the numeric x directly, like lines, rather than a
                                    // category slot.
                                    ScatterPoint p1 = new ScatterPoint(ValuePDB, ValueGraph);
                                    (lineDataSets[PDField.Index] as ScatterSeries).Points.Add(p1);
                                    break;
                            }
                        }
                        // Advanced only after all fields of a record, so every field of one record
                        // shares the same position.
                        lastDataserieIndex++;
                    }
                }
            }
        }

     
        /// <summary>
        /// The sender must be a PDBase, because it is cast without a check. The graph image is
        /// taken after drawing and before the axes are reset.
        /// </summary>
        private void ParameterList_ChangedSelectedItem(object sender, EventArgs e)
        {
            // Records without a DetailList are ignored and the chart keeps the detail drawn last.
            if ((sender as Base.PDBase).DetailList != null)
            {
                // The title shows the selected record's info text.
                lblTittle.Text = (sender as Base.PDBase).info;
                if (_parameter != null)
                {
                    // The list drawn is read from the parameter's SelectedItem, not from the
                    // sender.
                    localList = _parameter.ParameterList.SelectedItem.DetailList;
                    drawList();
                    _parameter.GraphImage = GraphImage();
                    ResetPlot();
                }
            }
        }

        /// <summary>
        /// On (re)initialisation the chart is cleared. A master list is drawn only when it has
        /// records.
        /// </summary>
        void _parameter_ParameterInit(object sender, EventArgs e)
        {
            ClearAll();
            if (_parameter.idUnit == "list" && _parameter.ParameterList != null)
            {
                Diagnose.ListType LT = _parameter.TypeList;
                if (LT == ListType.mastertype)
                {
                    lblTittle.Text = _parameter.Name;
                    if (_parameter.ParameterList.pdBaseList != null && _parameter.ParameterList.pdBaseList.Count > 0)
                    {
                        // localList refers to the parameter's own list, so the filtering in
                        // drawList acts on that list.
                        localList = _parameter.ParameterList;
                        drawList();
                        _parameter.GraphImage = GraphImage();
                        ResetPlot();
                    }
                }
            }
        }

        /// <summary>
        /// The event's sender is the expert-mode flag boxed as a Boolean, not the parameter. The
        /// clear button appears only in expert mode.
        /// </summary>
        private void _parameter_ModeChange(object sender, EventArgs e)
        {
            // Unboxing needs the sender to be a boxed Boolean; any other sender makes this cast
            // throw.
            Boolean expert = (Boolean)sender;
            // Leaving expert mode hides the clear button but leaves any popup menu already
            // attached.
            button1.Visible = expert;
            if (expert)
            {
                // The menu is created only once. The check is on this control's menu, but the menu
                // is attached to the title label.
                if (this.ContextMenu == null)
                {
                    // The popup menu is built from the parameter and this control's id; only its
                    // print item is wired here.
                    ParameterPopupMenu clickFunc = new ParameterPopupMenu(_parameter, Id.strId);
                    clickFunc.mItmPrint.Click +=new EventHandler(mItmPrint_Click);
                    lblTittle.ContextMenu = clickFunc.PmMenu;
                }
            }

        }

        /// <summary>
        /// Shows a new modal preview of prnDocument on each click; the preview asks the PrintPage
        /// handler for the page content.
        /// </summary>
        private void mItmPrint_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.PrintPreviewDialog preview = new System.Windows.Forms.PrintPreviewDialog();
            preview.Document = this.prnDocument;
            preview.ShowDialog();
        }
     
        /// <summary>
        /// Several controls may listen to the same parameter, so only the component whose ControlId
        /// matches this control's id is taken.
        /// </summary>
        private void _parameter_ParameterComponentChange(object sender, EventArgs e)
        {
            // A sender that is not a ParameterComponent is ignored.
            ParameterComponent _pc = sender as ParameterComponent;
            if (_pc != null)
            {
                if (_pc.ControlId == this.Id.strId)
                {
                    pc = _pc;
                    // UpdateParam runs on every matching event, so a later change applies size
                    // fields, position, colours and range again.
                    UpdateParam(pc);
                }
            }
        }

        /// <summary>
        /// The stored size is the control size minus 10 on each axis. Example: 500x250 gives
        /// 490x240.
        /// </summary>
        private void InitControl()
        {
            //show control id if hovering over control:
            this.Tag = Id;
            // The style flags give user painting with double buffering and a transparent back
            // colour, so the cached background is drawn without flicker; ResizeRedraw repaints on
            // every resize.
            this.ResizeRedraw= true;
            this.width = this.Width - 10;
            this.height = this.Height - 10;

            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.BackColor = Color.Transparent;

            // The resize handler clamps the size and flags the background for rebuilding.
            this.Resize += ParameterGraph_Resize;

        }

        /// <summary>
        /// Parameterless constructor: no parameter, no print document and no plot until Init is
        /// called with a parameter.
        /// </summary>
        public ParameterGraph()
        {
            // lineDataSets must exist before Init, because SetGraph adds series to it.
            lineDataSets = new List<Series>();
            InitializeComponent();
            InitControl();
        }

        /// <summary>
        /// Only this constructor creates the print document and runs Init. The parameterless one
        /// leaves printing unset.
        /// </summary>
        public ParameterGraph(Parameter pm)
        {
            lineDataSets = new List<Series>();
            InitializeComponent();

            this.prnPreview = new System.Windows.Forms.PrintPreviewDialog();
            this.prnDocument = new System.Drawing.Printing.PrintDocument();
            this.prnDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.prnDocument_PrintPage);

            // The opacity track bar is hidden when the control is built for a parameter.
            this.trackBar1.Visible = false;
            InitControl();

            Init(pm);
        }

        /// <summary>
        /// Draws one page; HasMorePages stays false, so printing ends after this page.
        /// </summary>
        private void prnDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
                CreatePages(e);
        }

        /// <summary>
        /// This updates the width and height fields to the plot size as a side effect, and the
        /// caller owns the returned bitmap.
        /// </summary>
        public Bitmap GraphImage()
        {
            // The bitmap takes the plot's size, not the control's; a plot with zero width or
            // height makes the Bitmap constructor throw.
            width = plot.Width;
            height = plot.Height;
            Bitmap bmp = new Bitmap(width, height);
            // DrawToBitmap renders the plot as it is shown at that moment, including any zoom or
            // pan.
            plot.DrawToBitmap(bmp, new Rectangle(0, 0, width, height));
            return bmp;
        }

        /// <summary>
        /// Prints the title at (50,50) and the plot image at (50,150) on the page. The image is
        /// also written to a file named after the title, without the characters that a file name
        /// cannot hold; a file that cannot be written does not stop the print.
        /// </summary>
        private void CreatePages(System.Drawing.Printing.PrintPageEventArgs e, string Tittle = "")
        {
            Graphics g = e.Graphics;
            int PageWidth = e.PageBounds.Width;
            PointF p = new PointF();

            p.X = 50;
            p.Y = 50;
            // The title is drawn with a 16 pt bold Tahoma font created on each call.
            g.DrawString(lblTittle.Text, new Font("Tahoma", 16, FontStyle.Bold), Brushes.Black, p);

            Bitmap bmp = GraphImage();
            plot.DrawToBitmap(bmp, new Rectangle(0, 0, width, height));
            try
            {
                // The file name is the title with each invalid file-name character replaced by an
                // underscore (Split then Join), plus " Act.bmp", in the root of drive C. Example:
                // the title "Temp/Out" gives "Temp_Out Act.bmp".
                bmp.Save("C:\\" + string.Join("_", lblTittle.Text.Split(System.IO.Path.GetInvalidFileNameChars())) + " Act.bmp");
            }
            catch (Exception)
            {
            }
            // The bitmap is drawn below the title at 50,150 without any fitting to the page width.
            g.DrawImage(bmp, new Point(50,150));

        }

        /// <summary>
        /// Called when the [Windows Forms] control needs to paint its background. 
        /// So it will be painted in buffered mode (user don?t see any flicks while drawing control stuff) and any changes in the control 
        /// will cause background to be invalidated and redrawn.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // doing base stuff (calling event delegate)
            base.OnPaintBackground(e);

            // checking re-drawing required
            if (this.backgroundImg == null || this.requiresRedraw)
            {
                if (this.backgroundImg != null)
                {
                    this.backgroundImg.Dispose();
                }

                // creating the background
                this.backgroundImg = new Bitmap(this.Width, this.Height);

                System.Drawing.Graphics gbkpr = Graphics.FromImage(this.backgroundImg);
                gbkpr.SmoothingMode = SmoothingMode.HighQuality;

                // rectImg matches the bitmap, so the cached image covers the whole client area
                // without scaling.
                this.rectImg = new Rectangle(0, 0, this.Width, this.Height);

                // repaint this background
                if (this.RimColorBrush != null)
                {
                    this.RimColorBrush.Dispose();
                }

                // with transparent color
                this.RimColorBrush = new SolidBrush(Color.FromArgb(120, this.rimColor));
                // Rim pen width is Width/5 in integer division, then times 0.03. Example: width
                // 500 gives 100 * 0.03 = 3 px.
                Pen myPen = new Pen(RimColorBrush, (float)(this.Width / 5 * 0.03));
                // The wide translucent rim is drawn first and the 1 px opaque border is drawn on
                // top of it along the same rectangle.
                gbkpr.DrawRectangle(myPen, this.rectImg);
                Pen myPenBorder = new Pen(this.rimColor);
                gbkpr.DrawRectangle(myPenBorder, this.rectImg);
                // Cleared only after the rebuild, so later paints reuse the bitmap until a colour,
                // size or image change sets the flag again.
                this.requiresRedraw = false;
            }

            // overlaying existing background (painting background)
            e.Graphics.DrawImage(this.backgroundImg, this.rectImg);

        }

        /// DEFINE KEYDOWN VALUES
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // F1 and F2 open the keyword index of two different compiled help files at the topic
            // "grafiek"; returning true ends key handling, and any other key goes to the base
            // class.
            if (keyData == (Keys.F1))
            {
                HelpNavigator navigator = HelpNavigator.KeywordIndex;
                Help.ShowHelp(this, "Transvision.chm", navigator, "grafiek");
                return true;
            }

            if (keyData == (Keys.F2))
            {
                HelpNavigator navigator = HelpNavigator.KeywordIndex;
                Help.ShowHelp(this, "AlrevexComponents.chm", navigator, "grafiek");
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Applies a stored component: size, position, colours and range.
        /// </summary>
        private void UpdateParam(ParameterComponent pc)
        {
            if (pc != null)
            {
                // Only the size fields are set here; Init copies them into Width and Height after
                // UpdateParameterComponent returns.
                this.width = pc.ControlSize;
                this.height = pc.ControlHeight;
                // Top is taken from X and Left from Y. The MouseUp save writes them back the same
                // way, so both places must change together.
                this.Top = pc.X;
                this.Left = pc.Y;
                this.BackColor = Color.Transparent;
                // ControlDefaultScale chooses between the component's rim colour and a fixed
                // antique white.
                if (pc.ControlDefaultScale)
                {
                    this.RimColor = pc.ControlRimColor;
                }
                else
                {
                    this.RimColor = Color.AntiqueWhite;
                }
                if (this.RimColorBrush != null)
                {
                    this.RimColorBrush.Dispose();
                }

                // set of brush with transparent color

                this.RimColorBrush = new SolidBrush(Color.FromArgb(120, this.rimColor));

                // ForeColor takes the component's scale-number colour, which child controls
                // without their own ForeColor inherit.
                this.ForeColor = pc.ControlScaleNumbersColor;

                // MaxValue is set before MinValue because each setter ignores a value that would
                // not keep min < max. Example: old range 0..10 and new range 20..30: setting min
                // to 20 first would be dropped.
                this.MaxValue = (float)pc.maxValue;
                this.MinValue = (float)pc.minValue;
                this.rangeColor = pc.ControlScaleColor;
                this.outOfRangeColor = pc.ControlPostRangeColor;
                this.preOutOfRangeColor = pc.ControlPreRangeColor;
                double greenBand = Math.Abs(pc.greenMax - pc.greenMin);

                this.requiresRedraw = true;
                this.Invalidate();
                // The title label shows the component's name, replacing the designer default
                // "Name".
                lblTittle.Text = pc.Name;
                // The tooltip set here is the component's own toolTip1, not this control's.
                pc.toolTip1.SetToolTip(this, pc.Location);
            }
        }

        /// <summary>
        /// Clamps the control to 50..1200 px in both directions and flags the background for
        /// redraw.
        /// </summary>
        void ParameterGraph_Resize(object sender, EventArgs e)
        {
            if (this.Width > 1200)
            {
                this.Width = 1200;
            }

            if (this.Width < 50)
            {
                this.Width = 50;
            }

            if (this.Height > 1200)
            {
                this.Height = 1200;
            }

            if (this.Height < 50)
            {
                this.Height = 50;
            }

            if (this.oldWidth != this.Width)
            {
                this.oldWidth = this.Width;
            }

            if (this.oldHeight != this.Height)
            {
                this.oldHeight = this.Height;
            }

            // Any resize, even one clamped back to the same size, makes the next background paint
            // rebuild the bitmap at the current size.
            this.requiresRedraw = true;
        }

        /// <summary>
        /// A boolean sample adds a scatter point at y 1 for true and y 0 for false, at x = Time,
        /// plus a bar in category 1 or 0.
        /// </summary>
        private void localParameter_CurrentBlnValueChanged(object sender, System.EventArgs e)
        {
            Parameter local = sender as Parameter;
            txtBxCurrValue.Text = local.CurrentValue;
            txtBxMsgIndx.Text = local.Time.ToString();
            if (plot != null)
            {
                // Only a parameter whose unit is "boolean" adds points; for others this handler
                // only updates the text boxes and refreshes.
                if ((local != null) && (local.idUnit == "boolean"))
                {
                    // The bar's value is the sample time, while its category, 1 or 0, gives the
                    // state.
                    BarItem bi = new BarItem { Value = (double)local.Time };
                    if (local.blnValue)
                    {
                        bi.CategoryIndex = 1;
                        // NaN size and value let the scatter series use its default marker size
                        // and colour for this point.
                        ScatterPoint p1 = new ScatterPoint(local.Time, 1, double.NaN, double.NaN , null);
                        sc1.Points.Add(p1);
                    }
                    else
                    {
                        bi.CategoryIndex = 0;
                        ScatterPoint p2 = new ScatterPoint(local.Time, 0, double.NaN, double.NaN, null);
                        sc1.Points.Add(p2);
                    }
                    b1.Items.Add(bi);
                }
                // Refresh redraws the plot so the new point appears at once.
                plot.Refresh();
            }
        }

        /// <summary>
        /// Appends a live sample. With a component the chart type follows pc.idUnit, otherwise the
        /// parameter's own unit.
        /// </summary>
        private void localParameter_CurrentValueChanged(object sender, System.EventArgs e)
        {
            Parameter local = sender as Parameter;
            txtBxCurrValue.Text = local.CurrentValue;
            txtBxMsgIndx.Text = local.Time.ToString();
            if (plot != null)
            {
                if (local != null)
                {
                    if (pc != null)
                    {
                        // When a component is set, pc.idUnit decides first: a "value" component
                        // always appends a DataPoint at (Time, dblValue) to the line series named
                        // by DataSerie.
                        if (pc.idUnit == "value")
                        {
                            // DataSerie indexes lineDataSets, so it must name an existing
                            // two-colour line series.
                            DataPoint p4 = new DataPoint(local.Time, local.dblValue);
                            (lineDataSets[local.DataSerie] as TwoColorLineSeries).Points.Add(p4);
                        }
                        else if (pc.idUnit == "enum")
                        {
                            if (local.idUnit == "value")
                            {
                                // The value is truncated to int and the category is Time, so each
                                // time step gets its own column slot. Example: dblValue 7.9 at
                                // Time 12 gives a column of 7 in slot 12.
                                var ci = new ColumnItem();
                                ci.Value = (int)local.dblValue;
                                ci.CategoryIndex = local.Time;
                                c1.Items.Add(ci);
                            }
                            else
                            {
                                var bi = new BarItem { Value = (double)(local.Time) };
                                ScatterPoint p2 = null;
                                // An enum value is placed by the order number of its selected
                                // table entry, which is also its y position on the enum category
                                // axis.
                                bi.CategoryIndex = local.SelectedEnumTable.ordernummer;
                                b1.Items.Add(bi);
                                p2 = new ScatterPoint(local.Time, Convert.ToDouble(local.SelectedEnumTable.ordernummer), double.NaN, double.NaN, null);
                                sc1.Points.Add(p2);
                            }
                        }
                    }
                    else
                    {
                        // Without a component the parameter's own unit decides; booleans are
                        // handled by the boolean handler instead.
                        if (local.idUnit == "value")
                        {
                            DataPoint p0 = new DataPoint(local.Time, local.dblValue);
                            (lineDataSets[local.DataSerie] as TwoColorLineSeries).Points.Add(p0);
                        }
                        else if (local.idUnit == "enum")
                        {
                            var bi = new BarItem { Value = (double)local.Time };
                            bi.CategoryIndex = local.SelectedEnumTable.ordernummer;
                            b1.Items.Add(bi);
                            ScatterPoint p1 = new ScatterPoint(local.Time, Convert.ToDouble(local.SelectedEnumTable.ordernummer), double.NaN, double.NaN, null);
                            sc1.Points.Add(p1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the initial plot model and axes for the parameter's unit. Title = _parameter.Name
        /// is read before the null check below.
        /// </summary>
        private void SetGraph()
        {
            // Each call makes a new Plot with a new model and docks it into panel1.
            this.plot = new Plot();
            this.plot.Model = new PlotModel();

            plot.Dock = DockStyle.Fill;
            // Docking into the anchored panel makes the plot grow and shrink with the control.
            panel1.Controls.Add(plot);
            plot.Model.PlotType = PlotType.XY;
            plot.Model.Background = OxyColor.FromRgb(255, 255, 255);
            plot.Model.TextColor = OxyColor.FromRgb(0, 0, 0);
            plot.Model.LegendTitle = "Legend";
            plot.Model.IsLegendVisible = true;
            plot.Model.LegendPlacement = LegendPlacement.Inside;
            plot.Model.LegendPosition = LegendPosition.RightTop;
            plot.Model.LegendOrientation = LegendOrientation.Vertical;
            // Default bottom axis 0..1000; ModGraph later sets its maximum to the parameter Range.
            linearAxisx = new LinearAxis { Position = AxisPosition.Bottom, Minimum = 0, Maximum = 1000 };

            linearAxisx.MajorGridlineStyle = LineStyle.Solid;
            linearAxisx.MinorGridlineStyle = LineStyle.Dot;
            linearAxisx.IntervalLength = 100;
            
            categoryAxisx = new CategoryAxis { Position = AxisPosition.Bottom, Title = _parameter.Name };
            categoryAxisx.MajorGridlineStyle = LineStyle.Solid;
            categoryAxisx.MinorGridlineStyle = LineStyle.Dot;
            categoryAxisx.IntervalLength = 100;

            if (_parameter != null)
            {
                // Branch order: the component's unit first (value, enum, boolean), and only
                // without a component the parameter's own unit.
                if (pc != null)
                {
                    if (pc.idUnit == "value")
                    {
                        plot.Model.Axes.Add(linearAxisx);
                        if (_parameter.idUnit == "value")
                        {
                            TwoColorLineSeries d1 = new TwoColorLineSeries { Title = _parameter.Name, StrokeThickness = 1 };
                            // Series are added to the model before their colours are set. The
                            // limit switches the line between the out-of-range colour and the
                            // range colour at maxValue.
                            plot.Model.Series.Add(d1);
                            d1.Color = OxyColor.FromArgb(outOfRangeColor.A, outOfRangeColor.R, outOfRangeColor.G, outOfRangeColor.B);
                            d1.Color2 = OxyColor.FromArgb(rangeColor.A, rangeColor.R, rangeColor.G, rangeColor.B);
                            d1.Limit = _parameter.maxValue;
                            d1.MouseDown += (Plot, e) =>
                            {
                                LineSerieMousedwn(d1, plot, e);
                            };
                            lineDataSets.Add(d1);
                        }
                        else if (_parameter.idUnit == "enum")
                        {
                            // One line per enum table entry, each with its own colours and limit.
                            List<Base.PDBase> temptlist = _parameter.GetTableList(true);
                            if (temptlist != null && temptlist.Count > 0)
                            {
                                // The foreach casts each entry, so every element of the list must
                                // be an EnumTable.
                                foreach (EnumTable et in temptlist)
                                {
                                    TwoColorLineSeries d1 = new TwoColorLineSeries { Title = et.Discription, StrokeThickness = 1 };
                                    plot.Model.Series.Add(d1);
                                    d1.Color = OxyColor.FromArgb(et.LineColor.A, et.LineColor.R, et.LineColor.G, et.LineColor.B);
                                    d1.Color2 = OxyColor.FromArgb(et.LineOORColor.A, et.LineOORColor.R, et.LineOORColor.G, et.LineOORColor.B);
                                    d1.Limit = et.WaardeTo;
                                    d1.MouseDown += (Plot, e) =>
                                    {
                                        LineSerieMousedwn(d1, plot, e);
                                    };
                                    lineDataSets.Add(d1);
                                }
                            }
                        }
                        // Fixed y range 0..8000; for a "value" component ModGraph then replaces
                        // the maximum from the component or parameter.
                        linearAxisy = new LinearAxis { Position = AxisPosition.Left, Minimum = 0, Maximum = 8000 };
                        linearAxisy.MajorGridlineStyle = LineStyle.Solid;
                        linearAxisy.MinorGridlineStyle = LineStyle.Dot;
                        linearAxisy.IntervalLength = 100;

                        plot.Model.Axes.Add(linearAxisy);

                    }
                    else if (pc.idUnit == "enum")
                    {
                        if (_parameter.idUnit == "value")
                        {
                            // With an enum component showing a value parameter, the linear axis is
                            // moved to the left with max = maxValue. ModGraph then adds the bottom
                            // category axis.
                            linearAxisx = new LinearAxis { Position = AxisPosition.Left, Minimum = 0, Maximum = (int)_parameter.maxValue };
                            linearAxisx.MajorGridlineStyle = LineStyle.Solid;
                            linearAxisx.MinorGridlineStyle = LineStyle.Dot;
                            linearAxisx.IntervalLength = 100;
                            
                            plot.Model.Axes.Add(linearAxisx);
                        }
                        else
                        {
                            // b1 and sc1 both hold enum samples: bars by order number, and points
                            // at (Time, order number) on the left category axis.
                            plot.Model.Series.Add(b1);
                            plot.Model.Axes.Add(linearAxisx);
                            plot.Model.Series.Add(sc1);
                            sc1.MouseDown += new System.EventHandler<OxyPlot.OxyMouseDownEventArgs>(sc1_MouseDown);
                            // EnumArray names the category slots, so order number n is shown
                            // against the n-th name.
                            ca = new CategoryAxis { Position = AxisPosition.Left, Title = _parameter.Name, ItemsSource = _parameter.EnumArray };
                            ca.MajorGridlineStyle = LineStyle.Solid;
                            ca.MinorGridlineStyle = LineStyle.Dot;
                            ca.IntervalLength = 100;
                            plot.Model.Axes.Add(ca);
                        }
                    }
                    else if (pc.idUnit == "boolean")
                    {
                        plot.Model.Axes.Add(linearAxisx);
                        plot.Model.Series.Add(sc1);
                        sc1.MouseDown += new System.EventHandler<OxyPlot.OxyMouseDownEventArgs>(sc1_MouseDown);
                        // Boolean supplies the labels of slots 0 and 1, matching the y values the
                        // boolean handler adds.
                        ca = new CategoryAxis { Position = AxisPosition.Left, Title = _parameter.Name, ItemsSource = _parameter.Boolean };
                        ca.MajorGridlineStyle = LineStyle.Solid;
                        ca.MinorGridlineStyle = LineStyle.Dot;
                        ca.IntervalLength = 100;
                        plot.Model.Axes.Add(ca);
                    }
                }
                else
                {
                    plot.Model.Axes.Add(linearAxisx);
                    if (_parameter.idUnit == "value")
                    {
                        plot.Model.Series.Add(s1);
                        s1.Color = OxyColor.FromRgb(255, 0, 0);
                        s1.Color2 = OxyColor.FromRgb(0, 255, 0);
                        // Without a component the line uses red and green split at 0. A click
                        // moves that split, as s1_MouseDown shows.
                        s1.Limit = 0;
                        s1.MouseDown += new System.EventHandler<OxyPlot.OxyMouseDownEventArgs>(s1_MouseDown);
                        linearAxisy = new LinearAxis { Position = AxisPosition.Left, Minimum = 0, Maximum = 8000 };
                        linearAxisy.MajorGridlineStyle = LineStyle.Solid;
                        linearAxisy.MinorGridlineStyle = LineStyle.Dot;
                        linearAxisy.IntervalLength = 100;

                        plot.Model.Axes.Add(linearAxisy);

                    }
                    else if (_parameter.idUnit == "enum")
                    {
                        plot.Model.Series.Add(sc1);

                        sc1.MouseDown += new System.EventHandler<OxyPlot.OxyMouseDownEventArgs>(sc1_MouseDown);
                        ca = new CategoryAxis { Position = AxisPosition.Left, Title = _parameter.Name, ItemsSource = _parameter.EnumArray };
                        ca.MajorGridlineStyle = LineStyle.Solid;
                        ca.MinorGridlineStyle = LineStyle.Dot;
                        ca.IntervalLength = 100;
                        plot.Model.Axes.Add(ca);
                    }
                    else if (_parameter.idUnit == "boolean")
                    {
                        plot.Model.Series.Add(sc1);
                        sc1.MouseDown += new System.EventHandler<OxyPlot.OxyMouseDownEventArgs>(sc1_MouseDown);
                        ca = new CategoryAxis { Position = AxisPosition.Left, Title = _parameter.Name, ItemsSource = _parameter.Boolean };
                        ca.MajorGridlineStyle = LineStyle.Solid;
                        ca.MinorGridlineStyle = LineStyle.Dot;
                        ca.IntervalLength = 100;
                        plot.Model.Axes.Add(ca);
                    }
                }
            }
            else
            {
                plot.Model.Axes.Add(linearAxisx);
                plot.Model.Series.Add(s1);
                linearAxisy = new LinearAxis { Position = AxisPosition.Left, Minimum = 0, Maximum = 8000 };
                linearAxisy.MajorGridlineStyle = LineStyle.Solid;
                linearAxisy.MinorGridlineStyle = LineStyle.Dot;
                linearAxisy.IntervalLength = 100;

                plot.Model.Axes.Add(linearAxisy);
            }
        }

        /// <summary>
        /// A click selects the nearest hit point only if its screen position is within 10 px. The
        /// point's X becomes the parameter's current index.
        /// </summary>
        void sc1_MouseDown(object sender, OxyMouseDownEventArgs e)
        {
            // Only left clicks are handled; other buttons pass through to the plot.
            if (e.ChangedButton == OxyMouseButton.Left)
            {
                int nSelected = -1;
                // The hit-test index can be fractional between points, so it is rounded to the
                // nearest point.
                int nFirst = (int)Math.Round(e.HitTestResult.Index);
                // Transform maps the data point to screen pixels and the distance to the click
                // must be under 10. Example: point at (120,80) px and click at (126,88) gives a
                // distance of 10, which selects nothing.
                if ((this.sc1.Transform(this.sc1.Points[nFirst].X, this.sc1.Points[nFirst].Y) - e.Position).Length < 10)
                {
                    nSelected = nFirst;
                    ScatterPoint dp = (ScatterPoint)(sc1.Points[nSelected]);
                    // X is truncated. Example: a point at x 12.7 makes the index 12.
                    MessageIndex = (int)(dp).X;
                    this.Tot = MessageIndex;

                    if (_parameter != null)
                    {
                        // CurrentIndex hands the clicked x to the parameter, which raises its own
                        // events from there.
                        _parameter.CurrentIndex = MessageIndex;
                    }
                    txtBxMsgIndx.Text = dp.X.ToString();
                    txtBxCurrValue.Text = dp.Y.ToString();
                }

                // Left clicks are marked handled whether or not a point was hit, so the plot's own
                // left-button action does not run as well.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same selection rule as sc1_MouseDown, applied to the two-colour line captured by the
        /// lambda that created the handler.
        /// </summary>
        private void LineSerieMousedwn(TwoColorLineSeries lineData, Plot p, OxyMouseDownEventArgs e)
        {
            if (e.ChangedButton == OxyMouseButton.Left)
            {
                int nSelected = -1;
                int nFirst = (int)Math.Round(e.HitTestResult.Index);
                if ((lineData.Transform(lineData.Points[nFirst]) - e.Position).Length < 10)
                {
                    nSelected = nFirst;
                    DataPoint dp = (DataPoint)(lineData.Points[nSelected]);
                    MessageIndex = (int)(dp).X;
                    this.Tot = MessageIndex;

                    if (_parameter != null)
                    {
                        _parameter.CurrentIndex = MessageIndex;
                    }
                    txtBxMsgIndx.Text = dp.X.ToString();
                    txtBxCurrValue.Text = dp.Y.ToString();
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// Same selection rule for the dot series built by drawList.
        /// </summary>
        private void ScatterSerieMousedwn(ScatterSeries lineData, Plot p, OxyMouseDownEventArgs e)
        {
            if (e.ChangedButton == OxyMouseButton.Left)
            {
                int nSelected = -1;
                int nFirst = (int)Math.Round(e.HitTestResult.Index);
                if ((lineData.Transform(lineData.Points[nFirst].X, lineData.Points[nFirst].Y) - e.Position).Length < 10)
                {
                    nSelected = nFirst;
                    ScatterPoint dp = lineData.Points[nSelected];
                    MessageIndex = (int)(dp).X;
                    this.Tot = MessageIndex;

                    if (_parameter != null)
                    {
                        _parameter.CurrentIndex = MessageIndex;
                    }
                    txtBxMsgIndx.Text = dp.X.ToString();
                    txtBxCurrValue.Text = dp.Y.ToString();
                }

                e.Handled = true;
            }
        }

        private void BarSerieMousedwn(BarSeries lineData, Plot p, OxyMouseDownEventArgs e)
        {
            if (e.ChangedButton == OxyMouseButton.Left)
            {
                // Bar, column and pie clicks are only consumed, so the plot does not pan or zoom
                // on a left click.
                Math.Round(e.HitTestResult.Index);
                e.Handled = true;
            }
        }

        private void ColumnSerieMousedwn(ColumnSeries lineData, Plot p, OxyMouseDownEventArgs e)
        {
            if (e.ChangedButton == OxyMouseButton.Left)
            {
                Math.Round(e.HitTestResult.Index);
                e.Handled = true;
            }
        }

        private void PieSerieMousedwn(PieSeries lineData, Plot p, OxyMouseDownEventArgs e)
        {
            if (e.ChangedButton == OxyMouseButton.Left)
            {
                Math.Round(e.HitTestResult.Index);
                e.Handled = true;
            }
        }

        private void s1_MouseDown(object sender, OxyMouseDownEventArgs e)
        {
            // The sender is cast without a check; this handler is wired only to s1.
            TwoColorLineSeries lineData = (TwoColorLineSeries)sender;
            if (e.ChangedButton == OxyMouseButton.Left)
            {
                int nSelected = -1;
                int nFirst = (int)Math.Round(e.HitTestResult.Index);
                if ((lineData.Transform(lineData.Points[nFirst]) - e.Position).Length < 10)
                {
                    nSelected = nFirst;
                    DataPoint dp = (DataPoint)(lineData.Points[nSelected]);
                    // Clicking a point moves the colour split of this line to the point's y value,
                    // truncated to int. Example: y 37.8 gives a limit of 37.
                    lineData.Limit = (int)dp.Y;
                    MessageIndex = (int)(dp).X;
                    this.Tot = MessageIndex;

                    if (_parameter != null)
                    {
                        _parameter.CurrentIndex = MessageIndex;

                    }
                    txtBxMsgIndx.Text = dp.X.ToString();
                    txtBxCurrValue.Text = dp.Y.ToString();
                }
                // The plot is redrawn even when no point was close enough.
                plot.Model.InvalidatePlot(true);

                e.Handled = true;

            }
        }

        /// <summary>
        /// Applies the parameter range to the x axis and the value range to the y axis. Ranges
        /// above 100 get a tick interval of 100, otherwise 10.
        /// </summary>
        private void ModGraph()
        {

            // range starts at 1000, but every branch that reads it first sets it from the
            // parameter Range.
            int range = 1000;
            if (_parameter != null)
            {
                if (pc != null)
                {
                    this.plot.Model.LegendTitle = pc.Name;
                    // Range is truncated to int. Example: Range 250.9 gives an x maximum of 250
                    // with interval 100, and Range 80 gives 80 with interval 10.
                    if (this._parameter.Range > 100)
                    {
                        linearAxisx.IntervalLength = 100;
                        range = (int)_parameter.Range;
                        this.linearAxisx.Maximum = range;
                    }
                    else
                    {
                        linearAxisx.IntervalLength = 10;
                        range = (int)_parameter.Range;
                        this.linearAxisx.Maximum = range;
                    }
                    if (pc.idUnit == "value")
                    {
                        // Above a max of 50, the y axis uses the component's min and max. The
                        // colour split goes to greenMax, but only when greenMax is positive.
                        if (_parameter.maxValue > 50)
                        {
                            foreach (Series lineDataSet in lineDataSets)
                            {
                                lineDataSet.ClearSelection();
                                // Example: greenMax 0.8 truncates to 0, so the limits stay as they
                                // are.
                                if ((int)pc.greenMax > 0)
                                {
                                    if (lineDataSet is TwoColorLineSeries)
                                    {
                                        (lineDataSet as TwoColorLineSeries).Limit = (int)pc.greenMax;
                                    }
                                }
                            }
                            linearAxisy.IntervalLength = 100;
                            // Here the y limits come from the component; without a component they
                            // come from the parameter.
                            this.linearAxisy.Maximum = pc.maxValue;
                            this.linearAxisy.Minimum = pc.minValue;

                        }
                        else
                        {
                            // At a max of 50 or less only the maximum changes, so the axis keeps
                            // whatever minimum it already had.
                            linearAxisy.IntervalLength = 10;
                            this.linearAxisy.Maximum = _parameter.maxValue;
                        }
                    }
                    else if (pc.idUnit == "enum")
                    {
                        if (_parameter.idUnit == "value")
                        {
                            int rangestep = 1;
                            int tel = 0;
                            int controller = 0;                                  
                            // Builds range + 1 category labels, 0..range, with the same step
                            // ladder as drawList. Example: range 50 gives labels at 0, 5, 10 and
                            // so on.
                            string[] tempArray = new string[range + 1];

                            if (range > 1 && range < 100)
                                rangestep = 2;
                            if (range > 10 && range < 100)
                                rangestep = 5;
                            if (range >= 100 && range < 1000)
                                rangestep = 10;
                            if (range >= 1000 && range < 10000)
                                rangestep = 100;

                            for (int i = 0; i <= range; i++)
                            {
                                if (tel == controller)
                                {
                                    controller += rangestep;
                                    tempArray[i] = i.ToString();
                                }
                                else
                                {
                                    tempArray[i] = "";
                                }
                                tel += 1;
                            }

                            // The axis of an earlier ModGraph run is replaced, not kept beside
                            // the new one.
                            if (ca != null)
                                plot.Model.Axes.Remove(ca);
                            ca = new CategoryAxis { Position = AxisPosition.Bottom, Title = _parameter.Name, ItemsSource = tempArray };
                            ca.MajorGridlineStyle = LineStyle.Solid;
                            ca.MinorGridlineStyle = LineStyle.Dot;
                            ca.IntervalLength = 100;

                            // The solid major gridlines set just above are switched off again, so
                            // only the dotted minor lines remain on this axis.
                            this.ca.MajorGridlineStyle = LineStyle.None;
                            this.ca.ExtraGridlineStyle = LineStyle.None;
                            plot.Model.Axes.Add(ca);
                        }
                    }
                }
                else
                {
                    // Without a component the legend title is the parameter's Eenheid.
                    this.plot.Model.LegendTitle = _parameter.Eenheid;
                    if (_parameter.Range > 100)
                    {
                        linearAxisx.IntervalLength = 100;
                        range = (int)_parameter.Range;
                        this.linearAxisx.Maximum = range;
                    }
                    else
                    {
                        linearAxisx.IntervalLength = 10;
                        range = (int)_parameter.Range;
                        this.linearAxisx.Maximum = range;
                    }
                    if (_parameter.idUnit == "value")
                    {
                        if (_parameter.maxValue > 50)
                        {
                            foreach (Series lineDataSet in lineDataSets)
                            {         
                                lineDataSet.ClearSelection();  
                                // Example: Average 42.6 sets a limit of 42.
                                if (lineDataSet is TwoColorLineSeries)
                                {
                                    (lineDataSet as TwoColorLineSeries).Limit = (int)_parameter.Average;
                                }
                            }
                            linearAxisy.IntervalLength = 100;
                            this.linearAxisy.Maximum = _parameter.maxValue;
                            this.linearAxisy.Minimum = _parameter.minValue;

                        }
                        else
                        {
                            linearAxisy.IntervalLength = 10;
                            this.linearAxisy.Maximum = _parameter.maxValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Empties every series, both the list-built ones and the fixed fields, and resets line
        /// limits to the parameter average. It then reapplies the axis ranges.
        /// </summary>
        private void ClearAll()
        {
            txtBxCurrValue.Text = "";

            foreach (Series lineDataSet in lineDataSets)
            {
                if (lineDataSet is TwoColorLineSeries)
                {
                    (lineDataSet as TwoColorLineSeries).Points.Clear();
                    (lineDataSet as TwoColorLineSeries).Limit = (int)_parameter.Average;
                }
                if (lineDataSet is BarSeries)
                {
                    (lineDataSet as BarSeries).Items.Clear();
                }
                if (lineDataSet is ScatterSeries)
                {
                    (lineDataSet as ScatterSeries).Points.Clear();
                }
                if (lineDataSet is PieSeries)
                {
                    (lineDataSet as PieSeries).Slices.Clear();
                }
                if (lineDataSet is ColumnSeries)
                {
                    (lineDataSet as ColumnSeries).Items.Clear();
                }
            }

            // The shared series are cleared as well, whether or not they are in lineDataSets or in
            // the model.
            s1.Points.Clear();
            tcl.Points.Clear();
            b1.Items.Clear();
            c1.Items.Clear();
            sc1.Points.Clear();
            // InvalidatePlot(true) makes OxyPlot recompute data-dependent values before it
            // redraws.
            plot.Model.InvalidatePlot(true);
            ModGraph();

        }

        private void ParameterGraph_Load(object sender, EventArgs e)
        {
            // On load the value box shows 0 and the parameter's Time, the x of live samples, is
            // set back to 0.
            txtBxCurrValue.Text = "0";
            if (_parameter != null)
            {
                _parameter.Time = 0;
            }
        }

        /// <summary>
        /// The track bar runs 50..100, so the parent form's opacity goes from 0.5 to 1.0. A parent
        /// that is not a form is left as is.
        /// </summary>
        private void trackBar1_Scroll(object sender, EventArgs e)
        {
            // Example: a track bar value of 75 gives an opacity of 0.75.
            if (this.Parent is Form)
            {
                (this.Parent as Form).Opacity = (double)(sender as TrackBar).Value / 100;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The clear button, visible only in expert mode, empties every series and reapplies
            // the axis ranges.
            ClearAll();
        }

        /// <summary>
        /// In expert mode, releasing the mouse stores the current position and size in the
        /// component. It is saved only when the component has a backing object.
        /// </summary>
        private void ParameterGraph_MouseUp(object sender, MouseEventArgs e)
        {
            // Outside expert mode, or before a component has arrived, releasing the mouse changes
            // nothing.
            if ((_parameter != null) && (_parameter.ExpertMode) && (pc != null))
            {
                // The component is fetched again by id, so the values are written to the one the
                // parameter holds.
                pc = _parameter.FindParameterComponent(Id.strId);
                this.pc.X = this.Top;
                this.pc.Y = this.Left;
                pc.toolTip1.SetToolTip(this, pc.Location);
                // Width and Height are stored as they are; UpdateParam reads them back into the
                // size fields next time.
                this.pc.ControlSize = this.Width;
                this.pc.ControlHeight = this.Height;
                if (pc.DmObject != null)
                {
                    this.pc.Save();
                }
            }
        }

        /// <summary>
        /// Called after each list draw and by the Reset button; it does nothing before SetGraph has
        /// made a plot.
        /// </summary>
        void ResetPlot()
        {
            if (plot != null)
	        {
                // Restores all axes to their automatic or set ranges after a pan or zoom.
                plot.ResetAllAxes();
	        }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            ResetPlot();
        }

        #region Component Designer generated code
        /// <summary>
        /// InitializeComponent adds nothing to this container, so it stays null and Dispose skips
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TrackBar trackBar1;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// txtBxCurrValue and txtBxMsgIndx show the value and x of the latest sample or clicked
        /// point.
        /// </summary>
        private System.Windows.Forms.TextBox txtBxCurrValue;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtBxMsgIndx;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button button1;
        /// <summary>
        /// Title label; it also carries the popup menu and gives CreatePages the print title and
        /// file name.
        /// </summary>
        private System.Windows.Forms.Label lblTittle;
        private System.Windows.Forms.Button button2;

        /// <summary>
        /// Disposes the designer container and the images and brushes held in fields.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (this.backgroundImg != null)
                {
                    this.backgroundImg.Dispose();
                }

                // logo is the image given to BackgroundImage, so this control disposes it even
                // though the caller created it.
                if (this.logo != null)
                {
                    this.logo.Dispose();
                }

                if (this.backGroundBrush != null)
                {
                    this.backGroundBrush.Dispose();
                }

                if (this.RimColorBrush != null)
                {
                    this.RimColorBrush.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the panel is anchored on all sides so the docked plot grows with the
        /// control, the other children keep fixed positions on the left, and the default size is
        /// 500x250.
        /// </summary>
        private void InitializeComponent()
        {
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtBxCurrValue = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtBxMsgIndx = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.lblTittle = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // trackBar1
            // 
            this.trackBar1.Location = new System.Drawing.Point(25, 151);
            this.trackBar1.Maximum = 100;
            this.trackBar1.Minimum = 50;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trackBar1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.trackBar1.Size = new System.Drawing.Size(45, 85);
            this.trackBar1.TabIndex = 107;
            this.trackBar1.TickFrequency = 5;
            this.trackBar1.Value = 100;
            this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Location = new System.Drawing.Point(86, 30);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(406, 206);
            this.panel1.TabIndex = 106;
            // 
            // txtBxCurrValue
            // 
            this.txtBxCurrValue.Location = new System.Drawing.Point(22, 61);
            this.txtBxCurrValue.Name = "txtBxCurrValue";
            this.txtBxCurrValue.Size = new System.Drawing.Size(58, 20);
            this.txtBxCurrValue.TabIndex = 105;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(19, 47);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(37, 13);
            this.label11.TabIndex = 104;
            this.label11.Text = "Value:";
            // 
            // txtBxMsgIndx
            // 
            this.txtBxMsgIndx.Location = new System.Drawing.Point(22, 98);
            this.txtBxMsgIndx.Name = "txtBxMsgIndx";
            this.txtBxMsgIndx.Size = new System.Drawing.Size(58, 20);
            this.txtBxMsgIndx.TabIndex = 103;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(19, 82);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(36, 13);
            this.label12.TabIndex = 102;
            this.label12.Text = "Index:";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(22, 24);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(48, 21);
            this.button1.TabIndex = 101;
            this.button1.Text = "clear";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // lblTittle
            // 
            this.lblTittle.AutoSize = true;
            this.lblTittle.Location = new System.Drawing.Point(87, 11);
            this.lblTittle.Name = "lblTittle";
            this.lblTittle.Size = new System.Drawing.Size(35, 13);
            this.lblTittle.TabIndex = 108;
            this.lblTittle.Text = "Name";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(22, 124);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(48, 21);
            this.button2.TabIndex = 109;
            this.button2.Text = "Reset";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // ParameterGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button2);
            this.Controls.Add(this.lblTittle);
            this.Controls.Add(this.trackBar1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.txtBxCurrValue);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.txtBxMsgIndx);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.button1);
            this.Name = "ParameterGraph";
            this.Size = new System.Drawing.Size(500, 250);
            this.Load += new System.EventHandler(this.ParameterGraph_Load);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ParameterGraph_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
