/*
 * A TabControl whose pages can be reordered by dragging their tab headers and, while PageDock is
 * on, torn out into standalone Forms and docked back. OnMouseDown starts a drag carrying the
 * TabPage under the cursor and records it in dragObject. OnDragOver then reorders the pages,
 * undocks the page, or docks a dragged wrapper Form, and OnDragLeave undocks when the drag leaves
 * the control. tabUndock and tabDock move a page's child controls between the page and a wrapper
 * Form. The page's Tag holds the Form and the Form's Tag holds the page, so either side can find
 * the other. Closing a wrapper Form is cancelled and docks its page instead.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;

namespace BrimeRen
{
    // - using TabControl with moveable TabPages in a LIKE  MS InternetBrowser  way


    [ToolboxBitmap(typeof(BrimeRen))]
    public class BrimeRen : TabControl
    {
        #region private_vars
        /// <summary>
        /// Stays null because InitializeComponent adds nothing, which is why Dispose checks it
        /// before disposing.
        /// </summary>
        private System.ComponentModel.Container components = null;
        
        /// <summary>
        /// Holds the TabPage under the last click in the tab strip (null if the click missed every
        /// header) or the wrapper Form that started a drag; OnDragLeave undocks only when it holds
        /// a TabPage.
        /// </summary>
        private object dragObject = null;
        // drop in TabForm on OnDragOver otherwise you cancel undock attempt  on OnDragLeave
        private bool pageDock = false;
        #endregion

        #region public_props
        [Category("Appearance")]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(false)]
        public bool PageDock
        {
            get
            {
                return pageDock;
            }
            set
            {
                pageDock = value;
                Invalidate();
            }
        }
        #endregion

        public BrimeRen()
        {
            InitializeComponent();
            // Needed so the drag events of this control fire at all, including for drags it starts
            // itself.
            AllowDrop = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }
       
        private void InitializeComponent()
        {
        }

        #region tool_methods
        /// <summary>
        /// Does nothing if the page is already in TabPages, so repeated DragOver events after the
        /// first dock are harmless. The page is appended at the end, and the Form is hidden rather
        /// than disposed, so it stays in the page's Tag and is reused by the next undock.
        /// </summary>
        private void tabDock(TabPage drag_tab, Form tabForm)
        {
            // one of the tabForms gets activated (like double click on Taskbar)
            if (!TabPages.Contains(drag_tab))
            {
                TabPages.Add(drag_tab);
                // important to transfer Size and all Controls, AFAIK there is no 2 way Tab <-> Form
                tabForm.Size = drag_tab.Size;
                tabForm.Hide();
                // transfer Controls TabForm -> TabPage  
                // avoid enumerator exception
                List<Control> tmpControls = new List<Control>();
                foreach (Control ctrl in tabForm.Controls)
                {
                    tmpControls.Add(ctrl);
                }
                foreach (Control ctrl in tmpControls)
                {
                    tabForm.Controls.Remove(ctrl);
                }
                foreach (Control ctrl in tmpControls)
                {
                    drag_tab.Controls.Add(ctrl);
                }

                // Shows the page that was just docked again.
                SelectedTab = drag_tab;
            }
        }

        /// <summary>
        /// posX and posY are screen coordinates: OnDragLeave passes MousePosition and OnDragOver
        /// passes DragEventArgs X and Y. Each call moves the page's controls out and places its
        /// wrapper Form at that point.
        /// </summary>
        private void tabUndock(TabPage drag_tab, int posX, int posY)
        {
            Form tabForm = null;
            // reuse potentially existing wrapper Form
            if ((drag_tab.Tag != null) && (drag_tab.Tag is Form))
            {
                tabForm = drag_tab.Tag as Form;
            }
            else
            {
                // or create new one
                tabForm = new Form();
                tabForm.MinimizeBox = false;
                // Handlers are attached only when the Form is created, so reusing it adds no
                // duplicate handlers.
                drag_tab.Tag = tabForm;
                tabForm.FormClosing += new FormClosingEventHandler(TabForm_FormClosing);
                tabForm.MouseDown += new MouseEventHandler(TabForm_MouseDown);
            }
            if (tabForm != null)
            {
                // important to store src Tab
                tabForm.Tag = drag_tab;
                tabForm.Text = drag_tab.Text;
                // important to transfer Size and all Controls, AFAIK there is no 2 way Tab <-> Form
                tabForm.Size = drag_tab.Size;
                // transfer Controls TabPage -> TabForm 
                // avoid enumerator exception
                List<Control> tmpControls = new List<Control>();
                foreach (Control ctrl in drag_tab.Controls)
                {
                    tmpControls.Add(ctrl);
                }
                foreach (Control ctrl in tmpControls)
                {
                    drag_tab.Controls.Remove(ctrl);
                }
                foreach (Control ctrl in tmpControls)
                {
                    tabForm.Controls.Add(ctrl);
                }
                tabForm.Left = posX;
                tabForm.Top = posY;
                // Shown before the page leaves TabPages, with the controls already moved across.
                tabForm.Opacity = 10;
                tabForm.Show();
                tabForm.Focus();
                TabPages.Remove(drag_tab);
                // must be set at least once
                tabForm.AllowDrop = true;
            }
        }
        #endregion

        #region event_handlers
        // dbl click for example
        private void TabForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // cancel real closing of Form
            e.Cancel = true;
            // filter for Forms only
            if (sender is Form)
            {
                // Tag must be a TabPage
                if (((sender as Form).Tag != null) && ((sender as Form).Tag is TabPage))
                {
                    // The Form's Tag was set by tabUndock; its page and controls go back into the
                    // tab control.
                    tabDock((sender as Form).Tag as TabPage, sender as Form);
                }
            }
        }

        // recognize Drag Source   
        protected override void OnDragLeave(EventArgs e)
        {
            // The dragObject check limits undocking to drags that started on a tab header, not on
            // a wrapper Form. The Count check keeps at least one page docked.
            if ((dragObject != null) && (dragObject is TabPage) && (TabPages.Count > 1) && (pageDock))
            {
                TabPage drag_tab = dragObject as TabPage;
                tabUndock(drag_tab, MousePosition.X, MousePosition.Y);
            }
            base.OnDragLeave(e);
        }

        // in cases the loaded Form is dragged back into border of Form with TabControl
        protected override void OnDragOver(DragEventArgs e)
        {
            if (!DesignMode)
            {
                Point tmpPoint = new Point(e.X, e.Y);
                // DragEventArgs gives screen coordinates, but GetTabRect hit-testing needs client
                // coordinates.
                tmpPoint = PointToClient(tmpPoint);

                // dropped form a TabForm onto TabControl
                if (e.Data.GetDataPresent(typeof (Form)) && pageDock)
                {
                    // Docking happens as soon as the Form is dragged over this control, not on
                    // drop; tabDock ignores repeats.
                    Form drag_form = (Form) e.Data.GetData(typeof (Form));
                    if ((drag_form.Tag != null) && (drag_form.Tag is TabPage))
                    {
                        TabPage drag_tab = drag_form.Tag as TabPage;
                        tabDock(drag_tab, drag_form);
                    }
                }
                else
                {
                    // tab reordering                
                    TabPage current_tab = GetTabPageByTab(tmpPoint);
                    if (current_tab != null)
                    {
                        if (e.Data.GetDataPresent(typeof (TabPage)))
                        {
                            e.Effect = DragDropEffects.Move;

                            TabPage drag_tab = (TabPage)e.Data.GetData(typeof(TabPage));
                            
                            // Both indices come from the current collection; the dragged page is
                            // missing (-1) if it was undocked earlier in the same drag.
                            int index_src = FindIndex(drag_tab);
                            int index_dst = FindIndex(current_tab);
                            
                            // Example: pages A,B,C,D, dragging A (src 0) over C (dst 2). The list
                            // without A is B,C,D, and inserting at 2 gives B,C,A,D. On the next
                            // DragOver, A sits under the cursor (src equals dst), so nothing is
                            // rebuilt again. A src of -1 skips the move.
                            if ((index_src >= 0) && (index_src != index_dst))
                            {
                                ArrayList tabPages = new ArrayList();

                                for (int i = 0; i < TabPages.Count; i++)
                                {
                                    if (i != index_src)
                                        tabPages.Add(TabPages[i]);
                                }

                                tabPages.Insert(index_dst, drag_tab);
                                TabPages.Clear();
                                TabPages.AddRange((TabPage[])tabPages.ToArray(typeof(TabPage)));
                                SelectedTab = drag_tab;
                            }
                        }
                    }
                    else
                    {
                        // Over the control but off every tab header, for example over the page
                        // body. Later DragOver events with the same page find its Form in Tag and
                        // move it to the new cursor position.
                        if (e.Data.GetDataPresent(typeof(TabPage)) && (TabPages.Count > 1) && (pageDock))
                        {
                            TabPage drag_tab = (TabPage)e.Data.GetData(typeof(TabPage));
                            tabUndock(drag_tab, e.X, e.Y);
                        }
                        if (pageDock)
                            e.Effect = DragDropEffects.Copy;
                        else
                            e.Effect = DragDropEffects.None;
                    }
                }
            }
            base.OnDragOver(e);
        }
                
        private void TabForm_MouseDown(object sender, MouseEventArgs e)
        {
            if (DesignMode)
                return;

            // Because dragObject now holds a Form, OnDragLeave will not try to undock anything
            // during this drag.
            dragObject = sender;
            // Supplies the Form as drag data so OnDragOver of the tab control can recognise it and
            // dock its page.
            DoDragDrop((sender as Form), DragDropEffects.All);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Base handling runs first; DoDragDrop below does not return until the drag ends.
            base.OnMouseDown (e);

            if (DesignMode)
                return;

            Point pt = new Point(e.X, e.Y);
            TabPage page = GetTabPageByTab(pt);
            // Reset even when the click misses every header, so a stale page cannot be undocked by
            // a later DragLeave.
            dragObject = page;
            // start tab reordering
            if (page != null)
            {
                // page will be already removed from Collection if you drop on empty desktop
                // resulting in NullReferenceExceptions .....
                if ((page.Tag == null) || ((page.Tag != null) && ((page.Tag is Form) || (String.IsNullOrEmpty(page.Tag.ToString())))))
                {
                    DoDragDrop(page, DragDropEffects.All);
                }
            }
        }

        /// <summary>
        /// pt must be in client coordinates. Returns the first page whose header rectangle contains
        /// it, or null when the point lies off the tab strip.
        /// </summary>
        private TabPage GetTabPageByTab(Point pt)
        {
            TabPage result = null;

            for (int i = 0; i < TabPages.Count; i++)
            {
                if (GetTabRect(i).Contains(pt))
                {
                    result = TabPages[i];
                    break;
                }
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Matches by reference and returns -1 when the page is not currently docked.
        /// </summary>
        private int FindIndex(TabPage page)
        {
            for (int pos = 0; pos < TabPages.Count; pos++)
            {
                if (TabPages[pos] == page)
                {
                    return pos;
                }
            }
            return -1;
        }
    }
}
