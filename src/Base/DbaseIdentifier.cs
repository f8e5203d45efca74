/*
 * Holds a column name fixed at construction and a value set later, which stays null until
 * assigned.
 */
namespace Base
{
    public class DbaseIdentifier
    {

        string idName;
        string idValue;

        public string IdName
        {
            get { return idName; }
            set { idName = value; }
        }

        public string IdValue
        {
            get { return idValue; }
            set { idValue = value; }
        }

        public DbaseIdentifier(string name)
        {
            idName = name;
        }

    }
}
