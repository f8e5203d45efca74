/*
 * Lets the cells of a details-view ListView be edited in place by placing one shared TextBox or
 * ComboBox over the clicked sub-item. Callers register cells with AddEditableCell or
 * AddComboBoxCell. Each registration is stored in customCells, where a null value means a text box
 * and a StringCollection means a drop-down. A mouse-down sets a flag and hides both editors. The
 * mouse-up that follows locates the clicked row and column through LVM_GETSUBITEMRECT, matches a
 * registered cell, and shows the right editor at that cell's bounds. The editor's Leave or
 * SelectedIndexChanged handler writes the value back into the sub-item at the stored row and
 * column.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace CustomListView {
    /// <summary>
    /// Extends the ListView class with the ability to host other controls in its subItems.
    /// </summary>
    /// 

    public class ListViewEx : ListView {

        #region Private members
		
        /// <summary>
        /// Interop for the list view message that returns a sub-item's rectangle; LVIR_BOUNDS asks
        /// for the whole cell bounds.
        /// </summary>
        internal class Win32 {
            [DllImport("user32.dll", EntryPoint = "SendMessage", SetLastError = true)]
            public static extern int SendMessage(IntPtr hWnd, int messageID, int wParam, ref RECT lParam);
            public const int LVM_GETSUBITEMRECT = 0x1038;
            public const int LVIR_BOUNDS = 0;
        }
        /// <summary>
        /// Cell key for customCells. It has no Equals or GetHashCode override, so the Hashtable
        /// compares keys by reference and GetKey must search by value. Either field may be -1,
        /// meaning any row or any column.
        /// </summary>
        internal class SubItem {
            public readonly int row, col;
            public SubItem(int row, int col) {
                this.row = row;
                this.col = col;
            }
        }
        
        /// <summary>
        /// These two editors are the only ones; each is moved and resized over whichever cell is
        /// being edited.
        /// </summary>
        TextBox textBox = new TextBox();
        ComboBox combo = new ComboBox();
        /// <summary>
        /// Maps a SubItem key to null for a text cell or to a StringCollection of choices for a
        /// combo cell.
        /// </summary>
        Hashtable customCells = new Hashtable();
        /// <summary>
        /// When set, the clicked row is padded with empty sub-items up to the column count before
        /// an editor reads the cell text.
        /// </summary>
        bool addSubItem;
        /// <summary>
        /// Set in OnMouseDown and cleared in OnMouseUp, so only a press-and-release inside the
        /// control opens an editor.
        /// </summary>
        bool mouseDown;
        /// <summary>
        /// The cell being edited, set by GetSubItemRect and read by both write-back handlers; -1
        /// means no cell.
        /// </summary>
        int row = -1, col = -1;
		/// <summary>
		/// When true, the combo hides after each selection; when false, it stays open for further
		/// choices.
		/// </summary>
		bool hideComboAfterSelChange = true;
        #endregion

        #region Public properties
		
        public bool AddSubItem {
            set { addSubItem = value; }
        }

        public bool HideComboAfterSelChange {
            set { hideComboAfterSelChange = value; }
        }

        #endregion

        internal struct RECT {
            public int left, top, right, bottom;
        }
        
        public ListViewEx() {
            InitializeComponent();
        }

        /// <summary>
        /// Both editors start hidden and are added as child controls, so their locations are in
        /// list view client coordinates, the same space as the rectangles from GetSubItemRect.
        /// </summary>
        void InitializeComponent() {
            this.textBox.Visible = false;

             this.textBox.BorderStyle = BorderStyle.FixedSingle;
             this.textBox.Leave += new EventHandler(this.textBox_Leave);


            this.combo.Visible = false;

            this.Controls.Add(this.textBox);
            this.Controls.Add(this.combo);
            this.combo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.combo.SelectedIndexChanged += new EventHandler(this.combo_SelectedIndexChanged);
        }
							  

        /// <summary>
        /// Finds the clicked cell and stores it in row and col as a side effect, resetting both to
        /// -1 first. It returns the rectangle of the last sub-item it probed.
        /// </summary>
        RECT GetSubItemRect(Point clickPoint) {
            RECT rc = new RECT();
            row = col = -1;
            ListViewItem item = GetItemAt(clickPoint.X, clickPoint.Y);

            if (item != null) {
                // Probes sub-items 1 through Columns.Count in turn. For LVM_GETSUBITEMRECT, top
                // carries the sub-item index and left carries the LVIR flag on input.
                for (int i = 0; i < Columns.Count; i++) {
                    rc.top = i+1;
                    rc.left = 0;
                    try {
       					if (Win32.SendMessage(Handle, Win32.LVM_GETSUBITEMRECT, item.Index, ref rc) == 0) {
                            throw new Win32Exception();
                        }

                         // A click left of sub-item 1 falls in the first column. With 100-pixel
                         // columns, X=50 gives col 0, while X=150 lies inside sub-item 1's 100–200
                         // span and gives col 1. If no span matches, row and col stay -1.
                         if (clickPoint.X < rc.left) {
                             row = item.Index;
                             col = 0;
                            break;
                        }
                        else if (clickPoint.X >= rc.left & clickPoint.X <= rc.right) {
                            row = item.Index;
                            col = i + 1;

                            break;
                        }
                    
                    }
                    catch (Win32Exception w) {
                        // A failed probe is only traced, and the loop goes on to the next column.
                        Trace.WriteLine(string.Format("Exception while getting subitem rect, {0}", w.Message));
                    }
                }
            }

            return rc;
        }
													  

        /// <summary>
        /// Makes a cell editable.
        /// </summary>
        /// <param name="row">row index where the cell is located.</param>
        /// <param name="col">column index where the cell is located.</param>
        public void AddEditableCell(int row, int col) {
            // Each call adds a new key object even for a cell already registered, because keys
            // compare by reference.
            this.customCells[new SubItem(row, col)] = null;
        }
        /// <summary>
        /// Sets a ComboBox in a cell.
        /// </summary>
        /// <param name="row">row index where the ComboBox is located.</param>
        /// <param name="col">column index where the ComboBox is located.</param>
        /// <param name="data">List of items.</param>
		public void AddComboBoxCell(int row, int col, StringCollection data) {
            this.customCells[new SubItem(row, col)] = data;
        }


        /// <summary>
        /// Sets a ComboBox in a cell.
        /// </summary>
        /// <param name="row">row index where the ComboBox is located.</param>
        /// <param name="col">column index where the ComboBox is located.</param>
        /// <param name="data">array of items.</param>
        public void AddComboBoxCell(int row, int col, string[] data) {
            // A null array makes StringCollection.AddRange throw; that exception is traced here,
            // and no cell is registered.
            try {
                StringCollection coll = new StringCollection();
                coll.AddRange(data);
                AddComboBoxCell(row, col, coll);
            }
            catch (Exception ex) {
                Trace.WriteLine(ex.ToString());
            }
        }

        void ShowComboBox(Point location, Size sz, StringCollection data) {
            try {
                this.combo.Size = sz;
                this.combo.Location = location;
                // The items are refilled from data on every show, because one combo serves all
                // combo cells.
                this.combo.Items.Clear();
                foreach (string s in data) {
                    this.combo.Items.Add(s);
                }
                // This throws ArgumentOutOfRangeException if the row has fewer sub-items than col
                // requires; the catch below then leaves the combo hidden.
                this.combo.Text = this.Items[row].SubItems[col].Text;

                combo.DropDownWidth = GetDropDownWidth(data);
                this.combo.Show();
            }
            catch (ArgumentOutOfRangeException) {
            }
 
        }

        void ShowTextBox(Point location, Size sz) {
            try {
                this.textBox.Size = sz;
                this.textBox.Location = location;
                this.textBox.Text = Items[row].SubItems[col].Text;
                this.textBox.Show();

                // Focus is given so that the next click elsewhere raises Leave, which commits the
                // text.
                this.textBox.Focus();
            }
            catch (ArgumentOutOfRangeException) {
            }
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            try {
                // textBox lost focus.
                textBox.Visible = combo.Visible = false;

                if (!mouseDown){ 
                  return; 
                }

                // Editing only works with FullRowSelect in Details view. In other modes the flag
                // is left set.
                if (!FullRowSelect || View != View.Details) { 
                   return; 
                }

                mouseDown = false;

                RECT rc = GetSubItemRect(new Point(e.X, e.Y));

                if ((this.row != -1) && (this.col != -1)) {
                    // Matches the clicked cell against the registrations, including wildcard rows
                    // and columns; null means the cell is not editable.
                    SubItem cell = GetKey(new SubItem(row, col));

                    if (cell != null) {
                        Size sz = new Size(Columns[this.col].Width, this.Items[row].Bounds.Height);

                        // For column 0, the returned rectangle belongs to sub-item 1, so only its
                        // top is used and x is taken as 0.
                        Point p = (col == 0 ? new Point(0, rc.top) : new Point(rc.left, rc.top));
                        
                        // check and add subitems if required
                        ValidateAndAddSubItems();

                        if (customCells[cell] == null) {
                            ShowTextBox(p, sz);
                        }
                        else {
                            ShowComboBox(p, sz, (StringCollection)customCells[cell]);
                        }
                    }
                }
            }
            catch (Exception ex) {
                Trace.WriteLine(ex.ToString());
            }
        }

        void ValidateAndAddSubItems() {
            try {
                // The loop adds empty strings until the row has one sub-item per column. It does
                // nothing when AddSubItem is false.
                while ((Items[row].SubItems.Count < Columns.Count) && this.addSubItem) {
                    Items[row].SubItems.Add("");
                }
            }
            catch (Exception ex) {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Widens the drop-down to fit the longest entry. An empty list keeps the combo's own
        /// width.
        /// </summary>
        int GetDropDownWidth(StringCollection data) {
            if (data.Count == 0) {
                return combo.Width;
            }
            // "Longest" means the most characters, not the most pixels. For {"ab", "abcd"}, "abcd"
            // is measured in the list view's font.
            string longest = data[0];

            foreach (string s in data) {
                if (longest.Length < s.Length) {
                    longest = s;
                }
            }
            return (int) CreateGraphics().MeasureString(longest, Font).Width;
        }

        /// <summary>
        /// Searches the customCells list and returns the key of SubItem in all the listed records.
        /// Note: Generated key can have values of -1 for row or col if whole row or column is to 
        /// be considered.
        /// </summary><returns>A SubItem object which is used as key.</returns>
        /// <remarks>If a match is not found then a null is returned.</remarks>
        SubItem GetKey(SubItem cell) {
            try {
                // check for cell
                foreach (SubItem item in customCells.Keys) {
                    if ((item.row == cell.row) && (item.col == cell.col)) {
                        return item;
                    }
                    else if ((item.row == -1) && (item.col == cell.col)) {
                        return item;
                    }
                    else if ((item.row == cell.row) && (item.col == -1)) {
                        return item;
                    }
                    else if ((item.row == -1) && (item.col == -1)) {
                        return item;
                    }
                }
            }
            catch (Exception ex) {
                Trace.WriteLine(ex.ToString());
            }
            return null;
        }
        /// <summary>
        /// Toggle's boolean variable.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e) {
            try {
                // Arms OnMouseUp and hides any open editor before the click is processed.
                this.mouseDown = true;
                this.textBox.Hide();
                this.combo.Hide();
            }
            catch (Exception ex) {
                Trace.WriteLine(ex.ToString());
            }
        }

        void textBox_Leave(object sender, EventArgs e) {
            try {
                // Commits the text only while a cell is selected. An index error from a stale row
                // is traced.
                if (row != -1 && col != -1) {
                    this.Items[row].SubItems[col].Text = textBox.Text;
                    this.textBox.Hide();
                }
            }
            catch (Exception ex) {
                Trace.WriteLine(ex.ToString());
            }
        }

        void combo_SelectedIndexChanged(object sender, EventArgs e) {
            try {
                if (row != -1 && col != -1) {

        			ListViewItem item = Items[this.row];
					// For rows whose Tag is a Base.PDBase, and cells whose Tag text is "index",
					// the selected position is also written, as an integer, to the property named
					// by the column header.
					if (item.Tag != null && item.Tag is Base.PDBase) {
						ListViewItem.ListViewSubItem li = item.SubItems[col];
						if (li.Tag != null && li.Tag.ToString() == "index") { 
               				InitDatabase.reflect.SetIntPropertyByName(item.Tag as Base.PDBase, Columns[col].Text, combo.SelectedIndex);
						}
    				}


                    // The displayed text is always replaced by the chosen item's text, whether or
                    // not the index was stored.
                    this.Items[row].SubItems[col].Text = combo.Text;
					combo.Visible = !hideComboAfterSelChange;
                }
            }
            catch (Exception ex) {
                Trace.WriteLine(ex.ToString());
            }
        }
    }

}
