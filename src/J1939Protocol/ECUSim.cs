using System;
using System.Collections.Generic;
using System.ComponentModel;
using Base;
using Logging;
using InitDatabase;
using CanBus;
using Diagnose;
using ParameterControls;
using parameterDevice;
using System.Windows.Forms;
using System.Globalization;

namespace J1939Protocol
{
    public partial class ECUSim
    { // BEGIN class

        public ECUSim()
        { // BEGIN ECUSim()
            InitializeComponent();

            // The receive list is bound once. The reply handler refreshes the binding for this
            // same list instance, so PNGReceivelist.List must not be replaced.
            lstBxPNGlist.DataSource = PNGReceivelist.List;
            lstBxPNGlist.DisplayMember = "Name";

            // Creer in code ontwikkelomgeving
            contextMenu.MenuItems.Add(mItmSelectPGNParam);
            contextMenu.MenuItems.Add(mItmLoadPGNParam);
            mItmSelectPGNParam.Click += mItmSelectPGNParam_Click;
            mItmLoadPGNParam.Click += mItmLoadPGNParam_Click;
            // Both menu items act on SelectedPGNr, which is set by whichever list box last changed
            // its selection or check.
            checkedListBox1.ContextMenu = contextMenu;

        } // END ECUSim()

        /// <summary>
        /// A new busy state
        /// </summary>
        /// <param name="sender">Start or Stop</param>
        private void rBStartSim_CheckedChanged(object sender, EventArgs e)
        { // BEGIN rBStartSim_CheckedChanged(object, EventArgs)
            messageCount = 0;

            // CheckedChanged fires on both check and uncheck. Only the button becoming checked
            // starts the worker.
            if ((sender as RadioButton).Checked == true)
            { // BEGIN IF
                // If not busy then start the worker

                if (bckgrdWrkrSimone.IsBusy == true)
                { // BEGIN IF
                    // IsBusy is still true while a cancelled run finishes its current pass, so
                    // pressing Play right after Stop ends up here.
                    MessageBox.Show("Simulation.", "Simulation is running");
                    return;
                } // END IF
                else
                { // BEGIN ELSE
                    bckgrdWrkrSimone.RunWorkerAsync();
                    OnStatusChange("Simulation running...", e);
                } // END ELSE
            } // END IF
        } // END rBStartSim_CheckedChanged(object, EventArgs)

        private void rBStopSim_CheckedChanged(object sender, EventArgs e)
        { // BEGIN rBStopSim_CheckedChanged(object, EventArgs)
            if ((sender as RadioButton).Checked == true)
            { // BEGIN IF
                // CancelAsync only requests the stop. DoWork exits at its next cancellation check.
                bckgrdWrkrSimone.CancelAsync();
                OnStatusChange("Simulation stopped...", e);
            } // END IF
        } // END rBStopSim_CheckedChanged(object, EventArgs)

        /// <summary>
        /// Sets the selected parameter group.
        /// </summary>
        /// <param name="sender">The checked list box</param>
        private void checkedListBox1_SelectedIndexChanged(object sender, EventArgs e)
        { // BEGIN checkedListBox1_SelectedIndexChanged(object, EventArgs)
            CheckedListBox lbx = (CheckedListBox)sender;
            SelectedPGNr = (ParameterGroupNr)lbx.SelectedItem;

            if ((SelectedPGNr != null) && (SelectedDatabase != null) && (SelectedDatabase != null))
            { // BEGIN IF  

                OnSelectionChange(SelectedPGNr, e);

                /// Setting selected parameters
                if (activeParameterDisplay != null)
                { // BEGIN IF                  
                    foreach (Parameter p in SelectedPGNr.ParameterList)
                    { // BEGIN FOR                      
                        activeParameterDisplay.UpdateParameterList(p, false);
                    }// END FOR
                } // END IF

                /// Setting selected pgn
                if (SelectedDatabase.GetSPNandPGNLijst() != null)
                { // BEGIN IF
                    // Makes the matching database entry current, matched on the PGN number. If
                    // nothing matches, the previous selection stays.
                    PDBase foundPgn = SelectedDatabase.GetSPNandPGNLijst().Find(
                        delegate(PDBase pm) { return (pm as SPNandPGN).intPGN == SelectedPGNr.PGN; });
                    if (foundPgn != null)
                    { // BEGIN IF
                        SelectedDatabase.SelectedSPNandPGN = foundPgn as SPNandPGN;
                    } // END IF
                } // END IF
            } // END IF

        } // END checkedListBox1_SelectedIndexChanged(object, EventArgs)

        /// <summary>
        /// ItemCheck fires before the box changes its check state, so the new state has to be read
        /// from e.NewValue, not from the control.
        /// </summary>
        private void checkedListBox1_ItemCheck(object sender, ItemCheckEventArgs e)
        { // BEGIN checkedListBox1_ItemCheck(object, ItemCheckEventArgs)
            CheckedListBox lbx = (CheckedListBox)sender;
            SelectedPGNr = (ParameterGroupNr)lbx.SelectedItem;
            if (SelectedPGNr != null)
            { // BEGIN IF
                SelectedPGNr.Selected = (e.NewValue == CheckState.Checked);
                if (SelectedPGNr.Selected == true)
                { // BEGIN IF                  
                    SelectedPGNr.DataChanged = true;
                    SelectedPGNr.MakeData(true, true);                    
                }// END IF
            }// END IF
        } // END checkedListBox1_ItemCheck(object, ItemCheckEventArgs)

        /// <summary>
        /// Runs on the worker thread and only reports; every actual send happens in ProgressChanged
        /// on the UI thread. The loop has no pause, so it keeps polling the send list until
        /// cancelled.
        /// </summary>
        private void bckgrdWrkrSimone_DoWork(object sender, DoWorkEventArgs e)
        { // BEGIN bckgrdWrkrSimone_DoWork(object, DoWorkEventArgs)
            bool sim = true;

            while (sim == true)
            { // BEGIN WHILE
                foreach (ParameterGroupNr pgn in PNGSendlist.List)
                { // BEGIN FOREACH
                    // If Parameter update time exided then create a new messages
                    if ((pgn.Update() == true) && (pgn.Selected == true) || (pgn.Send == true))
                    { // BEGIN IF
                        // Report to workprogress
                        bckgrdWrkrSimone.ReportProgress(0, pgn.SendNextMessage());                       
                    } // END IF

                }// END FOREACH

                // If end simulation by parameter in workerslist
                if (bckgrdWrkrSimone.CancellationPending == true)
                { // BEGIN IF
                    e.Cancel = true;
                    return;
                } // END IF
            }  // END WHILE
        } // END bckgrdWrkrSimone_DoWork(object, DoWorkEventArgs)

        /// <summary>
        /// UserState is either a ready CanMess or a ParameterGroupNr whose messages still have to
        /// be built here. Any other type is ignored.
        /// </summary>
        private void bckgrdWrkrSimone_ProgressChanged(object sender, ProgressChangedEventArgs e)
        { // BEGIN bckgrdWrkrSimone_ProgressChanged(object, ProgressChangedEventArgs)
            // If message is created and send then..
            if (e.UserState != null)
            { // BEGIN IF
                // This is an exact type comparison, so an instance of a derived class matches
                // neither branch.
                if (e.UserState.GetType() == typeof(CanMess))
                { // BEGIN IF
                    // Convert userstate to Canmsg
                    CanMess canmsg = (CanMess)e.UserState;

                    // There is a dongle?
                    if ((canDongle != null) && (canDongle.SendMessage(canmsg) == true))
                    { // BEGIN IF
                        // Only successful single-message sends are counted. The count restarts
                        // whenever Play changes state.
                        messageCount++;
                        OnStatusChange("Msg send " + messageCount.ToString(), e);
                    } // END IF
                    else
                    { // BEGIN ELSE
                        OnStatusChange("Send failed!", e);
                    } // END ELSE
                }// END IF

                if (e.UserState.GetType() == typeof(ParameterGroupNr))
                { // BEGIN IF
                    // Convert userstate to parameter group
                    ParameterGroupNr pgn = (ParameterGroupNr)e.UserState;

                    if (pgn != null)
                    { // BEGIN IF

                        OnStatusChange("Parameter: " + pgn.Name, e);

                        // The CAN messages are rebuilt from the current parameter values before
                        // they are sent.
                        pgn.MakeData(false, false);

                        // Send message(s)
                        if (pgn.CanMessList.Count > 0)
                        {
                            foreach (CanMess canmessage in pgn.CanMessList)
                            {
                                if ((canDongle != null) && (canDongle.SendMessage(canmessage) == true))
                                {
                                    OnStatusChange("Msg send!", e);
                                } // END IF
                                else
                                {
                                    OnStatusChange("Send failed!", e);
                                } // END ELSE
                            }
                        }
                        // The group is stamped after the send attempt, whether or not the dongle
                        // accepted the messages.
                        pgn.TimeStamp = DateTime.Now;
                    } // END
                }// END IF

            } // END
        } // END bckgrdWrkrSimone_ProgressChanged(object, ProgressChangedEventArgs)

        /// <summary>
        /// Event is fired when a command keys have been entered by the main program
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        { // BEGIN ProcessCmdKey(Message, Keys)
            if (keyData == Keys.F1)
            { // BEGIN IF
                System.Windows.Forms.Help.ShowHelp(this, "Velrara.chm", HelpNavigator.KeywordIndex,
                "ECUSimulatie");
                // Returning true marks the key as handled, so it is not processed any further.
                return true;
            } // END IF

            if (keyData == Keys.F2)
            { // BEGIN IF
                System.Windows.Forms.Help.ShowHelp(this, "AlrevexComponents.chm", HelpNavigator.KeywordIndex,
                "ECUSimControl");
                return true;
            } // END IF

            return base.ProcessCmdKey(ref msg, keyData);
        } // END ProcessCmdKey(Message, Keys)

        /// <summary>
        /// Send all checked parameters to the device(s)
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        { // BEGIN btnSend_Click(object, EventArgs)
            foreach (ParameterGroupNr pgn in checkedListBox1.CheckedItems)
            { // BEGIN FOREACH
                // The group with this CanId is built through MakeTransport instead of MakeData.
                // DataChanged must be set before that call.
                if (pgn.CanId == 65251)
                {
                    pgn.DataChanged = true;
                    pgn.MakeTransport(true);
                }
                else
                {
                    pgn.MakeData(false, false);
                }

                // Send message(s)
                if (pgn.CanMessList.Count > 0)
                { // BEGIN IF
                    foreach (CanMess canmessage in pgn.CanMessList)
                    { // BEGIN FOREACH
                        // A Delay is constructed before every message of the group, including the
                        // first one.
                        new Delay(40);
                        if ((canDongle != null) && (canDongle.SendMessage(canmessage) == true))
                        { // BEGIN IF
                            OnStatusChange(" Msg send!", e);
                        } // END IF
                        else
                        { // BEGIN ELSE
                            OnStatusChange(" Send failed!", e);
                        } // END ELSE
                    } // END FOREACH
                } // END IF
            }// END FOREACH
        }  // END btnSend_Click(object, EventArgs)

        /// <summary>
        /// Send a request message to the selected destination address
        /// </summary>
        private void btnRequest_Click(object sender, EventArgs e)
        { // BEGIN btnRequest_Click(object, EventArgs)

            if ((selectedSourceAddresses != null) && (selectedDestAddresses != null))
            {
                // Both boxes hold at most two hex digits, so the value always fits a byte. Empty
                // or non-hex text is reported and nothing is sent.
                byte highByte, lowByte;
                if (!byte.TryParse(hxTxtbxMsb.Text.Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out highByte) ||
                    !byte.TryParse(hxTxtbxLsb.Text.Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out lowByte))
                {
                    OnStatusChange(" Invalid PGN!", e);
                    return;
                }

                CanMess canmessage = new CanMess();

                // This is a J1939 request (PF 0xEA, a PDU1 format), so PS carries the destination
                // address. Priority 6 is the usual request priority.
                canmessage.PS = (byte)selectedDestAddresses.AdresId;
                canmessage.SA = (byte)selectedSourceAddresses.AdresId;
                canmessage.PF = 0xEA;
                canmessage.Priority = 6;

                // The LSB box goes to byte 0 and the MSB box to byte 1. Byte 2 is not set here and
                // keeps whatever CanMess starts with.
                canmessage.Data[0] = lowByte;
                canmessage.Data[1] = highByte;

                canmessage.AlterData[0] = lowByte;
                canmessage.AlterData[1] = highByte;

                // Three data bytes is the length of a J1939 request message.
                canmessage.DataLength = 3;
                // J1939 uses 29-bit extended identifiers.
                canmessage.Extended = "29";
                canmessage.timestamp = DateTime.Now;

                if ((canDongle != null) && (canDongle.SendMessage(canmessage) == true))
                { // BEGIN IF
                    OnStatusChange(" Msg send!", e);
                } // END IF
                else
                { // BEGIN ELSE
                    OnStatusChange(" Send failed!", e);
                } // END ELSE
            }
            else
            {
                // This message also appears when only the destination is missing, because both
                // addresses are required.
                OnStatusChange(" No source address!", e);
            }
        }  // END btnRequest_Click(object, EventArgs)

        /// <summary>
        /// Check all parameters
        /// </summary>
        private void btnCheckall_Click(object sender, EventArgs e)
        { // BEGIN btnCheckall_Click(object, EventArgs)
            // SetItemChecked raises ItemCheck, which works on the selected item. The loop then
            // marks each item itself. SelectedPGNr is left on the last item.
            for (int count = 0; count < checkedListBox1.Items.Count; count++)
            { // BEGIN FOR
                checkedListBox1.SetItemChecked(count, true);
                SelectedPGNr = checkedListBox1.Items[count] as ParameterGroupNr;
                if (SelectedPGNr != null)
                { // BEGIN IF
                    SelectedPGNr.Selected = true;
                    if (SelectedPGNr.Selected == true)
                    { // BEGIN IF                  
                        SelectedPGNr.DataChanged = true;
                        SelectedPGNr.MakeData(true, true);
                    }// END IF
                }// END IF
            }// END FOR
        }// END btnCheckall_Click(object, EventArgs)

        /// <summary>
        /// Clear checked parameters
        /// </summary>
        private void btnClrParam_Click(object sender, EventArgs e)
        { // BEGIN btnClrParam_Click
            if (activeParameterDisplay != null)
            { // BEGIN IF
                activeParameterDisplay.RemoveDeviceParameters("SPN", true);
            } // END IF
        }// END btnClrParam_Click

        private void chckBxShowMess_CheckedChanged(object sender, EventArgs e)
        { // BEGIN chckBxShowMess_CheckedChanged
            // Reply messages are decoded into the receive list only while this is checked.
            showMessages = (sender as CheckBox).Checked;
        }// END chckBxShowMess_CheckedChanged

        private void lstBxPNGlist_SelectedIndexChanged(object sender, EventArgs e)
        { // BEGIN lstBxPNGlist_SelectedIndexChanged(object, EventArgs)
            ListBox lbx = (ListBox)sender;
            SelectedPGNr = (ParameterGroupNr)lbx.SelectedItem;

            if (SelectedPGNr != null)
            { // BEGIN IF 

                SelectedPGNr.AnalyseData(true);

                /// Setting selected parameters
                if (activeParameterDisplay != null)
                { // BEGIN IF
                    foreach (Parameter p in SelectedPGNr.ParameterList)
                    { // BEGIN FOR
                        activeParameterDisplay.UpdateParameterList(p, false);
                        // Here parameters are always selected, while the context menu item toggles
                        // them.
                        p.Selected = true;
                    }// END FOR
                } // END IF

                /// Setting selected pgn
                if ((SelectedDatabase != null) && (SelectedDatabase.GetSPNandPGNLijst() != null))
                { // BEGIN IF
                    PDBase foundPgn = SelectedDatabase.GetSPNandPGNLijst().Find(
                        delegate(PDBase pm) { return (pm as SPNandPGN).intPGN == SelectedPGNr.PGN; });
                    if (foundPgn != null)
                    { // BEGIN IF
                        SelectedDatabase.SelectedSPNandPGN = foundPgn as SPNandPGN;
                    } // END IF
                } // END IF

            } // END IF

        }// END lstBxPNGlist_SelectedIndexChanged(object, EventArgs)   

        private void ReloadSimList()
        { // BEGIN ReloadSimList()
            if (SelectedDatabase != null)
            { // BEGIN IF
                // The send list is cleared in place and the box is unbound, then bound again below
                // so the box shows the rebuilt list.
                PNGSendlist.List.Clear();
                checkedListBox1.DataSource = null;
                // There is no default branch. Any other ECUType leaves the list empty and the
                // title unchanged.
                switch (selectedECU)
                { // BEGIN SWICTH
                    case ECUType.ECUEngine:
                        PNGSendlist.CreateEngineParameterGroupList(SelectedDatabase);
                        groupBox20.Text = Enum.GetName(typeof(ECUType), ECUType.ECUEngine) + " simulation";
                        break;
                    case ECUType.ECUBreaksystem:
                        PNGSendlist.CreateBrakeSystemParameterGroupList(SelectedDatabase);
                        groupBox20.Text = Enum.GetName(typeof(ECUType), ECUType.ECUBreaksystem) + " simulation";
                        break;
                    case ECUType.ECUTransmission:
                        PNGSendlist.CreateTransmissionParameterGroupList(SelectedDatabase);
                        groupBox20.Text = Enum.GetName(typeof(ECUType), ECUType.ECUTransmission) + " simulation";
                        break;
                    case ECUType.ECUAll:
                        PNGSendlist.CreateAllECUParameterGroupList(SelectedDatabase);
                        groupBox20.Text = Enum.GetName(typeof(ECUType), ECUType.ECUAll) + " simulation";
                        break;
                } // END SWITCH
                checkedListBox1.DataSource = PNGSendlist.List;
                checkedListBox1.DisplayMember = "Name";
                ((CurrencyManager)checkedListBox1.BindingContext[PNGSendlist.List]).Refresh();
            } // END IF
        } // END ReloadSimList()

        /// <summary>
        /// Reload button pressed
        /// </summary>
        private void btnReload_Click(object sender, EventArgs e)
        { // BEGIN btnReload_Click(object, EventArgs)
            if (bckgrdWrkrSimone.IsBusy == true)
            { // BEGIN IF
                OnStatusChange("Simulation is running", e);
                return;
            } // END IF
            ReloadSimList();
        } // END btnReload_Click(object, EventArgs)

        /// <summary>
        /// A new source address has been selected
        /// </summary>
        private void cmbBxSourceAddress_SelectedIndexChanged(object sender, EventArgs e)
        { // BEGIN cmbBxSourceAddress_SelectedIndexChanged(object, EventArgs)
            // SelectedItem is null when nothing is selected, which blocks the request button.
            selectedSourceAddresses = (sender as ComboBox).SelectedItem as SourceAddresses;
        } // END cmbBxSourceAddress_SelectedIndexChanged(object, EventArgs)

        /// <summary>
        /// A new destination address has been selected
        /// </summary>
        private void cmbBxDestAddress_SelectedIndexChanged(object sender, EventArgs e)
        { // BEGIN cmbBxDestAddress_SelectedIndexChanged(object, EventArgs)
            selectedDestAddresses = (sender as ComboBox).SelectedItem as SourceAddresses;
        } // END cmbBxDestAddress_SelectedIndexChanged(object, EventArgs)
    } // END class
} // END Namespace
