/*
 * Status passed by reference to ADO event handlers; a handler may set it, for example to
 * adStatusUnwantedEvent (5) to stop further notifications of that event.
 */
using System;
using System.Runtime.InteropServices;

namespace ADODB
{
    [Guid("00000530-0000-0010-8000-00AA006D2EA4"), TypeIdentifier("2a75196c-d9eb-4129-b803-931327f72d5c", "ADODB.EventStatusEnum")]
    public enum EventStatusEnum
    {
        adStatusOK = 1,
        adStatusErrorsOccurred = 2,
        adStatusCantDeny = 3,
        adStatusCancel = 4,
        adStatusUnwantedEvent = 5,
    }
}
