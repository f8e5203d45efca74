using System;
using Base;

namespace TextFile
{
    class SpaceTextQuery : DMDQuery
    {
        private DataBase database;
        System.IO.StreamReader myFile;
        private string _Filename;
        private int _NumberOfHeader;
        private bool EndOfTextFile;
        private int _NumberOfValidFields = -1;

        public override DataBase dbase
        {
            get { return database; }
        }

        public override int NumerOfHeader
        {
            get { return _NumberOfHeader; }
            set { _NumberOfHeader = value; }
        }

        public int NumberOfValidFields
        {
            get { return _NumberOfValidFields; }
            set { _NumberOfValidFields = value; }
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
        /// The flag is set only here. The first call after the stream ends therefore returns false,
        /// and the next call returns true. Once the flag is set, Next reads nothing and leaves
        /// field values as they were.
        /// </summary>
        public override bool Eof()
        {
            if (EndOfTextFile && myFile.EndOfStream)
                return true;
            else
                EndOfTextFile = myFile.EndOfStream;
                return false;
        }

        public SpaceTextQuery(SpaceTextDatabase database)
        {
            this.database = database;
            if (database != null)
            {
                _Filename = database.Filename;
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
        ~SpaceTextQuery()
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
                for (int i = 0; i < _NumberOfHeader; i++)
                {
                    myFile.ReadLine();
                }
            }
            // Reads the first data row so the fields are filled before the caller checks Eof.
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
                string[] splitch = textline == null ? new string[0] : textline.Split(' ');
                // The first line read fixes the field count unless it was set beforehand. A first
                // line "a b c" gives three fields for every later line.
                if (_NumberOfValidFields == -1)
                {
                    _NumberOfValidFields = splitch.Length;
                }

                string[] inputdata = new string[_NumberOfValidFields];
                for (int i = 0; i < splitch.Length; i++)
                {
                    // Words past the field count are joined into the last field with one space.
                    // With three fields, "a b c d" gives "a", "b" and "c d". Splitting on a single
                    // space keeps empty words, so two spaces in a row produce an empty field.
                    if (i >= _NumberOfValidFields)
                    {
                        inputdata[_NumberOfValidFields - 1] = inputdata[_NumberOfValidFields - 1] + " " + splitch[i];
                    }
                    else
                    {
                        inputdata[i] = splitch[i];
                    }
                }
                foreach (Base.Field fld in fieldlist.fieldList)
                {
                    fld.Value = "";
                    // Fields beyond the words on the line are set empty, and so are all fields
                    // once the end of the file has been read.
                    if (textline != null && position < inputdata.Length)
                    {
                        fld.Value = inputdata[position];
                    }
                    position++;
                }
            }
        }

        /// <summary>
        /// SQL and writes are accepted and report success without doing anything.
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
