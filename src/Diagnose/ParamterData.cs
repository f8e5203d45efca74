/*
 * Event arguments carrying a single string value.
 */
using System;


namespace Diagnose {
    public class ParamterData:EventArgs {
        public string value { get; set; }

    }
}
