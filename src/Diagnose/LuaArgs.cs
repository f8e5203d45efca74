/*
 * Event arguments carrying four string values. Each starts as an empty string rather than null, so
 * readers can use them without a null check.
 */
using System;

namespace Diagnose
{
    public class LuaArgs: EventArgs
    {
        public LuaArgs()
        {

        }
        string args1 = "";
        public string Arg1
        {
            get { return args1; }
            set { args1 = value; }
        }
        string args2 = "";
        public string Arg2
        {
            get { return args2; }
            set { args2 = value; }
        }
        string args3 = "";
        public string Arg3
        {
            get { return args3; }
            set { args3 = value; }
        }
        string args4 = "";
        public string Arg4
        {
            get { return args4; }
            set { args4 = value; }
        }
    }
}
