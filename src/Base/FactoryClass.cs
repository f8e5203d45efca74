/*
 * Creates objects by Type through Activator.CreateInstance, passing the arguments to a matching
 * public constructor and casting with as; an object of the wrong kind yields null, while a missing
 * constructor throws.
 */
using System;

namespace Base
{
	    public class FactoryClass
        {
        public static PDBase ConstructPdBase(Type t)
        {            
            {
                return (System.Activator.CreateInstance( t ) as PDBase );
            }
        }

        public static DMDQuery ConstructQuery(Type t, DataBase dbload)
        {
            return (System.Activator.CreateInstance(t, new object[] { dbload }) as DMDQuery);
        }

        /// <summary>
        /// A two-argument call binds here and not to the overload below, because C# prefers the
        /// candidate needing no default arguments; the type then needs a constructor taking only
        /// the DataBase.
        /// </summary>
        public static DMBase ConstructDmBase(Type t, DataBase dbase)
        {
            return (System.Activator.CreateInstance(t, new object[] { dbase }) as DMBase);
        }
        /// <summary>
        /// All three values are passed, so the type needs a (DataBase, bool, Type) constructor even
        /// when the defaults are used.
        /// </summary>
        public static DMBase ConstructDmBase(Type t, DataBase dbase, bool lijst = false, Type PDtype = null)
        {
            return (System.Activator.CreateInstance(t, new object[] { dbase, lijst, PDtype }) as DMBase);
        }
        public static DMBase ConstructFullDmBase(Type t, DataBase dbase,PDBase pdb)
        {
            return (System.Activator.CreateInstance(t, new object[] { dbase, pdb}) as DMBase);
        }
        public static DataBase ConstructDatabase(Type t)
        {
            return (System.Activator.CreateInstance(t) as DataBase);
        }
        public static PDBList ConstructPDList(Type t, Type PdBaseType, DMBase dmObject, DMBase dbload )
        {
            return (System.Activator.CreateInstance(t, new object[] { PdBaseType, dmObject, dbload }) as PDBList);
        }
        
    }
}
