/*
 * Declares the result codes and protocol selectors for measuring-block communication.
 */
using System.IO.Ports;
using System.Windows.Forms;

namespace KWPMeasuringBlocks
{
    #region structs

    #region DeviceErrorStruct
    /// <summary>
    /// The values are explicit and not contiguous, and Response_pending is listed before lower
    /// values, so declaration order differs from numeric order.
    /// </summary>
    public enum ErrorResponse
    {
        NoError = 0,
        No_Sync_Reply = 1,
        No_Keyword_Reply = 2,
        No_Inverse_Keyword_Reply = 3,
        Protocol_Not_Implemented = 4,
        KW1281_Error = 5,
        Port_not_open = 6,
        No_Can_Dongle = 7,
        Checksum_error = 8,
        Bad_reply = 9,
        General_Reject = 16,
        Service_not_supported = 17,
        Subfunction_Not_supported = 18,
        Busy_repeat_request = 33,
        Response_pending = 120,
        Security_access_denied = 51,
        Invalid_key = 53
    }
    #endregion DeviceErrorStruct

    /// <summary>
    /// none is -1, so the default value 0 is kwp2000, not none.
    /// </summary>
    public enum ProtocolType
    {
        kwp2000,
        kw1281,
        none = -1
    }
    #endregion structs
}
