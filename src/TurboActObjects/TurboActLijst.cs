/*
 * Recomputes the pass or fail verdict of the selected TurboAct from its measurement rows, saves
 * it, and then hands the refresh to the base list. It also turns a record's fields into one
 * semicolon-separated line. UpdateDetailList checks the lever angle first and then takes one of
 * two paths. With transfer set and rows in WorkList, it compares each row's angle with its gold
 * angle and saves every row. Otherwise it reads the filtered DetailList rows and checks the
 * largest clearance and the lowest torque. Each path writes its results into the TurboAct's fields
 * and saves it before base.UpdateDetailList runs.
 */
using System;
using Base;
using System.Windows.Forms;

namespace TurboActObjects
{
    class TurboActLijst : PDList
    {
        public TurboActLijst(Type t, DMBase dmObject, DMBase dbload) : base(t, dmObject, dbload) { }

        /// <summary>
        /// TestOK is set true at the start and the later checks only ever set it false, so the
        /// lever check must stay first. Example: GLeverAngle 30 and LeverAngle 27.5 give
        /// LeverDiffAngle 2.5, which fails against a LeverAngleTol of 2.
        /// </summary>
        public override void UpdateDetailList(bool transfer = false)
        {
            if (selectedItem != null)
            {
                (selectedItem as TurboAct).TestOK = true;
                (selectedItem as TurboAct).LeverDiffAngle = Math.Abs((selectedItem as TurboAct).GLeverAngle - (selectedItem as TurboAct).LeverAngle);
                (selectedItem as TurboAct).TestResult = "";
                // A LeverAngleTol of zero or less turns the lever check off.
                double tol = (selectedItem as TurboAct).LeverAngleTol;
                if (tol > 0 && (selectedItem as TurboAct).LeverDiffAngle > tol)
                {
                    (selectedItem as TurboAct).TestOK = false;
                    (selectedItem as TurboAct).LeverFault = true;
                    (selectedItem as TurboAct).TestResult = "Lever angle is out of range! \n"; 
                }
                else
                {
                    (selectedItem as TurboAct).TestResult = "";
                }

                // The transfer path needs transfer set, a WorkList, and at least one row in its
                // pdBaseList. If any of these is missing, control falls to the DetailList path,
                // even when transfer was requested.
                if (transfer && (selectedItem.WorkList != null) && (selectedItem.WorkList.pdBaseList.Count > 0))
                {
                    double d = 0.0;
                    double diff = 0;
                    // tdiff starts at 5, and only a torque above 0.1 and below the current value
                    // lowers it, so the loop finds the smallest such torque. If none qualify,
                    // TorqueDiff stays 5. Example: torques 0.05, 3.2, 1.8 and 6 give 1.8.
                    double tdiff = 5;
                    double torque = 0;
                    foreach (PDBase p in selectedItem.WorkList.pdBaseList)
                    {
                        torque = (p as TurboData).Torque;
                        if (torque > 0 && torque > 0.1 && torque < tdiff)
                        {
                            tdiff = torque;
                        }
                        // diff keeps the largest absolute gap between a row's GoldAngle and Angle.
                        // Example: pairs (10, 9.2) and (20, 21.5) give 1.5.
                        d = Math.Abs((p as TurboData).GoldAngle - (p as TurboData).Angle);
                        if (d > diff)
                        {
                            diff = d;
                        }
                        // Each WorkList row is saved in the same pass that measures it.
                        p.Save();
                    }
                    (selectedItem as TurboAct).AngleDiff = diff;
                    (selectedItem as TurboAct).TorqueDiff = tdiff;
                    double angletol = (selectedItem as TurboAct).AngleTolerance;
                    // A tolerance of zero or less disables the angle check. Passing this check
                    // clears TestResult only for a unit that passed, so the lever-angle text set
                    // above stays with a failed unit.
                    if (angletol > 0 && diff > angletol)
                    {
                        (selectedItem as TurboAct).TestOK = false;
                        (selectedItem as TurboAct).TestResult = "Angle is out of range! \n";
                    }
                    else if ((selectedItem as TurboAct).TestOK)
                    {
                        (selectedItem as TurboAct).TestResult = "";
                    }

                    (selectedItem as TurboAct).Save();
                }
                else
                {
                    // Without a DetailList, the TurboAct is still saved, carrying only the lever
                    // result.
                    if (selectedItem.DetailList != null)
                    {
                        // The sums below run over pdBFilterList, which is read after filtering the
                        // DetailList on the TorqueTest field with "1".
                        selectedItem.DetailList.FilterPDBaseList(TurboData.CST_TorqueTest, "1");
                        double totalclearance = 0;
                        double max = 0;
                        double torque = 0;
                        double tdiff = 5.0;
                        double torquetol = (selectedItem as TurboAct).TorqueTolerance;
                        double angletol = (selectedItem as TurboAct).AngleTolerance;
                        foreach (PDBase p in selectedItem.DetailList.pdBFilterList)
                        {
                            // Clearance feeds both a total for the mean and a running maximum.
                            // Because max starts at 0, negative clearances never raise it.
                            totalclearance = totalclearance + (p as TurboData).Clearance;
                            if ((p as TurboData).Clearance > max)
                            {
                                max = (p as TurboData).Clearance;
                            }
                            torque = (p as TurboData).Torque;
                            // This is the same minimum-torque search as on the transfer path,
                            // starting from 5.
                            if (torque > 0 && torque > 0.1 && torque < tdiff)
                            {
                                tdiff = torque;
                            }
                        }

                        // The maximum clearance is stored in AngleDiff and the mean in MeanDiff.
                        // Example: clearances 0.2, 0.4 and 0.3 give 0.4 and 0.3.
                        double meanclearance = totalclearance / selectedItem.DetailList.pdBFilterList.Count;
                        (selectedItem as TurboAct).AngleDiff = max;
                        (selectedItem as TurboAct).MeanDiff = meanclearance;
                        (selectedItem as TurboAct).TorqueDiff = tdiff;
                        // The clearance message replaces any lever text, while the torque message
                        // below is appended to whatever text is there.
                        if (angletol > 0 && max > angletol)
                        {
                            (selectedItem as TurboAct).TestResult = "Clearance too large! \n";
                            (selectedItem as TurboAct).ClearanceFault = true;
                            (selectedItem as TurboAct).TestOK = false;
                        }

                        // The minimum torque fails when it is below the torque tolerance; a
                        // tolerance of zero or less disables the check. The else branch clears
                        // TestResult only for a unit that passed, so a clearance or lever
                        // message stays with a failed unit.
                        if (torquetol > 0 && tdiff < torquetol)
                        {
                            (selectedItem as TurboAct).TestResult = (selectedItem as TurboAct).TestResult + " Torque is too low! \n";
                            (selectedItem as TurboAct).TorqueFault = true;
                            (selectedItem as TurboAct).TestOK = false;
                        }
                        else if ((selectedItem as TurboAct).TestOK)
                        {
                            (selectedItem as TurboAct).TestResult = "";
                        }
                    }
                    (selectedItem as TurboAct).Save();
                }
            }
            // This call runs whether or not an item is selected, and always with transfer left at
            // false.
            base.UpdateDetailList();
        }

        /// <summary>
        /// Ignores SelectedFields and writes every field's value followed by a semicolon. Example:
        /// values 1, 2 and 3 give "1;2;3;", and an empty field list gives an empty string.
        /// </summary>
        public override string makeTextRecord(FieldList Fields, FieldList SelectedFields = null)
        {
            string Recordtext = "";
            foreach (Field fld in Fields.fieldList)
            {
                Recordtext = Recordtext + fld.Value + ";";
            }
            return Recordtext;
        }
    }
}
