/*
 * Reads a fixed-width text file one record per line, filling each field in fieldlist from
 * consecutive character columns sized by its datalength. Open creates the reader, discards the
 * configured header lines and calls Next to load the first record; callers then alternate Eof and
 * Next. EndOfTextFile is shared between them: Eof sets it once the stream is exhausted, and Next
 * stops reading while it is set. Optional line tags narrow which lines are read.
 */
using System;
using Base;

namespace TextFile
{
    class TextQuery : DMDQuery
    {
        private DataBase database;
        private System.IO.StreamReader myFile;
        private string _Filename;
        private int _NumberOfHeader;
        private bool EndOfTextFile;
        /// <summary>
        /// Set once the start-marker line has been passed in tag-plus-start mode, so later calls to
        /// Next take the stop-check branch instead of searching again.
        /// </summary>
        private bool foundLinetag;

        public override DataBase dbase
        {
            get { return database; }
        }

        public override int NumerOfHeader
        {
            get { return _NumberOfHeader; }
            set { _NumberOfHeader = value; }
        }

        private string _LineTag = "";
        public string linetag
        {
            get { return _LineTag; }
            set { _LineTag = value; }
        }



        private string _LoadFromLineTag = "";
        public string LoadFromLineTag
        {
            get { return _LoadFromLineTag; }
            set { _LoadFromLineTag = value; }
        }

        /// <summary>
        /// Returns true only if the flag was already set and the stream is still at its end.
        /// Otherwise it refreshes the flag and returns false, so the first call that sees the end
        /// still lets the caller handle the record Next last loaded.
        /// </summary>
        public override bool Eof()
        {
            if (EndOfTextFile && myFile.EndOfStream)
                return true;
            else
                EndOfTextFile = myFile.EndOfStream;
                return false;
        }

        public TextQuery(TxtDatabase database)
        {
            if (database != null)
            {
                _Filename = database.Filename;
                this.database = database;
            }
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                myFile.Dispose();
            }
        }

        public override void Dispose()
        {
            // Call our helper method.
            // Specifying true signifies that we want to clean up managed resources.
            // Managed resources are disposed of in the helper method.
            // Unmanaged resources are cleaned up when the finalizer runs.
            Dispose(true);
            // Tell the garbage collector not to call the finalizer
            // since all the resources have already been cleaned up.
            GC.SuppressFinalize(this);
        }



        // The destructor serves as the finalizer for the class.
        // The destructor is not guaranteed to run, so database resources
        // must be released if Dispose() has not been run.
        // For unmanaged resources, it is good practice to release them in the finalizer.
        ~TextQuery()
        {
            // Call helper method.
            // Set to false because we cannot - and do not need to clean up managed
            // resources, the GC will do this.
            Dispose(false);
        }

        public override bool Open()
        {
            myFile = new System.IO.StreamReader(_Filename);
            if (_NumberOfHeader > 0)
            {
                // Header lines are read and thrown away before the first Next, so they never fill
                // fields.
                for (int i = 0; i < _NumberOfHeader; i++)
                {
                    myFile.ReadLine();
                }
            }
            Next();
            return true;
        }

        public override void Close()
        {
            myFile.Close();
        }

        public override void Next()
        {
            if (!EndOfTextFile)
            {
                int position = 0;
                string textline = myFile.ReadLine();
                String mystring = textline;

                #region // hack
                // With both a tag and a start value, lines are skipped until one begins with the
                // tag, a space and the start value; for example, tag "H" and start "01" match a
                // line starting "H 01". PadRight makes shorter lines at least as long as that
                // marker so the Substring call can compare them.
                if (_LineTag != "" && _LoadFromLineTag != "" && !foundLinetag)
                {
                    String sts = (_LineTag + " " + _LoadFromLineTag);
                    mystring = mystring.PadRight(sts.Length);
                    while (!EndOfTextFile && mystring.Substring(0, sts.Length) != sts)
                    {
                        textline = myFile.ReadLine();
                        mystring = textline;
                        mystring = mystring.PadRight(sts.Length);
                        Eof();
                    }
                    // The marker line itself is not loaded; the line after it becomes the first
                    // record.
                    if (!EndOfTextFile)
                    {
                        textline = myFile.ReadLine();
                        foundLinetag = true;
                    }
                }
                else if (_LineTag != "" && _LoadFromLineTag != "" && foundLinetag)
                {
                    // After the start marker, the next line beginning with the tag ends reading.
                    // The rest of the stream is consumed and the flag is set, and returning early
                    // leaves the fields holding the previous record.
                    if (textline.StartsWith(_LineTag, StringComparison.Ordinal))
                    {
                        myFile.ReadToEnd();
                        EndOfTextFile = true;
                        return;
                    }
                }
                else if (_LineTag != "" && _LoadFromLineTag == "")
                {
                    // With only a tag, lines not starting with it are skipped, and columns are
                    // counted after the tag; tag "AB" makes the first field start at index 2.
                    position = _LineTag.Length;
                    while (!EndOfTextFile && !textline.StartsWith(_LineTag, StringComparison.Ordinal))
                    {
                        textline = myFile.ReadLine();
                        Eof();
                    }
                }
                #endregion
                foreach (Base.Field fld in fieldlist.fieldList)
                {
                    fld.Value = "";
                    if (textline != null)
                    {
                        // A full-width slice is taken only when the field ends strictly before the
                        // line end. A field ending exactly at the end falls to the next branch,
                        // which yields the same text. Fields starting past the end stay empty.
                        if (position + fld.datalength < textline.Length)
                        {
                            fld.Value = textline.Substring(position, fld.datalength);
                            if (fld.trim)
                            {
                                fld.Value = fld.Value.Trim();
                            }
                        }
                        else if (position < textline.Length)
                        {
                            fld.Value = textline.Substring(position);
                            if (fld.trim)
                            {
                                fld.Value = fld.Value.Trim();
                            }
                        }
                    }
                    // Position advances even for empty fields, so later fields keep their fixed
                    // columns.
                    position += fld.datalength;
                }
            }
        }

        /// <summary>
        /// The SQL and table operations do nothing and always report success.
        /// </summary>
        public override bool ExecSql(string SqlText)
        {
            return true;
        }


        public override bool ExeUpdateQuery(string tabel, IdBase Id)
        {
            return true;
        }

        public override bool ExeIntUpdateQuery(string tabel, IdBase Id)
        {
            return true;
        }

        public override bool ExeInsertQuery(string tabel, IdBase Id)
        {
            return true;
        }

        public override bool ExeCreateQuery(string tabel, IdBase Id)
        {
            return true;
        }


    }
}
