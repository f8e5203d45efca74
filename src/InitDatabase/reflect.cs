using Base;

namespace InitDatabase
{
    /// <summary>
    /// Reflection setters for PDBase properties named at run time (the getters are in
    /// Base.ListManipulation).
    /// </summary>
    public static class reflect
    {
        /// <summary>
        /// GetProperty returns null for a missing or non-public property name, so SetValue then
        /// throws NullReferenceException; a property that is not an int throws ArgumentException.
        /// </summary>
        public static void SetIntPropertyByName(PDBase pdb, string propName, int value)
        {
            pdb.GetType().GetProperty(propName).SetValue(pdb, value, null);
        }
    }
}
