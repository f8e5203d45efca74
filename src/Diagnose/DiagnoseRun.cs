/*
 * Holds a diagnose run's name, location and priority as a PDBase-derived persistent object.
 */
using Base;

namespace Diagnose
{
    public class DiagnoseRun : PDBase
    {
        public string Name { get; set; }

        public string Location { get; set; }

        public int priority { get; set; }

        public DiagnoseRun() : base(true)
        {
        }
    }


}
