/*
 * User control that lists CAN messages in a details-view grid, one row per message with its line
 * number, running time, extended flag, ID, RTR flag, length and up to eight data bytes. Each row's
 * Tag holds its CanMess and its Name the message's Ordernumber, so selection works both ways:
 * SelectedItem finds a row by that number, and a click in the grid stores the row's message and
 * raises SelectedIndexChanged. Every added row also raises CanMsgAdded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Diagnose;
using Base;

namespace LocalComponents
{
    public class ListViewCanMsgs : UserControl
    {
        #region Member fields
        /// <summary>
        /// Set by the SelectedItem setter or by a grid click, so it may hold a message that no
        /// visible row shows.
        /// </summary>
        object _selectedItem = null;
        #endregion

        #region Events
        public event EventHandler SelectedIndexChanged;
        public delegate void CanMsgAddedHandler();
        public event CanMsgAddedHandler CanMsgAdded;
        #endregion

        #region Constructor
        /// <summary>
        /// Turns the message fields and data bytes into the cell texts.
        /// </summary>
        CanMsgConvert canMsgConvert = new CanMsgConvert();
        public ListViewCanMsgs()
        {
            InitializeComponent();
        }

        #endregion Constructor

        #region Methods
        public void OnCanMsgAdded()
        {
            // With no subscriber the call does nothing.
            if (CanMsgAdded != null)
            {
                CanMsgAdded();
            }
        }

        public void ShowCanMsgs(List<PDBase> pCanMsgs)
        {
            if (pCanMsgs != null)
            {
                DateTime timeStamp = new DateTime();
                timeStamp = DateTime.Now.Date;
                listView1.Items.Clear();
                // Rows are replaced, not appended, and BeginUpdate/EndUpdate hold off redrawing
                // until all are added.
                listView1.BeginUpdate();
                // Every element must be a CanMess; the foreach cast throws for any other PDBase.
                foreach (CanMess _canmsg in pCanMsgs)
                {
                    // Messages with no data bytes get no row, and their DeltaTime is not added to
                    // the clock.
                    if (_canmsg.DataLength > 0)
                    {
                        timeStamp = timeStamp.AddMilliseconds((double)_canmsg.DeltaTime);
                        ShowCanMsg(_canmsg, _canmsg.Ordernumber, timeStamp);
                    }
                }
                listView1.EndUpdate();
            }
        }

        public void ShowCanMsg(CanMess  pCanMsg, Int32 pLineNo, DateTime timeStamp)
        {
            // Line numbers are zero-padded to six digits, so 42 shows as 000042.
            ListViewItem li = new ListViewItem(pLineNo.ToString("D6"));

            // The row key is the Ordernumber that the SelectedItem setter searches for, and the
            // Tag keeps the message for SelectedCanMsgs and SelectedIndexChanged.
            li.Name = pCanMsg.Ordernumber.ToString();
            li.Tag = pCanMsg;
            // Lets each cell keep its own style instead of the row's.
            li.UseItemStyleForSubItems = false;
            li.SubItems.Add(timeStamp.ToString("dd-MM-yyyy HH.mm.ss.fff"));
            li.SubItems.Add(canMsgConvert.ExtIdToStr(pCanMsg.ExtendedId));
            ListViewItem.ListViewSubItem subitem = new ListViewItem.ListViewSubItem();
            subitem.Text = canMsgConvert.CanIdToString(pCanMsg.CanId); 
            li.SubItems.Add(subitem);
            li.SubItems.Add(canMsgConvert.RtrToStr(pCanMsg.Rtr));
            li.SubItems.Add(canMsgConvert.DataLenToStr(pCanMsg.DataLength));
            // One cell per data byte from column D0 on; the grid has columns D0 to D7.
            for (int DLCindex = 0; DLCindex < pCanMsg.DataLength; DLCindex++)
            { 
                li.SubItems.Add(canMsgConvert.DataByteToStr(pCanMsg.Data[DLCindex]));
            }

            listView1.Items.Add(li);
            OnCanMsgAdded();
        }

        private List<string> selectedCanIds()
        { 
            List<string> selectedItems = new List<string> ();
            foreach (ListViewItem item in listView1.SelectedItems)
            {
                // Cell 3 is the ID column, after line number, time and extended flag.
                selectedItems.Add(item.SubItems[3].Text);
            }
            return selectedItems;
        }
        private List<CanMess> selectedCanMsgs()
        {
            List<CanMess> selectedItems = new List<CanMess>();
            foreach (ListViewItem item in listView1.SelectedItems)
            {
                selectedItems.Add(item.Tag as CanMess);
            }
            return selectedItems;
        }
        #endregion

        #region Properties
        public object SelectedItem
        {
            set
            {
                _selectedItem = value;
                if (_selectedItem != null)
                {
                    // With rows present the value must be a CanMess; a null value only clears the
                    // stored item without changing the grid selection.
                    if (listView1.Items.Count > 0)
                    { 
                        // Find with false matches row keys only, that is the Ordernumber; the
                        // first match is selected, and rows selected earlier stay selected.
                        ListViewItem[] foundItem = listView1.Items.Find((_selectedItem as CanMess).Ordernumber.ToString(), false);
                        if (foundItem.Length > 0)
                        { 
                            foundItem[0].Selected = true;
                        }
                    }
                }
            }
            get { return _selectedItem; }
        }
        public  List<string> SelectedCanIds
        {
            get { return selectedCanIds(); }
        }
        public List<CanMess> SelectedCanMsgs
        {
            get { return selectedCanMsgs(); }
        }
        #endregion 

        #region designer functions
        #region Overrides
        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Dispose

        #endregion Overrides

        #region EventHandlers
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The stored item follows the grid only while someone subscribes, and an emptied
            // selection raises nothing.
            if (SelectedIndexChanged != null)
            {
                if (listView1.SelectedItems.Count > 0)
                {
                    // With several rows selected, the first selected row is taken.
                    _selectedItem = listView1.SelectedItems[0].Tag;
                    SelectedIndexChanged(this, e);
                }


            }
        }
        #endregion

        #region Component Designer generated code
        #region InitializeComponent
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.listView1 = new System.Windows.Forms.ListView();
            this.chLineNo = new System.Windows.Forms.ColumnHeader();
            this.chDeltaTime = new System.Windows.Forms.ColumnHeader();
            this.chExtId = new System.Windows.Forms.ColumnHeader();
            this.chId = new System.Windows.Forms.ColumnHeader();
            this.chRtr = new System.Windows.Forms.ColumnHeader();
            this.chDataLen = new System.Windows.Forms.ColumnHeader();
            this.chD0 = new System.Windows.Forms.ColumnHeader();
            this.chD1 = new System.Windows.Forms.ColumnHeader();
            this.chD2 = new System.Windows.Forms.ColumnHeader();
            this.chD3 = new System.Windows.Forms.ColumnHeader();
            this.chD4 = new System.Windows.Forms.ColumnHeader();
            this.chD5 = new System.Windows.Forms.ColumnHeader();
            this.chD6 = new System.Windows.Forms.ColumnHeader();
            this.chD7 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chLineNo,
            this.chDeltaTime,
            this.chExtId,
            this.chId,
            this.chRtr,
            this.chDataLen,
            this.chD0,
            this.chD1,
            this.chD2,
            this.chD3,
            this.chD4,
            this.chD5,
            this.chD6,
            this.chD7});
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView1.Location = new System.Drawing.Point(3, 4);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(639, 280);
            this.listView1.TabIndex = 8;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // chLineNo
            // 
            this.chLineNo.Text = "Line no";
            this.chLineNo.Width = 70;
            // 
            // chDeltaTime
            // 
            this.chDeltaTime.Text = "delta Time (mSec)";
            this.chDeltaTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chDeltaTime.Width = 140;
            // 
            // chExtId
            // 
            this.chExtId.Text = "Ext";
            this.chExtId.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chExtId.Width = 30;
            // 
            // chId
            // 
            this.chId.Text = "ID";
            this.chId.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chId.Width = 70;
            // 
            // chRtr
            // 
            this.chRtr.Text = "Rtr";
            this.chRtr.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chRtr.Width = 30;
            // 
            // chDataLen
            // 
            this.chDataLen.Text = "Len";
            this.chDataLen.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chDataLen.Width = 30;
            // 
            // chD0
            // 
            this.chD0.Text = "D0";
            this.chD0.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chD0.Width = 30;
            // 
            // chD1
            // 
            this.chD1.Text = "D1";
            this.chD1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chD1.Width = 30;
            // 
            // chD2
            // 
            this.chD2.Text = "D2";
            this.chD2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chD2.Width = 30;
            // 
            // chD3
            // 
            this.chD3.Text = "D3";
            this.chD3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chD3.Width = 30;
            // 
            // chD4
            // 
            this.chD4.Text = "D4";
            this.chD4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chD4.Width = 30;
            // 
            // chD5
            // 
            this.chD5.Text = "D5";
            this.chD5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chD5.Width = 30;
            // 
            // chD6
            // 
            this.chD6.Text = "D6";
            this.chD6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chD6.Width = 30;
            // 
            // chD7
            // 
            this.chD7.Text = "D7";
            this.chD7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chD7.Width = 30;
            // 
            // ListViewCanMsgs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listView1);
            this.Name = "ListViewCanMsgs";
            this.Size = new System.Drawing.Size(645, 290);
            this.ResumeLayout(false);

        }

        #endregion InitializeComponent
        private System.ComponentModel.IContainer components;

        #endregion Component Designer generated code

        #endregion designer functions
        /// <summary>
        /// Columns come in a fixed order: line no, time, Ext, ID, Rtr, Len, then D0 to D7, and
        /// selectedCanIds relies on ID being the fourth cell.
        /// </summary>
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader chLineNo;
        private System.Windows.Forms.ColumnHeader chDeltaTime;
        private System.Windows.Forms.ColumnHeader chExtId;
        private System.Windows.Forms.ColumnHeader chId;
        private System.Windows.Forms.ColumnHeader chRtr;
        private System.Windows.Forms.ColumnHeader chDataLen;
        private System.Windows.Forms.ColumnHeader chD0;
        private System.Windows.Forms.ColumnHeader chD1;
        private System.Windows.Forms.ColumnHeader chD2;
        private System.Windows.Forms.ColumnHeader chD3;
        private System.Windows.Forms.ColumnHeader chD4;
        private System.Windows.Forms.ColumnHeader chD5;
        private System.Windows.Forms.ColumnHeader chD6;
        private System.Windows.Forms.ColumnHeader chD7;

    }
}
