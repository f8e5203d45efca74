/*
 * Record object for the CAN library table that holds a Name, built on PDBase with true passed to
 * its constructor.
 */
using Logging;
using System.Data.SqlClient;

namespace Diagnose
{
    public class CanLibr : Base.PDBase
    {
        public string Name { get; set; }

        public CanLibr()
            : base(true)
        {
        }
    }
}
