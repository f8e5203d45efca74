using Diagnose;

namespace LuaParameter
{
    /// <summary>
    /// The arguments a script leaves behind: Arg1..Arg4 as in LuaArgs, and Arg5 telling which
    /// run raised the event ("init" for the init script). Unset arguments stay an empty string.
    /// </summary>
    public class SCriptEventArgs : LuaArgs
    {
        string args5 = "";
        public string Arg5
        {
            get { return args5; }
            set { args5 = value; }
        }
    }
}
