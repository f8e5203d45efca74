/*
 * Holds one measurement row of a TurboAct: measured and gold angles and torques, a duty cycle,
 * difference values, a measure index, direction and torque-test flags, and a clearance.
 * TurboActLijst reads Angle, GoldAngle, Torque and Clearance from these rows to judge the
 * TurboAct. GetMaster loads that parent record by IDMaster.
 */
using System;
using System.Windows.Forms;

using Base;


namespace TurboActObjects
{
    public class TurboData : PDBase
    {
        public double Angle { get; set; }
        public double GoldAngle { get; set; }
        public double DutyCycle { get; set; }
        public double Torque { get; set; }
        public double GoldTorque { get; set; }
        public double Diff { get; set; }
        public double Gdiff { get; set; }
        public double GTdiff { get; set; }

        public int MeasureIndex { get; set; }
        public bool ClockWise { get; set; }
        public bool TorqueTest { get; set; }
        public double Clearance { get; set; }

        /// <summary>
        /// Each property has a CST_ constant and a CST_db constant, and both hold the property's
        /// own name.
        /// </summary>
        public const String CST_Angle = "Angle";
        public const String CST_dbAngle = "Angle";
        public const String CST_GoldAngle = "GoldAngle";
        public const String CST_dbGoldAngle = "GoldAngle";
        public const String CST_DutyCycle = "DutyCycle";
        public const String CST_dbDutyCycle = "DutyCycle";
        public const String CST_Torque = "Torque";
        public const String CST_dbTorque = "Torque";
        public const String CST_GoldTorque = "GoldTorque";
        public const String CST_dbGoldTorque = "GoldTorque";
        public const String CST_Diff = "Diff";
        public const String CST_dbDiff = "Diff";

        public const String CST_Gdiff = "Gdiff";
        public const String CST_dbGdiff = "Gdiff";
        public const String CST_GTdiff = "GTdiff";
        public const String CST_dbGTdiff = "GTdiff";
        public const String CST_MeasureIndex = "MeasureIndex";
        public const String CST_dbMeasureIndex = "MeasureIndex";
        public const String CST_ClockWise = "ClockWise";
        public const String CST_dbClockWise = "ClockWise";
        public const String CST_TorqueTest = "TorqueTest";
        public const String CST_dbTorqueTest = "TorqueTest";
        public const String CST_Clearance = "Clearance";
        public const String CST_dbClearance = "Clearance";

        /// <summary>
        /// Builds a fresh TurboAct with CreatePdObject on every call, points its Id at IDMaster and
        /// loads it, then hands over to the base method. The null check skips the Id assignment and
        /// the load when creation gives nothing back.
        /// </summary>
        protected override PDBase GetMaster()
        {
            master = CreatePdObject(typeof(TurboAct), typeof(DMTurboAct));
            if (master != null)
            {
                master.Id.Id = IDMaster;
                master.load();
            }
            return base.GetMaster();
        }

        /// <summary>
        /// Adds nothing beyond the base behaviour.
        /// </summary>
        protected override void addToMaster()
        {
            base.addToMaster();
        }

        //constructor

        public TurboData() : base(true) {}
    }
}
