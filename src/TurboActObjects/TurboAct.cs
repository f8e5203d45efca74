/*
 * TurboAct is a status-based PDBase record for one turbo actuator. It holds plain auto-properties
 * for settings, addresses, angles, duty cycles and test results, plus one computed GoldenUnit
 * flag. It builds three related lists: a work list of TurboData, a detail list of TurboData
 * filtered to this actuator, and a sub-detail list of child TurboAct records at a given level.
 * Each Create*List override calls the base method first, then fills the list with turbo-specific
 * types. Each list builder does nothing when Id is null or DmObject is missing.
 */
using System;
using Base;

namespace TurboActObjects
{    
    public class TurboAct : PDBase
    {
        /// <summary>
        /// In write-mode: Database will be updated !
        /// </summary>
        public String Name
        {
            get;
            set;
        }
        public String ActType
        {
            get;
            set;
        }
        public TurboCommunicationType CommunicationType
        {
            get;
            set;
        }
        public String CableConfig
        {
            get;
            set;
        }
        public double AngleTolerance
        {
            get;
            set;
        }
        public double TorqueTolerance
        {
            get;
            set;
        }
        public int PwmFrequency
        {
            get;
            set;
        }
        /// <summary>
        /// Has no setter; it is true exactly when TreeLevel is 0. A record with TreeLevel 2, for
        /// example, reports false.
        /// </summary>
        public bool GoldenUnit
        {
            get
            {
                return TreeLevel == 0;
            }
        }
        public double AngleDiff
        {
            get;
            set;
        }
        public double MeanDiff
        {
            get;
            set;
        }
        public int MaxDutycycle
        {
            get;
            set;
        }
        public int MinDutycycle
        {
            get;
            set;
        }
        public double CloseAngle
        {
            get;
            set;
        }
        public double OpenAngle
        {
            get;
            set;
        }
        public double WorkAngle
        {
            get;
            set;
        }

        public String GnummerVoorloop
        {
            get;
            set;
        }
        public String Gnummer
        {
            get;
            set;
        }

        public String Versie1
        {
            get;
            set;
        }
        public String Versie2
        {
            get;
            set;
        }
        public String Versie3
        {
            get;
            set;
        }
        public String TTTSN
        {
            get;
            set;
        }
        public int BaseAddress
        {
            get;
            set;
        }
        public int BaseAddressLen
        {
            get;
            set;
        }
        public int RequestAddress
        {
            get;
            set;
        }
        public int RequestAddressLen
        {
            get;
            set;
        }
        public int DataAddress
        {
            get;
            set;
        }
        public int DataAddressLen
        {
            get;
            set;
        }
        public bool PWMActive
        {
            get;
            set;
        }

        public double LeverAngle
        {
            get;
            set;
        }

        public double StopAngle
        {
            get;
            set;
        }

        public double SweepStartAngle
        {
            get;
            set;
        }

        public double SweepStopAngle
        {
            get;
            set;
        }

        public double SweepStartDc
        {
            get;
            set;
        }

        public double SweepStopDc
        {
            get;
            set;
        }

        /// <summary>
        /// als golden unit dan deze waarde ook in db. 
        /// voor testloop dit veld lezen i.v.m. timing
        /// </summary>
        public double GLeverAngle
        {
            get;
            set;
        }
        public double LeverDiffAngle
        {
            get;
            set;
        }
        public double TorqueDiff
        {
            get;
            set;
        }
        public double LeverAngleTol
        {
            get;
            set;
        }
        public bool TestOK
        {
            get;
            set;
        }

        public bool DirectionCw
        {
            get;
            set;
        }

        public String TestResult
        {
            get;
            set;
        }        
        
        public String Line0
        {
            get;
            set;
        }        
        
        public String Line2
        {
            get;
            set;
        }

        public String Line3
        {
            get;
            set;
        }

        public String Line5
        {
            get;
            set;
        }

        public String Line7
        {
            get;
            set;
        }
        public DateTime timestamp
        {
            get;
            set;
        }

        public String JsonInfo
        {
            get;
            set;
        }

        public bool LeverFault
        {
            get;
            set;
        }

        public bool ClearanceFault
        {
            get;
            set;
        }

        public bool TorqueFault
        {
            get;
            set;
        }

        public TurboAct()
            : base(true)                        // Is StatusBased                                   
        {
        }
        /// <summary>
        /// The work list gets a TurboData manager with only the database, so unlike the detail list
        /// it is not filtered to this actuator.
        /// </summary>
        public void CreateTurboWorkDatalijst()                  
        {
            if (!Id.nullid() && DmObject != null)
            {
                DMTurboData dmvd = new DMTurboData(DmObject.Dbase);
                workList = new TurboDataLijst(dmvd);
            }
        }

        public void CreateTurboDatalijst()                  // list with data of a valve
        {
            // Skipped when Id is null or DmObject is missing, in which case any earlier detailList
            // stays as it was.
            if (!Id.nullid() && DmObject != null)
            {
                DMTurboData dmvd = new DMTurboData(DmObject.Dbase);
                // Two managers are used: dM is filtered to this actuator and drives the rows,
                // while dmvd, built with only the database, is passed as the list's third
                // argument.
                DMTurboData dM = new DMTurboData(DmObject.Dbase, this);       // filtered to this valve
                detailList = new TurboDataLijst(typeof(TurboData), dM, dmvd);       // filtered for this valve 
            }
        }

        /// <summary>
        /// The level selects which child TurboAct records are listed. With filterDate true,
        /// BaseTimestamp is also passed to the manager. Without an Id or DmObject, the previous
        /// detailSubList is kept.
        /// </summary>
        public void CreateTurboSubDatalijst(int level, bool filterDate = false)
        {
            if (!Id.nullid() && DmObject != null)
            {
                DMTurboAct dM;
                if (filterDate)
                    dM = new DMTurboAct(DmObject.Dbase, this, level, BaseTimestamp);
                else
                    dM = new DMTurboAct(DmObject.Dbase, this, level);                 // filtered to this valve
                detailSubList = new TurboActLijst(typeof(TurboAct), dM, DmObject);           // filtered detail for this valve
            }
        }

        /// <summary>
        /// Returns null until CreateTurboDatalijst has succeeded, or when detailList holds another
        /// list type, because of the "as" cast.
        /// </summary>
        public TurboDataLijst getTurboDataList()
        {                                                   // is created in CreateValvedatalistByValve
            return detailList as TurboDataLijst;       
        }

        /// <summary>
        /// Registers TurboData and DMTurboData as the detail types before base.NewDetail creates
        /// and returns the new detail.
        /// </summary>
        public override PDBase NewDetail()
        {
            MakeNewDetail(typeof(TurboData), typeof(DMTurboData));
            return base.NewDetail();
        }                       // voor parameters

        /// <summary>
        /// Same idea for sub-details: the children are TurboAct records handled by DMTurboAct at
        /// the given level.
        /// </summary>
        public override PDBase NewSubDetail(int level)
        {
            MakeNewSubDetail(typeof(TurboAct), typeof(DMTurboAct), level);
            return base.NewSubDetail(level);
        }                       // voor parameters

        /// <summary>
        /// The base work list is set up first, then workList is replaced with the TurboData work
        /// list.
        /// </summary>
        public override void CreateWorkList()
        {
            base.CreateWorkList();
            CreateTurboWorkDatalijst();
        }
        /// <summary>
        /// The base detail list is set up first, then detailList is replaced with the TurboData
        /// list for this actuator.
        /// </summary>
        public override void CreateDetailList()
        {
            base.CreateDetailList();
            CreateTurboDatalijst();
        }
        /// <summary>
        /// Passes level and filterDate on unchanged to both the base and the turbo sub-list
        /// builder.
        /// </summary>
        public override void CreateDetailSubList(int level, bool filterDate = false)
        {
            base.CreateDetailSubList(level, filterDate);
            CreateTurboSubDatalijst(level, filterDate);
        }

        /// <summary>
        /// Overridden with an empty body, so no fields are adjusted after a clone.
        /// </summary>
        public override void CheckAfterCloneFields()           // niet voor clone
        {
        }
    }
}
