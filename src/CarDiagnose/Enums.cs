/*
 * Opcode, error, protocol and service-id values used by the diagnostic modules; the three opcode
 * sets are typed byte.
 */
namespace CarDiagnose
{
    public enum DiagDataTransmissionOpcode : byte
    {
        Waiting_For_Ack = 0x00,
        Waiting_For_Ack_LastPacket = 0x10,
        Not_Waiting_For_Ack_MoreToFollow = 0x20,
        Not_Waiting_For_Ack_LastPacket = 0x30,
        Ack = 0xB0,
        Ack_NotReady = 0x90
    }

    public enum DiagParamOpcode : byte
    {
        Parameters_request = 0xA0,
        Parameters_response = 0xA1,
        Channel_test = 0xA3,
        Break = 0xA4,
        Disconnect = 0xA8
    }

    public enum DiagSetupOpcode : byte
    {
        Setup_Request = 0xC0,
        Positive_Response = 0xD0,
        Negative_Response1 = 0xD6,
        Negative_Response2 = 0xD7,
        Negative_Response3 = 0xD8
    }

    /// <summary>
    /// Numbers are neither contiguous nor in order, e.g. Security_access_denied is 51 after 120; a
    /// cast to int, as in the COM export, gives these raw numbers.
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
        Timeout = 10,
        General_Reject = 16,
        Service_not_supported = 17,
        Subfunction_Not_supported = 18,
        Busy_repeat_request = 33,
        Response_pending = 120,
        Security_access_denied = 51,
        Invalid_key = 53
    }

    /// <summary>
    /// none, -1, is never chosen by the SetProtocol mappings, which yield only the first three.
    /// </summary>
    public enum ProtocolType
    {
        kwp2000 = 0,
        kw1281 = 1,
        iso14230 = 2,
        none = -1
    }

    public enum SID
    {
        /// <summary>
        /// Custom, 0, is the default cmd of the Send methods.
        /// </summary>
        Custom = 0x00,
        BlockEnd = 0x03,
        EraseErrors = 0x14,
        EndCommunication = 0x06,
        StartDiagnosticSession_Request = 0x10,
        SecurityAccess = 0x27,
        ReqReadErrors = 0x18,
        Ack = 0x09,
        ReqGroupRead = 0x29,
        RespGroupRead = 0xE7,
        RespAscii = 0xF6,
        RespReadErrors = 0xFC,
        ECUinfo = 0x1A,
        StopDiagnosticSession = 0x82,
        ReadDataByLocalId = 0x21,
        WriteDataByLocalId = 0x3B,
        StartRoutineByLocalId = 0x31,
        StopRoutineByLocalId = 0x32,
        IoControl = 0x30,
        Positive_Response = 0x50
    }
}
