/*
 * Holds the J1939 parameter groups the program tracks. The creation methods fill one list with
 * request entries built from the database's engine, brake, transport, address-request and
 * transmission lists, and Digest feeds received CAN frames into that list. Each creation method
 * fills a CanMess header (PGN, priority, length and sometimes source address) and wraps it in a
 * ParameterGroupNr before appending it, so lookups by PGN or CAN id return the first entry added.
 * Frames with PGN 0xEC00 are kept in a separate pending-transport list. Frames with PGN 0xEB00 go
 * to the newest pending entry from the same source address, so the 0xEC00 frame must be digested
 * before its 0xEB00 frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using J1939Protocol;
using Diagnose;
using Base;


namespace J1939Protocol
{
    class PngList
    {
        /// <summary>
        /// Main list, appended to by every Create method and by Digest; lookups scan it front to
        /// back.
        /// </summary>
        private List<ParameterGroupNr> LocalPngList = new List<ParameterGroupNr>();
        /// <summary>
        /// Holds only entries that Digest creates for PGN 0xEC00 frames; nothing in this class
        /// removes them.
        /// </summary>
        private List<ParameterGroupNr> PendingTransportMessages = new List<ParameterGroupNr>();
        /// <summary>
        /// Pending entry the last 0xEB00 frame was routed to. Every 0xEB00 frame overwrites it, and
        /// it becomes null when no pending entry matches the frame's source address.
        /// </summary>
        private ParameterGroupNr TRPgn;

        /// <summary>
        /// Returns the live list rather than a copy, so a caller's additions and removals change
        /// what FindPng, FindCanId and Digest see.
        /// </summary>
        public List<ParameterGroupNr> List { get { return LocalPngList; } }
        public List<ParameterGroupNr> TransportList { get { return PendingTransportMessages; } }
        public int PngCount { get { return LocalPngList.Count; } }
        
        public PngList()
        {
    
        }

        /// <summary>
        /// Empties only the main list; pending transport entries and TRPgn are kept.
        /// </summary>
        private void Clear()
        {
            LocalPngList.Clear();
        }

        // ==============================================================
        // ==============================================================
        // Creation Functions
        // ==============================================================
        // ==============================================================

        public void CreateAllECUParameterGroupList(InitDatabase.J1939Lists J1939Data)
        {
            // The order of these calls decides which entry FindPng returns when several share a
            // PGN, since it takes the first match. The transmission list is not built here.
            CreateEngineParameterGroupList(J1939Data);

            CreateBrakeSystemParameterGroupList(J1939Data);

            // Adds one entry per transport-list item, each carrying 0xFEE3 in its payload.
            CreateTransportMessage(J1939Data, 0xFEE3);

            CreateAddressRequestMessage(J1939Data);
        }

        private byte PGNlsb(int PGN)
        {
            return (byte)(PGN & 0xFF);
        }

        private byte PGNmsb(int PGN)
        {
            // Keeps bits 8 to 15 only; anything above 16 bits is dropped. For example 0x1FEE3
            // gives 0xFE here, and PGNlsb gives 0xE3.
            return (byte)((PGN & 0xFF00) >> 8);
        }

        public void CreateTransportMessage( InitDatabase.J1939Lists J1939Data , int PGN )
        {
            if (J1939Data != null)
            {
                // The PGN must be known to the database, otherwise no entries are added. Its
                // acronym is copied to every entry built below.
                SPNandPGN tpgn = J1939Data.GetParameterGroup(PGN);
                if (tpgn != null)
                {
                    List<PDBase> lijst = J1939Data.GetTransportLijst();
                    if (lijst != null)
                    {
                        // Each PDBase is cast to SPNandPGN; an element of any other type throws
                        // InvalidCastException.
                        foreach (SPNandPGN pdbase in lijst)
                        {
                            CanMess r = new CanMess();
                            // Data and AlterData receive the same payload; byte 4 is not set here.
                            r.Data[0] = 32;
                            r.AlterData[0] = 32;
                            r.Data[1] = 1;
                            r.AlterData[1] = 1;
                            r.Data[2] = 0;
                            r.AlterData[2] = 0;
                            r.Data[3] = 1;
                            r.AlterData[3] = 1;
                            r.Data[7] = 0;
                            r.AlterData[7] = 0;

                            // Bytes 5 and 6 hold the PGN argument, low byte first: 0xFEE3 puts
                            // 0xE3 in byte 5 and 0xFE in byte 6.
                            r.Data[6] = PGNmsb(PGN);
                            r.AlterData[6] = PGNmsb(PGN);
                            r.Data[5] = PGNlsb(PGN);
                            r.AlterData[5] = PGNlsb(PGN);

                            // The frame's own PGN comes from the list item, not from the PGN
                            // argument, which only goes into the payload.
                            r.PGN = pdbase.intPGN;
                            r.Priority = 6;
                            r.DataLength = 8;
                            r.Extended = "29";
                            r.SA = 0;
                            r.PS = 255;
                            r.timestamp = DateTime.Now;

                            ParameterGroupNr png = new ParameterGroupNr(J1939Data, r, true);
                            png.MakeTransport(true);
                            png.Acronym = tpgn.Acronym;

                            LocalPngList.Add(png);
                        }
                    }
                }
            }
        }

        public void CreateAddressRequestMessage(InitDatabase.J1939Lists J1939Data)
        {
            if (J1939Data != null)
            {
                List<PDBase> ARequestlijst = J1939Data.GetAddressRequest();
                if (ARequestlijst != null)
                {
                    foreach (SPNandPGN pdbase in ARequestlijst)
                    {
                        CanMess r = new CanMess();

                        r.PGN = pdbase.intPGN;
                        r.Priority = 6;
                        r.DataLength = 8;
                        // Only 0xEA00 gets priority 3 with fixed SA 0 and PS 2. Other items keep
                        // priority 6 and whatever SA and PS a new CanMess has.
                        if (pdbase.intPGN == 0xEA00)
                        {
                            r.Priority = 3;
                            r.SA = 0;
                            r.PS = 2;
                        }
                        r.Extended = "29";

                        r.timestamp = DateTime.Now;
                        ParameterGroupNr png = new ParameterGroupNr(J1939Data, r, false);

                        png.MakeData(true, false);
                        LocalPngList.Add(png);
                    }
                }
            }
        }

        public void CreateTransmissionParameterGroupList(InitDatabase.J1939Lists J1939Data)
        {

            if ( J1939Data != null )
            {
                List<PDBase> eppn = J1939Data.GetTransmissionControlLijst();
                if (eppn != null)
                {
                    foreach (SPNandPGN pdbase in eppn)
                    {
                        CanMess r = new CanMess();
                        r.PGN = pdbase.intPGN;
                        r.Priority = 6;
                        r.DataLength = 8;
                        // 0x0100 is sent at priority 3 from SA 3 with PS 255. 0xFEEC is the only
                        // group here with a 3-byte length.
                        if (pdbase.intPGN == 0x0100)
                        {
                            r.Priority = 3;
                            r.SA = 3;
                            r.PS = 255;
                        }
                        if (pdbase.intPGN == 0xFEEC)
                        {
                            r.DataLength = 3;
                        }
                        r.Extended = "29";

                        r.timestamp = DateTime.Now;
                        ParameterGroupNr png = new ParameterGroupNr(J1939Data, r, false);

                        png.MakeData(true, false);
                        LocalPngList.Add(png);
                    }
                }
            }
        }

        /// <summary>
        /// Create a list to request PGN's from Engine type
        /// </summary>
        public void CreateEngineParameterGroupList( InitDatabase.J1939Lists J1939Data )
        {
            if (J1939Data != null)
            {
                List<PDBase> engines = J1939Data.GetEngineLijst();
                if (engines != null)
                {
                    foreach (SPNandPGN pdbase in engines)
                    {
                        CanMess r = new CanMess();

                        r.PGN = pdbase.intPGN;
                        r.Priority = 6;
                        // These three PGNs get priority 3 and all other engine groups stay at 6.
                        // Every engine entry uses source address 0.
                        if (pdbase.intPGN == 0xF004 || pdbase.intPGN == 0xF003 || pdbase.intPGN == 0xFE6C )
                        {
                            r.Priority = 3;
                        }
                        r.Extended = "29";
                        r.timestamp = DateTime.Now;
                        r.DataLength = 8;
                        r.SA = 0; 
                        ParameterGroupNr png = new ParameterGroupNr(J1939Data, r, false);

                        png.MakeData(true, false);
                        LocalPngList.Add(png);
                    }
                }
            }
        }

        /// <summary>
        /// Create a list to request PGN's from BrakeSystem type
        /// </summary>
        public void CreateBrakeSystemParameterGroupList(InitDatabase.J1939Lists J1939Data)
        {
            if (J1939Data != null)
            {
                List<PDBase> brakessystems = J1939Data.GetBrakeSystemLijst();
                if (brakessystems != null)
                {
                    foreach (SPNandPGN pdbase in brakessystems)
                    {
                        CanMess r = new CanMess();

                        r.PGN = pdbase.intPGN;
                        r.Priority = 6;
                        // Only PGN 0 is raised to priority 3; every brake entry uses the same
                        // source address.
                        if ( pdbase.intPGN == 0x00 )
                        {
                            r.Priority = 3;
                        }
                        r.Extended = "29";
                        r.timestamp = DateTime.Now;
                        r.DataLength = 8;
                        r.SA = 11;       // RBM  0x0B 
                        ParameterGroupNr png = new ParameterGroupNr(J1939Data, r, false);

                        png.MakeData(true, false);
                        LocalPngList.Add(png);
                    }
                }
            }
        }

        /// <summary>
        /// Find an Parameter Group Number Class with a specific PNG
        /// </summary>
        /// <param name="PNG">PGN to seach for</param>
        /// <returns></returns>
        public ParameterGroupNr FindPng( int PNG )
        {
            // Returns the first entry with that PGN, or null when none matches.
            return LocalPngList.Find( TPng => TPng.PGN == PNG );
        }

        public ParameterGroupNr FindPendingTransportMgtMessBySourceAddress(int SA)
        {
            List<ParameterGroupNr> coll = PendingTransportMessages.FindAll(TPng => TPng.SA == SA);
            // Picks the newest entry by TimeStamp. On equal ticks the earlier-added entry wins,
            // because OrderByDescending keeps insertion order for ties. Returns null when the
            // source address has no pending entry.
            return coll.Count == 0 ? null : coll.OrderByDescending(item => item.TimeStamp.Ticks).First();
        }

        /// <summary>
        /// Find an Parameter Group Number Class with a specific CanId
        /// </summary>
        /// <param name="canId">CanId to seach for</param>
        /// <returns></returns>
        public ParameterGroupNr FindCanId(int canId)
        {
            // Searches the main list only, so entries in the pending transport list are never
            // found here.
            return LocalPngList.Find(TPng => TPng.CanId == canId);
        }

        /// <summary>
        /// Find the Paramater Group number for Transport messages that is the nearest in time
        /// </summary>
        /// <returns></returns>
        public ParameterGroupNr FindLastTransportPng()
        {
            // Considers only entries whose transport flag is true; returns null when there are
            // none.
            List<ParameterGroupNr> coll = LocalPngList.FindAll(TPng => TPng.transport == true);
            return coll.Count == 0  ? null : coll.OrderByDescending(item => item.TimeStamp.Ticks).First();
        }

        /// <summary>
        /// Digest a Can Message, searches for PNG number 
        /// </summary>
        /// <param name="readMess"></param>
        /// <param name="update"></param>
        public ParameterGroupNr Digest(CanMess readMess, InitDatabase.J1939Lists J1939Data, bool update = false, int ordernr = 0, bool addAll = false)
        {
            // Stays null, and is returned as null, when either readMess or J1939Data is null.
            ParameterGroupNr png = null;
            if (readMess != null && J1939Data != null)
            {
                // With addAll the CAN id lookup is skipped, so every frame creates a new entry
                // even when one with that CAN id already exists.
                if (!addAll)
                {
                    png = FindCanId(readMess.CanId);
                }
                if (png == null)
                {
                    png = new ParameterGroupNr(J1939Data, readMess, false);
                    png.ORDERNR = ordernr;
                    // 0xEB00 and 0xEC00 frames never enter the main list. A new 0xEC00 entry goes
                    // to the pending list instead, while a new 0xEB00 entry is kept in neither
                    // list and is only returned.
                    if (readMess.PGN != 0xEB00 && readMess.PGN != 0xEC00)
                    {
                        List.Add(png);
                    };
                    if (readMess.PGN == 0xEC00)
                    {
                        PendingTransportMessages.Add(png);
                    }

                }

                // Data-transfer frames update the newest pending entry with the same source
                // address rather than the returned object. When no such entry exists, the frame is
                // dropped.
                if (readMess.PGN == 0xEB00)
                {
                    TRPgn = FindPendingTransportMgtMessBySourceAddress(readMess.SA);
                    if (TRPgn != null)
                    {
                        TRPgn.Digest(readMess, update);
                    }
                }
                else if (readMess.PGN != 0xEC00)
                {
                    // Any other PGN updates the found or new entry. A 0xEC00 frame is only stored,
                    // never digested here.
                    png.Digest(readMess, update);
                }
            }
            return png;
        }

    }
}
