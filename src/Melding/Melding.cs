/*
 * Provides fixed, numbered messages in Dutch (NL), German (DE) and English (GB). Each Melding
 * holds one number with a text for each language. MeldingLijst builds the full table for numbers 0
 * to 20 in its constructor and looks texts up by number and language code. An unknown number or
 * language code gives an empty string.
 */
using System;
using System.Collections.Generic;

namespace Melding
{
    public class Melding
    {
        /// <summary>
        /// Set only by the constructor, which keeps Nr read-only.
        /// </summary>
        private int _nr;
        public int Nr { get { return _nr; } }
        public string NL { get; set; }
        public string DE { get; set; }
        public string GB { get;set;}
        
        public Melding(int Nummer)
        {
            _nr = Nummer;
        }

        /// <summary>
        /// Compares case-sensitively, so "nl" gives an empty string; a known code whose text was
        /// never set returns null.
        /// </summary>
        public string GetMelding(string taal)
        {
            if (taal == "NL")
                return NL;
            else
            if (taal == "DE")
                return DE;
            else
            if (taal == "GB")
                return GB;
            else return "";
        }

    }

    /// <summary>
    /// Owns the message table and answers lookups by number and language.
    /// </summary>
    public class MeldingLijst
    {
        /// <summary>
        /// Returns the internal list itself, so callers that change it also change what GetMelding
        /// searches.
        /// </summary>
        public List<Melding> meldingList { get { return LocalMeldingList; } }

        private List<Melding> LocalMeldingList = new List<Melding>();

        /// <summary>
        /// Number of entries in the table, 21 after construction.
        /// </summary>
        public int FoutCount { get { return LocalMeldingList.Count; } }


        /// <summary>
        /// Entries are added in number order from 0 to 20, and every text carries its own number at
        /// the start or end. Several are fragments with leading or trailing spaces, or end in ": "
        /// or " = ", so a returned text is not always a full sentence.
        /// </summary>
        public MeldingLijst()
        {
            Melding m ;
            m = new Melding (0 );
            m.NL = "0 Fatale fout opgetreden opdrachten worden niet meer uitgevoerd!";
            m .DE = "0 Fehler!";
            m.GB = "0 Fatal error no further commands are executed!";
            LocalMeldingList.Add(m);

            m = new Melding(1);
            m.NL = "1 Draaisysteem is open!";
            m.DE = "1 Dreh-System ist offen!";
            m.GB = "1 Close Turnsystem!";
            LocalMeldingList.Add(m);
            m = new Melding(2);
            m.NL = "2 Klemsysteem is open!";
            m.DE = "2 Klem System ist offen!";
            m.GB = "2 Close clampsystem!";
            LocalMeldingList.Add(m);
            m = new Melding(3);
            m.NL = "3 Noodstop!";
            m.DE = "3 NOT-AUS!";
            m.GB = "3 Emergency Stop!";
            LocalMeldingList.Add(m);
            m = new Melding(4);
            m.NL = "4 Geen diagnose module naam!";
            m.DE = "4 Keinen diagnose modul namen!";
            m.GB = "4 No diagnose module name!";
            LocalMeldingList.Add(m);
            m = new Melding(5);
            m.NL = "5 module bestaat niet!";
            m.DE = "5 module ist nicht anwesend!";
            m.GB = "5 module does not exist!";
            LocalMeldingList.Add(m);
            m = new Melding(6);
            m.NL = "6 Diagnosemodule = ";
            m.DE = "6 Diagnosemodule = ";
            m.GB = "6 Diagnosemodule = ";
            LocalMeldingList.Add(m);
            m = new Melding(7);
            m.NL = "7 Noodstop, omdat parameter: ";
            m.DE = "7 Gestopt, weil parameter: ";
            m.GB = "7 Emergency halt! Due to parameter: ";
            LocalMeldingList.Add(m);
            m = new Melding(8);
            m.NL = "8 Fout: ";
            m.DE = "8 Fehler: ";
            m.GB = "8 Error: ";
            LocalMeldingList.Add(m);
            m = new Melding(9);
            m.NL = "9 Fout codes module ";
            m.DE = "9 Fehler codes modul ";
            m.GB = "9 Error codes module ";
            LocalMeldingList.Add(m);
            m = new Melding(10);
            m.NL = ": 10 Gewist.";
            m.DE = ": 10 Gewist.";
            m.GB = ": 10 Cleared.";
            LocalMeldingList.Add(m);
            m = new Melding(11);
            m.NL = " 11 heeft geen waarde!";
            m.DE = " 11 hat keinen werd!";
            m.GB = " 11 has no value!";
            LocalMeldingList.Add(m);
            m = new Melding(12);
            m.NL = " 12 Type Bestaat niet!";
            m.DE = " 12 Typ ist nicht anwesend!";
            m.GB = " 12 Type does not exist!";
            LocalMeldingList.Add(m);
            m = new Melding(13);
            m.NL = " 13 Parameter bestaat niet! (niet geïmplementeerd)";
            m.DE = " 13 Parameter ist nicht anwesend!";
            m.GB = " 13 Parameter does not exist!";
            LocalMeldingList.Add(m);
            m = new Melding(14);
            m.NL = " bestaat niet! parameter niet gekoppeld? 14";
            m.DE = " ist nicht anwesend! 14";
            m.GB = " does not exist! 14";
            LocalMeldingList.Add(m);
            m = new Melding(15);
            m.NL = "  buiten zijn bereik raakt. 15";
            m.DE = "  auser bereich. 15";
            m.GB = "  out of range. 15";
            LocalMeldingList.Add(m);
            m = new Melding(16);
            m.NL = " := Leeg 16";
            m.DE = " := lehr 16";
            m.GB = " := empty 16";
            LocalMeldingList.Add(m);
            m = new Melding(17);
            m.NL = " niet gevonden! 17";
            m.DE = " nicht gefunden! 17";
            m.GB = " not found! 17";
            LocalMeldingList.Add(m);
            m = new Melding(18);
            m.NL = "18 Module fout: ";
            m.DE = "18 Modul fehler: ";
            m.GB = "18 Module error: ";
            LocalMeldingList.Add(m);
            m = new Melding(19);
            m.NL = "19 Stop: ";
            m.DE = "19 Stop: ";
            m.GB = "19 Stop: ";
            LocalMeldingList.Add(m);
            m = new Melding(20);
            m.NL = "20 Geen diagnose modulen gedefinieerd!";
            m.DE = "20 Keinen diagnose modulen!";
            m.GB = "20 No diagnostic modules defined! ";
            LocalMeldingList.Add(m);
            

        }

        /// <summary>
        /// Example: GetMelding("GB", 3) finds entry 3 and returns its English text, while
        /// GetMelding("GB", 21) finds nothing and returns an empty string. Find uses the first
        /// entry with that number.
        /// </summary>
        public string GetMelding(string taal, int Nr)
        {
            Melding m = LocalMeldingList.Find(delegate(Melding vm) { return vm.Nr == Nr; });
            if (m != null)
                return m.GetMelding(taal);
            else return "";

        }
    }
}
