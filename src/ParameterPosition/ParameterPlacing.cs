/*
 * Provides a right-click menu that selects groups of parameters from AllParameters and lays out
 * the selected ones. Selection is kept in each parameter's Selected flag. Every AlignParameters
 * call rebuilds its working set from AllParameters, taking only selected parameters that have a
 * Parametercontrol. SelectParameters first clears the selection through code 4 and then marks one
 * category, so choosing a category replaces the current selection instead of adding to it. Layout
 * codes move or space the working set, optionally saving each moved parameter, and leave it
 * selected so further commands act on the same set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ParameterPosition
{
    class ParameterPlacing : IDisposable
    {
        public ContextMenu contextMenu = new ContextMenu();
        public MenuItem mItmAV = new MenuItem("Align Vertical");
        public MenuItem mItmAVdist = new MenuItem("Align Vertical distribute even");
        public MenuItem mItmAVY = new MenuItem("Align Vertical from this position");
        public MenuItem mItmAH = new MenuItem("Align Horizontal");
        public MenuItem mItmAHdist = new MenuItem("Align Horizontal distribute even");
        public MenuItem mItmAHX = new MenuItem("Align Horizontal from this position");
        public MenuItem mItmDeselect = new MenuItem("Deselect all");
        /// <summary>
        /// Category select items, each mapped to a numeric code that SelectParameters turns into a
        /// filter.
        /// </summary>
        public MenuItem mItmSelectModbus = new MenuItem("Select Modbus parameters");
        public MenuItem mItmSelectCanbus_in = new MenuItem("Select Canbus in parameters");
        public MenuItem mItmSelectCanbus_uit = new MenuItem("Select Canbus uit parameters");
        public MenuItem mItmSelectLabjack = new MenuItem("Select Labjack parameters");
        public MenuItem mItmSelectPower = new MenuItem("Select Power parameters");
        public MenuItem mItmSelectDiagnose = new MenuItem("Select Diagnose parameters");
        public MenuItem mItmSelectSPN = new MenuItem("Select SPN parameters");
        public MenuItem mItmSelectLUA = new MenuItem("Select Lua parameters");
        public MenuItem mItmSelectList = new MenuItem("Select List parameters");
        public MenuItem mItmSelectIMPL = new MenuItem("Select Implemented parameters");
        public MenuItem mItmSelect = new MenuItem("Select all");

        /// <summary>
        /// Runs the column layout, code 7, anchored at startX and startY.
        /// </summary>
        public MenuItem mItmAB = new MenuItem("Align Block from this position");

        /// <summary>
        /// Number of parameters per column in the block layout (code 7) before a new column starts.
        /// </summary>
        public int MaxBlockHeight = 18;


        /// <summary>
        /// When true, each parameter whose position changes is saved right away.
        /// </summary>
        public bool SavePosition;
        /// <summary>
        /// Must be assigned before any command other than Select all, because AlignParameters and
        /// SelectParameters call FindAll on it directly.
        /// </summary>
        public List<Diagnose.Parameter> AllParameters;
        /// <summary>
        /// Anchor for codes 5, 6 and 7; startX is written to the Y value and startY to the X value.
        /// </summary>
        public int startX;
        public int startY;


        public ParameterPlacing()
        {
            // Only the position, block, deselect and select items go on contextMenu; the plain and
            // evenly-distributed align items get handlers below but are not added here.
            contextMenu.MenuItems.Clear();
            contextMenu.MenuItems.Add(mItmAVY);
            contextMenu.MenuItems.Add(mItmAHX);
            contextMenu.MenuItems.Add(mItmAB);
            contextMenu.MenuItems.Add(mItmDeselect);
            contextMenu.MenuItems.Add(mItmSelectModbus);
            contextMenu.MenuItems.Add(mItmSelectCanbus_in);
            contextMenu.MenuItems.Add(mItmSelectCanbus_uit);
            contextMenu.MenuItems.Add(mItmSelectLabjack);
            contextMenu.MenuItems.Add(mItmSelectPower);
            contextMenu.MenuItems.Add(mItmSelectDiagnose);
            contextMenu.MenuItems.Add(mItmSelectSPN);
            contextMenu.MenuItems.Add(mItmSelectLUA);
            contextMenu.MenuItems.Add(mItmSelectList);
            contextMenu.MenuItems.Add(mItmSelectIMPL);
            contextMenu.MenuItems.Add(mItmSelect);

            mItmAV.Click += new EventHandler(mItmAV_Click);
            mItmAH.Click += new EventHandler(mItmAH_Click);
            mItmAVdist.Click += new EventHandler(mItmAVdist_Click);
            mItmAHdist.Click += new EventHandler(mItmAHdist_Click);
            mItmDeselect.Click += new EventHandler(mItmDeselect_Click);
            mItmSelect.Click += new EventHandler(mItmSelect_Click);
            mItmSelectModbus.Click += new EventHandler(mItmSelectModbus_Click);
            mItmSelectCanbus_in.Click += new EventHandler(mItmSelectCanbus_in_Click);
            mItmSelectCanbus_uit.Click += new EventHandler(mItmSelectCanbus_uit_Click);
            mItmSelectLabjack.Click += new EventHandler(mItmSelectLabjack_Click);
            mItmSelectPower.Click += new EventHandler(mItmSelectPower_Click);
            mItmSelectDiagnose.Click += new EventHandler(mItmSelectDiagnose_Click);
            mItmSelectSPN.Click += new EventHandler(mItmSelectSPN_Click);
            mItmSelectLUA.Click += new EventHandler(mItmSelectLUA_Click);
            mItmSelectList.Click += new EventHandler(mItmSelectList_Click);
            mItmSelectIMPL.Click += new EventHandler(mItmSelectIMPL_Click);
            mItmAVY.Click += new EventHandler(mItmAVY_Click);
            mItmAHX.Click += new EventHandler(mItmAHX_Click);
            mItmAB.Click += mItmAB_Click;
        }

        /// <summary>
        /// Each select item passes a category code to SelectParameters, which has filters for codes
        /// 1 to 8, 10 and 11.
        /// </summary>
        private void mItmSelectList_Click(object sender, EventArgs e)
        {
            SelectParameters(8);
        }

        private void mItmSelectIMPL_Click(object sender, EventArgs e)
        {
            SelectParameters(11);
        }

        private void mItmSelectLUA_Click(object sender, EventArgs e)
        {
            SelectParameters(10);
        }

        private void mItmSelectSPN_Click(object sender, EventArgs e)
        {
            SelectParameters(7);
        }

        private void mItmAB_Click(object sender, EventArgs e)
        {
            AlignParameters(7);
        }

        private void mItmSelectDiagnose_Click(object sender, EventArgs e)
        {
            SelectParameters(6);
        }
        
        private void mItmAHX_Click(object sender, EventArgs e)
        {
            AlignParameters(5);
        }

        private void mItmAVY_Click(object sender, EventArgs e)
        {
            AlignParameters(6);
        }

        private void mItmSelectPower_Click(object sender, EventArgs e)
        {
            SelectParameters(1);
        }

        private void mItmSelectLabjack_Click(object sender, EventArgs e)
        {
            SelectParameters(2);
        }

        private void mItmSelectCanbus_uit_Click(object sender, EventArgs e)
        {
            SelectParameters(5);
        }

        private void mItmSelectCanbus_in_Click(object sender, EventArgs e)
        {
            SelectParameters(4);
        }

        private void mItmSelectModbus_Click(object sender, EventArgs e)
        {
            SelectParameters(3);
        }

        private void mItmSelect_Click(object sender, EventArgs e)
        {
            SelectAll();
        }

        /// <summary>
        /// Code 4 clears Selected on the selected parameters that have a control.
        /// </summary>
        private void mItmDeselect_Click(object sender, EventArgs e)
        {
            AlignParameters(4);
        }

        private void mItmAHdist_Click(object sender, EventArgs e)
        {
            AlignParameters(2);
        }

        private void mItmAVdist_Click(object sender, EventArgs e)
        {
            AlignParameters(3);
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
        /// The category code picks one boolean flag on the parameter, and only parameters with a
        /// Parametercontrol qualify; codes 4 and 5 both require IsCanLibRec and split on In.
        /// </summary>
        private void SelectParameters(int device)
        {
            var pmListModbus = new List<Diagnose.Parameter>();
            // Deselecting first makes the new category replace the current selection rather than
            // add to it.
            AlignParameters(4);
            // A code with no case leaves the list empty, so the call only deselects.
            switch (device)
            {
                case 3:
                    pmListModbus = AllParameters.FindAll(pm => pm.IsModbus && pm.Parametercontrol !=null);
                    break;
                case 1:
                    pmListModbus = AllParameters.FindAll(pm => pm.IsPower && pm.Parametercontrol != null);
                    break;
                case 2:
                    pmListModbus = AllParameters.FindAll(pm => pm.IsLabjack && pm.Parametercontrol != null);
                    break;
                case 4:
                    pmListModbus = AllParameters.FindAll(pm => pm.IsCanLibRec && pm.In&& pm.Parametercontrol != null);
                    break;
                case 5:
                    pmListModbus = AllParameters.FindAll(pm => pm.IsCanLibRec && !pm.In && pm.Parametercontrol != null);
                    break;
                case 6:
                    pmListModbus = AllParameters.FindAll(pm => pm.isDiagnose && pm.Parametercontrol != null);
                    break;
                case 7:
                    pmListModbus = AllParameters.FindAll(pm => pm.isSpn && pm.Parametercontrol != null);
                    break;
                case 10:
                    pmListModbus = AllParameters.FindAll(pm => pm.luaControl && pm.Parametercontrol != null);
                    break;
                case 11:
                    pmListModbus = AllParameters.FindAll(pm => pm.spnImplemented && pm.Parametercontrol != null);
                    break;
                case 8:
                    pmListModbus = AllParameters.FindAll(pm => pm.IsList && pm.Parametercontrol != null);
                    break;
            }
            if (pmListModbus != null)
            {
                foreach (Diagnose.Parameter par in pmListModbus)
                {
                    par.Selected = true;
                }
            }
        }

        /// <summary>
        /// Marks every parameter, including those without a Parametercontrol; AlignParameters later
        /// leaves those out.
        /// </summary>
        public void SelectAll()
        {
            if (AllParameters != null)
            {
                foreach (Diagnose.Parameter par in AllParameters)
                {
                    par.Selected = true;
                }
            }
        }

        /// <summary>
        /// Disposes every menu item and then the menu.
        /// </summary>
        public void Dispose()
        {
            if (mItmAV != null)
                mItmAV.Dispose();
            if (mItmAVdist != null)
                mItmAVdist.Dispose();
            if (mItmAVY != null)
                mItmAVY.Dispose();

            if (mItmAV != null)
                mItmAV.Dispose();
            if (mItmAH != null)
                mItmAH.Dispose();
            if (mItmAHdist != null)
                mItmAHdist.Dispose();
            if (mItmAHX != null)
                mItmAHX.Dispose();
            if (mItmDeselect != null)
                mItmDeselect.Dispose();
            if (mItmSelectModbus != null)
                mItmSelectModbus.Dispose();
            if (mItmSelectCanbus_in != null)
                mItmSelectCanbus_in.Dispose();
            if (mItmSelectCanbus_uit != null)
                mItmSelectCanbus_uit.Dispose();
            if (mItmSelectLabjack != null)
                mItmSelectLabjack.Dispose();
            if (mItmSelectPower != null)
                mItmSelectPower.Dispose();
            if (mItmSelectDiagnose != null)
                mItmSelectDiagnose.Dispose();
            if (mItmSelectSPN != null)
                mItmSelectSPN.Dispose();
            if (mItmSelectLUA != null)
                mItmSelectLUA.Dispose();
            if (mItmSelectIMPL != null)
                mItmSelectIMPL.Dispose();
            if (mItmSelect != null)
                mItmSelect.Dispose();
            if (mItmAB != null)
                mItmAB.Dispose();
            if (mItmSelectList != null)
                mItmSelectList.Dispose();
            if (contextMenu != null)
                contextMenu.Dispose();
        }

        /// <summary>
        /// Codes: 0 and 1 average X or Y, 2 and 3 distribute evenly, 4 deselects, 5 and 6 stack
        /// from the start point, and 7 builds columns. Any other value does nothing, and apart from
        /// code 4 the set stays selected.
        /// </summary>
        public void AlignParameters(int position)
        {
            // FindAll returns a new list, so reordering it in the cases below never changes
            // AllParameters.
            var pmList = AllParameters.FindAll(pm => pm.Selected &&pm.Parametercontrol != null);
            if (pmList != null && pmList.Count>0)
            {
                switch (position)
                {
                    case 0:
                        // The int cast truncates the average: X values 10 and 15 give 12 for both.
                        double x = pmList.Average(Parameter => Parameter.X);
                        foreach (var par in pmList)
                        {
                            par.X = (int)x;
                            if (SavePosition)
                                par.Save();
                        }
                        break;
                    case 1:
                        double y = pmList.Average(Parameter => Parameter.Y);
                        foreach (var par in pmList)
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
                        pmList = pmList.OrderBy(Parameter => Parameter.Y).ToList();
                        // OrderBy is stable, so parameters with equal Y keep their AllParameters
                        // order. Y grows by each control's width plus 2: startX 100 with widths 50
                        // and 30 gives 102 and 154, while X is fixed at startY.
                        for (var counter = 0; counter < pmList.Count; counter++)
                        {
                            var par = pmList[counter];
                            par.Y = startX + blockX + spaceX;
                            par.X = startY;
                            if (SavePosition)
                                par.Save();
                            // blockX grows only after the assignment, so each position depends on
                            // the widths of the parameters placed before it.
                            blockX += (par.Parametercontrol.Width + spaceX);
                        }
                        break;
                    case 2:
                        // Sort the list:
                        pmList = pmList.OrderBy(Parameter => Parameter.Y).ToList();
                        // Scans for the smallest right edge (Left + Width) and the largest Left;
                        // _left starts at 1000, so it changes only when some right edge is below
                        // 1000.
                        var _left = 1000;
                        var _right = 0;
                        for (var counter = 0; counter < pmList.Count; counter++)
                        {
                            var par = pmList[counter];
                            if (par.Parametercontrol.Left + par.Parametercontrol.Width < _left)
                            {
                                _left = par.Parametercontrol.Left + par.Parametercontrol.Width;
                            }
                            if (par.Parametercontrol.Left > _right)
                            {
                                _right = par.Parametercontrol.Left;
                            }
                        }
                        // The gap is the span from the smallest right edge to the largest Left,
                        // minus the widths of the n-2 inner controls, divided over n-1 gaps, with
                        // the first control's width standing in for all inner ones. Three 50-wide
                        // controls at Left 0, 100 and 300 give _left 50, _right 300 and a gap of
                        // (300-50-50)/2 = 100.
                        var blockX2 = (_right - _left - (pmList.Count - 2) * pmList[0].Parametercontrol.Width) / (pmList.Count - 1);
                        // A negative gap, meaning the controls would overlap, becomes a fixed 2
                        // pixels.
                        if (blockX2 < 0) blockX2 = 2;
                        var x2 = 0;
                        // The first parameter stays as the anchor, and each later one is placed
                        // one gap after the previous right edge; in the example the second gets 50
                        // + 100 = 150. x2 is read back from Parametercontrol, not taken from the
                        // value just assigned.
                        for (var ctr = 0; ctr < pmList.Count; ctr++)
                        {
                            var par = pmList[ctr];
                            if (ctr > 0)
                            {
                                par.Y = x2 + blockX2;
                                if (SavePosition)
                                    par.Save();
                            }
                            x2 = par.Parametercontrol.Left + par.Parametercontrol.Width;
                        }
                        break;
                    case 6:
                        int blockY = 0;
                        var spaceY = 2;
                        // Sort the list:
                        pmList = pmList.OrderBy(Parameter => Parameter.X).ToList();
                        // Stacks in X order: X advances by each height plus 2 from startY, while Y
                        // stays at startX.
                        for (var counter = 0; counter < pmList.Count; counter++)
                        {
                            var par = pmList[counter];
                            par.Y = startX;
                            par.X = startY + blockY + spaceY;
                            if (SavePosition)
                                par.Save();
                            blockY += (par.Parametercontrol.Height + spaceY);
                        }
                        break;
                    case 7:
                        int blockY2 = 0;
                        var blockX3 = 0;
                        var spaceY2 = 2;
                        var counter2 = 0;
                        // Sort the list:
                        pmList = pmList.OrderBy(Parameter => Parameter.X).ToList();
                        // Fills columns of MaxBlockHeight parameters in X order. After each full
                        // column, the vertical offset resets and the horizontal offset grows; with
                        // 20 parameters and the default 18, the 19th starts the second column at
                        // offset 0.
                        for (var counter = 0; counter < pmList.Count; counter++)
                        {
                            var par = pmList[counter];
                            par.Y = startX + blockX3;
                            // Y comes from startX plus the column offset, and X from startY plus
                            // the row offset within the column.
                            par.X = startY + blockY2 + spaceY2;
                            if (SavePosition)
                                par.Save();
                            blockY2 += (par.Parametercontrol.Height + spaceY2);
                            counter2++;
                            // counter2 is incremented before this test, so a MaxBlockHeight of 0
                            // or less never matches and everything stays in one column.
                            if (counter2 == MaxBlockHeight)
                            {
                                blockY2 = 0;
                                // The column step uses the width of the parameter that closes the
                                // column, not the widest one in it.
                                blockX3 += (par.Parametercontrol.Width + spaceY2);
                                counter2 = 0;
                            }
                        }
                        break;
                    // Vertical counterpart of code 2, using Top and Height; the list is not sorted
                    // here, so parameters are spaced in AllParameters order.
                    case 3:
                        {
                            var _top2 = 1000;
                            var _bottom2 = 0;
                            for (var index = 0; index < pmList.Count; index++)
                            {
                                var par = pmList[index];
                                if (par.Parametercontrol.Top + par.Parametercontrol.Height < _top2)
                                {
                                    _top2 = par.Parametercontrol.Top + par.Parametercontrol.Height;
                                }
                                if (par.Parametercontrol.Top > _bottom2)
                                {
                                    _bottom2 = par.Parametercontrol.Top;
                                }
                            }
                            // Three 20-high controls at Top 0, 50 and 200 give _top2 20, _bottom2
                            // 200 and a gap of (200-20-20)/2 = 80; a negative result becomes 2.
                            var blockY3 = (_bottom2 - _top2 - (pmList.Count - 2) * pmList[0].Parametercontrol.Height) / (pmList.Count - 1);
                            if (blockY3 < 0) blockY3 = 2;
                            var y2 = 0;
                            for (var ctr = 0; ctr < pmList.Count; ctr++)
                            {
                                var par = pmList[ctr];
                                if (ctr > 0)
                                {
                                    // The first parameter stays put, and each later one gets X at
                                    // the previous control's bottom plus the gap.
                                    par.X = y2 + blockY3;
                                    if (SavePosition)
                                        par.Save();
                                }
                                y2 = par.Parametercontrol.Top + par.Parametercontrol.Height;
                            }
                        }
                        break;
                    case 4:
                        // Clears the flag only on selected parameters that have a control;
                        // selected ones without a control keep it.
                        foreach (var ctrl in pmList)
                        {
                            ctrl.Selected = false;
                        }
                        break;
                }
            }
        }
    }
}
