/*
 * Builds a right-click menu for arranging a caller-supplied list of parameter components and
 * applies the chosen layout to them. Each menu item's Click handler passes a numeric code to
 * AlignParameters. That method averages a coordinate or size, or stacks the items from startX and
 * startY, and then clears Selected on every item in the list. The caller must fill
 * SelectedControls, startX and startY before a command runs, and SavePosition decides whether each
 * changed item is saved at once. The background color item performs no layout and only raises
 * ChangeSkinColor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


namespace ParameterPosition
{
    class ControlPlacing : IDisposable
    {
        public ContextMenu contextMenu = new ContextMenu();

        public MenuItem mItmBc = new MenuItem("Backgroud Color");
        public MenuItem mItmSs = new MenuItem("Same size");
        public MenuItem mItmAV = new MenuItem("Align Vertical");
        public MenuItem mItmAVY = new MenuItem("Align Vertical from this position");
        public MenuItem mItmAH = new MenuItem("Align Horizontal");
        public MenuItem mItmAHX = new MenuItem("Align Horizontal from this position");
        public MenuItem mItmDeselect = new MenuItem("Deselect all");
        /// <summary>
        /// When true, every item changed by AlignParameters calls Save right after its new value is
        /// set.
        /// </summary>
        public bool SavePosition;
        /// <summary>
        /// Set by the caller; a null or empty list makes every AlignParameters call do nothing,
        /// including the final deselection.
        /// </summary>
        public List<Diagnose.ParameterComponent> SelectedControls;
        /// <summary>
        /// Origin for the "from this position" layouts; in codes 5 and 6, startX feeds the Y value
        /// and startY the X value.
        /// </summary>
        public int startX;
        public int startY;

        public int MaxBlockHeight = 18;


        public ControlPlacing()
        {
            // Clearing first gives the seven items a fixed order in the menu.
            contextMenu.MenuItems.Clear();
            contextMenu.MenuItems.Add(mItmBc);
            contextMenu.MenuItems.Add(mItmSs);
            contextMenu.MenuItems.Add(mItmAV);
            contextMenu.MenuItems.Add(mItmAVY);
            contextMenu.MenuItems.Add(mItmAH);
            contextMenu.MenuItems.Add(mItmAHX);
            contextMenu.MenuItems.Add(mItmDeselect);

            mItmBc.Click += MItmBc_Click;
            mItmSs.Click += MItmSs_Click;
            mItmAV.Click += new EventHandler(mItmAV_Click);
            mItmAH.Click += new EventHandler(mItmAH_Click);
            mItmDeselect.Click += new EventHandler(mItmDeselect_Click);
            mItmAVY.Click += new EventHandler(mItmAVY_Click);
            mItmAHX.Click += new EventHandler(mItmAHX_Click);
        }

        /// <summary>
        /// Raised with a null sender when the background color item is clicked; this class does
        /// nothing else for that item.
        /// </summary>
        public event EventHandler ChangeSkinColor;

        /// <summary>
        /// Copies nothing and checks for subscribers, so raising with no handlers is a no-op.
        /// </summary>
        protected void OnChangeSkinColor(object status, EventArgs e)
        {
            if (ChangeSkinColor != null)
                ChangeSkinColor(status, e);
        }

        private void MItmBc_Click(object sender, EventArgs e)
        {
            OnChangeSkinColor(null, EventArgs.Empty);
        }

        private void MItmSs_Click(object sender, EventArgs e)
        {
            AlignParameters(8);
        }

        private void mItmAHX_Click(object sender, EventArgs e)
        {
            AlignParameters(5);
        }

        private void mItmAVY_Click(object sender, EventArgs e)
        {
            AlignParameters(6);
        }

        private void mItmDeselect_Click(object sender, EventArgs e)
        {
            // Code 4 has no case in AlignParameters, so only the trailing deselection loop runs.
            AlignParameters(4);
        }

        private void mItmAH_Click(object sender, EventArgs e)
        {
            AlignParameters(0);
        }

        private void mItmAV_Click(object sender, EventArgs e)
        {
            AlignParameters(1);
        }

        /// <summary>
        /// Disposes each menu item first and then the menu that holds them.
        /// </summary>
        public void Dispose()
        {
            if (mItmSs != null)
                mItmSs.Dispose();
            if (mItmBc != null)
                mItmBc.Dispose();

            if (mItmAV != null)
                mItmAV.Dispose();
            if (mItmAVY != null)
                mItmAVY.Dispose();

            if (mItmAV != null)
                mItmAV.Dispose();
            if (mItmAH != null)
                mItmAH.Dispose();
            if (mItmAHX != null)
                mItmAHX.Dispose();
            if (mItmDeselect != null)
                mItmDeselect.Dispose();
            if (contextMenu != null)
                contextMenu.Dispose();
        }

        /// <summary>
        /// Codes: 0 and 1 average X or Y, 5 and 6 stack the items from the start point, and 8
        /// averages ControlSize. Any other value changes nothing but still deselects.
        /// </summary>
        public void AlignParameters(int position)
        {
            if (SelectedControls != null && SelectedControls.Count>0)
            {
                switch (position)
                {
                    case 0:
                        // The int cast truncates the average: X values 10 and 15 average 12.5, and
                        // both items become 12.
                        double x = SelectedControls.Average(ParameterComponent => ParameterComponent.X);
                        foreach (var par in SelectedControls)
                        {
                            par.X = (int)x;
                            if (SavePosition)
                                par.Save();
                        }
                        break;
                    case 1:
                        double y = SelectedControls.Average(ParameterComponent => ParameterComponent.Y);
                        foreach (var par in SelectedControls)
                        {
                            par.Y = (int)y;
                            if (SavePosition)
                                par.Save();
                        }
                        break;
                    case 5:
                        int blockX = 0;
                        var spaceX = 2;
                        // Sort the list:
                        SelectedControls.Sort((a, b) => a.Y.CompareTo(b.Y));
                        // List.Sort reorders SelectedControls in place and is not stable, so items
                        // with equal Y may swap. Each item's Y is the start plus the widths
                        // already placed plus 2-pixel gaps: startX 100 and widths 50 then 30 give
                        // Y values of 102 and 154.
                        for (var counter = 0; counter < SelectedControls.Count; counter++)
                        {
                            var par = SelectedControls[counter];
                            par.Y = startX + blockX + spaceX;
                            par.X = startY;
                            if (SavePosition)
                                par.Save();
                            blockX += (par.ParameterComponentControl.Width + spaceX);
                        }
                        break;
                    case 6:
                        int blockY = 0;
                        var spaceY = 2;
                        // Sort the list:
                        SelectedControls.Sort((a, b) => a.X.CompareTo(b.X));
                        // Same stacking in X order: X advances by each item's height plus 2 from
                        // startY, while Y stays at startX.
                        for (var counter = 0; counter < SelectedControls.Count; counter++)
                        {
                            var par = SelectedControls[counter];
                            par.Y = startX;
                            par.X = startY + blockY + spaceY;
                            if (SavePosition)
                                par.Save();
                            blockY += (par.ParameterComponentControl.Height + spaceY);
                        }
                        break;
                    case 8:
                        // The averaged size is truncated by the cast in the same way as the
                        // coordinates.
                        double avgSize = SelectedControls.Average(ParameterComponent => ParameterComponent.ControlSize);
                        foreach (var par in SelectedControls)
                        {
                            par.ControlSize = (int)avgSize;
                            if (SavePosition)
                                par.Save();
                        }
                        break;
                }

                // Every command, including code 4, ends by clearing the selection across the whole
                // list.
                foreach (var content in SelectedControls)
                {
                    content.Selected = false;
                }
            }
        }
    }
}
